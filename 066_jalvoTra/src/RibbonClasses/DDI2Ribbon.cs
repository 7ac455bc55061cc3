/*
 * Ribbon actions for the DDI number list: opening porting details for the selected number, moving
 * the selected numbers through a dialog, and creating a series of new numbers from a range.
 * Selection arrives as SelectionChangedEvent messages through the event aggregator. These set
 * SelectedDDI and toggle the PortingDetails and MoveDDI buttons. The list view model is resolved
 * lazily from the Autofac scope so the ribbon can read the selected rows and lookup lists. A move
 * or a series creation ends by publishing a RefreshEvent for the current company.
 */
using DialogResult = System.Windows.Forms.DialogResult;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WebOrderModel;
using Events;
using Events.Enums;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using Telerik.WinControls;
using Autofac;
using DDI.Interfaces;
using DDI.Presentation;
using DDI.ViewModels;

namespace jalvoTra.RibbonClasses
{
    public class DDI2Ribbon : RibbonClass, Events.IEventAggregatorHandler, IHandle<SelectionChangedEvent>
    {
        private IEventAggregator eventAggregator = null;
        private readonly ILifetimeScope dIContainer = null;
        private readonly IDDIService DDIService;
        DDIListViewModel ddiViewModel;
        private string selectedDDI;
        private readonly IDDIDialog ddiDialog;
        /// <summary>
        /// The aggregator goes into the field rather than through the EventAggregator property, so
        /// building the ribbon does not subscribe it. Handle runs only after the property setter is
        /// used. The move permission is read once here and kept for the ribbon's lifetime.
        /// </summary>
        public DDI2Ribbon(IEventAggregator eventAggregator, ILifetimeScope dIContainer, IDDIService DDIService, IDDIDialog ddiDialog)
        {
            this.eventAggregator = eventAggregator;
            this.dIContainer = dIContainer;
            this.DDIService = DDIService;
            this.ddiDialog = ddiDialog;
            this.CanMoveDDI = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_MoveDDIBetweenWLs);
        }

        public IEventAggregator EventAggregator
        {
            get
            {
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;
                if (eventAggregator != null)
                {
                    eventAggregator.Subscribe(this);
                }
            }
        }

        public DDIListViewModel DDIViewModel
        {
            get
            {
                // Resolved on first read and cached. If DDIListViewModel is not registered, this
                // returns null and the lookup is retried on the next read.
                if(ddiViewModel == null)
                {
                    if (DIContainer.IsRegistered(typeof(DDIListViewModel)))
                    {
                        ddiViewModel = DIContainer.Resolve(typeof(DDIListViewModel)) as DDIListViewModel;
                    }
                }
                return ddiViewModel;
            }
        }

        public ILifetimeScope DIContainer => dIContainer;

        private string SelectedDDI
        {
            get { return selectedDDI; }
            set { selectedDDI = value; }
        }

