/*
 * Drives a tabbed tele statistics screen with three bound collections (fixnet, mobile and
 * broadband), a date range and the selected tab. Handle reacts to a RefreshEvent: it clears all
 * three collections and copies in any dates the event carries. For a button click only, it also
 * sets RefreshPressed and passes the event to the base handler. LoadData does nothing until
 * RefreshPressed is true. After that it fetches only when the current tab's collection is empty,
 * so each tab loads once per refresh. ChangedTab records the tab that was picked and calls
 * LoadData.
 */
using AutoMapper;
using CommonDTO;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.Enums;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls;

namespace Statistics.ViewModels
{
    public class TeleStatisticViewModel : CommonListViewModel
    {
        private readonly ITeleStatisticService statisticService;
        private readonly IMapper mapper;

        private DateTime startPeriod;
        private DateTime endPeriod;

        /// <summary>
        /// Only ever set to true in this class; nothing here sets it back, so after the first
        /// button refresh every tab change may fetch.
        /// </summary>
        private bool refreshPressed;

        /// <summary>
        /// Cast from the tab control's index, so tab order must follow the TeleStatisticType
        /// values.
        /// </summary>
        private TeleStatisticType statisticTab = TeleStatisticType.FIXNET;

        private ObservableCollection<TeleStatistic> fixnetStatistics = new();
        private ObservableCollection<TeleStatistic> mobileStatistics = new();
        private ObservableCollection<DravilorTeleStatistic> broadBandStatistics = new();

        public TeleStatisticViewModel(IConfiguration configuration, Caliburn.Micro.IEventAggregator eventAggregator,
            ITeleStatisticService statisticService, IMapper mapper) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.mapper = mapper;
        }

        /// <summary>
        /// The setter compares by reference, so assigning a new collection raises a notification,
        /// while Clear on the same collection only raises collection-change events.
        /// </summary>
        public ObservableCollection<TeleStatistic> FixnetStatistics
        {
            get { return fixnetStatistics; }
            set
            {
                if (fixnetStatistics == value)
                {
                    return;
                }

                fixnetStatistics = value;
                NotifyOfPropertyChange(() => FixnetStatistics);
            }
        }

        public ObservableCollection<TeleStatistic> MobileStatistics
        {
            get { return mobileStatistics; }
            set
            {
                if (mobileStatistics == value)
                {
                    return;
                }

                mobileStatistics = value;
                NotifyOfPropertyChange(() => MobileStatistics);
            }
        }

        public ObservableCollection<DravilorTeleStatistic> BroadBandStatistics
        {
            get { return broadBandStatistics; }
            set
            {
                if (broadBandStatistics == value)
                {
                    return;
                }

                broadBandStatistics = value;
                NotifyOfPropertyChange(() => BroadBandStatistics);
            }
        }

