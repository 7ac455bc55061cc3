/*
 * Opens a batch-add dialog for speed dial phone book extensions from the active list view. When
 * the dialog is confirmed, it publishes a refresh for the current company through the event
 * aggregator. The dialog handler comes in through the constructor, and the aggregator subscribes
 * the ribbon as soon as it is assigned.
 */
using DialogResult = System.Windows.Forms.DialogResult;
using System;
using System.Linq;
using WebOrderModel;
using Events;
using Events.Enums;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using SpeedDialsWPF.Interfaces;

namespace jalvoTra.RibbonClasses
{
    public class SpeedDialPhoneBookExtensionRibbon : RibbonClass, IEventAggregatorHandler
    {
        private IEventAggregator eventAggregator = null;
        private ISpeedDialDialogHandler dialog = null;

        public SpeedDialPhoneBookExtensionRibbon(IEventAggregator eventAggregator, ISpeedDialDialogHandler dialog)
        {
            EventAggregator = eventAggregator;
            this.dialog = dialog;
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // Only "batchadd", compared in lowercase, is handled; other commands do nothing.
            switch (command.Command.ToLower())
            {
                case "batchadd": BatchAdd(); break;
            }
        }
        public override void OnSelectedRowChanged()
        {
        }
        protected virtual void PublishEvent(object eventObject)
        {
            // Without an aggregator, the refresh is dropped.
            if (EventAggregator != null)
            {
                EventAggregator.PublishOnUIThreadAsync(eventObject);
            }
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

        private void BatchAdd()
        {
            SpeedDialPhoneBookExtensionListView view = RadProgram.MdiChild as SpeedDialPhoneBookExtensionListView;
            // Nothing happens unless the active MDI child is the extension list view.
            if (view == null)
            {
                return;
            }
            // The dialog gets the current company, a list copy of the view's extensions, its phone
            // books, SIP extensions and theme.
            var result = dialog.ShowSpeedDialPhoneBookExtensionBatchAdd(Helper.CurrentCompany, view.ViewModel.Extensions.ToList(), view.ViewModel.SpeedDialPhoneBooks, view.ViewModel.SIPExtensions, view.ViewModel.TelerikTheme);
            if (result.Response == DialogResult.OK)
            {
                PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
            }
        }
    }
}
