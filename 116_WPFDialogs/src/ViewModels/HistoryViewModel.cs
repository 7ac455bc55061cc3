/*
 * Drives a modal dialog that shows change history in one tab for each pair of table name and row
 * id. Each Show overload reduces its arguments to a list of such pairs plus a BitmapImage icon and
 * ends in the last overload. That overload builds the tabs, opens the window through the window
 * manager and waits for it to close. Tab contents load lazily: selecting a tab that has no rows
 * fetches its history from the repository in the background. The dialog reports OK only after Ok
 * is called; any other close reports Cancel.
 */
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;

namespace WPFDialogs.ViewModels
{
    public class HistoryViewModel : CommonListViewModel
    {
        private readonly IWindowManager _windowManager;
        private readonly IErpRepository _erpRepository;

        /// <summary>
        /// Set to Cancel before the window opens and to OK by Ok; it is read after ShowDialog
        /// returns to build the result.
        /// </summary>
        private System.Windows.Forms.DialogResult _response;

        /// <summary>
        /// Pairs of table name and row id; each pair becomes one tab, in list order.
        /// </summary>
        private List<KeyValuePair<string, int>> _tableAndRowIds;

        private ObservableCollection<HistoryTabItem> _tabItems;

        public HistoryViewModel(IWindowManager windowManager,
            IErpRepository erpRepository,
            IConfiguration configuration,
            IEventAggregator eventAggregator) : base(configuration, eventAggregator)
        {
            _windowManager = windowManager;
            _erpRepository = erpRepository;
        }

        public string Title { get; set; }

        public ObservableCollection<HistoryTabItem> TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                // Assigning the same instance raises no change notification.
                if (ReferenceEquals(_tabItems, value))
                    return;
                _tabItems = value;
                NotifyOfPropertyChange(() => TabItems);
            }
        }

        public void TabItemSelectionChanged(RadTabControl tab)
        {
            if (tab.SelectedItem is HistoryTabItem item)
            {
                // An empty HistoryData marks a tab as not loaded yet, so a tab whose fetch
                // returned no rows is fetched again each time it is selected.
                if (!item.HistoryData.Any())
                {
                    GetTableHistory(item);
                }
            }
        }

        private void InitializeTabItems()
        {
            List<HistoryTabItem> historyTabItems = new List<HistoryTabItem>();
            foreach (var tableAndRowId in _tableAndRowIds)
            {
                HistoryTabItem item = new HistoryTabItem(tableAndRowId.Key, tableAndRowId.Value);
                historyTabItems.Add(item);
            }

            TabItems = new ObservableCollection<HistoryTabItem>(historyTabItems);
        }

        /// <summary>
        /// Async void: the dialog does not wait for the load; if the repository call fails, the tab
        /// stays empty and is requested again on the next reselect.
        /// </summary>
        private async void GetTableHistory(HistoryTabItem tabItem)
        {
            if (tabItem.HistoryData != null)
            {
                try
                {
                    var tableHistory = await _erpRepository.GetDataHistory(tabItem.TableName, tabItem.RowId);
                    // Assigning runs the tab's setter, which sorts the rows, lists their columns
                    // and refreshes the filtered view that the tab binds to.
                    tabItem.HistoryData = tableHistory;
                }
                catch (Exception)
                {
                    // Leave the list empty so selecting the tab again retries the load.
                }
            }
        }

        public void Ok()
        {
            _response = System.Windows.Forms.DialogResult.OK;
            // TryClose(true) closes the window, and Show reads the OK response once ShowDialog
            // returns.
            TryClose(true);
        }

        public DialogResult<HistoryResult> Show(int id,
            string tableName,
            string title = null,
            Images.DialogImage icon = Images.DialogImage.Default)
        {
            return Show(id, new List<string> { tableName }, title, icon);
        }

        public DialogResult<HistoryResult> Show(int id,
            List<string> tableNames,
            string title = null,
            Images.DialogImage icon = Images.DialogImage.Default)
        {
            // One id applies to every table; for example, id 5 with Orders and Items gives the
            // pairs (Orders, 5) and (Items, 5).
            return Show(tableNames.Select(t => new KeyValuePair<string, int>(t, id)).ToList(), title, icon);
        }

        public DialogResult<HistoryResult> Show(List<KeyValuePair<string, int>> tableAndRowIds,
            string title = null,
            Images.DialogImage icon = Images.DialogImage.Default)
        {
            // Enum values without a mapped file give a null icon, so no Icon setting is passed to
            // the window.
            BitmapImage bitmapIcon = Images.DialogIcons.GetIcon(icon);

            return Show(tableAndRowIds, title, bitmapIcon);
        }

        public DialogResult<HistoryResult> Show(int id,
            string tableName,
            string title = null,
            Uri iconUri = null)
        {
            return Show(id, new List<string> { tableName }, title, iconUri);
        }

        /// <summary>
        /// Shows the list dialog
        /// </summary>
        /// <param name="id">Id to load history from all tables (tableNames). Tabs (first set on Only) will open for each table, and load corresponding hostory for that id.</param>
        /// <param name="tableNames">List of ERP tables to load history from.</param>
        /// <param name="title">Title for dialog.</param>
        /// <param name="iconUri">Icon displayed in dialogs Taskbar and top left compner of dialog.</param>
        /// <returns></returns>
        public DialogResult<HistoryResult> Show(int id,
            List<string> tableNames,
            string title = null,
            Uri iconUri = null)
        {
            return Show(tableNames.Select(t => new KeyValuePair<string, int>(t, id)).ToList(), title, iconUri);
        }

        public DialogResult<HistoryResult> Show(List<KeyValuePair<string, int>> tableAndRowIds,
            string title = null,
            Uri iconUri = null)
        {
            BitmapImage icon = Images.DialogIcons.GetIcon(iconUri);

            return Show(tableAndRowIds, title, icon);
        }

        public DialogResult<HistoryResult> Show(List<KeyValuePair<string, int>> tableAndRowIds,
            string title = null,
            BitmapImage icon = null)
        {
            // The tabs are rebuilt on every call and replace those from an earlier Show on the
            // same instance.
            _tableAndRowIds = tableAndRowIds;
            InitializeTabItems();

            _response = System.Windows.Forms.DialogResult.Cancel;

            // The ExpandoObject's members are applied as window settings and give a fixed-size
            // window shown in the taskbar; a title argument overrides the Title property.
            dynamic windowSettings = new ExpandoObject();
            windowSettings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            windowSettings.ShowInTaskbar = true;
            windowSettings.Title = title ?? Title;
            windowSettings.WindowState = WindowState.Normal;
            windowSettings.ResizeMode = ResizeMode.NoResize;
            windowSettings.MinWidth = 300;

            if (icon != null)
            {
                windowSettings.Icon = icon;
            }

            // Blocks until the window closes, so _response holds the final choice when the result
            // is built.
            _windowManager.ShowDialog(this, null, windowSettings);

            // The data part is always null; only Response carries information.
            return new DialogResult<HistoryResult>(_response, null);
        }
    }
}
