/*
 * Holds task settings tied to an EmployeeID: the task group, whether task mail is suppressed,
 * auto-close on save, the sender used for tasks and the group-employee flag. Most setters store
 * without comparing, so every assignment raises PropertyChanged, and NotifyPropertyChanged then
 * moves ObjectState from Unchanged to Modified. The two nullable flags are normalized on write, so
 * after any assignment they hold only true or false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Autofac;
using ApiClients;
using System.Net.Http;
using IdentityService.DTO.Enums;
using WPFDialogs;
    
namespace Employees.Presentations
{
    public class TaskSetup : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

        private string objectStateImage;

        /// <summary>
        /// Excluded by name from edit tracking, so setting it never marks the object Modified. It
        /// lacks the hidden Display attribute that ObjectState has.
        /// </summary>
        public string ObjectStateImage
        {
            get
            {
                return objectStateImage;
            }
            set
            {
                if (objectStateImage == value) return;
                objectStateImage = value;
                NotifyPropertyChanged();
            }
        }

        private int id;

        /// <summary>
        /// ID, EmployeeID, TaskGroupID, AutoCloseOnSave and SenderForTask have no equality check,
        /// so writing an unchanged value still notifies and marks an Unchanged object Modified.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                NotifyPropertyChanged();
            }
        }

        private int employeeId;

        public int EmployeeID
        {
            get
            {
                return employeeId;
            }
            set
            {
                employeeId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable and stored as given, so null is kept, unlike the two nullable bool flags.
        /// </summary>
        private int? taskGroupId;

        public int? TaskGroupID
        {
            get
            {
                return taskGroupId;
            }
            set
            {
                taskGroupId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts null; the getter can return null only until the setter first runs.
        /// </summary>
        private bool? noTaskEmail;

        public bool? NoTaskEmail
        {
            get
            {
                return noTaskEmail;
            }
            set
            {
                // Collapses three states to two: true stays true, while false and null both become
                // false. Example: NoTaskEmail = null leaves the getter returning false.
                noTaskEmail = value == true ? true : false;
                NotifyPropertyChanged();
            }
        }

        private bool autoCloseOnSave;

        public bool AutoCloseOnSave
        {
            get
            {
                return autoCloseOnSave;
            }
            set
            {
                autoCloseOnSave = value;
                NotifyPropertyChanged();
            }
        }

        private string senderForTask;

        public string SenderForTask
        {
            get
            {
                return senderForTask;
            }
            set
            {
                senderForTask = value;
                NotifyPropertyChanged();
            }
        }

        private bool? groupEmployee;

        public bool? GroupEmployee
        {
            get
            {
                return groupEmployee;
            }
            set
            {
                // Uses the same normalization as NoTaskEmail, written differently: only a value
                // equal to true is kept, and anything else, null included, becomes false.
                groupEmployee = value.HasValue && value == true ? value : false;
                NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (!(new List<string>() { "ObjectState", "ObjectStateImage" }).Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
