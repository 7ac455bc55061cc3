/*
 * Drives a modal dialog that reserves a set of numbers for a chosen company until a release date.
 * Show first awaits LoadData, which fills the company list, may preselect a company and sets a
 * default release date, and then opens the window through the window manager. Ok stamps the
 * release date on every number and sends them to the number client. On success it stores the
 * returned numbers in a shared result object and closes the window; on failure it shows the errors
 * and leaves the dialog open. Show returns that result object once the window closes.
 */
using ApiClients.CompanyAPI;
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using CommonDTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using System.Windows;
using System.Windows.Controls;

namespace NumberCentral.ViewModels.Dialogs
{
    public class SalesReserveDialogViewModel : Screen
    {
        IWindowManager windowManager;
        ApiClients.CompanyAPI.IERPCompanyClient companyClient;
        ApiClients.NumberCentralAPI.INumberCentralClient numberCentralClient;
        IDialogHandler dialogHandler;
        int wlOperatorID;

        List<CompanyDTO> companies;
        private CompanyDTO selectedCompany;
        private List<NumberDTO> numbers;
        private DateTime releaseDate;

        /// <summary>
        /// Holds the reserved numbers for Show to return. ReservedNumbers stays null unless a
        /// reservation succeeds, so callers must check it.
        /// </summary>
        ReserveResult data = new ReserveResult();


        public SalesReserveDialogViewModel(int wlOperatorID, INumberCentralClient numberClient, IWindowManager windowManager, IERPCompanyClient companyClient, IDialogHandler dialogHandler)
        {
            this.wlOperatorID = wlOperatorID;
            data = new ReserveResult();
            this.windowManager = windowManager;
            this.companyClient = companyClient;
            this.numberCentralClient = numberClient;
            this.dialogHandler = dialogHandler;
        }


        /// <summary>
        /// Async void because Caliburn.Micro calls it as a view action; nothing awaits it.
        /// SelectedCompany is dereferenced, so nothing is reserved until a company is selected.
        /// </summary>
        public async void Ok()
        {
            if (this.SelectedCompany == null)
            {
                return;
            }
            // Numbers is the same list the caller passed to Show, so these writes change the
            // caller's objects even if the reservation then fails.
            foreach (var number in Numbers)
            {
                number.ReservedReleaseDate = this.ReleaseDate;
            }
            var res = await this.numberCentralClient.ReserveNumbers(Numbers, this.SelectedCompany.ID);
            if (res.Success)
            {
                MessageBox.Show("Numre succesfuldt reserveret");
                // The first successful reply is stored as is; any later one is appended to it.
                if (data.ReservedNumbers == null)
                {
                    data.ReservedNumbers = res.Data;
                }
                else
                {
                    data.ReservedNumbers.AddRange(res.Data);
                }
                // Closing the window ends the blocking ShowDialog call in Show.
                this.TryClose(true);
            } else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke reserveres");
            }
        }

        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            // Every error is filed under one key, the given message, so the handler shows them as
            // a single group.
            Dictionary<string, List<Error>> errorsDictonary = new Dictionary<string, List<Error>>();
            List<Error> errorList = new List<Error>();

            foreach (ErrorDTO error in errors)
            {
                errorList.Add(new Error(error.Code.ToString(), error.Message));
            }

            errorsDictonary.Add(message, errorList);

            dialogHandler.ShowErrors(errorsDictonary, null);


        }



        public async Task LoadData(List<NumberDTO> numbers, int wlOperatorID, int companyId)
        {
            // The ERP company DTOs are copied into this namespace's CompanyDTO, keeping only ID,
            // Name and IsActive.
            List<ErpService.Contracts.DTO.CompanyDTO> CompaniesList = await this.companyClient.GetCompanies(wlOperatorID, false);
            this.Companies = new List<NumberCentral.Contracts.DTO.CompanyDTO>();
            foreach (var company in CompaniesList)
            {
                this.Companies.Add(new Contracts.DTO.CompanyDTO { ID = company.ID, Name = company.Name, IsActive = company.IsActive });
            }
            // A companyId of 0 means no preselection. An ID missing from the list also leaves
            // SelectedCompany null through FirstOrDefault, and Ok then does nothing until the user
            // picks a company.
            this.SelectedCompany = (companyId == 0)?null:this.Companies.Where(x => (x.ID == companyId)).FirstOrDefault();
            this.Numbers = numbers;
            // The default release is two weeks out at the same time of day: a dialog opened on the
            // 1st shows the 15th.
            this.ReleaseDate = DateTime.Now.AddDays(14);

        }

        public void UpdateFocus(FrameworkElement element)
        {
            element.Focus();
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

        public DateTime ReleaseDate
        {
            get { return releaseDate; }
            set
            {
                releaseDate = value;
                NotifyOfPropertyChange(() => ReleaseDate);
            }
        }


        public CompanyDTO SelectedCompany
        {
            get { return selectedCompany; }
            set
            {
                selectedCompany = value;
                NotifyOfPropertyChange(() => SelectedCompany);
            }
        }

        public List<CompanyDTO> Companies
        {
            get { return companies; }
            set { companies = value; NotifyOfPropertyChange(() => Companies); }
        }

        /// <summary>
        /// The returned result kind is always None, so only ReserveResult.ReservedNumbers tells
        /// whether anything was reserved. Data is loaded before the window opens so its bindings
        /// already see the companies, numbers and date.
        /// </summary>
        public async Task<DialogResult<ReserveResult>> Show(List<NumberDTO> numbers, int wlOperatorID, int companyId, string title = null)
        {
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = "Reserve";
            await LoadData(numbers, wlOperatorID, companyId);
            // This blocks until Ok or Cancel closes the window, so the result is built only after
            // the user is done.
            windowManager.ShowDialog(this, null, settings);
            var res = new DialogResult<ReserveResult>(System.Windows.Forms.DialogResult.None, this.data);
            return res;
        }



        public void Cancel()
        {
            // Closes without touching the result object, so ReservedNumbers stays null.
            this.TryClose(null);
        }
    }
}
