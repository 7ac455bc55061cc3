/*
 * Two commands for the VelroRa customer list: one toggles whether customers of all companies are
 * shown and reloads, the other runs the view model's phone number sync. Both act only when the
 * active MDI child is a VelroRaCustomerListView. The aggregator subscribes the ribbon when
 * assigned; the Autofac scope is only stored.
 */
using AutoMapper;
using Autofac;
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using Telerik.WinControls;
using WebOrderModel;
using WpfControls;
using WpfControls.Models;

namespace jalvoTra.RibbonClasses
{
    public class VelroRaCustomerRibbon : RibbonClass, Events.IEventAggregatorHandler, IAutofacRibbon
    {
        private IEventAggregator _eventAggregator = null;
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }
        private ILifetimeScope _dIContainer = null;
        public ILifetimeScope DIContainer
        {
            get { return _dIContainer; }
            set
            {
                _dIContainer = value;
            }
        }
        private bool includeAllCompanies = false;
        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Lowercase match without trimming; other commands do nothing.
            switch (command.Command.ToLower())
            {
                case "includeallcompanies": await IncludeAllCompanies(); break;
                case "synccustomerphonenumbers": await SyncCustomerPhoneNumbers(); break;
            }
        }
        public override void OnSelectedRowChanged()
        {
        }

        async System.Threading.Tasks.Task IncludeAllCompanies()
        {
            // Toggled before the view check, so each press flips the flag even with no customer
            // list open.
            includeAllCompanies = !includeAllCompanies;
            if (!(RadProgram.MdiChild is VelroRaCustomerListView view))
            {
                return;
            }
            // The flag is set before LoadData runs, so the reload sees the new value.
            view.ViewModel.ShowAllCompanies = includeAllCompanies;
            await view.ViewModel.LoadData();
        }

        async System.Threading.Tasks.Task SyncCustomerPhoneNumbers()
        {
            if (!(RadProgram.MdiChild is VelroRaCustomerListView view))
            {
                return;
            }
            // The sync button is hidden while the sync is awaited and shown again once it
            // completes.
            SetCommandVisibility("SyncCustomerPhoneNumbers", false);
            await view.ViewModel.SyncCustomerPhoneNumbers();
            SetCommandVisibility("SyncCustomerPhoneNumbers", true);
        }

    }
}