        private bool? _userCanOpenOCHDetails = null;
        private bool UserCanOpenOCHDetails
        {
            get
            {
                // Computed once. It needs both the OCH porting function and an available porting
                // program.
                if (!_userCanOpenOCHDetails.HasValue)
                {
                    _userCanOpenOCHDetails = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_createOCHPorting) && Helper.GetProgram("frmOCHPortings") != null;
                }
                return _userCanOpenOCHDetails.Value;
            }


        }
        private readonly bool CanMoveDDI = false;

        protected virtual void PublishEvent(object eventObject)
        {
            // With no aggregator, the event is dropped silently.
            if (EventAggregator != null)
            {

                EventAggregator.PublishOnUIThreadAsync(eventObject);
            }
        }
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent)
            {
                return;
            }
            string sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "PortingDetails":
                    PortingDetailsCommand();
                    break;
                case "CreateNumberSeries":
                    CreateNumberSeries();
                    break;
                case "MoveDDI":
                    ShowMoveDDIDialog();
                    break;
                // Unknown commands are ignored here rather than rejected.
                default: break;
            }
        }

        public async void ShowMoveDDIDialog()
        {
            // Collects the Id of every selected row; the dialog receives the list even when it is
            // empty.
            List<int> IDs = new List<int>();
            var rows = DDIViewModel.SelectedDDIs;
            foreach (var row in rows)
            {
                IDs.Add(row.Id);
            }
            var result = await ddiDialog.ShowMoveDDI(IDs);
            // Only an OK result triggers a refresh; cancelling leaves the list as it is.
            if(result.Response == DialogResult.OK)
            {
                PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, RefreshReason.MovedDDI));
            }
        }
        public override void OnSelectedRowChanged()
        {
        }
        private void PortingDetailsCommand()
        {
            var mdiChild = Helper.GetProgram("frmOCHPortings");
            if (mdiChild == null)
                return;
            var frm = new frmOCHPortings(SelectedDDI, "") { Program = mdiChild };
            RadMain.Instance.OpenForm(mdiChild, frm);
            // When the main window is minimized, the new form is activated explicitly.
            if (RadMain.Instance.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                Helper.MakeActiveWindow(frm);
            }
        }

        private async void CreateNumberSeries()
        {
            frmCreateDDINumberSeries frm = new frmCreateDDINumberSeries() { Owner = RadProgram.MdiChild }; 
            if(frm.ShowDialog() !=  DialogResult.OK)
            {
                return;
            }
            var numbers = frm.NumbersInRange;
            // Nothing is created when the dialog is cancelled or the range yields no numbers.
            if(numbers.Count == 0)
            {
                return;
            }
            var companyId = Helper.company.Id;
            var startDate = frm.StartDate;
            var listedNumber = frm.ListedNumber;
            List<DisplayDDI> displayDDIs = new List<DisplayDDI>();
            // Existing rows are fetched only to decide the default trunk; if that query fails, no
            // rows are created.
            var res = await DDIService.GetRows(companyId, DDIViewModel.Companies, DDIViewModel.Employees, DDIViewModel.CompanyLocations);
            if(!res.Success)
                return;
            // Only the first new number can become the default trunk, and only when the company
            // has no rows yet. For example, no existing rows and a range of 100 to 102 gives 100
            // as default trunk and 101 and 102 as ordinary rows.
            var isDefaultTrunk = res.Data.Count() == 0;
            foreach (var number in frm.NumbersInRange)
            {
                var newrow = CreateNewDDIRow(number.ToString(), isDefaultTrunk, companyId, startDate, listedNumber);
                isDefaultTrunk = false;
                displayDDIs.Add(newrow);
            }
            await DDIService.CreateRows(displayDDIs);
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, RefreshReason.MovedDDI));
        }

        private DisplayDDI CreateNewDDIRow(string number, bool defaultTrunk, int companyId, DateTime startDate, bool listedNumber)
        {
            // Every new row gets the chosen listed flag and start date, no credentials or host,
            // and the same fixed extension. SYSAZA and Night are on; Monitor and Register are off.
            var row = new DisplayDDI
            {
                ListedNumber = listedNumber,
                UserName = null,
                Password = null,
                Host = null,
                SYSAZA = true,
                Night = true,
                Monitor = false,
                Register = false,
                isDefaultTrunk = defaultTrunk,
                StartDate = startDate,
                Company = companyId,
                Number = number,
                Extension = "1500",
            };
            return row;
        }

        public void Handle(SelectionChangedEvent message)
        {
            // Selections of other row types are ignored, so SelectedDDI and the button states keep
            // their last values.
            if (message.Data is DisplayDDI row)
            {
                SelectedDDI = row.Number;
                // Porting details shows only for a non-blank number when the user may open OCH
                // details.
                this.SetCommandVisibility("PortingDetails", !String.IsNullOrWhiteSpace(SelectedDDI) && UserCanOpenOCHDetails);
                this.SetCommandVisibility("MoveDDI", CanMoveDDI);
            }
        }
    }
}
