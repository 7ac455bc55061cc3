/*
 * Ribbon handler for the offer template type list, with a single command that asks the active
 * OfferTemplateTypeListView's view model to show its sorting view; other forms ignore the command.
 * Setting EventAggregator subscribes the ribbon, and DIContainer is only stored.
 */
using Autofac;
using Events;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class OfferTemplateTypeRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        public ILifetimeScope DIContainer { get; set; }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "SortTemplateTypes":
                    SortTemplateTypes();
                    break;
            }
        }

        private void SortTemplateTypes()
        {
            // Returns silently unless the template type list is the active child.
            if (RadProgram.MdiChild is not OfferTemplateTypeListView childControl) return;

            childControl.ViewModel.ShowSortTemplateTypes();
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
        }
        #endregion
    }
}
