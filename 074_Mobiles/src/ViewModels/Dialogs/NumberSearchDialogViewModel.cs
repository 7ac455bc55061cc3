/*
 * Loads number ranges for one company and network operator from the number-central client, turns
 * each range into a display row and shows the rows in a modal dialog where a row can be picked by
 * double-click. Show runs LoadData first and opens the window only when loading succeeds. It then
 * returns the shared result field, which RowDoubleClick fills before closing. LoadData must run
 * before GetStatusDescription, because it stores the company ID that the status text is compared
 * against. Load failures go to the dialog handler as one group of errors under a translated
 * heading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using CommonDTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using NumberCentral.Dialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace Mobiles.ViewModels.Dialogs
{
    public class NumberSearchDialogViewModel : Screen
    {
        private readonly INumberCentralClient numberClient;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Set by LoadData; GetStatusDescription compares each reserved range's company against it.
        /// </summary>
        private int CompanyID;

        public NumberSearchDialogViewModel(INumberCentralClient numberClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.numberClient = numberClient;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
        }
        private List<NumberRangeDTO> numberRangesAndReserved;
        /// <summary>
        /// Returns translated text for Available, or for Reserved on this company or another one;
        /// any other status gives an empty string. Reserved ranges are expected to carry a Company,
        /// whose ID is read here.
        /// </summary>
        public string GetStatusDescription(NumberRangeDTO range)
        {
            string status = "";

            if (range.NumberStatus == NumberStatus.Available)
            {
                status = Translations.Translation.GetTranslation("Available");
            }
            else if (range.NumberStatus == NumberStatus.Reserved && range.Company.ID == CompanyID)
            {
                status = Translations.Translation.GetTranslation("Reserved on current company");
            }
            else if (range.NumberStatus == NumberStatus.Reserved && range.Company.ID != CompanyID)
            {
                status = Translations.Translation.GetTranslation("Reserved on different company");
            }

            return status;
        }

        ObservableCollection<NumberCount> ranges = new ObservableCollection<NumberCount>();

        NumberCount selectedNumberRange = new();
        private List<long> numbers;

        public NumberCount SelectedNumberRange
        {
            get => selectedNumberRange;
            set
            {
                selectedNumberRange = value;
                NotifyOfPropertyChange(() => SelectedNumberRange);
            }
        }

        public void RowDoubleClick(object sender, RoutedEventArgs e)
        {
            // Only the first number of the selected range is returned, parsed back from the
            // StartNumber string. The OK result is stored before Ok closes the window so that Show
            // can return it.
            NumberSearchResult Result = new NumberSearchResult() { SelectedNumber = long.Parse(SelectedNumberRange.StartNumber) };
            result = new DialogResult<NumberSearchResult>(System.Windows.Forms.DialogResult.OK, Result);
            Ok();
        }

        public ObservableCollection<NumberCount> Ranges
        {
            get => ranges;
            set
            {
                ranges = value;
                NotifyOfPropertyChange(() => Ranges);
            }
        }

        /// <summary>
        /// Rows are added to the existing Ranges collection, so a second call adds to the rows from
        /// the first one.
        /// </summary>
        public async Task<bool> LoadData(int WlOperatorID, int company, NetworkOperator networkOperator)
        {

            CompanyID = company;
            ResponseDTO<List<NumberRangeDTO>> res = await numberClient.GetNumberSeriesAndReserved(WlOperatorID, CompanyID, networkOperator);
            if (res.Success)
            {
                NumberRangesAndReserved = res.Data;
                // Orders by start number, and ranges with the same start number by the numeric
                // order of their status enum values.
                NumberRangesAndReserved = NumberRangesAndReserved.OrderBy(x => x.RangeFrom).ThenBy(x => x.NumberStatus).ToList();
                Numbers = NumberRangesAndReserved.Select(x => x.RangeFrom).ToList();

                foreach (NumberRangeDTO r in NumberRangesAndReserved)
                {
                    // Count includes both ends of the range: RangeFrom 1000 and RangeTo 1009 give
                    // 10. The operator text keeps only the part after the last dot.
                    Ranges.Add(new NumberCount()
                    {
                        StartNumber = r.RangeFrom.ToString(),
                        Count = r.RangeTo - r.RangeFrom + 1,
                        Status = GetStatusDescription(r),
                        NetworkOperator = r.NetworkOperator.ToString().Split('.').Last(),
                        Price = r.Price
                    });

                }

                // Orders by the translated status string, so the order of the groups follows the
                // wording of the translations. OrderBy is stable, so rows within a group keep
                // their start-number order. Assigning a new collection raises the Ranges change
                // notification.
                List<NumberCount> ordred = Ranges.OrderBy(x => x.Status).ToList();

                Ranges = new ObservableCollection<NumberCount>(ordred);

                return true;
            }
            else
            {
                HandleAndShowErrors(res.Errors, Translations.Translation.GetTranslation("Could not get numbers"));
                return false;

            }
        }

        /// <summary>
        /// Stays null unless a row was double-clicked, so a failed load or a cancelled dialog
        /// returns null from Show.
        /// </summary>
        private DialogResult<NumberSearchResult> result;
        public class NumberCount
        {
            [DisplayName("Start Number")]
            public string StartNumber { get; set; }

            [DisplayName("Count")]
            public long Count { get; set; }

            [DisplayName("Status")]
            public string Status { get; set; }

            [DisplayName("Network Operator")]
            public string NetworkOperator { get; set; }

            [DisplayName("Price")]
            public decimal? Price { get; set; }
        }
        public void Ok()
        {
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose();
        }
        /// <summary>
        /// Each ErrorDTO becomes an Error made from its code as text and its message, and all of
        /// them are listed under the single heading given in message.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            Dictionary<string, List<Error>> errorsDict = new();
            List<Error> translatedErrorsList = new();
            foreach (ErrorDTO err in errors)
            {
                translatedErrorsList.Add(new Error(err.Code.ToString(), err.Message));
            }
            errorsDict.Add(message, translatedErrorsList);
            dialogHandler.ShowErrors(errorsDict, null);
        }


        public List<long> Numbers
        {
            get => numbers;
            set
            {
                numbers = value;
                NotifyOfPropertyChange(() => Numbers);

            }
        }

        public List<NumberRangeDTO> NumberRangesAndReserved
        {
            get => numberRangesAndReserved;
            set
            {
                numberRangesAndReserved = value;
                NotifyOfPropertyChange(() => NumberRangesAndReserved);

            }
        }
        /// <summary>
        /// The integer networkOperator is cast to the NetworkOperator enum. If loading fails, the
        /// window is not shown and the current result is returned. Otherwise the result is read
        /// after the modal dialog closes.
        /// </summary>
        public async Task<DialogResult<NumberSearchResult>> Show(int wlOperatorID, int company, int networkOperator, string title = null)
        {
            bool loadSuccess = await LoadData(wlOperatorID, company, (NetworkOperator)networkOperator);

            if (!loadSuccess)
            {
                return result;
            }

            // The window manager applies these dynamic members as settings on the dialog window.
            dynamic settings = new ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;

            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;


            settings.Title = Translations.Translation.GetTranslation("Available and reserved numbers");
            windowManager.ShowDialog(this, null, settings);


            return result;

        }
    }


}
