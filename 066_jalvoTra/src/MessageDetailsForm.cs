/*
 * Shows one message template using the message and repository passed in the form's parameters. On
 * load it copies those into the view model along with the employee's manage-messages permission
 * and the current culture. Any SaveDoneEvent closes it, and closing asks open message list windows
 * to refresh.
 */
namespace jalvoTra
{
    using Autofac;
    using Caliburn.Micro;
    using CommunicatorAPIService;
    using Events;
    using MessageTemplates.Model;
    using MessageTemplates.ViewModels;

    public class MessageDetailsForm : WpfForm<MessageDetailsViewModel>, IHandle<SaveDoneEvent>
    {
        public MessageDetailsForm(IContainer container) : base(container)
        {

        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);
            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(FormParameterNames.Message, out object message))
                {
                    // The as casts leave the view model value null when the parameter holds
                    // another type.
                    var value = message as MessageTemplateModel;
                    ViewModel.Message = value;
                }

                if (Parameters.TryGetValue(FormParameterNames.Repository, out object repository))
                {
                    var forms = repository as ICommunicatorRepository;
                    ViewModel.repository = forms;
                }

                // Edit and delete access depends on the Communicator_ManageMessages employee
                // function.
                ViewModel.HaveEditDeleteAccess = Helper.ValidateEmployeeFunction(EmployeeFunctions.Communicator_ManageMessages);                

                ViewModel.cultureInfo = Helper.GetCultureInfo();
            }
            OnCompanyChanged();
        }

        public override void OnFormClosed()
        {
            EventSender?.Unsubscribe(this);
            // Asks every open window registered under the name MessagesListForm to refresh.
            RadMain.Instance.RefreshAllWindowsBySQLName("MessagesListForm");
            base.OnFormClosed();
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
        {
            Close();
        }
    }
}
