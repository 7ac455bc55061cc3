/*
 * Links an employee to a followed employee for display as a single read-only Name column. Id,
 * EmployeeID and FollowedEmployeeId are hidden from generated columns. Setters raise
 * PropertyChanged, and NotifyPropertyChanged moves ObjectState from Unchanged to Modified on the
 * first tracked assignment.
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
    public class EmployeeTaskFollowers : INotifyPropertyChanged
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
        /// Unlike the Id and Name setters, this setter and the one for FollowedEmployeeId have no
        /// equality check. Assigning the same number therefore still raises PropertyChanged and
        /// marks an Unchanged object Modified.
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

        private int followedEmployeeId;


        [Display(AutoGenerateField = false)]
        public int FollowedEmployeeId
        {
            get
            {
                return followedEmployeeId;
            }
            set
            {
                followedEmployeeId = value;
                NotifyPropertyChanged();
            }
        }

        private string name;

        /// <summary>
        /// The only visible column, marked ReadOnly(true) so a grid honoring the attribute does not
        /// let users edit it.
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
        /// Example: after a loader sets EmployeeID = 5 and resets ObjectState to Unchanged, writing
        /// 5 again makes the object Modified, while writing the same Name does not.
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
