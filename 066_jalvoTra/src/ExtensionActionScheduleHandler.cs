/*
 * Builds an employee state schedule that is already started and adds phone actions for one
 * extension to it. The constructor must run first: it sets the start time and end rules on the
 * schedule object it receives. Each Add method then appends entries to StateSchedule.Actions,
 * usually a pair with one entry flagged BeginAction true and one flagged false. AddEmployeeState
 * sets the state the schedule ends in.
 */
using System;

namespace jalvoTra
{
    public class ExtensionActionScheduleHandler
    {
        public Communicator.Services.DTO.EmployeeStateSchedule StateSchedule { get; private set; }
        private PhoneAction PhoneActionID { get; set; }

        public ExtensionActionScheduleHandler(Communicator.Services.DTO.EmployeeStateSchedule _stateSchedule)
        {
            // The schedule object passed in is changed in place, so the caller's reference sees
            // these settings. Actions must already hold a list, because the Add methods append to
            // it without creating one.
            StateSchedule = _stateSchedule;
            // Set five seconds before the current UTC time, so the planned start already lies in
            // the past when the schedule is read.
            StateSchedule.PlannedStartTime = DateTime.UtcNow.AddSeconds(-5);
            StateSchedule.EndStrategy = Communicator.Services.DTO.StateEndStrategy.Scheduled;
            StateSchedule.ForceStateChangeOnEnd = true;
            StateSchedule.OverrulePriority = false;
        }

        public void AddDNDAction(string extension)
        {
            // The disable entry (BeginAction false) is appended before the enable entry
            // (BeginAction true); both target the same extension.
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = false,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.DisableDNDOnPhone,
            });
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = true,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.EnableDNDOnPhone,
            });
        }

        public void AddPauseAcion(string extension)
        {
            // Same pairing as AddDNDAction: Resume goes on the BeginAction false entry and Pause
            // on the BeginAction true entry.
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = false,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.Resume,
            });
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = true,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.Pause,
            });
        }

        public void AddCFWDAction(string extension, string forwardNumber)
        {
            // Adds one entry only, flagged BeginAction false, which disables call forwarding on
            // the extension.
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = false,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.DisableCFAOnPhone,
            });
        }

        public void AddDualcallAction(string extension)
        {
            // Same pairing as AddDNDAction, with the dual call disable and enable actions.
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = false,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.DisableDualcallOnPhone,
            });
            StateSchedule.Actions.Add(new Communicator.Services.DTO.EmployeeStateScheduleAction()
            {
                BeginAction = true,
                Extension = extension,
                PhoneActionID = (int)PhoneAction.EnableDualcallOnPhone,
            });
        }

        public void AddEmployeeState()
        {
            // EndStateID takes the Available value of EmployeeStateType, cast to int because the
            // DTO stores it as a number.
            StateSchedule.EndStateID = (int)Communicator.Services.DTO.EmployeeStateType.Available;
        }
    }
}
