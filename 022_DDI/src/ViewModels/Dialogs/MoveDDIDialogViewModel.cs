/*
 * Dialog in which the user picks a whitelabel operator and one of its active companies, then moves
 * a given set of DDI IDs to that company. Show loads the operators, preselects the first one,
 * stores the IDs and opens the window modally. WLChanged reloads the company list for the selected
 * operator, Ok calls the move endpoint and closes on success, and Cancel just closes. The private
 * response field carries the outcome from Ok or Cancel back to Show, which reads it once the modal
 * window has closed.
 */
using ApiClients.CompanyAPI;
using ApiClients.WhitelabelAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Caliburn.Micro;
using DDI.DialogResults;
using ErpService.Contracts.DTO;
using CommonDTO;
using Telerik.Windows.Controls;
using System.Dynamic;
using Translations;
using ApiClients.DDIAPI;
using MessageBox = System.Windows.MessageBox;
using Screen = Caliburn.Micro.Screen;
using DialogResult = System.Windows.Forms.DialogResult;

namespace DDI.ViewModels.Dialogs
{
    public class MoveDDIDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly IWLClient wlClient;
        private readonly IERPCompanyClient companyClient;
        private readonly IDDIClient ddiClient;
        private List<WLOperatorDTO> operators;
        private List<MinimalCompanyDTO> companies;
        private WLOperatorDTO selectedOperator;
        private MinimalCompanyDTO selectedCompany;
        private List<int> DDIIDs;
        /// <summary>
        /// Set to Cancel by Show and changed to OK only by a successful Ok, so any other way of
        /// closing counts as cancelled.
        /// </summary>
        private DialogResult response;
        private MoveDDIResult _data;

        public MoveDDIDialogViewModel(IWindowManager windowManager, IWLClient wlClient, IERPCompanyClient companyClient, IDDIClient ddiclient)
        {
            this.windowManager = windowManager;
            _data = new MoveDDIResult();
            this.wlClient = wlClient;
            this.companyClient = companyClient;
            this.ddiClient = ddiclient;
        }
        /// <summary>
        /// Depends on Show having set Companies to a list first, because companies are added to the
        /// existing instance.
        /// </summary>
        public async void WLChanged()
        {
            if (SelectedOperator != null)
            {
                // The list is emptied and refilled in place, then Companies is reassigned to a
                // copy so the bound view refreshes.
                if(Companies != null && Companies.Any())
                {
                    Companies.Clear();
                }
                // Only the ID and name of each active company are kept, wrapped as
                // MinimalCompanyDTO.
                List<CompanyDTO> companies = await companyClient.GetActiveCompanies(SelectedOperator.ID);
                foreach (var company in companies)
                {
                    Companies.Add(new MinimalCompanyDTO() { ID = company.ID, Name = company.Name });
                }
                Companies = new List<MinimalCompanyDTO>(Companies);
            }
        }

        public async void Ok()
        {
            // Sends every stored DDI ID together with the chosen company's ID in one call.
            ResponseDTO<List<DDIClient.DDIDTO>> res = await ddiClient.MoveDDI(DDIIDs, selectedCompany.ID);
            if (res.Success)
            {
                MessageBoxResult moveRes = MessageBox.Show("Successfully saved", "Success", MessageBoxButton.OK);
                if (moveRes == MessageBoxResult.OK)
                {
                    // Set before TryClose so that Show, which resumes after the window closes,
                    // returns OK.
                    response = DialogResult.OK;
                    TryClose();
                }
            }
            else
            {
                if (res.Errors != null && res.Errors.Any())
                {
                    // Only the first error is shown, passed through the translation lookup; with
                    // no error details a generic message appears.
                    MessageBox.Show(Translation.GetTranslation(res.Errors.First().Message));
                }
                else
                {
                    MessageBox.Show("Error");
                }
            }
        }

        public void Cancel()
        {
            // Leaves response at the Cancel value set by Show.
            TryClose(false);
        }

        public WLOperatorDTO SelectedOperator
        {
            get
            {
                return selectedOperator;
            }
            set
            {
                selectedOperator = value;
                NotifyOfPropertyChange(() => SelectedOperator);
            }
        }

        public MinimalCompanyDTO SelectedCompany
        {
            get
            {
                return selectedCompany;
            }
            set
            {
                selectedCompany = value;
                NotifyOfPropertyChange(() => SelectedCompany);
            }
        }

        public List<WLOperatorDTO> Operators
        {
            get { return operators; }
            set
            {
                operators = value;
                NotifyOfPropertyChange(() => Operators);
            }
        }
        public List<MinimalCompanyDTO> Companies
        {
            get { return companies; }
            set
            {
                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;
        public class MinimalCompanyDTO
        {
            public int ID { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Text label that joins name and ID, so a company named North with ID 12 shows as
            /// "North : 12".
            /// </summary>
            public string NameID => Name + " : " + ID.ToString();
        }

        public string Title { get; set; }
        /// <summary>
        /// Returns the dialog outcome together with the MoveDDIResult instance created in the
        /// constructor.
        /// </summary>
        public async Task<DialogResult<MoveDDIResult>> Show(List<int> ddiIDs, string title = null)
        {
            // Reset on each call, so an OK from an earlier showing does not carry over.
            response = DialogResult.Cancel;
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            // With no title given, the translated "Move DDI" is used.
            settings.Title = title == null ? Translation.GetTranslation("Move DDI") : title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            Operators = await wlClient.GetWhitelabels();
            // Setting the operator only raises a change notification; companies load only when
            // WLChanged runs.
            SelectedOperator = Operators.FirstOrDefault();
            this.DDIIDs = ddiIDs;
            // A fresh empty list, so WLChanged has an instance to fill and the view shows no
            // companies from an earlier showing.
            Companies = new List<MinimalCompanyDTO>();
            // The modal call returns only once the dialog closes, so response holds the outcome
            // from Ok or Cancel by the next line.
            windowManager.ShowDialog(this, null, settings);
            return new DialogResult<MoveDDIResult>(response, _data);
        }

    }
}
