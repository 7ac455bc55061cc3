/*
 * Handles the single sale price command, which toggles between showing all prices and only active
 * ones on the open SalePriceListView and reloads its data each time. The aggregator and Autofac
 * scope are set through properties. The aggregator subscribes this ribbon when assigned.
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
    class SalePriceRibbon : RibbonClass, Events.IEventAggregatorHandler, IAutofacRibbon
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

        private bool showActivePrices = false;
        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Matching is lowercase only, without trimming; other commands are ignored.
            switch (command.Command.ToLower())
            {
                case "showactiveprices": await ShowActivePrices(); break;
            }
        }
        public override void OnSelectedRowChanged()
        {
        }

        async System.Threading.Tasks.Task ShowActivePrices()
        {
            // The flag flips before the view check, so it changes on every press even when no sale
            // price list is open. The next reload uses whatever state it then holds.
            showActivePrices = !showActivePrices;
            if (!(RadProgram.MdiChild is SalePriceListView view))
            {
                return;
            }
            view.ViewModel.ShowActivePrice = showActivePrices;
            await view.ViewModel.LoadData();
        }
    }
}
