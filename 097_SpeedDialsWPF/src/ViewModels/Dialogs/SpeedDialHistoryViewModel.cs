/*
 * Shows a modal, resizable history window for one record, identified by CompanyId and Id. Show
 * stores the ids, starts the asynchronous load and then blocks in the window manager until the
 * window closes. LoadData fills two separate copies of the fetched history plus the distinct
 * column names. Afterwards, changing the filter toggle or the selected column rebuilds
 * FilteredHistories from the full Histories list. The result is Cancel unless Ok ran before the
 * window closed.
 */
using Caliburn.Micro;
using CommonDTO;
using CommonDTO.Filters;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using WPFDialogs.Images;
using WpfControls;
using WpfControls.Layout;
using System.Linq;

namespace SpeedDialsWPF.ViewModels.Dialogs
{
    public class SpeedDialHistoryViewModel : Caliburn.Micro.Screen
    {
        readonly IWindowManager windowManager;
        readonly ISpeedDialService speedDialService;

        public SpeedDialHistoryViewModel(IWindowManager windowManager, ISpeedDialService speedDialService)
        {
            this.windowManager = windowManager;
            this.speedDialService = speedDialService;
        }

        public string Title { get; set; }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public ITranslateView TranslateView { get; set; }

        /// <summary>
        /// Holds the full fetched set and is never narrowed; FilterHistory always rebuilds the grid
        /// collection from it.
        /// </summary>
        public ObservableCollection<SpeedDialHistory> Histories
        {
            get => histories;
            set
            {
                if (histories == value) return;
                histories = value;
                NotifyOfPropertyChange(() => Histories);
            }
        }

        public ObservableCollection<SpeedDialHistory> FilteredHistories
        {
            get => filteredHistories;
            set
            {
                if (filteredHistories == value) return;
                filteredHistories = value;
                NotifyOfPropertyChange(() => FilteredHistories);
            }
        }

        /// <summary>
        /// Setting this re-runs FilterHistory before the change notification, so bound views see
        /// the new filtered list immediately.
        /// </summary>
        public bool FilterByColumnName
        {
            get => filterByColumnName;
            set
            {
                if (filterByColumnName == value) return;
                filterByColumnName = value;
                FilterHistory();
                NotifyOfPropertyChange(() => FilterByColumnName);
            }
        }

        public ObservableCollection<string> ColumnNames
        {
            get => columnNames;
            set
            {
                if (columnNames == value) return;
                columnNames = value;
                NotifyOfPropertyChange(() => ColumnNames);
            }
        }

        /// <summary>
        /// A change re-filters only when FilterByColumnName is true; otherwise FilterHistory just
        /// restores the full list.
        /// </summary>
        public string SelectedColumn
        {
            get => selectedColumn;
            set
            {
                if (selectedColumn == value) return;
                selectedColumn = value;
                FilterHistory();
                NotifyOfPropertyChange(() => SelectedColumn);
            }
        }

        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
            }
        }

        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        /// <summary>
        /// Matching uses exact string equality on ColumnName. A null SelectedColumn therefore keeps
        /// only rows whose ColumnName is also null, and enabling the filter with nothing selected
        /// usually yields an empty grid.
        /// </summary>
        public void FilterHistory()
        {
            if (!FilterByColumnName)
            {
                FilteredHistories = new ObservableCollection<SpeedDialHistory>(histories);
                return;
            }
            var items = Histories.Where(x => x.ColumnName == SelectedColumn).ToList();
            FilteredHistories = new ObservableCollection<SpeedDialHistory>(items);
        }

        /// <summary>
        /// As an async void method it runs only to its first await before Show continues, so the
        /// window normally opens empty and fills in when the service answers. Only the
        /// PaginationFilter(1, 100) request is made. On a failed response the method returns
        /// silently and leaves the collections unchanged.
        /// </summary>
        public async void LoadData()
        {
            var filter = new PaginationFilter(1, 100);
            var response = await speedDialService.GetHistories(CompanyId, Id, filter);
            if (!response.Success) return;
            // Both collections get their own copy of response.Data, so replacing FilteredHistories
            // never alters Histories.
            FilteredHistories = new ObservableCollection<SpeedDialHistory>(response.Data);
            Histories = new ObservableCollection<SpeedDialHistory>(response.Data);
            // Builds the column choices for the filter from the loaded rows, one entry per
            // distinct ColumnName.
            var columns = response.Data.Select(x => x.ColumnName).Distinct().ToList();
            ColumnNames = new ObservableCollection<string>(columns);
            // TranslateView is dereferenced here without a check, so it must be assigned before
            // the data arrives.
            TranslateView.TranslateNow();
        }

        private string selectedColumn;
        private bool filterByColumnName;
        private ObservableCollection<SpeedDialHistory> histories = new ObservableCollection<SpeedDialHistory>();
        private ObservableCollection<SpeedDialHistory> filteredHistories = new ObservableCollection<SpeedDialHistory>();
        private ObservableCollection<string> columnNames = new ObservableCollection<string>();
        private DialogResult _response;
        private int companyId;
        private int id;

        /// <summary>
        /// Recording OK before TryClose lets Show return it once the modal call ends.
        /// </summary>
        public void Ok()
        {
            _response = DialogResult.OK;
            TryClose(true);
        }

        /// <summary>
        /// The ids are assigned before LoadData starts, because the query reads them from the
        /// properties.
        /// </summary>
        public DialogResult Show(int companyId, int id, string title = null)
        {
            Id = id;
            CompanyId = companyId;
            if (title == null)
            {
                title = Translations.Translation.GetTranslation("History");
            }
            LoadData();
            // Cancel is the default, kept when the window is closed any way other than through Ok.
            _response = DialogResult.Cancel;
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.CanResize;
            settings.MinWidth = 300;
            var icon = DialogIcons.GetIcon(DialogImage.Information);
            // The icon is set only when one is found, leaving the window manager's default
            // otherwise.
            if (icon != null) settings.Icon = icon;
            // This call blocks until the window closes, so _response is read only after the user
            // is done.
            windowManager.ShowDialog(this, null, settings);
            return _response;
        }
    }
}
