using System.Collections.Generic;
using System.Windows.Controls;

namespace elbeLix.WPF
{
    /// <summary>
    /// WPF list of companies shown under the search box of a CompanySearchControl; each row shows
    /// the company's FormattedDisplayString.
    /// </summary>
    public class CompanySearchList : UserControl
    {
        private List<Company> companies;

        public CompanySearchList()
        {
            CompanyListBox = new ListBox();
            CompanyListBox.DisplayMemberPath = "FormattedDisplayString";
            VirtualizingStackPanel.SetIsVirtualizing(CompanyListBox, true);
            Content = CompanyListBox;
        }

        public ListBox CompanyListBox { get; }

        /// <summary>
        /// The companies listed. Setting a list shows it from the top.
        /// </summary>
        public List<Company> Companies
        {
            get { return companies; }
            set
            {
                companies = value;
                CompanyListBox.ItemsSource = value;
            }
        }
    }
}
