/*
 * Runs a modal dialog that lists a company's number series and reserved numbers for one network
 * operator and returns the row the user picked. Show starts the list load, opens the window
 * through the window manager, and reads the selection back after the window closes. Ok and Cancel
 * record the response before closing. The NumberSeries and SelectedNumberSerie properties raise
 * change notifications so the bound view can follow the load and the selection.
 */
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace Mobiles.ViewModels.Dialogs
{
    public class MsisdnSearchViewModel : Screen
    {
        private readonly IMobileService _mobileService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Holds the outcome that Show returns; Ok and Cancel set it, and Show resets it to Cancel
        /// before each dialog opens.
        /// </summary>
        private System.Windows.Forms.DialogResult _responce;
        /// <summary>
        /// One result object is created in the constructor, and each call to Show fills it and
        /// returns it.
        /// </summary>
        private MsisdnSearchResult _data;
        private NumberSeriesAndReservedDTO _selectedNumberSerie = null;
        private ObservableCollection<NumberSeriesAndReservedDTO> _numberSeries = new ObservableCollection<NumberSeriesAndReservedDTO>();
        /// <summary>
        /// Base pack URI for the dialog images; Show appends the icon file name to it.
        /// </summary>
        private string _imagePath = $"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        public MsisdnSearchViewModel(IWindowManager windowManager, IMobileService mobileService)
        {
            _windowManager = windowManager;
            _mobileService = mobileService;
            _data = new MsisdnSearchResult(); 
            Title = "Number series and reserved";
        }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public string Title { get; set; }
        /// <summary>
        /// This is async void and Show does not await it, so the dialog can open while the list is
        /// still empty and fill in when the service call returns.
        /// </summary>
        private async void GetNumberSeries(int companyId, NetworkOperator networkOperator)
        {
            // Clearing first empties the current view at once, so rows from an earlier call are
            // not shown while the new call is pending.
            NumberSeries.Clear();
            List<NumberSeriesAndReservedDTO> numberSeries;
            try
            {
                numberSeries = await _mobileService.GetNumberSeriesAndReserved(companyId, networkOperator);
            }
            catch (Exception)
            {
                // The list stays empty when the service call fails.
                System.Windows.MessageBox.Show("Kunne ikke hente nummerserier.", Title, System.Windows.MessageBoxButton.OK);
                return;
            }
            // Replaces the collection instead of adding to it, so the setter raises one change
            // notification that rebinds the view.
            NumberSeries = new ObservableCollection<NumberSeriesAndReservedDTO>(numberSeries);
        }

        public ObservableCollection<NumberSeriesAndReservedDTO> NumberSeries
        {
            get => _numberSeries;
            set
            {
                if (_numberSeries == value) return;
                _numberSeries = value;
                NotifyOfPropertyChange(() => NumberSeries);
            }
        }

        public NumberSeriesAndReservedDTO SelectedNumberSerie
        {
            get => _selectedNumberSerie;
            set
            {
                if (_selectedNumberSerie == value) return;
                _selectedNumberSerie = value;
                NotifyOfPropertyChange(() => SelectedNumberSerie);
            }
        }
        /// <summary>
        /// The clicked row is not used here; the result takes the row from SelectedNumberSerie,
        /// which the view keeps in step with the grid.
        /// </summary>
        public void RowDoubleClick(NumberSeriesAndReservedDTO numberSerie)
        {
            Ok();
        }
        public void Ok()
        {
            _responce = System.Windows.Forms.DialogResult.OK;
            TryClose(true);
        }

        public void Cancel()
        {
            _responce = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }

        public DialogResult<MsisdnSearchResult> Show(int companyId, NetworkOperator networkOperator, string title = null)
        {
            GetNumberSeries(companyId, networkOperator);
            // Defaulting to Cancel means that closing the window any way other than Ok, such as
            // the title-bar close button, reports Cancel.
            _responce = System.Windows.Forms.DialogResult.Cancel;
            // The window manager reads these window settings from the expando object's members.
            dynamic window = new System.Dynamic.ExpandoObject();
            window.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            window.Title = title == null ? Title : title;
            window.WindowState = System.Windows.WindowState.Normal;
            window.ResizeMode = System.Windows.ResizeMode.NoResize;
            window.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            var res = _windowManager.ShowDialog(this, null, window);
            // Copied after the modal call returns, so the selection is recorded whether the user
            // confirmed or cancelled; callers must check the response.
            _data.SelectedNumberSerie = _selectedNumberSerie;
            return new DialogResult<MsisdnSearchResult>(_responce, _data);
        }
    }
}
