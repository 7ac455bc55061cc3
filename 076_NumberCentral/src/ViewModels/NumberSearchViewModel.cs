/*
 * Loads the number ranges that are available or reserved for an operator and company, turns each
 * into a display row and shows them in a modal window. Show awaits LoadData before opening the
 * dialog, so Ranges, Numbers and NumberRangesAndReserved are filled by the time the window
 * appears. LoadData stores the company ID that GetStatusDescription compares against, so the
 * status text depends on that call order. A failed request goes to HandleAndShowErrors, which
 * passes the errors to the dialog handler under one heading.
 */
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using CommonDTO;
using NumberCentral.Contracts;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Translations;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace NumberCentral.ViewModels
{
    public class NumberSearchViewModel : Caliburn.Micro.Screen
    {
        private readonly INumberCentralClient numberClient;
        private readonly IWindowManager    windowManager;
        /// <summary>
        /// Replaced by the companyID passed to LoadData; it is used to tell reservations on this
        /// company from reservations on another.
        /// </summary>
        private int CompanyID { get; set; } = 181;
        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<NumberCount> ranges = new ObservableCollection<NumberCount>();

        public ObservableCollection<NumberCount> Ranges
        {
            get => ranges;
            set
            {
                ranges = value;
                NotifyOfPropertyChange(() => Ranges);
            }
        }

        private List<long> numbers;

        public List<long> Numbers
        {
            get => numbers;
            set
            {
                numbers = value;
                NotifyOfPropertyChange(() => Numbers);
            }
        }

        private List<NumberRangeDTO> numberRangesAndReserved;
        public NumberSearchViewModel(INumberCentralClient numberClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.numberClient    = numberClient;
            this.windowManager   = windowManager;
            this.dialogHandler = dialogHandler;

        }
        /// <summary>
        /// One display row per range, with the start number as text and the count of numbers it
        /// spans.
        /// </summary>
        public class NumberCount
        {
            public string StartNumber { get; set; }
            public Int64 Count        { get; set; }
            public string NetworkOperator { get; set; }
            public decimal? Price     { get; set; }
            public string Status { get; set; }
        }

        /// <summary>
        /// Returns an empty string for any status other than Available or Reserved. Company is read
        /// only for reserved ranges.
        /// </summary>
        public string GetStatusDescription(NumberRangeDTO range)
        {
            string result = "";
            if (range.NumberStatus == NumberStatus.Available)
            {
                result = Translation.GetTranslation("Reg. Available");
            
            } else if (range.NumberStatus == NumberStatus.Reserved && range.Company.ID == CompanyID)
            {
                result = Translation.GetTranslation("Reserved on current company");
            } else if (range.NumberStatus == NumberStatus.Reserved && range.Company.ID != CompanyID )
            {
                result = Translation.GetTranslation("Reserved on different company");
            }
            
            return result;
        }
        public async Task LoadData(int wlOperatorID, int companyID, NetworkOperator networkOperator)
        {
            CompanyID = companyID;
            var res = await numberClient.GetNumberSeriesAndReserved(wlOperatorID, CompanyID, networkOperator);
            if (res.Success)
            {
                NumberRangesAndReserved = res.Data;
                // Ranges are sorted by start number, so Numbers and the rows in Ranges follow the
                // same ascending order.
                NumberRangesAndReserved = NumberRangesAndReserved.OrderBy(x => x.RangeFrom).ToList();
                Numbers = NumberRangesAndReserved.Select(x => x.RangeFrom).ToList();

                foreach (var x in NumberRangesAndReserved)
                {
                    // New rows are added to the existing collection, which updates any bound view
                    // item by item.
                    Ranges.Add(new NumberCount
                    {
                        StartNumber = x.RangeFrom.ToString(),
                        Count = (x.RangeTo - x.RangeFrom) + 1,
                        Status = GetStatusDescription(x),
                        NetworkOperator = x.NetworkOperator.ToString().Split('.').Last(),
                        Price = x.Price

                    });
                }

            }
            else
            {
                HandleAndShowErrors(res.Errors, "Could not get numbers");
            }

        }


        /// <summary>
        /// All errors are grouped under the single message key, and each error code is converted to
        /// text.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {

            var errorDictionary = new Dictionary<string, List<Error>>();
            var errorList       = new List<Error>();
            foreach (var error in errors)
            {
                errorList.Add(new Error(error.Code.ToString(), error.Message));
            }
            errorDictionary.Add(message, errorList);
            dialogHandler.ShowErrors(errorDictionary);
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

        public void Cancel()
        {
            TryClose(null);
        }

        /// <summary>
        /// The settings object is passed to the window manager to configure a fixed-size window
        /// with a taskbar entry.
        /// </summary>
        public async Task<DialogResult<NumberSearchResult>> Show(int wlOperatorID, int companyID, NetworkOperator networkOperator, string title = null)
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStyle     = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar   = true;
            settings.WindowState     = System.Windows.WindowState.Normal;
            settings.ResizeMode      = System.Windows.ResizeMode.NoResize;
            settings.MinWidth        = 300;
            settings.Title           = "Ledige og reserverede numre";
            

            // Loading finishes before the window opens. If the request fails, the error dialog is
            // shown first and the window still opens with no rows.
            await LoadData(wlOperatorID, companyID, networkOperator);

            windowManager.ShowDialog(this, settings: settings);
            // ShowDialog's outcome is not read, so the result is always None with null data.
            return new DialogResult<NumberSearchResult>(DialogResult.None, null);
        }
    }
}
