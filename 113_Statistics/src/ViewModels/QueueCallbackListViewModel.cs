/*
 * Shows the current company's queue callback calls for a date range, each labelled with the name
 * of its queue. LoadData fetches the calls first and, only if that succeeds, fetches the company's
 * queues. It then sorts the calls newest first and fills in queue names by matching extensions. A
 * RefreshEvent sets the date range and reloads. The busy indicator covers the whole sequence,
 * including early exits.
 */
using ApiClients.QueueAPI.Interfaces;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using QueueService.Contracts.DTOs;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WpfControls;
using WPFDialogs.Interfaces;

namespace Statistics.ViewModels
{
    public class QueueCallbackListViewModel : CommonListViewModel
    {
        #region Variables

        private readonly IQueueCallbackService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IQueueClient queueClient;

        /// <summary>
        /// Starts empty so bindings have a collection before the first load; each successful load
        /// replaces it with a new instance.
        /// </summary>
        private ObservableCollection<QueueCallToCustomer> callbacks = new ObservableCollection<QueueCallToCustomer>();
        private QueueCallToCustomer selectedCallback;
        private List<QueueCallToCustomer> selectedCallbacks;
        /// <summary>
        /// Lookup list that FormatData reads. It keeps its previous contents when a queue request
        /// fails.
        /// </summary>
        private List<QueueDTO> queues = new List<QueueDTO>();

        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        #endregion Variables

        #region Constructors

        public QueueCallbackListViewModel
        (
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IQueueCallbackService service,
            IDialogHandler dialogHandler,
            IQueueClient queueClient
        )
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.queueClient = queueClient;
        }

        #endregion Constructors

        #region Properties

        public ObservableCollection<QueueCallToCustomer> Callbacks
        {
            get { return callbacks; }
            set
            {
                if (callbacks == value)
                    return;

                callbacks = value;
                NotifyOfPropertyChange(() => Callbacks);
            }
        }

        public QueueCallToCustomer SelectedCallback
        {
            get { return selectedCallback; }
            set
            {
                if (selectedCallback == value)
                    return;

                selectedCallback = value;
                NotifyOfPropertyChange(() => SelectedCallback);
            }
        }

        public List<QueueCallToCustomer> SelectedCallbacks
        {
            get { return selectedCallbacks; }
            set
            {
                if (selectedCallbacks == value)
                    return;

                selectedCallbacks = value;
                NotifyOfPropertyChange(() => SelectedCallbacks);
            }
        }

        public List<QueueDTO> Queues
        {
            get { return queues; }
            set
            {
                if (queues == value)
                    return;

                queues = value;
                NotifyOfPropertyChange(() => Queues);
            }
        }
        #endregion Properties

        #region Functions

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetQueueCalls(CompanyId, fromDate, toDate);

                // When the calls request fails, the queues are not fetched and Callbacks keeps its
                // earlier contents.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Data", response.Errors);
                    return;
                }

                // A failed queue request is not reported. The calls still load, with names looked
                // up in whatever Queues held before, which is empty on the first load.
                var queueResponse = await queueClient.GetQueues(CompanyId, true);

                if (queueResponse.Success)
                {
                    Queues = queueResponse.Data;
                }

                // Sorted by StartTime descending so the newest call comes first. FormatData must
                // run after both Callbacks and Queues are assigned, since it reads both.
                Callbacks = new ObservableCollection<QueueCallToCustomer>(response.Data.OrderByDescending(x => x.StartTime).ToList());

                FormatData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Sets QueueName on each callback in place. The extension is turned into a string and
        /// parsed as a decimal so it can be compared with each queue's Extension. For example,
        /// extension 200 becomes "200", then 200, and takes the name of the first queue whose
        /// Extension is 200. Callbacks without an extension keep their current name. An extension
        /// with no matching queue, or one that fails to parse, is handled differently: no match
        /// sets the name to null, while a failed parse leaves it untouched.
        /// </summary>
        private void FormatData()
        {
            foreach (QueueCallToCustomer callback in Callbacks)
            {
                if (callback.QueueExtension.HasValue)
                {
                    var extensionString = callback.QueueExtension.Value.ToString();

                    if (decimal.TryParse(extensionString, out var extension))
                    {
                        callback.QueueName = Queues.Where(x => x.Extension == extension).FirstOrDefault()?.Name;
                    }
                }
            }
        }

        public override async void Handle(RefreshEvent message)
        {
            // Missing dates default to the current time before the reload; the fields are assigned
            // directly.
            fromDate = message.FromDate ?? DateTime.Now;
            toDate = message.ToDate ?? DateTime.Now;
            await LoadData();
        }
        #endregion Functions
    }
}
