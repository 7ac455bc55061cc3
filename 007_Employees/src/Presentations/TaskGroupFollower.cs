/*
 * Links an employee to a followed task group. In a grid it is shown as a single read-only Name
 * column, while Id, EmployeeID and FollowedTaskGroupId stay hidden. Property writes raise
 * PropertyChanged, and NotifyPropertyChanged turns an Unchanged ObjectState into Modified on the
 * first tracked write.
 */
using Employees;
using IdentityService.DTO;
using ApiClients;
using Employees.Presentations.Dialog;
using EmployeeService.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace Employees.Presentations
{
    public class TaskGroupFollower : INotifyPropertyChanged
    {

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
        private ObjectState objectState = ObjectState.Unchanged;


        private string id;


        [Display(AutoGenerateField = false)]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        private int employeeId;


        /// <summary>
        /// EmployeeID and FollowedTaskGroupId assign without comparing, so rewriting the same id
        /// still notifies and marks an Unchanged follower Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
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

        private int followedTaskGroupId;


        [Display(AutoGenerateField = false)]
        public int FollowedTaskGroupId
        {
            get
            {
                return followedTaskGroupId;
            }
            set
            {
                followedTaskGroupId = value;
                NotifyPropertyChanged();
            }
        }

        private string name;

        /// <summary>
        /// Name is the only visible column; ReadOnly(true) keeps it from being edited in a grid
        /// that honors the attribute.
        /// </summary>
        [Display(Order = 1)]
        [ReadOnly(true)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Once ObjectState holds anything other than Unchanged, further edits raise
        /// PropertyChanged for the edited property but leave the state as it is.
        /// </summary>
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
