/*
 * Dialog view model that moves a list of numbers to a whitelabel operator the user picks. Show
 * first awaits LoadData, which fetches the operators, preselects the first one and stores the
 * individual numbers, then opens the modal window through the window manager. Ok or Cancel set the
 * result field and close the window, and Show then returns that result together with the data
 * field. Ok sends the stored numbers and the chosen operator's ID to the number client, then
 * either reports success and closes, or shows the returned errors and leaves the dialog open.
 */
using ApiClients.NumberCentralAPI;
using ApiClients.WhitelabelAPI;
using Caliburn.Micro;
using CommonDTO;
using ErpService.Contracts.DTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using DialogResult = NumberCentral.Dialogs.DialogResults.DialogResult<NumberCentral.Dialogs.DialogResults.MoveWLResult>;

namespace NumberCentral.ViewModels.Dialogs
{
    public class MoveNumberWLDialogViewModel : Caliburn.Micro.Screen
    {
        private readonly INumberCentralClient numberClient;
        private readonly IWLClient wlClient;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;

        private MoveWLResult data;
        /// <summary>
        /// Only Ok (on success) and Cancel assign this. If the window is closed any other way, Show
        /// returns the enum's default value, None.
        /// </summary>
        private System.Windows.Forms.DialogResult result;

        private List<NumberDTO> numbers;
        private List<WLOperatorDTO> wlOperators;


        private long from;
        private long to;
        private bool multipleRowsSelected = false;

        public MoveNumberWLDialogViewModel(
            INumberCentralClient numberClient, IWLClient wlClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.numberClient = numberClient;
            this.wlClient = wlClient;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
        }

        public async void Ok()
        {

            List<NumberDTO> numbersToMove = numbers;
            // SelectedWL is null when the operator list is empty; nothing is moved in that case.
            if (SelectedWL == null)
            {
                return;
            }
            // Sends the list stored by LoadData together with only the ID of the selected
            // operator.
            ResponseDTO<List<NumberDTO>> res = await numberClient.MoveNumberWL(numbersToMove, SelectedWL.ID);

            if (res.Success)
            {
                System.Windows.MessageBox.Show("Numre er successfuldt flyttet til WL: " + SelectedWL.Name, "Success", System.Windows.MessageBoxButton.OK);
                // This is set before closing because Show reads the field once ShowDialog returns.
                result = System.Windows.Forms.DialogResult.OK;
                TryClose(true);
            }
            else
            {
                // All server errors go under one heading key, so the handler gets a single group
                // holding every code and message.
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                List<Error> errorList = new List<Error>(); 
                foreach (ErrorDTO error in res.Errors)
                {
                    errorList.Add(new Error() { Code = error.Code.ToString(), Message = error.Message });
                }
                errors.Add("Noget gik galt under flytning af numre", errorList);
                dialogHandler.ShowErrors(errors, null);
                // The window stays open, so the user can choose another operator and retry, or
                // cancel.
                return;
            }


        }

        public async Task LoadData(List<NumberRangeDTO> numberRanges, List<NumberDTO> individualNumbers)
        {
            WLOperators = await wlClient.GetWhitelabels();
            // On an empty operator list, FirstOrDefault gives null, which Ok treats as nothing to
            // move.
            SelectedWL = WLOperators.FirstOrDefault();
            numbers = individualNumbers;
        }

        public void Cancel()
        {
            result = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }

        public long From
        {
            get { return from; }
            set
            {
                from = value;
                NotifyOfPropertyChange(() => From);
            }
        }

        public long To
        {
            get { return to; }
            set
            {
                to = value;
                NotifyOfPropertyChange(() => To);
            }
        }

        public bool MultipleRowsSelected
        {
            // The getter returns the inverse of the stored flag. Setting true makes it read back
            // false, and the untouched default of false reads as true.
            get { return !multipleRowsSelected; }
            set
            {
                multipleRowsSelected = value;
                NotifyOfPropertyChange(() => MultipleRowsSelected);
            }
        }

        private WLOperatorDTO selectedWL;
        public WLOperatorDTO SelectedWL
        {
            get { return selectedWL; }
            set
            {
                selectedWL = value;
                NotifyOfPropertyChange(() => SelectedWL);
            }
        }

        public List<WLOperatorDTO> WLOperators
        {
            get { return wlOperators; }
            set
            {
                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);
            }
        }

        public async Task<DialogResult> Show(List<NumberRangeDTO> numberRanges, List<NumberDTO> individualNumbers, string title = null)
        {
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = "Move WL";


            // The operators and numbers must be loaded before the window opens, so bindings see a
            // filled list and a preselected operator.
            await LoadData(numberRanges, individualNumbers);

            // ShowDialog is modal and returns only after Ok or Cancel has closed the window.
            windowManager.ShowDialog(this, null, settings);

            return new DialogResult(result, data);
        }
    }
}
