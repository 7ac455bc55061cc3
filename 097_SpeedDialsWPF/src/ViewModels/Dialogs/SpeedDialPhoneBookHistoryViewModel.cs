/*
 * Backs a resizable dialog that shows a phone book's change history and can narrow it to one
 * column. Show stores the company and phone book ids and starts LoadData without awaiting it, so
 * the window opens while the service call runs. When the call completes, LoadData fills the full
 * list, the displayed list and the distinct column names. Toggling FilterByColumnName or choosing
 * a SelectedColumn rebuilds the displayed list from the full one. Show returns OK only if Ok
 * closed the dialog and Cancel otherwise.
 */
using Caliburn.Micro;
using CommonDTO.Filters;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs;
using WPFDialogs.Images;
using System.Windows.Controls;
using WpfControls.Layout;
using WindowManager = Caliburn.Micro.WindowManager;
using Translations;

namespace SpeedDialsWPF.ViewModels.Dialogs
{
    internal class SpeedDialPhoneBookHistoryViewModel : Screen
    {
        #region Properties
        public string Title { get; set; }
        public Theme TelerikTheme => StyleManager.ApplicationTheme;
        public ITranslateView TranslateView { get; set; }


        /// <summary>
        /// Holds every loaded record. filteredHistories is the list actually displayed and is
        /// always rebuilt as a new collection from this one, never edited in place.
        /// </summary>
        private ObservableCollection<SpeedDialPhoneBookHistory> histories = new ObservableCollection<SpeedDialPhoneBookHistory>();
        private ObservableCollection<SpeedDialPhoneBookHistory> filteredHistories = new ObservableCollection<SpeedDialPhoneBookHistory>();
        private ObservableCollection<string> columnNames = new ObservableCollection<string>();
        /// <summary>
        /// Set to Cancel by Show before the window opens and changed to OK only by Ok, so this is
        /// the value Show returns after the dialog closes.
        /// </summary>
        private System.Windows.Forms.DialogResult _response = new System.Windows.Forms.DialogResult();
        private readonly IWindowManager windowManager;
        private readonly ISpeedDialPhoneBookService phoneBookService;
        private bool filterByColumnName;

        private string selectedColumn;


        public ObservableCollection<SpeedDialPhoneBookHistory> Histories
        {
            get { return histories; }
            set
            {
                if (histories == value) return;
                histories = value;
                NotifyOfPropertyChange(() => Histories);
            }
        }
        public ObservableCollection<SpeedDialPhoneBookHistory> FilteredHistories
        {
            get { return filteredHistories; }
            set
            {
                if (filteredHistories == value) return;
                filteredHistories = value;
                NotifyOfPropertyChange(() => FilteredHistories);
            }
        }
        /// <summary>
        /// The setter refilters before raising change notification, so bindings see the rebuilt
        /// FilteredHistories by the time the flag change is announced.
        /// </summary>
        public bool FilterByColumnName
        {
            get { return filterByColumnName; }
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
            get { return columnNames; }
            set
            {
                if (columnNames == value) return;
                columnNames = value;
                NotifyOfPropertyChange(() => ColumnNames);
            }
        }

        public string SelectedColumn
        {
            get { return selectedColumn; }
            set
            {
                if (selectedColumn == value) return;
                selectedColumn = value;
                FilterHistory();
                NotifyOfPropertyChange(() => SelectedColumn);
            }
        }

        private int companyId;

        public int CompanyId
        {
            get { return companyId; }
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
            }
        }
        private int id;

        public int Id
        {
            get { return id; }
            set
            {
                if (id == value) return;
                id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }
        #endregion

        #region Constructors
        public SpeedDialPhoneBookHistoryViewModel(IWindowManager windowManager, ISpeedDialPhoneBookService phoneBookService)
        {
            this.windowManager = windowManager;
            this.phoneBookService = phoneBookService;
        }



        #endregion

        #region Methods
        /// <summary>
        /// With the filter off, every record is copied. With it on, only records whose ColumnName
        /// equals SelectedColumn are kept. For example, records for "Name", "Number" and "Name"
        /// with SelectedColumn "Name" leave two, and a null SelectedColumn matches only records
        /// whose ColumnName is null.
        /// </summary>
        public void FilterHistory()
        {
            if (!FilterByColumnName)
            {
                FilteredHistories = new ObservableCollection<SpeedDialPhoneBookHistory>(histories);
            }
            else
            {

                var histories = Histories.Where(x => x.ColumnName == SelectedColumn).ToList();
                FilteredHistories = new ObservableCollection<SpeedDialPhoneBookHistory>(histories);
            }
        }
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions. It expects
        /// CompanyId and Id to be set first and TranslateView to be assigned before the call
        /// completes.
        /// </summary>
        public async void LoadData()
        {
            // Only the first page of 100 records is requested. Later pages are never fetched, so
            // at most 100 entries appear.
            var filter = new PaginationFilter(1, 100);

            var response = await phoneBookService.GetHistories(CompanyId, Id, filter);
            // On failure nothing is changed or reported, and the dialog keeps whatever lists it
            // already had.
            if (!response.Success) return;
            // Both lists are reset to the full data without applying the current filter, even if
            // FilterByColumnName is already on.
            FilteredHistories = new ObservableCollection<SpeedDialPhoneBookHistory>(response.Data);
            Histories = new ObservableCollection<SpeedDialPhoneBookHistory>(response.Data);
            // Distinct keeps first-occurrence order, so column values "Name", "Number", "Name"
            // give the choices "Name" and "Number".
            var columns = response.Data.Select(x=> x.ColumnName).Distinct().ToList();
            ColumnNames = new ObservableCollection<string>(columns);
            TranslateView.TranslateNow();
        }

      
        public void Ok()
        {
            // Records the OK result before closing, because Show reads _response only after
            // ShowDialog returns.
            _response = System.Windows.Forms.DialogResult.OK;
            TryClose(true);
        }

        /// <summary>
        /// Show the dialog
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="id"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult Show(int companyId, int id, string title = null)
        {
            Id = id;
            CompanyId = companyId;
            // A null title is replaced with the translated history caption, so the fallback to the
            // Title property below never takes effect.
            if (title == null)
            {
                title = Translation.GetTranslation("History");
            }
            LoadData();
            // Defaults to Cancel so that closing the window in any way other than Ok reports
            // Cancel.
            _response = System.Windows.Forms.DialogResult.Cancel;
            // An ExpandoObject serves as Caliburn's settings bag, and the window manager copies
            // each property onto the created window.
            dynamic window = new System.Dynamic.ExpandoObject();
            window.WindowStyle = WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            window.Title = title ?? this.Title;
            window.WindowState = WindowState.Normal;
            window.ResizeMode = ResizeMode.CanResize;
            window.MinWidth = 300;
            System.Windows.Media.Imaging.BitmapImage icon = DialogIcons.GetIcon(DialogImage.Message);
            if (icon != null)
                window.Icon = icon;

            // ShowDialog runs modally and returns only after the window closes, so _response
            // reflects how the user left the dialog.
            windowManager.ShowDialog(this, null, window);

            return _response;
        }
        #endregion
    }
}
