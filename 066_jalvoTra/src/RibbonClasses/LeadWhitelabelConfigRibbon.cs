/*
 * Ribbon handler for the whitelabel lead configuration screen, with one command that tells the
 * active LeadWhitelabelConfigurationView to sync planned appointments. On form open it asks the
 * token manager whether the employee holds the planned-appointments function, and it sets that
 * command's state from the answer before the base open logic runs.
 */
using Authentication;
using Autofac;
using Events;
using System;
using WebOrderModel;
using Caliburn.Micro;

namespace jalvoTra.RibbonClasses
{
    public class LeadWhitelabelConfigRibbon : RibbonClass, IEventAggregatorHandler
    {
        private IEventAggregator eventAggregator;
        public IEventAggregator EventAggregator {
            get
            {
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;
                // The ribbon subscribes on each assignment; a null value is stored without
                // subscribing.
                eventAggregator?.Subscribe(this);
            }
        }
        private global::Authentication.ITokenManager tokenManager;

        public global::Authentication.ITokenManager TokenManager
        {
            get 
            {
                if (tokenManager == null)
                {
                    // The token manager is resolved from the global container on first use and
                    // cached for every later call.
                    tokenManager = IOC.diContainer.Resolve<global::Authentication.ITokenManager>();
                }
                return tokenManager;
            }
        }


        public override bool OnOpenForm()
        {
            var hasAccess = TokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.DataWHiteLabel_Lead_PlannedAppointments);
            // The access result and its negation are passed as the two flags, so the command's
            // state follows the employee's rights each time the form opens.
            SetCommandVisibility("SyncPlannedAppointments", hasAccess, !hasAccess);
            
            return base.OnOpenForm();
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // Only the exact, case-sensitive text SyncPlannedAppointments is handled; any other
            // command is ignored.
            switch (command.Command)
            {
                case "SyncPlannedAppointments":
                    SyncPlannedAppointments();
                    break;
            };
        }

        private void SyncPlannedAppointments()
        {
            if (RadProgram.MdiChild is not LeadWhitelabelConfigurationView childControl) return;

            childControl.SyncPlannedAppointments();
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
        }
        #endregion
    }
}
