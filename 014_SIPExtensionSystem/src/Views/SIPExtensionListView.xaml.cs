/*
 * Code-behind for a Telerik grid of SIP extensions, built on a shared grid control base class and
 * a view model read from the DataContext. It takes over sorting: the grid's own sort is always
 * cancelled, and a newly ordered collection is pushed back to the view model, with extensions
 * ordered by number. It replaces generated lookup columns with combo-box columns, formats date
 * columns and limits editing of the invoice date. It also strips non-digits from edited
 * extensions, mirrors the grid selection into the view model, soft-deletes rows and adds history
 * and group-update entries to the row context menu.
 */
using elbeLix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SIPExtensionSystem.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Text.RegularExpressions;
using SIPExtensionSystem.Presentation;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;
using Telerik.Windows.Data;
namespace SIPExtensionSystem.Views
{
    /// <summary>
    /// Interaction logic for SIPExtensionListView.xaml
    /// </summary>
    public partial class SIPExtensionListView : WPFGridCommonControl
    {
        #region Public Properties

        /// <summary>
        /// Cache for the view model; it stays null until a DataContext of the right type is seen.
        /// </summary>
        private SIPExtensionListViewModel viewModel = null;
        /// <summary>
        /// The ??= only stores a non-null result for good, so a read before the DataContext is set
        /// returns null and tries again next time, but a later DataContext change is not picked up.
        /// </summary>
        public SIPExtensionListViewModel ViewModel =>
            viewModel ??= DataContext as SIPExtensionListViewModel;

        #endregion

        #region Constructors

        public SIPExtensionListView()
        {
            InitializeComponent();
            // These assignments hand the XAML elements to the base class before InitializeGrid
            // runs at the end of the constructor.
            ContextMenus=this.GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            listGrid.CellValidated+= ListGrid_CellValidated;

            listGrid.Sorting+= ListGrid_Sorting;
            InitializeGrid();
        }

        #endregion


