/*
 * Ribbon handler with a single toggle. Each "includeallcompanies" command flips a private flag and
 * publishes a FilteringEvent for the IncludeAllCompanies column, carrying the new value as text.
 * The constructor goes through the EventAggregator property, so the ribbon subscribes itself on
 * creation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Events;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class ResellerMobileRibbon : RibbonClass, IEventAggregatorHandler
    {
        #region Variables
        private IEventAggregator eventAggregator;
        private bool includeAllCompanies = false;
        #endregion

        #region construstors
        public ResellerMobileRibbon(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        #endregion

        #region Overrides

        public async override void OnCommand(MyjalvoTraRibbon command)
        {
            // The command is lower-cased but not trimmed, so "IncludeAllCompanies" matches while a
            // padded name does not. There is no DisableEvent check here.
            switch (command.Command.ToLower())
            {
                case "includeallcompanies":
                    await IncludeAllCompanies();
                    break;

            }
        }

        public override void OnSelectedRowChanged()
        {

        }

        #endregion

        #region Button methods
        public IEventAggregator EventAggregator
        {
            get
            {
                return this.eventAggregator;
            }
            set
            {
                this.eventAggregator = value;

                if (this.eventAggregator != null)
                {
                    this.eventAggregator.Subscribe(this);
                }
            }
        }

        #endregion

        private async System.Threading.Tasks.Task IncludeAllCompanies()
        {
            // The flag starts false, so the first press publishes "True", the second "False", and
            // so on.
            this.includeAllCompanies = !includeAllCompanies;
            await EventAggregator.PublishOnUIThreadAsync(new FilteringEvent { ColumnName = "IncludeAllCompanies", Values = new List<string> { this.includeAllCompanies.ToString() } });
        }
    }
}
