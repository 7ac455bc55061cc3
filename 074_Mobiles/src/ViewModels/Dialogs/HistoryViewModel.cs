/*
 * Shows a modal dialog with one tab per table name and loads each table's history for a given id
 * only when needed. Show stores the id and the names, builds the tabs sorted by name, and opens
 * the window. When the user selects a tab whose history is still empty, the history for that table
 * and the stored id is fetched from the mobile service and assigned to the tab. Ok closes the
 * dialog with an OK response, which Show returns together with the result object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.PresentationClasses;
using Mobiles.Presentation;
using Telerik.Windows.Controls;
using MessageBox = System.Windows.Forms.MessageBox;
using Screen = Caliburn.Micro.Screen;

namespace Mobiles.ViewModels.Dialogs
{
    public class HistoryViewModel : Screen
    {
        private readonly IWindowManager _windowManager;
        private readonly IMobileService _mobileService;
        private System.Windows.Forms.DialogResult _response;
        private HistoryResult _data;
        /// <summary>
        /// Id passed to every history request; Show sets it before the tabs are built.
        /// </summary>
        private int _id;
        private List<string> _tableNames;
        private ObservableCollection<HistoryTabItem> _tabItems;

        private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";

        public HistoryViewModel(IWindowManager windowManager, IMobileService mobileService)
        {
            _windowManager = windowManager;
            _mobileService = mobileService;
            _data = new HistoryResult();

            Title = Translations.Translation.GetTranslation("History");
        }

        public string Title { get; set; }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public ObservableCollection<HistoryTabItem> TabItems
        {
            get { return _tabItems; }
            set
            {
                if (_tabItems == value) return;
                _tabItems = value;
                NotifyOfPropertyChange(() => TabItems);
            }
        }

        public void TabItemSelectionChanged(RadTabControl tab)
        {
            // The cast yields null if the selected item is not a HistoryTabItem, and such a
            // selection is ignored.
            var tabItem = tab.SelectedItem as HistoryTabItem;
            if (tabItem == null) return;

            if (!tabItem.HistoryData.Any())
            {
                GetTableHistory(tabItem);
            }
        }

        private void InitializeTabItems()
        {
            var list = new List<HistoryTabItem>();
            
            // Sorted with the default string comparer. For example, the names "Users" and "Phones"
            // give the tabs Phones then Users, and duplicate names give duplicate tabs.
            var sortedList = _tableNames.OrderBy(t => t);
            
            foreach (var item in sortedList)
            {
                var tab = new HistoryTabItem(item);
                list.Add(tab);
            }
            
            TabItems = new ObservableCollection<HistoryTabItem>(list);
        }
        
        /// <summary>
        /// Because this is async void, the caller does not wait. The tab's data appears when the
        /// service call completes, and exceptions are not passed back to TabItemSelectionChanged.
        /// </summary>
        private async void GetTableHistory(HistoryTabItem tabItem)
        {
            if (tabItem.HistoryData != null)
            {
                var tableHistory = await _mobileService.GetMobileHistory(tabItem.TableName, _id);
                tabItem.HistoryData = tableHistory;
            }
        }
        
        public void Ok()
        {
            _response = System.Windows.Forms.DialogResult.OK;
            TryClose(true);
        }

        public DialogResult<HistoryResult> Show(int id, List<string> tableNames, string title = null)
        {
            _id = id;
            _tableNames = tableNames;

            InitializeTabItems();
            // Reset to Cancel so that closing the window without Ok reports Cancel.
            _response = System.Windows.Forms.DialogResult.Cancel;
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title; 
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;
            _windowManager.ShowDialog(this, null, settings);
            // Built after the modal ShowDialog returns, so the response shows whether Ok was
            // pressed.
            return new DialogResult<HistoryResult>(_response, _data);
        }
    }
}
