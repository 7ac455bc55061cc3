/*
 * Shows the campaign manager's tag list as Items and follows the application theme and busy state
 * in the same way as the receivers screen. Items is a copy of the tag list made once,
 * synchronously, in the constructor. Theme changes arrive through the event aggregator
 * subscription made there and are applied through TelerikTheme, which notifies the view only on
 * real changes.
 */
using BulkMailing.Models;
using Caliburn.Micro;
using Events;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace BulkMailing.ViewModels
{

    public class VariablesViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        #region Fields

        private readonly ICampaignManager campaignManager;


        private readonly IEventAggregator eventHandler;
        public ObservableCollection<string> Items { get; private set; }
        private bool showBusyIndicator = false;

        private Telerik.Windows.Controls.Theme telerikTheme = null;

        #endregion
        public VariablesViewModel(IEventAggregator eventAggregator,
            ICampaignManager campaignManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);

            this.campaignManager = campaignManager;
            // The ObservableCollection constructor copies the tags, so later changes on the
            // manager's side do not appear here.
            Items = new ObservableCollection<string>(this.campaignManager.GetTagList());
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                // Other parts of the application learn of busy changes through this event, raised
                // only when the value really changes.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }
        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }




        public void Handle(ThemeChangedEvent message)
        {
            // Blank names, names that ThemeManager cannot resolve and the theme already in use are
            // all ignored.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var tmp = ThemeManager.FromName(message.TelerikThemeName);

                if (tmp != null && tmp != TelerikTheme)
                {
                    TelerikTheme = tmp;
                }
            }
        }

    }
}
