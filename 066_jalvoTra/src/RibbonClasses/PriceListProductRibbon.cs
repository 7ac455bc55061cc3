/*
 * Ribbon for the price list product screen. It subscribes to the event aggregator given at
 * construction but handles no commands and reacts to no row changes.
 */
using System;
using WebOrderModel;
using Events;
using Events.Enums;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using SpeedDialsWPF.Interfaces;

namespace jalvoTra.RibbonClasses
{
    public class PriceListProductRibbon : RibbonClass, IEventAggregatorHandler
    {
        private IEventAggregator eventAggregator;
        public PriceListProductRibbon(IEventAggregator eventAggregator)
        {
            // Assigned through the property so the setter subscribes this ribbon; a null
            // aggregator leaves it unsubscribed.
            EventAggregator = eventAggregator;
        }

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
        }
        public override void OnSelectedRowChanged()
        {
        }

        public IEventAggregator EventAggregator
        {
            get { return eventAggregator; }
            set
            {
                eventAggregator = value;
                if (eventAggregator != null)
                {
                    eventAggregator.Subscribe(this);
                }
            }
        }
    }
}
