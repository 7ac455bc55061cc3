namespace DDI.Presentation
{
    /// <summary>
    /// Simple data holder; ID is nullable and can be unset, while Company is a plain int.
    /// </summary>
    public class Employee
    {
        #region Members

        private int? id;

        private string name;

        private int company;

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

        public int Company
        {
            get => company;

            set => company = value;
        } // End of Company

        #endregion Properties
    } // End of Employee
}
