/*
 * Shows the details of one communicator run program, taking the program and a repository from the
 * parameters supplied by the list form that opened it. Edit and delete access comes from the
 * employee function check, and culture info comes from the helper. On close the form unsubscribes
 * and refreshes all run program list windows. A SaveDoneEvent closes the form, which triggers that
 * refresh.
 */
using System;
using Autofac;
using Caliburn.Micro;
using CommunicatorAPIService;
using CustomerContracts.ViewModels;
using ErpService;
using Events;
using WpfControls;
using RunPrograms.Model;
using RunPrograms.ViewModels;

namespace jalvoTra
{
    public class RunProgramDetailsForm : WpfForm<RunProgramDetailsViewModel>, IHandle<SaveDoneEvent>
    {
        public RunProgramDetailsForm(IContainer container) : base(container)
        {
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender?.Subscribe(this);
            if (this.ViewModel != null)
            {
                if (this.Parameters != null)
                {
                    object param;
                    if (this.Parameters.TryGetValue(FormParameterNames.Message, out param))
                    {
                        var message = param as RunProgramModel;
                        this.ViewModel.RunProgram = message;
                    }
                    object param2;
                    if (this.Parameters.TryGetValue(FormParameterNames.Repository, out param2))
                    {
                        var message = param2 as ICommunicatorRepository;
                        this.ViewModel.repository = message;
                    }
                    // These are set only when Parameters is not null, so a form opened without
                    // parameters keeps the view model's own values.
                    this.ViewModel.HaveEditDeleteAccess = Helper.ValidateEmployeeFunction(EmployeeFunctions.Communicator_ManagePrograms);
                    this.ViewModel.cultureInfo = Helper.GetCultureInfo();
                }
            }
            OnCompanyChanged();
        }
        public override void OnFormClosed()
        {
            this.EventSender?.Unsubscribe(this);
            // need to refreash ManagePrograms.
            RadMain.Instance.RefreshAllWindowsBySQLName(nameof(RunProgramsListForm));
            base.OnFormClosed();
        }
        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
        {
            this.Close();
        }
    }
}