        #region Grid
        /// <summary>
        /// The sort cycle per click is None to Descending, Descending to Ascending, Ascending to
        /// None; e.Cancel is set on every path, so the grid never sorts its own items and the order
        /// seen is whatever collection ends up in the view model.
        /// </summary>
        private void ListGrid_Sorting(object sender, GridViewSortingEventArgs e)
        {
            IEnumerable<SIPExtension> _SIPExtensions = ViewModel.SIPExtensions;
            if (_SIPExtensions == null)
            {
                // With no data there is nothing to reorder, so the grid sort is cancelled and the
                // state is left unchanged.
                e.Cancel = true;
                return;
            }

            // Extension is held as a string but ordered numerically through ParseExtension, so "9"
            // sorts before "10"; an empty or non-numeric extension sorts as the lowest value.
            if (e.Column.UniqueName=="Extension")
            {
                if (e.OldSortingState== SortingState.Ascending)
                {
                    // The state goes to None, but the rows are still handed back in ascending
                    // extension order rather than their load order.
                    e.NewSortingState= SortingState.None;
                    _SIPExtensions=_SIPExtensions.OrderBy(sip=>ParseExtension(sip.Extension)).ToList();
                }
                else if (e.OldSortingState == SortingState.None)
                {
                    e.NewSortingState = SortingState.Descending;
                    _SIPExtensions = _SIPExtensions.OrderByDescending(sip => ParseExtension(sip.Extension)).ToList();
                }
                else
                {
                    e.NewSortingState = SortingState.Ascending;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => ParseExtension(sip.Extension)).ToList();
                }
            }
            else if(e.Column is GridViewDataColumn)
            {
                // Plain data columns are sorted by reading the bound property through reflection,
                // using the column's data member name, so values compare by their own type's
                // default ordering.
                if (e.OldSortingState == SortingState.Ascending)
                {
                    e.NewSortingState = SortingState.None;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => sip.GetType().GetProperty((e.Column as GridViewDataColumn).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else if (e.OldSortingState == SortingState.None)
                {
                    e.NewSortingState = SortingState.Descending;
                    _SIPExtensions = _SIPExtensions.OrderByDescending(sip => sip.GetType().GetProperty((e.Column as GridViewDataColumn).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else
                {
                    // Leaving Descending reorders by extension number, not by this column, while
                    // the header shows this column as ascending.
                    e.NewSortingState = SortingState.Ascending;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => ParseExtension(sip.Extension)).ToList();
                }
            }  
            else if (e.Column is DynamicComboBoxColumn<SIPExtension, int?>)
            {
                if (e.OldSortingState == SortingState.Ascending)
                {
                    e.NewSortingState = SortingState.None;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => sip.GetType().GetProperty((e.Column as DynamicComboBoxColumn<SIPExtension, int?>).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else if (e.OldSortingState == SortingState.None)
                {
                    e.NewSortingState = SortingState.Descending;
                    _SIPExtensions = _SIPExtensions.OrderByDescending(sip => sip.GetType().GetProperty((e.Column as DynamicComboBoxColumn<SIPExtension, int?>).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else
                {
                    e.NewSortingState = SortingState.Ascending;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => ParseExtension(sip.Extension)).ToList();
                }
            }     
            
            else 
            {
                // The remaining case treats the column as a string-keyed combo column, such as the
                // phone type column built in AutoGeneratingColumn.
                if (e.OldSortingState == SortingState.Ascending)
                {
                    e.NewSortingState = SortingState.None;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => sip.GetType().GetProperty((e.Column as DynamicComboBoxColumn<SIPExtension, string>).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else if (e.OldSortingState == SortingState.None)
                {
                    e.NewSortingState = SortingState.Descending;
                    _SIPExtensions = _SIPExtensions.OrderByDescending(sip => sip.GetType().GetProperty((e.Column as DynamicComboBoxColumn<SIPExtension, string>).GetDataMemberName()).GetValue(sip, null)).ToList();
                }
                else
                {
                    e.NewSortingState = SortingState.Ascending;
                    _SIPExtensions = _SIPExtensions.OrderBy(sip => ParseExtension(sip.Extension)).ToList();
                }
            }

            // A new ObservableCollection replaces the view model's list instead of reordering it
            // in place.
            ViewModel.SIPExtensions=new ObservableCollection<SIPExtension>(_SIPExtensions);

            e.Cancel = true;
        }
        /// <summary>
        /// Parses with the current culture; "007" gives 7 and "10" gives 10, so it sorts after "9",
        /// while "" or "12a" gives Decimal.MinValue and sorts first in ascending order.
        /// </summary>
        private static decimal ParseExtension(string extension)
        {
            return Decimal.TryParse(extension, out var value) ? value : Decimal.MinValue;
        }
        /// <summary>
        /// Runs after a cell is validated and only acts on the Extension column, writing a
        /// digits-only copy of the edited text back to the row.
        /// </summary>
        private void ListGrid_CellValidated(object sender, GridViewCellValidatedEventArgs e)
        {
            
            if (e?.Cell?.Column?.UniqueName != "Extension")
            {

                return;
            }

            //Test if string contains non digits
            var nonDigitsRegex = new Regex(@"[^(\d)]");
            // The character class excludes digits and the parentheses, so text made only of
            // digits, "(" and ")" counts as clean and is left as typed.
            if (!(e.EditorElement is TextBox textBox && (nonDigitsRegex.IsMatch(textBox.Text))))
            {
                return;
            }

            //Regex for replacing non digits
            var digitRegex = new Regex(@"(\d)");
            //Create empty string for storing string with only digits
            string newText = "";
            //Replace non digits
            foreach (var character in textBox.Text)
            {
                // Each character is tested on its own and kept only if it is a digit; for example
                // "12-a3" becomes "123".
                if (digitRegex.IsMatch(character.ToString()))
                    newText += character.ToString();
            }
            //Update UI
            if (e.Cell.DataContext is SIPExtension extension)
            {
                // The cleaned text goes to the bound SIPExtension, not to the TextBox, so the
                // row's own change notification is what refreshes the cell.
                extension.Extension = newText;
            }
        }

        /// <summary>
        /// These getters are passed to the combo columns as delegates, so each call returns the
        /// list the view model holds at that moment.
        /// </summary>
        private List<KeyValuePair<int?, string>> GetSIPExtensionStates()
        {
            return ViewModel.SIPExtensionStates;
        }

        private List<KeyValuePair<int?, string>> GetEmployees()
        {
            return ViewModel.Employees;
        }

        private List<Company> GetCompanies()
        {
            return ViewModel.Companies;
        }

        private List<KeyValuePair<int?, string>> GetMobiles()
        {
            return ViewModel.Mobiles;
        }

        private List<KeyValuePair<string, string>> GetPhoneTypes()
        {
            return ViewModel.PhoneTypes;
        }

        /// <summary>
        /// Rebuilds the view model's selection from scratch on every change; items that are not
        /// SIPExtension rows are skipped, and nothing happens before a view model is available.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {

            if (ViewModel == null)
            {
                return;
            }

            var SIPExtensions = new List<SIPExtension>();
            // SelectedItems is cast directly to ObservableCollection<object>, so this relies on
            // the grid exposing its selection as that type.
            foreach (var _selectedItem in (ObservableCollection<object>)listGrid.SelectedItems)
            {
                var _SIPExtension = _selectedItem as SIPExtension;
                if (_SIPExtension == null)
                {
                    continue;
                }
                SIPExtensions.Add(_SIPExtension);
            }
            ViewModel.SelectedSIPExtensions = SIPExtensions;
        }

        /// <summary>
        /// Each lookup name column is swapped for a combo column that shows one member of the
        /// lookup list, Value or DisplayString, and writes the matching Key or Id into the row's id
        /// property, for example StateId; the name binding keeps the displayed text.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var propertyDescriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

         
            if (e.Column.UniqueName == "StateName")
            {
                e.Column = new DynamicComboBoxColumn<SIPExtension, int?>(GetSIPExtensionStates, "Value", "Key", m =>m.StateId, false)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("StateName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly
                };
                
                // The selection handler is only attached to editable columns, and only when a view
                // model exists at generation time.
                if(!e.Column.IsReadOnly && ViewModel!=null)
                {
                    ((DynamicComboBoxColumn<SIPExtension, int?>)e.Column).SelectionChanged += ViewModel.SIPExtensionSelectionChanged;
                }
            }
            else if (e.Column.UniqueName == "EmployeeName")
            {
                e.Column = new DynamicComboBoxColumn<SIPExtension, int?>(GetEmployees, "Value", "Key", m => m.EmployeeId, false)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("EmployeeName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly
                };

                if (!e.Column.IsReadOnly && ViewModel != null)
                {
                    ((DynamicComboBoxColumn<SIPExtension, int?>)e.Column).SelectionChanged += ViewModel.SIPExtensionSelectionChanged;
                }
            }
            else if (e.Column.UniqueName == "AccountNumberName")
            {
                e.Column = new DynamicComboBoxColumn<SIPExtension, int?>(GetCompanies, "DisplayString", "Id", m => m.AccountNumber, false)

                {
                    DataMemberBinding = new System.Windows.Data.Binding("AccountNumberName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly
                };

                if (!e.Column.IsReadOnly && ViewModel != null)
                {
                    ((DynamicComboBoxColumn<SIPExtension, int?>)e.Column).SelectionChanged += ViewModel.SIPExtensionSelectionChanged;
                }
            }
            else if (e.Column.UniqueName == "MobileNumberName")
            {
                e.Column = new DynamicComboBoxColumn<SIPExtension, int?>(GetMobiles, "Value", "Key", m => m.MobileNumberId, false)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("MobileNumberName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly
                };

                if (!e.Column.IsReadOnly && ViewModel != null)
                {
                    ((DynamicComboBoxColumn<SIPExtension, int?>)e.Column).SelectionChanged += ViewModel.SIPExtensionSelectionChanged;
                }
            }
            else if (e.Column.UniqueName == "PhoneTypeName")
            {
                // Phone types use string keys, so this column is typed with string rather than
                // int?.
                e.Column = new DynamicComboBoxColumn<SIPExtension, string>(GetPhoneTypes, "Value", "Key", m => m.PhoneType, false)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("PhoneTypeName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly
                };

                if (!e.Column.IsReadOnly && ViewModel != null)
                {
                    ((DynamicComboBoxColumn<SIPExtension, string>)e.Column).SelectionChanged += ViewModel.SIPExtensionSelectionChanged;
                }
            }


            // Date columns rely on e.Column being a GridViewDataColumn, which holds for the combo
            // columns above as well as generated ones.
            if (propertyDescriptor.PropertyType.Equals(typeof(DateTime)) ||
                propertyDescriptor.PropertyType.Equals(typeof(DateTime?)))
            {
                GridViewDataColumn dataColumn = (GridViewDataColumn)e.Column;
                if (e.Column.UniqueName == "Created" || e.Column.UniqueName == "LastEdit")
                {
                    // Audit timestamps show the full date and time; other dates use "d", the
                    // culture's short date pattern.
                    dataColumn.DataMemberBinding.StringFormat = "dd/MM/yyyy HH:mm:ss";
                }
                else
                {
                    dataColumn.DataMemberBinding.StringFormat = "d";
                }

                e.Column = dataColumn;
            }

            // The base class handles the column after the local replacements, so it sees the combo
            // and formatted columns rather than the generated ones.
            base.AutoGeneratingColumn(sender, e);


            if (e.Column.UniqueName == "InvoiceDate")
            {
                GridViewDataColumn dataColumn = (GridViewDataColumn)e.Column;
                // Editing the invoice date depends on the user's permission from the view model,
                // replacing the read-only flag taken from the property descriptor.
                dataColumn.IsReadOnly = !ViewModel.DoesUserHaveEditInvoiceDateFunction();
                e.Column = dataColumn;
            }
        }

        /// <summary>
        /// Deletion is turned into a state change: every row is marked Deleted, and only unsaved
        /// rows with Id 0 are also taken out of the collection.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<SIPExtension>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    ViewModel.SIPExtensions.Remove(m);
                }
                // The notification is raised for every deleted row, so bindings on ObjectState,
                // such as row styling, update while the saved rows stay visible.
                m.NotifyPropertyChanged(nameof(SIPExtension.ObjectState));
            });
            // Cancelling stops the grid from removing the items itself, leaving removal to the
            // code above.
            e.Cancel = true;
        }

        /// <summary>
        /// Adds two entries after the base items; their Ids must match the cases in
        /// GridContextMenu_ItemClick.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            ContextMenuItem contextMenuItem1 = new ContextMenuItem();
            contextMenuItem1.Id = "ShowHistory";
            contextMenuItem1.OriginalText = Translations.Translation.GetTranslation("Show History");
            RowContextMenuItems.Add(contextMenuItem1);

            ContextMenuItem contextMenuItem = new ContextMenuItem();
            contextMenuItem.Id = "ExtensionsGroupUpdate";
            // The label is built from two separately translated parts joined by a space.
            contextMenuItem.OriginalText = Translations.Translation.GetTranslation("Extensions") + " " + Translations.Translation.GetTranslation("Group Update");
            RowContextMenuItems.Add(contextMenuItem);
        }
        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handler runs first for every click; here only the two Ids added above are
            // acted on, and any other Id falls through the switch untouched.
            base.GridContextMenu_ItemClick(sender, e);

            // The clicked RadMenuItem's DataContext is expected to be the ContextMenuItem it was
            // created from.
            var contextMenuItem = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);
            switch (contextMenuItem.Id)
            {
                case "ShowHistory":
                    this.ViewModel.ShowViewHistoryDialog();
                    break;
                case "ExtensionsGroupUpdate":
                    this.ViewModel.ShowExtensionsGroupUpdateDialog();
                    break;
            }

        }

        #endregion

    }
}
