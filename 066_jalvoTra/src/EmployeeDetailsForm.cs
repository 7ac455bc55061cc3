/*
 * Shows one employee's details view model in a form. Once the bootstrapper view loads, it
 * subscribes to the event sender, takes the employee passed under the Data parameter, sets the
 * login user's company, titles the window, and hooks the close and task-setup events. Saving runs
 * through events: OnSave publishes a SaveEvent and returns false. The SaveDoneEvent handler clears
 * the change flag, then either closes the form or reopens the ribbon form, and refreshes the
 * employee list windows. The form unsubscribes from the event sender when it is closed.
 */
using Autofac;
using Employees.Presentations;
using Employees.ViewModels;
using Events;
using System;
using WpfControls;

namespace jalvoTra
{
    using Employee = Employees.Presentations.Employee;
    public class EmployeeDetailsForm : WpfForm<EmployeeDetailsViewModel>, 
        Caliburn.Micro.IHandle<SaveDoneEvent>
    {
        public EmployeeDetailsForm(IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);

            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(jalvoTra.FormParameterNames.Data, out object employee))
                {
                    // The as cast gives null when the Data value is not an Employee, and SetTitle
                    // then shows the New title.
                    Employee emp = employee as Employee;
                    ViewModel.Employee = emp;
                    ViewModel.AccessUserCompanyID = Helper.loginResult.UserLogin.Company;
                    SetTitle(emp);
                }

                // These handlers are hooked even when no Data parameter was passed.
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                ViewModel.TaskSetupUpdated += ViewModel_TaskSetupUpdated;
            }
        }

        private void ViewModel_TaskSetupUpdated(int employeeId, TaskService.Contracts.DTOs.TaskSetupDTO taskSetup)
        {
            // Only updates for the logged-in employee replace the shared Helper.EmployeeTaskSetup;
            // updates for other employees are ignored.
            if (employeeId != Helper.LoggedinEmployee.Id)
                return;

            Helper.EmployeeTaskSetup = taskSetup;
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        private void SetTitle(Employee employee)
        {
            // With a name the title reads "Employee : " plus the name; without one it reads
            // "Employee : (New*)". Both use translated words.
            if (!string.IsNullOrWhiteSpace(employee?.Name))
                this.Text = Translations.Translation.GetTranslation("Employee") + " : " + employee.Name;
            else
                this.Text = Translations.Translation.GetTranslation("Employee") + " : (" + Translations.Translation.GetTranslation("New") + "*)";

            // A Closed value of any kind appends the translated word CLOSED, upper-cased, in
            // parentheses.
            if (employee != null)
                if (employee.Closed.HasValue)
                    this.Text = this.Text + " (" + Translations.Translation.GetTranslation("CLOSED").ToUpper() + ")";
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            ViewModel.TranslateNow();
        }

        public Employee SelectedEmployee
        {
            get
            {
                return ViewModel?.Employee;
            }
        }

        void Caliburn.Micro.IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            // A SaveEvent is published before the form either closes or refreshes.
            PublishEvent(new SaveEvent(true));
            HasChanges = false;
            // A missing SaveEvent is treated the same as CloseOnSucces being true, so the form
            // closes.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass?.OnOpenForm();
            }
            // The employee list windows are refreshed in both branches.
            RadMain.Instance.RefreshAllWindowsBySQLName("EmployeeListView");
        }

        public override void OnFormClosed()
        {
            EventSender?.Unsubscribe(this);
            base.OnFormClosed();
        }

        public override bool OnSave()
        {
            // Returns false. The save itself happens in handlers of the published event, and
            // completion comes back as SaveDoneEvent.
            PublishEvent(new SaveEvent(true, ViewModel?.GetType()));
            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            // AllowRefresh is inverted into the event's first argument, so OnSave(true) publishes
            // a SaveEvent with false.
            PublishEvent(new SaveEvent(!AllowRefresh, ViewModel?.GetType()));
            return false;
        }

        public override bool HasChanges
        {
            get => ViewModel.HasChanges();
            // Reads go to the view model, while writes go to the base property.
            set => base.HasChanges = value;
        }

        /// <summary>
        /// Refresh requests of every reason are ignored by this form.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
        }
    }
}
