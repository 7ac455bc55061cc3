/*
 * Lists message templates through a communicator repository built from the helper's user name and
 * password, and opens a details form when an OpenPageEvent arrives. The repository is handed to
 * the view model before the base load runs and is disposed when the form closes.
 */
namespace jalvoTra
{
    using Autofac;
    using Caliburn.Micro;
    using CommunicatorAPIService;
    using Events;
    using MessageTemplates.Model;
    using MessageTemplates.ViewModels;
    using System;
    using Telerik.WinControls.UI;

    public class MessagesListForm : WpfForm<MessagesListViewModel>, IHandle<OpenPageEvent>
    {
        private ICommunicatorRepository repository;

        public MessagesListForm(IContainer container) : base(container)
        {

        }

        protected override void OnBootStrapperViewLoaded()
        {
            if (ViewModel != null)
            {
                // Created before base.OnBootStrapperViewLoaded so the view model already holds it
                // when the base load runs.
                repository = new CommunicatorRepository(Helper.Username, Helper.Password);
                ViewModel.repository = repository; ;
            }
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);
            OnCompanyChanged();
        }

        void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            // Only tuples of a template and a repository are handled; the tuple's repository is
            // not passed on, and the details form gets a new repository under the Repository key.
            if (message.Selected is System.Tuple<MessageTemplateModel, ICommunicatorRepository> items)
            {
                var parameters = new System.Collections.Generic.Dictionary<string, object>
                {
                    { FormParameterNames.Message, items.Item1 },
                    { FormParameterNames.Repository, new CommunicatorRepository(Helper.Username, Helper.Password) }
                };

                OpenForm(message.ViewModelType, parameters);
            }
        }

        public override void OnFormClosed()
        {
            EventSender?.Unsubscribe(this);
            // Detail forms opened from here get their own repository, so they keep working once
            // this list closes.
            repository?.Dispose();
            base.OnFormClosed();
        }
    }
}