        public DateTime FromDate
        {
            get
            {
                return startPeriod;
            }
            set
            {
                if (startPeriod == value)
                {
                    return;
                }

                startPeriod = value;
                NotifyOfPropertyChange(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get
            {
                return endPeriod;
            }
            set
            {
                if (endPeriod == value)
                {
                    return;
                }

                endPeriod = value;
                NotifyOfPropertyChange(() => ToDate);
            }
        }

        public bool RefreshPressed
        {
            get
            {
                return refreshPressed;
            }
            set
            {
                if (refreshPressed == value)
                {
                    return;
                }

                refreshPressed = value;
                NotifyOfPropertyChange(() => RefreshPressed);
            }
        }

        /// <summary>
        /// Tab index n becomes the TeleStatisticType with value n. An index of -1 (no tab selected)
        /// keeps the previous tab, and LoadData still runs.
        /// </summary>
        public async void ChangedTab(RadTabControl source, EventArgs events)
        {
            if (source.SelectedIndex != -1)
            {
                statisticTab = (TeleStatisticType)source.SelectedIndex;
            }

            await LoadData();
        }

        /// <summary>
        /// The collections are cleared first so that the next LoadData finds the current tab empty
        /// and fetches for the new range. A null FromDate or ToDate keeps the previous value.
        /// </summary>
        public override void Handle(RefreshEvent message)
        {
            FixnetStatistics.Clear();
            MobileStatistics.Clear();
            BroadBandStatistics.Clear();

            if (message.FromDate.HasValue)
            {
                FromDate = message.FromDate.Value;
            }

            if (message.ToDate.HasValue)
            {
                ToDate = message.ToDate.Value;
            }

            // For any other reason, the cleared collections and updated dates are kept, but the
            // base handler is not called and RefreshPressed is not set.
            if (message.Reason != RefreshReason.ButtonClicked)
            {
                return;
            }

            RefreshPressed = true;

            base.Handle(message);
        }

        /// <summary>
        /// If no default start setting exists, FromDate and ToDate keep the default DateTime value
        /// until a RefreshEvent sets them.
        /// </summary>
        public override void InitialSetup()
        {
            base.InitialSetup();

            if (!ProgramDefinition.DefaultStartDateForm.HasValue)
            {
                return;
            }

            // Both ends come from the same setting; only the true flag passed for ToDate differs.
            FromDate = WpfHelperMethods.GetDefaultDate(ProgramDefinition.DefaultStartDateForm.Value);
            ToDate = WpfHelperMethods.GetDefaultDate(ProgramDefinition.DefaultStartDateForm.Value, true);
        }

        public async override Task LoadData()
        {
            try
            {
                // Before any button refresh, the method only sets ShowBusyIndicator to false in
                // the finally block.
                if (RefreshPressed)
                {
                    ShowBusyIndicator = true;

                    // A return inside try still runs finally, so the busy indicator is cleared on
                    // this early exit.
                    if ((statisticTab == TeleStatisticType.FIXNET && FixnetStatistics.Any()) ||
                        (statisticTab == TeleStatisticType.MOBILE && MobileStatistics.Any()) ||
                        (statisticTab == TeleStatisticType.BROADBAND && BroadBandStatistics.Any()))
                    {
                        return;
                    }

                    // Example: WloperatorId 1 gives the list {1, 6}, while WloperatorId 3 gives
                    // just {3}.
                    var wlOperators = new List<int> { WloperatorId };

                    if (WloperatorId == 1) // default operator
                    {
                        wlOperators.Add(6);
                    }

                    // The tab is taken before the call, so rows that arrive after the user has moved
                    // to another tab still go into the tab they were fetched for.
                    var tab = statisticTab;
                    var response = await statisticService.GetTeleStatistics(tab, wlOperators, FromDate, ToDate);

                    // Errors are dropped and the tab's collection stays empty, so the next
                    // LoadData for this tab tries again.
                    if (!response.Success)
                    {
                        return;
                    }

                    if (tab == TeleStatisticType.FIXNET)
                    {
                        // Replacing the collection raises FixnetStatistics through the setter so
                        // the bound grid rebinds. If Data is empty, the tab stays empty and is
                        // fetched again on its next visit.
                        FixnetStatistics = new ObservableCollection<TeleStatistic>(response.Data);
                    }
                    else if (tab == TeleStatisticType.MOBILE)
                    {
                        MobileStatistics = new ObservableCollection<TeleStatistic>(response.Data);
                    }
                    else if (tab == TeleStatisticType.BROADBAND)
                    {
                        // Broadband rows come back as TeleStatistic and are mapped to
                        // DravilorTeleStatistic for the broadband grid.
                        BroadBandStatistics = new ObservableCollection<DravilorTeleStatistic>(mapper.Map<List<DravilorTeleStatistic>>(response.Data));
                    }
                }
            }
            finally
            {
                // Runs on success, on an early return and on an exception, so the indicator never
                // stays on after this method ends.
                ShowBusyIndicator = false;
            }
        }
    }
}
