/*
 * A dialog screen that lists the numbers to withhold and, when confirmed, sends them to the
 * number-central client. Show fills Range, Numbers and AllNumbers, works out the From/To bounds
 * from Numbers, and then opens the window modally through the window manager. Ok then posts the
 * current Numbers list. It closes the dialog only when the client returns a non-null response.
 * Show returns after the window closes, carrying DialogResult.None and the WithholdResult created
 * in the constructor.
 */
using ApiClients.CompanyAPI;
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.CSharp.RuntimeBinder;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
namespace NumberCentral.ViewModels.Dialogs
{
    public class WithholdNumberViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly IERPCompanyClient companyClient;
        private readonly INumberCentralClient numberCentralClient;
        /// <summary>
        /// Created once in the constructor and handed back by every call to Show.
        /// </summary>
        private WithholdResult data;
        private NumberRangeDTO range;
        private List<NumberDTO> numbers;
        private List<NumberDTO> allNumbers;
        /// <summary>
        /// These are nullable so that an empty Numbers list can leave both bounds unset.
        /// </summary>
        private long? from;
        private long? to;

        public WithholdNumberViewModel(INumberCentralClient numberClient, IWindowManager windowManager, IERPCompanyClient companyClient)
        {
            this.data = new WithholdResult();
            this.windowManager = windowManager;
            this.companyClient = companyClient;
            this.numberCentralClient = numberClient;
        }

        /// <summary>
        /// Sends whatever Numbers holds when the user clicks. A null response counts as failure, so
        /// the dialog stays open and the user can try again or cancel.
        /// </summary>
        public async void Ok()
        {
            var reqNumbers = Numbers;
            var res = await numberCentralClient.WithholdNumbers(reqNumbers);

            if (res != null)
            {
                System.Windows.MessageBox.Show("Number successfully withheld", "Success");
                TryClose();
            }
            else
                System.Windows.MessageBox.Show("Something went wrong", "Error");
        }
        public void Cancel()
        {
            TryClose();
        }

        public NumberRangeDTO Range
        {
            get { return range; }
            set
            {
                range = value;
                NotifyOfPropertyChange(() => Range);
            }
        }

        public List<NumberDTO> Numbers
        {
            get { return numbers; }
            set
            {
                numbers = value;
                NotifyOfPropertyChange(() => Numbers);
            }
        }

        public List<NumberDTO> AllNumbers
        {
            get { return allNumbers; }
            set
            {
                allNumbers = value;
                NotifyOfPropertyChange(() => AllNumbers);
            }
        }

        public string FromStr
        {
            get { return Translations.Translation.GetTranslation("From"); }
        }

        public string ToStr
        {
            get { return Translations.Translation.GetTranslation("To"); }
        }

        public string CancelStr
        {
            get { return Translations.Translation.GetTranslation("Cancel"); }
        }

        public long? From
        {
            get { return from; }
            set
            {
                from = value;
                NotifyOfPropertyChange(() => From);
            }
        }

        public long? To
        {
            get { return to; }
            set
            {
                to = value;
                NotifyOfPropertyChange(() => To);
            }
        }

        /// <summary>
        /// All bound properties are assigned before ShowDialog so the view has its values when it
        /// first binds.
        /// </summary>
        public DialogResult<WithholdResult> Show(NumberRangeDTO range, List<NumberDTO> numbers, List<NumberDTO> allNumbers, string title = null)
        {
            // The window manager applies each ExpandoObject member as a property of the created
            // window. That gives a fixed-size, taskbar-visible window titled "Withhold"; the title
            // parameter is not applied here.
            dynamic setting = new System.Dynamic.ExpandoObject();
            setting.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            setting.ShowInTaskbar = true;
            setting.WindowState = System.Windows.WindowState.Normal;
            setting.ResizeMode = System.Windows.ResizeMode.NoResize;
            setting.MinWidth = 300;
            setting.Title = "Withhold";
            Range = range;
            Numbers = numbers;
            // Each bound takes the MSISDN of the first and last entry after sorting; an empty
            // list leaves both bounds null.
            From = numbers.OrderBy(x => x.MSISDN).FirstOrDefault()?.MSISDN;
            // For MSISDNs 300, 100 and 200, From becomes 100 and To becomes 300.
            To = numbers.OrderBy(x => x.MSISDN).LastOrDefault()?.MSISDN;
            AllNumbers = allNumbers;
            // This call blocks until the window closes, either through Ok succeeding, through
            // Cancel, or by the user closing the window.
            windowManager.ShowDialog(this, null, setting);


            return new DialogResult<WithholdResult>(System.Windows.Forms.DialogResult.None, data);
        }
    }
}
