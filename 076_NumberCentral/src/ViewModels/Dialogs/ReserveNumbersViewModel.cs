/*
 * Shows a modal dialog in which the user reserves a set of numbers for a company. Show first
 * awaits LoadData, which fetches the operator's companies, preselects one, takes the given numbers
 * and sets the From/To bounds and a default release date. It then opens the window through
 * Caliburn.Micro's window manager. Ok stamps the release date on each number and sends them to the
 * reservation client. On success it stores the returned data and closes; on failure it reports the
 * errors and keeps the dialog open. Ok and Cancel set the shared response field, which Show reads
 * together with data after the window closes.
 */
using ApiClients.CompanyAPI;
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Translations;
using WPFDialogs.Interfaces;

namespace NumberCentral.ViewModels.Dialogs
{
    public class ReserveNumbersViewModel : Caliburn.Micro.Screen
    {
        // --- 1. FIELDS ---
        private readonly IWindowManager windowManager;
        private readonly IERPCompanyClient companyClient;
        private readonly INumberCentralClient numberCentralClient;
        private readonly IDialogHandler dialogHandler;

        // Data & State
        private List<CompanyDTO> companies;
        private CompanyDTO selectedCompany;
        private NumberRangeDTO range;
        private List<NumberDTO> numbers;
        private List<NumberDTO> allNumbers;

        // Range Inputs
        private long from;
        private long to;
        private decimal? price;
        private DateTime? releaseDate;

        // Dialog Result Data
        private ReserveResult data = new ReserveResult();
        /// <summary>
        /// Stays None unless Ok or Cancel runs, so Show then returns None with the empty
        /// ReserveResult created above.
        /// </summary>
        private DialogResult response = DialogResult.None;

        // --- 2. CONSTRUCTOR ---
        public ReserveNumbersViewModel(
            INumberCentralClient numberClient,
            IWindowManager windowManager,
            IERPCompanyClient companyClient,
            IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.companyClient = companyClient;
            this.numberCentralClient = numberClient;
            this.dialogHandler = dialogHandler;
        }

        // --- 3. LOGIC METHODS ---
        public async void Ok()
        {
            // Checked before anything is sent, so the reservation call always has a company ID.
            if (SelectedCompany == null)
            {
                System.Windows.MessageBox.Show("Please select a company", "Reserve", MessageBoxButton.OK);
                return;
            }

            response = DialogResult.OK;

            List<NumberDTO> reqNumbers = new List<NumberDTO>();
            // Each number object is changed in place, and Numbers holds the same list the caller
            // passed to Show, so the caller's objects also get the new release date.
            foreach (var number in Numbers)
            {
                number.ReservedReleaseDate = this.ReleaseDate;
                reqNumbers.Add(number);
            }
            // Sends every selected number in one request under the chosen company's ID; the result
            // carries Success, Data and Errors.
            var res = await numberCentralClient.ReserveNumbers(reqNumbers, SelectedCompany.ID);

            if (res.Success)
            {
                System.Windows.MessageBox.Show("Numbers successfully reserved", "Success", MessageBoxButton.OK);
                // data is replaced only on success, so a failed attempt leaves Show returning the
                // empty default result.
                data = new ReserveResult(res.Data);
                this.TryClose(true);
            }
            else
            {
                // The dialog stays open here, so the user can change the company or date and press
                // Ok again.
                HandleAndShowErrors(res.Errors, "Could not reserve numbers");
            }
        }

        /// <summary>
        /// Puts every error under one heading key, the given message, and turns each numeric code
        /// into a string for the error dialog.
        /// </summary>
        public void HandleAndShowErrors(List<CommonDTO.ErrorDTO> errors, string message)
        {
            Dictionary<string, List<WPFDialogs.Presentation.Error>> e = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            List<WPFDialogs.Presentation.Error> m = new List<WPFDialogs.Presentation.Error>();
            errors.ForEach(x => m.Add(new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message)));
            e.Add(message, m);
            dialogHandler.ShowErrors(e, null);
        }

