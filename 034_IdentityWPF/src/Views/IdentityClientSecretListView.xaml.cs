/*
 * Code-behind for an editable grid of client service allowances. Column generation makes the id
 * and audit columns read-only, turns the secret name column into a combo box over the view model's
 * secrets, and sets every header from the property's display name. Row edits that leave
 * ClientSecret or Service blank are undone by restoring the previous values, and deletes mark rows
 * Deleted instead of removing them.
 */
using IdentityService.DTO;
using IdentityWPF.Presentation;
using IdentityWPF.Presentations;
using IdentityWPF.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Controls;
using Telerik.Windows.Data;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityClientSecretListView.xaml
    /// </summary>
    public partial class IdentityClientSecretListView : UserControl
    {
        IdentityClientSecretListViewModel viewModel;

        public IdentityClientSecretListView()
        {
            InitializeComponent();
        }

        public IdentityClientSecretListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // Caches the first non-null DataContext cast, so later DataContext changes are
                    // ignored once cached.
                    viewModel = this.DataContext as IdentityClientSecretListViewModel;
                }
                return viewModel;
            }
        }

        private void IdentityClientSecretsGrid_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // These branches only adjust the generated column; only ClientSecretName replaces it.
            if (e.Column.UniqueName == "ID")
            {
                e.Column.Width = 30;
                e.Column.Header = propertyDescriptor.DisplayName;
                e.Column.IsReadOnly = true;
            }
            if (e.Column.UniqueName == "Created")
            {
                e.Column.Header = propertyDescriptor.DisplayName;
                e.Column.IsReadOnly = true;
            }
            if (e.Column.UniqueName == "CreatedUser")
            {
                e.Column.Header = propertyDescriptor.DisplayName;
                e.Column.IsReadOnly = true;
            }
            if (e.Column.UniqueName == "LastEdit")
            {
                e.Column.Header = propertyDescriptor.DisplayName;
                e.Column.IsReadOnly = true;
            }
            if (e.Column.UniqueName == "LastEditUser")
            {
                e.Column.Header = propertyDescriptor.DisplayName;
                e.Column.IsReadOnly = true;
            }
            if (e.Column.UniqueName == "ClientSecretName")
            {
                // Rows reference a secret by the string in ClientSecret, so the column is typed on
                // string.
                var dynamicTextColumn = new DynamicComboBoxColumn<ClientServiceAllowance, string>(
                    GetSecrets,
                    "Name",
                    "Secret",
                    m => m.ClientSecret);

                dynamicTextColumn.DataMemberBinding = new System.Windows.Data.Binding("ClientSecretName");
                dynamicTextColumn.Header = propertyDescriptor.DisplayName;
                dynamicTextColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                if (dynamicTextColumn.IsReadOnly == false && ViewModel != null)
                {
                    dynamicTextColumn.SelectionChanged += ViewModel.ClientSecretSelectionChanged;
                }
                e.Column = dynamicTextColumn;
            }

            // Runs for every column, including ones no branch above matched and the replacement
            // combo column.
            e.Column.Header = propertyDescriptor.DisplayName;
        }

        private void identityClientSecretsGrid_RowEditEnded(object sender, Telerik.Windows.Controls.GridViewRowEditEndedEventArgs e)
        {
            var x = e.Row.Item as ClientServiceAllowance;
            // For example, an edit that clears Service but keeps ClientSecret shows the message
            // and restores only Service from OldValues. The edit itself is not cancelled.
            if(string.IsNullOrWhiteSpace(x.ClientSecret) || string.IsNullOrWhiteSpace(x.Service))
            {
                MessageBox.Show("ClientSecret og Service skal have en værdi");
                if(string.IsNullOrWhiteSpace(x.ClientSecret)) x.ClientSecret = (string)e.OldValues["ClientSecret"];
                if (string.IsNullOrWhiteSpace(x.Service)) x.Service = (string)e.OldValues["Service"];
            }
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Every deleted item stays in the grid with state Deleted, even rows that were never
            // saved, because cancelling stops the grid from removing them.
            e.Items.Cast<ClientServiceAllowance>().ToList().ForEach(csa => csa.ObjectState = WpfControls.Layout.ObjectState.Deleted);
            e.Cancel = true;
        }

        /// <summary>
        /// Read through the delegate when the combo column needs items, so ViewModel must be set by
        /// then.
        /// </summary>
        private List<ClientSecret> GetSecrets()
        {
            return ViewModel.ClientSecrets;
        }
    }
}
