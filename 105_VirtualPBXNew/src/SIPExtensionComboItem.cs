/*
 * Pairs a decimal extension with a name for combo box display.
 */
namespace VirtualPBXNew
{
    public class SIPExtensionComboItem
    {
        private decimal _extension;

        public decimal Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            // ToString supplies the shown text, e.g. extension 201 and name "Reception" give "201
            // Reception".
            return this.Extension + " " + this.Name;
        }
    }
}