        /// <summary>
        /// Only Name, ID and IsActive are copied from each company returned by the company client,
        /// so other fields stay at their defaults in the list the view binds to.
        /// </summary>
        public async Task LoadData(List<NumberDTO> numbers, List<NumberDTO> allNumbers, int companyID, int wlOperatorID)
        {
            var companyList = await companyClient.GetCompanies(wlOperatorID, false);
            Companies = new List<CompanyDTO>();
            companyList.ForEach(company =>
                Companies.Add(new CompanyDTO()
                {
                    Name = company.Name,
                    ID = company.ID,
                    IsActive = company.IsActive
                })
            );
            // A companyID of 0 means no preselected company; an ID not in the loaded list also
            // leaves SelectedCompany null, which Ok then asks the user to choose.
            this.SelectedCompany = companyID == 0 ? null : Companies.Where(x => x.ID == companyID).FirstOrDefault();
            this.Numbers = numbers;
            this.AllNumbers = allNumbers;
            // From and To are the lowest and highest MSISDN in the selection; for numbers 4670,
            // 4612 and 4655 they become 4612 and 4670. An empty list leaves both at 0.
            this.From = numbers.OrderBy(x => x.MSISDN).FirstOrDefault()?.MSISDN ?? 0;
            this.To = numbers.OrderBy(x => x.MSISDN).LastOrDefault()?.MSISDN ?? 0;
            // Defaults to fourteen days after the current local time, including the time of day;
            // the user can change it before pressing Ok.
            this.ReleaseDate = DateTime.Now.AddDays(14);
        }

        /// <summary>
        /// Gives keyboard focus to whatever element the view passes in.
        /// </summary>
        public void UpdateFocus(System.Windows.FrameworkElement element)
        {
            element.Focus();
        }

        /// <summary>
        /// Leaves data at its default, so Show returns Cancel with an empty ReserveResult.
        /// </summary>
        public void Cancel()
        {
            response = DialogResult.Cancel;
            this.TryClose(true);
        }

        // --- 4. PROPERTIES ---
        public List<NumberDTO> Numbers
        {
            get { return numbers; }
            // Each setter raises a change notification so the bound view refreshes when LoadData
            // assigns the value.
            set
            {
                numbers = value;
                this.NotifyOfPropertyChange(() => Numbers);
            }
        }

        public List<NumberDTO> AllNumbers
        {
            get { return allNumbers; }
            set
            {
                allNumbers = value;
                this.NotifyOfPropertyChange(() => AllNumbers);
            }
        }

        public DateTime? ReleaseDate
        {
            get { return releaseDate; }
            set
            {
                releaseDate = value;
                this.NotifyOfPropertyChange(() => ReleaseDate);
            }
        }

        public decimal? Price
        {
            get { return price; }
            set
            {
                price = value;
                this.NotifyOfPropertyChange(() => Price);
            }
        }

        public NumberRangeDTO Range
        {
            get { return range; }
            set
            {
                range = value;
                this.NotifyOfPropertyChange(() => Range);
            }
        }

        public long From
        {
            get { return from; }
            set
            {
                from = value;
                this.NotifyOfPropertyChange(() => From);
            }
        }

        public long To
        {
            get { return to; }
            set
            {
                to = value;
                this.NotifyOfPropertyChange(() => To);
            }
        }

        public CompanyDTO SelectedCompany
        {
            get { return selectedCompany; }
            set
            {
                selectedCompany = value;
                this.NotifyOfPropertyChange(() => SelectedCompany);

            }
        }

        public List<CompanyDTO> Companies
        {
            get { return companies; }
            set
            {
                companies = value;
                this.NotifyOfPropertyChange(() => Companies);

            }
        }

        /// <summary>
        /// Each label is looked up through Translation every time the view reads it.
        /// </summary>
        public string CompanyStr { get { return Translation.GetTranslation("Company:"); } }
        public string ReleaseStr { get { return Translation.GetTranslation("Release Date:"); } }
        public string FromStr { get { return Translation.GetTranslation("From:"); } }
        public string ToStr { get { return Translation.GetTranslation("To:"); } }
        public string PriceStr { get { return Translation.GetTranslation("Price:"); } }
        public string CancelStr { get { return Translation.GetTranslation("Cancel"); } }

        public async Task<DialogResult<ReserveResult>> Show(List<NumberDTO> numbers, List<NumberDTO> allNumbers, int companyId, int wlOperatorID, string title = null)
        {
            // Caliburn.Micro takes the window settings as a name–value dictionary, which
            // ExpandoObject provides, and applies each entry to the window it creates.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = "Reserve";

            // Awaited before the window opens, so the companies, selection and bounds are already
            // set when the view first binds.
            await LoadData(numbers, allNumbers, companyId, wlOperatorID);

            // Returns only after the dialog closes, so response and data already hold their final
            // values on the next line.
            windowManager.ShowDialog(this, null, settings);

            return new DialogResult<ReserveResult>(response, data);
        }
    }
}
