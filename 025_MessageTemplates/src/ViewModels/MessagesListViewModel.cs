/*
 * Lists the message templates for the current company and employee and opens the details screen
 * for them. A CompanyChangedEvent loads the employee and then the templates, but only when the
 * company differs from the one already loaded. RefreshEvent reloads for the stored company.
 * NewEvent builds a private template and publishes an OpenPageEvent with it and the repository,
 * the same way a row double-click opens an existing one. RefreshEvent and NewEvent read Employee,
 * which only a prior company change sets.
 */
namespace MessageTemplates.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using Caliburn.Micro;

    using CommunicatorAPIService;

    using Communicator.Services;
    using Communicator.Services.DTO;

    using Events;

    using global::MessageTemplates.Model;

    public class MessagesListViewModel : Screen, IHandle<CompanyChangedEvent>, IHandle<RefreshEvent>, IHandle<NewEvent>
    {
        private readonly IEventAggregator eventHandler;

        public ICommunicatorRepository repository;

        private ObservableCollection<MessageTemplateModel> messageTemplates = new ObservableCollection<MessageTemplateModel>();

        /// <summary>
        /// Company whose templates are loaded; it is 0 until the first load and again after a
        /// failed one.
        /// </summary>
        private int companyId = 0;

        /// <summary>
        /// Filled by each CompanyChangedEvent; NewEvent and RefreshEvent read its ID, so they need
        /// a company change first.
        /// </summary>
        private Employee Employee;

        private MessageTemplateModel selected = null;

        private bool showBusyIndicator = false;

        public MessagesListViewModel(IEventAggregator eventAggregator)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
        }

        public ObservableCollection<MessageTemplateModel> MessageTemplates
        {
            get { return this.messageTemplates; }
            set
            {
                this.messageTemplates = value;
                NotifyOfPropertyChange(() => this.MessageTemplates);
            }
        }
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value) return;

                companyId = value;

                NotifyOfPropertyChange(() => CompanyId);
            }
        }

        public MessageTemplateModel Selected
        {
            get => selected;
            set
            {
                if (selected == value) return;

                selected = value;

                NotifyOfPropertyChange(() => Selected);
            }
        }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);

                // Published only when the value actually changes, and the publish is not awaited.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }


        /// <summary>
        /// Fetches the current employee first, then loads templates for the event's company and
        /// that employee.
        /// </summary>
        public async void Handle(CompanyChangedEvent e)
        {
            Employee = await repository.GetEmployee();
            await GetMessageTemplates(e.CompanyId, Employee.ID);
        }

        private async Task GetMessageTemplates(int companyId, int employeeid)
        {
            // A repeat event for the company already loaded does nothing. Example: two events for
            // company 5 in a row; the second returns at once.
            if (companyId != CompanyId)
            {
                ShowBusyIndicator = true;
                // CompanyId is set before the fetch. On failure it goes back to 0, so the next
                // event for that company tries again, and the exception is rethrown to the async
                // void handler.
                CompanyId = companyId;
                try
                {
                    MessageTemplates.Clear();

                    var messageTemplates = await repository.GetMessageTemplates(companyId, employeeid);

                    var messageTemplateModelList = new List<MessageTemplateModel>();

                    messageTemplates.ForEach(item =>
                    {
                        messageTemplateModelList.Add(new MessageTemplateModel(item));
                    });

                    // Replacing the collection through the setter raises MessageTemplates; the
                    // Clear above empties the old collection while the fetch runs.
                    MessageTemplates = new ObservableCollection<MessageTemplateModel>(messageTemplateModelList);
                }
                catch
                {
                    CompanyId = 0;
                    throw;
                }
                finally
                {
                    ShowBusyIndicator = false;
                }
            }
        }

        private async Task CreateNewMessage(int companyId)
        {
            // New templates start private and take the current CompanyId and the employee from the
            // last company change; the details screen gets the model and this repository through
            // OpenPageEvent.
            MessageTemplate newMesssageDTO = new MessageTemplate { IsPrivate = true, CompanyID = CompanyId, EmployeeID = Employee.ID };

            MessageTemplateModel newMessageModel = new MessageTemplateModel(newMesssageDTO);

            await eventHandler.PublishOnUIThreadAsync(
                                                      new OpenPageEvent(typeof(MessageDetailsViewModel), Tuple.Create(newMessageModel, repository)));

        }


        /// <summary>
        /// Reloads for the stored company without the busy indicator or the same-company check.
        /// </summary>
        private async Task RefreshMessages()
        {
            var messageTemplates = await repository.GetMessageTemplates(companyId, Employee.ID);

            var messageTemplateModelList = new List<MessageTemplateModel>();

            messageTemplates.ForEach(item =>
            {
                messageTemplateModelList.Add(new MessageTemplateModel(item));
            });

            MessageTemplates = new ObservableCollection<MessageTemplateModel>(messageTemplateModelList);
        }


        public async void RowDoubleClick(MessageTemplateModel template)
        {
            await OpenMessageDetails(template);
        }


        /// <summary>
        /// Opens the details screen for the given template, passing this repository along with it.
        /// </summary>
        async Task OpenMessageDetails(MessageTemplateModel template)
        {
            await eventHandler.PublishOnUIThreadAsync(
                                                      new OpenPageEvent(typeof(MessageDetailsViewModel), Tuple.Create(template, repository)));
        }



        public async void Handle(RefreshEvent message)
        {
            await RefreshMessages();

        }

        public async void Handle(NewEvent message)
        {
            await CreateNewMessage(CompanyId);
        }

    }

}
