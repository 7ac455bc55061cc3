/*
 * Serves as the ribbon for the contract list and dispatches four commands. It toggles an
 * all-companies filter by publishing a FilteringEvent through the event aggregator. It forwards
 * the closed-date and extension-date actions to the active ContractListView. It checks a contract
 * redemption before handing the chosen ids to that view. The constructor assigns the aggregator
 * through the property, which subscribes the ribbon as soon as it is built. ViewProgram is
 * evaluated again on every access, so each step sees whichever MDI child is active at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using CustomerContracts.Model;
using Events;
using Microsoft.Extensions.DependencyInjection;
using Telerik.WinControls;
using Translations;
using WebOrderModel;

using WebOrderModel.WCFServiceClasses;

namespace jalvoTra.RibbonClasses
{
    class ContractListRibbon : RibbonClass, IEventAggregatorHandler
    {
        private IEventAggregator _eventAggregator = null;

        /// <summary>
        /// Changed only by ShowAllCompanies; the value published is its ToString, "True" or
        /// "False".
        /// </summary>
        private bool showAllCompanies = false;
        public ContractListRibbon(IEventAggregator eventAggregator)
        {
            this.EventAggregator = eventAggregator;
        }

        public override async void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            switch (command.Command.ToLower())
            {
                case "showallcompanies":
                    await this.ShowAllCompanies();
                    break;
                case "setcloseddate":
                    await this.SetClosedDate();
                    break;
                case "setextensiondate":
                    await this.SetExtensionDate();
                    break;
                case "redeemcontracts":
                    // RedeemContracts is synchronous, so this case has nothing to await.
                    this.RedeemContracts();
                    break;

            }
        }

        /// <summary>
        /// Returns null whenever the active MDI child is not a ContractListView, which the callers
        /// handle with null-conditional calls.
        /// </summary>
        public ContractListView ViewProgram => RadProgram.MdiChild as ContractListView;

        public override void OnSelectedRowChanged()
        {
        }

        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }

        private async System.Threading.Tasks.Task ShowAllCompanies()
        {
            this.showAllCompanies = !this.showAllCompanies;

            // The filter travels as column name "ShowAllCompanies" with a single string value, and
            // it is published on the UI thread so that handlers can touch controls.
            await EventAggregatorExtensions.PublishOnUIThreadAsync(this.EventAggregator, new FilteringEvent { ColumnName = "ShowAllCompanies", Values = new List<string> { this.showAllCompanies.ToString() } });

        }

        private async System.Threading.Tasks.Task SetClosedDate()
        {
            // When ViewProgram is null, a completed task is awaited instead.
            await (this.ViewProgram?.SetClosedDate() ?? System.Threading.Tasks.Task.CompletedTask);
        }

        private async System.Threading.Tasks.Task SetExtensionDate()
        {
            // Same pattern as SetClosedDate: a missing view awaits a completed task.
            await (this.ViewProgram?.SetExtensionDate() ?? System.Threading.Tasks.Task.CompletedTask);
        }

        private void RedeemContracts()
        {
            var header = Translation.GetTranslation("Redeem contracts");
            // A missing view or view model gives an empty list, which leads to the "select at
            // least one" message instead of an exception.
            List<Contract> contracts = this.ViewProgram?.ViewModel?.SelectedContracts ?? new List<Contract>();

            if (!contracts.Any())
            {
                RadMessageBox.Show(Translation.GetTranslation("You have to select atleast one contract"), header, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            // Contracts for companies 5, 5 and 7 give the distinct ids [5, 7], a count of 2, and
            // are rejected below.
            List<int> companyIds = contracts.Select(x => x.CompanyId).Distinct().ToList();

            if (companyIds.Count > 1)
            {
                RadMessageBox.Show(Translation.GetTranslation("You can only redeem contracts for same company"), header, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            // The one remaining company must be the company currently open: [5] goes on only while
            // Helper.company.Id is 5.
            if (companyIds.First() != Helper.company.Id)
            {
                RadMessageBox.Show(Translation.GetTranslation("You can only redeem contracts for the company you are on"), header, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            List<int> contractIds = contracts.Select(x => x.Id).ToList();
            // Only the contract ids are passed on; the company checks above are not repeated here.
            this.ViewProgram?.RedeemContracts(contractIds);
        }
    }

}
