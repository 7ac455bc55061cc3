/*
 * Handles the DeleteResetSchedule ribbon command for identity resets. It deletes the schedules of
 * the resets selected in the view model, then publishes a refresh event for the current company.
 * The view model is resolved lazily from the Autofac scope, and the refresh goes through the
 * Caliburn.Micro event aggregator when one is set.
 */
using ContractRating.Contracts.DTOs;
using Events;
using Caliburn.Micro;
using zalmenix.OCH.View;
using IdentityWPF.DTO;
using IdentityWPF.ViewModels;
using IdentityWPF.Services.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using Autofac;
using WPFDialogs.Interfaces;

namespace jalvoTra.RibbonClasses
{
    public class IdentityResetRibbon : RibbonClass, Events.IEventAggregatorHandler
    {
        IdentityResetViewModel viewModel;

        Caliburn.Micro.IEventAggregator eventAggregator = null;
        Autofac.ILifetimeScope dIContainer = null;

        IIdentityResetService resetService = null;
        /// <summary>
        /// The constructor stores the aggregator without subscribing; only the EventAggregator
        /// setter subscribes this ribbon.
        /// </summary>
        public IdentityResetRibbon(Caliburn.Micro.IEventAggregator eventAggregator, Autofac.ILifetimeScope dIContainer, IIdentityResetService resetService)
        {
            this.eventAggregator = eventAggregator;
            this.dIContainer = dIContainer;
            this.resetService = resetService;
        }
        /// <summary>
        /// Ignored while DisableEvent is set; the trimmed command is matched case-sensitively.
        /// </summary>
        public override async void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;
            switch (command.Command.Trim())
            {
                // async void override: no caller observes exceptions, so those from DeleteSchedule
                // are caught and shown here.
                case "DeleteResetSchedule":
                    try
                    {
                        await DeleteSchedule();
                    }
                    catch (Exception ex)
                    {
                        RadMessageBox.Show(ex.Message);
                    }
                    break;
            }
        }
        private IdentityResetViewModel ViewModel
        {
            get
            {
                // Resolved once from the container and then cached; while IdentityResetViewModel
                // is not registered this stays null and the lookup is retried on each access.
                if (viewModel == null)
                {
                    if (dIContainer.IsRegistered(typeof(IdentityResetViewModel)))
                    {
                        viewModel = dIContainer.Resolve(typeof(IdentityResetViewModel)) as IdentityResetViewModel;
                    }
                }
                return viewModel;
            }
        }
        public Autofac.ILifetimeScope DIContainer => dIContainer;
        /// <summary>
        /// Does nothing without an aggregator; the publish task is not awaited here.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventAggregator != null)
            {
                EventAggregator.PublishOnUIThreadAsync(eventObject);
            }
        }
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get => eventAggregator; set
            {
                eventAggregator = value;
                if (eventAggregator != null)
                    eventAggregator.Subscribe(this);
            }
        }
        private async System.Threading.Tasks.Task DeleteSchedule()
        {
            // With no selection nothing is deleted, but the refresh below is still published.
            if (ViewModel.SelectedReset != null)
            {
                var selectedResetIds = ViewModel.SelectedReset.Select(x => x.Id).ToList();
                if (selectedResetIds != null)
                {
                    await resetService.DeleteScheduleForSelectedEmployee(selectedResetIds);
                }
            }
            // Published after the delete so listeners reload the current company's data.
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, Events.Enums.RefreshReason.NewData));
        }
        public override void OnSelectedRowChanged()
        {

        }
    }
}
