// Stand-in for Telerik's WinForms RadDropDownList: the auto-complete source members the screens
// set (AutoCompleteDataSource with its display and value members), which fill the suggestions
// the underlying ComboBox offers while typing.
using System;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public partial class RadDropDownList
    {
        private object autoCompleteDataSource;
        private string autoCompleteDisplayMember;

        public object AutoCompleteDataSource
        {
            get => autoCompleteDataSource;
            set { autoCompleteDataSource = value; FillAutoCompleteSource(); }
        }

        public string AutoCompleteDisplayMember
        {
            get => autoCompleteDisplayMember;
            set { autoCompleteDisplayMember = value; FillAutoCompleteSource(); }
        }

        public string AutoCompleteValueMember { get; set; }

        private void FillAutoCompleteSource()
        {
            if (autoCompleteDataSource == null)
                return;
            var suggestions = new AutoCompleteStringCollection();
            foreach (var item in ListBinding.Enumerate(autoCompleteDataSource))
                suggestions.Add(Convert.ToString(string.IsNullOrEmpty(autoCompleteDisplayMember) ? item : ListBinding.GetMember(item, autoCompleteDisplayMember)));
            AutoCompleteCustomSource = suggestions;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
        }
    }
}
