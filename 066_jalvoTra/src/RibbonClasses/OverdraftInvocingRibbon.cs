/*
 * Maps three ribbon commands onto the open OverdraftInvocingView: creating invoices, downloading
 * overdrafts and deleting an invoice period. Each action hides its own ribbon button while the
 * awaited work runs, so it cannot be pressed again mid-run. The button is shown again afterwards.
 */
using AutoMapper;
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class OverdraftInvocingRibbon : RibbonClass, Events.IEventAggregatorHandler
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
        /// <summary>
        /// Null when the active MDI child is not an OverdraftInvocingView.
        /// </summary>
        public OverdraftInvocingView ViewProgram => RadProgram.MdiChild as OverdraftInvocingView;
        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Commands are matched trimmed and lowercased; anything else is ignored.
            switch (command.Command.Trim().ToLower())
            {
                case "createinvoice": await CreateInvoices(); break;
                case "downloadoverdrafts": await DownloadOverdrafts(); break;
                case "deleteinvoiceperiod": await DeleteInvoicePeriod(); break;
            }
        }
        public override void OnSelectedRowChanged()
        {
        }

        private async System.Threading.Tasks.Task CreateInvoices()
        {
            // The finally block restores the button even if creating invoices throws.
            try
            {
                SetCommandVisibility("CreateInvoice", false);
                await ViewProgram.CreateInvoices();
            }
            finally
            {
                SetCommandVisibility("CreateInvoice", true);
            }
        }

        private async System.Threading.Tasks.Task DownloadOverdrafts()
        {
            // Same hide-and-restore pattern, here around the view model's overdraft download
            // rather than the view itself.
            try
            {
                SetCommandVisibility("DownloadOverdrafts", false);
                await ViewProgram.ViewModel.DownloadOverdrafts();
            }
            finally
            {
                SetCommandVisibility("DownloadOverdrafts", true);
            }
        }

        private async System.Threading.Tasks.Task DeleteInvoicePeriod()
        {
            // The delete-period button likewise returns whether or not the deletion succeeds.
            try
            {
                SetCommandVisibility("DeleteInvoicePeriod", false);
                await ViewProgram.DeleteInvoicePeriod();
            }
            finally
            {
                SetCommandVisibility("DeleteInvoicePeriod", true);
            }
        }
    }
}
