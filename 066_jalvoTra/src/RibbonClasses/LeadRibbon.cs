/*
 * Ribbon handler for the lead list. Its one command, HideLeadAlreadyCustomer, flips a flag held by
 * this ribbon and pushes the new value to the active LeadListView's view model. Setting
 * EventAggregator subscribes the ribbon to that aggregator, and DIContainer is only stored.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using System;
using System.Windows.Forms;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class LeadRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        /// <summary>
        /// The flag lives in this ribbon and is not read back from the view. It starts false, so
        /// the first command asks the view model to hide.
        /// </summary>
        private bool hideLeadCustomers = false;

        private IEventAggregator _eventAggregator = null;
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        private ILifetimeScope _dIContainer = null;
        public ILifetimeScope DIContainer
        {
            get { return _dIContainer; }
            set { _dIContainer = value; }
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // A null command or null command text gives null here, which matches no case and does
            // nothing. Trimming lets command names with surrounding spaces still match.
            string cmd = command?.Command?.Trim();

            switch (cmd)
            {
                case "HideLeadAlreadyCustomer":
                    HideLeadAlreadyCustomer(command);
                    break;
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
        }
        #endregion

        public void HideLeadAlreadyCustomer(MyjalvoTraRibbon command)
        {
            // When the active child is not a LeadListView, the method returns before the flag is
            // touched, so later toggles stay in step with the last value sent.
            if (RadProgram.MdiChild is not LeadListView childControl) return;

            //Toggle 
            hideLeadCustomers = !hideLeadCustomers;
            childControl.ViewModel.ToggleHideLeadByCustomer(hideLeadCustomers);
        }
    }
}
