/*
 * Sends a single test qmail through ICampaignManager using two bound address fields. EmailFrom and
 * EmailTo raise change notices only when the value differs, and SendTestQmail passes their backing
 * fields straight to the manager. A response with Success false shows its Message in a warning
 * box, and any exception from the call is caught and shown in an error box, so a failed call does
 * not propagate to the caller.
 */
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace BulkMailing.ViewModels
{
    public class SendTestQmailViewModel : Screen, IBaseViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly ICampaignManager campaignManager;

        public SendTestQmailViewModel(IEventAggregator eventAggregator, ICampaignManager campaignManager)
        {
            this.eventAggregator = eventAggregator;
            this.campaignManager = campaignManager;
        }

        private string emailTo;
        public string EmailFrom
        {
            get => emailFrom; set
            {
                if (emailFrom != value)
                {
                    emailFrom = value;
                    NotifyOfPropertyChange(() => EmailFrom);
                }
            }
        }

        private string emailFrom;
        public string EmailTo
        {
            get => emailTo; set
            {
                if (emailTo != value)
                {
                    emailTo = value;
                    NotifyOfPropertyChange(() => EmailTo);
                }
            }
        }
        /// <summary>
        /// Returns a Task, so an awaiting caller continues only after any message box has been
        /// closed; null or empty addresses are passed on as they are.
        /// </summary>
        public async Task SendTestQmail()
        {
            try
            {
                // The response's Message is used only when Success is false; on success nothing is
                // shown.
                ErpResponseDTO<int> res = await campaignManager.SendTestQmail(emailFrom, emailTo);
                if (!res.Success)
                {
                    MessageBox.Show("Failed to send qmail:" + Environment.NewLine + res.Message, "SendTestQmail failed", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in SendTestQmail", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
