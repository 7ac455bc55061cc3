/*
 * Backs a modal dialog that shows and edits one SalePrice. Show loads the lookup dictionaries of a
 * SupportDataDTO into Item lists and sets the selected price, which fills References for the
 * price's reference table. It then builds the window settings and the Ok/Cancel commands, blocks
 * in windowManager.ShowDialog until the window closes, and returns the stored response.
 * DropdownChanged copies display names from the lookup lists into the selected row, and
 * ReferencesOpened refills a combo box each time it opens. SupportData must be set before a price
 * is selected or these handlers run, because they read SupportData.References without a null
 * check.
 */
using Caliburn.Micro;
using SalePricesWPF.Models;
using Telerik.Windows.Controls;
using SalesPricesSystem.Contracts.DTOs;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using SalePricesWPF.Presentations;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;

namespace SalePricesWPF.ViewModels.Dialogs
{
    public class SalePriceDetailViewModel: Caliburn.Micro.Screen
    {
        /// <summary>
        /// Subscribed to in the constructor so the aggregator can deliver published messages to
        /// this instance.
        /// </summary>
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Null from the start of Show until Ok or Cancel sets it; Show returns whatever it holds
        /// when the window closes.
        /// </summary>
        private DialogResult<SalePrice> response;
        private bool showBusyIndicator;
        private Telerik.Windows.Controls.Theme telerikTheme;
        /// <summary>
        /// Starts as the label color for an empty theme name; TelerikTheme and Show overwrite it
        /// later.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private SalePrice selectedSalePrice;
        private SalePriceListViewModel listViewModel;
        private SupportDataDTO supportData;
        private List<Item> companies = new List<Item>();
        private List<Item> companyGroups = new List<Item>();
        private List<Item> referenceTables = new List<Item>();
        private List<Item> references = new List<Item>();
        /// <summary>
        /// Default width of the first grid column; Show raises it to 186 before the window opens.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private bool showButtons;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public SalePriceDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value)
                {
                    return;
                }

