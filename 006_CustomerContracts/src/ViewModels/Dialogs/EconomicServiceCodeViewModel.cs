/*
 * Shows a modal dialog where the user picks a service code for one EconomicServiceCode record.
 * Show loads the code list, preselects the entry whose Id matches the record's ServiceCodeId, then
 * opens the window through the window manager and waits until it closes. Each selection change
 * writes the chosen code straight onto the passed record and updates its ObjectState. Ok or Cancel
 * stores the result that Show hands back once the dialog has closed.
 */
using Caliburn.Micro;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;
using Translations;
using WPFDialogs.DialogResults;

namespace CustomerContracts.ViewModels.Dialogs
{
    public class EconomicServiceCodeViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Set only by Ok or Cancel, and read by Show after ShowDialog returns.
        /// </summary>
        private DialogResult<EconomicServiceCode> response;

        private ObservableCollection<ServiceCodeDTO> serviceCodes;
        private ServiceCodeDTO selectedServiceCode;
        private EconomicServiceCode economicServiceCode;

        public EconomicServiceCodeViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }


        public ObservableCollection<ServiceCodeDTO> ServiceCodes
        {
            get { return serviceCodes; }
            set
            {
                if (serviceCodes == value) return;
                serviceCodes = value;
                NotifyOfPropertyChange(() => ServiceCodes);
            }
        }


        public ServiceCodeDTO SelectedServiceCode
        {
            get { return selectedServiceCode; }
            set
            {
                if (selectedServiceCode == value) return;
                selectedServiceCode = value;
                NotifyOfPropertyChange(() => SelectedServiceCode);
            }
        }

        public EconomicServiceCode EconomicServiceCode
        {
            get { return economicServiceCode; }
            set
            {
                if (economicServiceCode == value) return;
                economicServiceCode = value;
                NotifyOfPropertyChange(() => EconomicServiceCode);
            }
        }


        /// <summary>
        /// Caliburn action run on the combo box's selection change; it reads the bound
        /// SelectedServiceCode and edits the caller's own record in place.
        /// </summary>
        public void ServiceCodeSelectionChanged(RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // When the selection is cleared, the record keeps its current code.
            if (SelectedServiceCode == null) return;

            EconomicServiceCode.ServiceCodeId = SelectedServiceCode.Id;
            EconomicServiceCode.ServiceCodeName = SelectedServiceCode.InvoiceName;

            // A record already marked Added keeps that state instead of becoming Modified.
            if (EconomicServiceCode.ObjectState != ObjectState.Added)
            {
                EconomicServiceCode.ObjectState = ObjectState.Modified;
            }
        }

        public string LabelServiceCode => Translation.GetTranslation("Service Code");

        public string LabelEconomic => Translation.GetTranslation("Economic Number");


        public void Ok()
        {
            // Built before TryClose so that it is already set when ShowDialog returns in Show.
            response = new DialogResult<EconomicServiceCode>(System.Windows.Forms.DialogResult.OK, EconomicServiceCode);
            TryClose(true);
        }

        public void Cancel()
        {
            // Returns the same record, which already carries any code chosen before cancelling.
            response = new DialogResult<EconomicServiceCode>(System.Windows.Forms.DialogResult.Cancel, EconomicServiceCode);
            TryClose(false);
        }

        public DialogResult<EconomicServiceCode> Show(ObservableCollection<ServiceCodeDTO> serviceCodes, string title, EconomicServiceCode economicServiceCode)
        {
            ServiceCodes = serviceCodes;
            // FirstOrDefault gives null when no code matches; for example, a ServiceCodeId of 7
            // with no list entry of Id 7 leaves the combo box empty.
            SelectedServiceCode = this.serviceCodes.Where(x => x.Id == economicServiceCode.ServiceCodeId).FirstOrDefault();
            EconomicServiceCode = economicServiceCode;
            EconomicServiceCode.ObjectState = this.economicServiceCode.ObjectState;

            // The window manager copies these named values onto the window it creates.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;

            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
