/*
 * Lists communicator run programs and opens a detail form when an OpenPageEvent carries a program
 * paired with a repository. The list's repository is created only when a view model exists, and it
 * is assigned before the base load handling runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Autofac;
using Caliburn.Micro;
using CommunicatorAPIService;
using ErpService;
using Events;
using Serilog;
using WpfControls;
using RunPrograms.Model;
using RunPrograms.ViewModels;

namespace jalvoTra
{
    /// <summary>
    /// List of communicator programs. It owns its repository; each detail form gets its own.
    /// </summary>
    public class RunProgramsListForm : WpfForm<RunProgramsListViewModel>, IHandle<OpenPageEvent>
    {
        ICommunicatorRepository repository;
        public RunProgramsListForm(IContainer container) : base(container) { }
        protected override void OnBootStrapperViewLoaded()
        {
            if (this.ViewModel != null) { 
                // Created before base.OnBootStrapperViewLoaded, so the view model already has its
                // repository when loading continues.
                this.repository = new CommunicatorAPIService.CommunicatorRepository(Helper.Username, Helper.Password);
                this.ViewModel.repository = this.repository;
            }
            base.OnBootStrapperViewLoaded();
            this.EventSender?.Subscribe(this);
            this.OnCompanyChanged();
        }

        void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            // Only the program from the tuple is passed on, not the tuple's repository; any other
            // selected type is ignored.
            var test = message.Selected as Tuple<RunProgramModel,ICommunicatorRepository>;
            if (test != null)
            {
                var param = new Dictionary<string, object>();
                param.Add(FormParameterNames.Message, test.Item1);
                param.Add(FormParameterNames.Repository, new CommunicatorAPIService.CommunicatorRepository(Helper.Username, Helper.Password));
                this.OpenForm(message.ViewModelType, param);
            }
        }
        public override void OnFormClosed()
        {
            this.EventSender?.Unsubscribe(this);
            // Disposal happens here because this form owns the repository; detail forms have
            // their own.
            repository?.Dispose();
            base.OnFormClosed();
        }
    }
}