                showBusyIndicator = value;
                NotifyOfPropertyChange(()=> ShowBusyIndicator);
            }
        }

        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;
                if (value != null)
                {
                    // Derived from the theme's string form; when the theme is set to null,
                    // ThemeColor keeps its previous value.
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(()=> TelerikTheme);
            }
        }


        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value)
                {
                    return;
                }

                themeColor = value;
                NotifyOfPropertyChange(()=> ThemeColor);
            }
        }
        public SalePrice SelectedSalePrice
        {
            get => selectedSalePrice;
            set
            {
                if (selectedSalePrice == value)
                {
                    return;
                }

                selectedSalePrice = value;
                NotifyOfPropertyChange(()=> SelectedSalePrice);
                // Runs after the notification, so bindings see the new price before References is
                // rebuilt for its reference table.
                LoadReferenceForSelectedSalePrice();
            }
        }

        /// <summary>
        /// Empties References in place and refills it with the key/value pairs stored in
        /// SupportData.References under the price's reference table id. If that id is missing, the
        /// list stays empty. Because the existing list is changed rather than replaced, no change
        /// notification for References is raised here.
        /// </summary>
        private void LoadReferenceForSelectedSalePrice()
        {
           if(SelectedSalePrice == null)
           {
              return; 
           }

           References.Clear();
           if (SupportData.References.TryGetValue(SelectedSalePrice.SalespriceReferenceTableId, out var reference))
           {
                foreach (var item in reference)
                {
                    References.Add(new Item(item.Key, item.Value));
                }
             
           }
        }

        /// <summary>
        /// Unlike the other properties, the setter raises no change notification.
        /// </summary>
        public SalePriceListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                listViewModel = value;
            }
        }

        public SupportDataDTO SupportData
        {
            get => supportData;
            set
            {
                if (supportData == value)
                {
                    return;
                }

                supportData = value;
                NotifyOfPropertyChange(()=> SupportData);
            }
        }
        public List<Item> Companies
        {
            get => companies;
            set
            {
                if (companies == value)
                {
                    return;
                }

                companies = value;
                NotifyOfPropertyChange(()=> Companies);
            }
        }

        public List<Item> CompanyGroups
        {
            get => companyGroups;
            set
            {
                if (companyGroups == value)
                {
                    return;
                }

                companyGroups = value;
                NotifyOfPropertyChange(()=> CompanyGroups);
            }
        }

        public List<Item> ReferenceTables
        {
            get => referenceTables;
            set
            {
                if (referenceTables == value)
                {
                    return;
                }

                referenceTables = value;
                NotifyOfPropertyChange(()=> ReferenceTables);
            }
        }

        public List<Item> References
        {
            get => references;
            set
            {
                if (references == value)
                {
                    return;
                }

                references = value;
                NotifyOfPropertyChange(()=> References);
            }
        }
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;

            set
            {
                if (value == gridColumnOneWidth)
                {
                    return;
                }

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(()=> GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons)
                {
                    return;
                }

                showButtons = value;
                NotifyOfPropertyChange(()=> ShowButtons);
            }
        }

        public void Ok()
        {
            // Stores the current selection with OK so the caller gets the edited price back;
            // TryClose(true) closes the window with a true dialog result.
            response = new DialogResult<SalePrice>(DialogResult.OK, SelectedSalePrice);
            TryClose(true);
        }

        public void Cancel()
        {
            // The selection is passed with Cancel as well, so the caller receives the same object
            // in both cases and must check the result code.
            response = new DialogResult<SalePrice>(DialogResult.Cancel, SelectedSalePrice);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the backing field directly, so neither the change notification nor the
            // reference reload runs.
            selectedSalePrice = null;
            TryClose();
        }

        public void TranslateNow()
        {
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Both commands are null until Show creates them.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        /// <summary>
        /// Fills the row's display names from the lookup lists by taking the first Item whose Id
        /// matches. An id with no match gives a null name; for example, CompanyId 7 with no Item of
        /// Id 7 leaves CompanyName null. A missing CompanyId or CompanyGroupId also gives null.
        /// </summary>
        private void MapRow(SalePrice row)
        {
            row.CompanyName = row.CompanyId.HasValue
                ? Companies.Where(x => x.Id == row.CompanyId.Value).FirstOrDefault()?.Name
                : null;
            row.CompanyGroupName = row.CompanyGroupId.HasValue
                ? CompanyGroups.Where(x => x.Id == row.CompanyGroupId.Value).FirstOrDefault()?.Name
                : null;

            row.SalespriceReferenceTableName = ReferenceTables.Where(x=> x.Id == row.SalespriceReferenceTableId).FirstOrDefault()?.Name ;
            // Two-level lookup: first the reference table by its id, then the reference inside
            // that table. If either key is missing, the reference name is set to null.
            if (SupportData.References.ContainsKey(row.SalespriceReferenceTableId) && SupportData.References[row.SalespriceReferenceTableId].TryGetValue(row.SalespriceReferenceTableReferenceId, out string referenceValue))
            {
               row.SalespriceReferenceTableReferenceName = referenceValue;
            }
            else
            {
                row.SalespriceReferenceTableReferenceName = null;
            }
        }

        /// <summary>
        /// Re-derives the selected row's names after a dropdown changes its ids; does nothing when
        /// no price is selected.
        /// </summary>
        public void DropdownChanged()
        {
            if (SelectedSalePrice == null)
            {
                return; 
            }
            MapRow(SelectedSalePrice);
        }

        public DialogResult<SalePrice> Show(SalePrice value,SupportDataDTO supportData, Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            // Set first because the SelectedSalePrice setter reads SupportData.References.
            SupportData = supportData;
            Companies = SupportData.Companies.Select(x => new Item(x.Key, x.Value)).ToList();
            CompanyGroups = SupportData.CompanyGroups.Select(x => new Item(x.Key, x.Value)).ToList();
            ReferenceTables = SupportData.ReferenceTables.Select(x => new Item(x.Key, x.Value)).ToList();
            SelectedSalePrice = value;
            // Turns on the buttons and the wider first column for this dialog.
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after TelerikTheme, so the color left in place is the one for an empty theme
            // name.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies each member of this object onto the matching
            // property of the created window, which makes the window resizable within 300–600 by
            // 550–750.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MinHeight = 550;
            settings.MaxHeight = 750;

            // The commands are rebuilt on every Show call. Escape cancels and Ctrl+S confirms.
            cancelCommand = new SimpleDelegateCommand(x => Cancel())
            {
                GestureKey = Key.Escape,
            };
            okCommand = new SimpleDelegateCommand(x => Ok())
            {
                GestureKey = Key.S,
                GestureModifier = ModifierKeys.Control
            };


            response = null;
            // Blocks until the window closes, so response is read only after Ok, Cancel or another
            // close has happened.
            windowManager.ShowDialog(this, null, settings);

            // Returns null when the window is closed without Ok or Cancel, for example from the
            // title bar or through DisposeView, because response is cleared before the window
            // opens and only set by those two methods.
            return response;
        }

        /// <summary>
        /// Runs when the references combo box opens and builds a fresh Item list from the selected
        /// price's reference table, separate from the References property. ItemsSource is reset to
        /// an empty list first, so a table id with no entry shows an empty dropdown rather than the
        /// previous items. A SelectedSalePrice and SupportData must be set, since both are read
        /// without null checks.
        /// </summary>
        public void ReferencesOpened(object sender)
        {
            if (sender is RadComboBox comboBox)
            {
                comboBox.ItemsSource = new List<Item>();
                if (!SupportData.References.TryGetValue(SelectedSalePrice.SalespriceReferenceTableId, out var items))
                {
                    return; 
                }

                comboBox.ItemsSource = items.Select(x => new Item(x.Key, x.Value)).ToList();
            }
        }
    }
}
