/*
 * Plain data holder for a company, with a nullable ID and a name, each exposed as a property over
 * its own private field.
 */
namespace DDI.Presentation
{
    public class Company
    {
        #region Members

        private int? id;

        private string name;

        #endregion Members

        #region Properties

        public int? ID
        {
            get => id;

            set => id = value;
        } // End of ID

        public string Name
        {
            get => name;

            set => name = value;
        } // End of Name

        #endregion Properties
    }
}
