/*
 * Holds one client-to-service allowance row for a WPF view and tracks whether the row has been
 * edited since it was loaded. Each public setter ignores a value equal to the current one.
 * Otherwise it stores the value and calls NotifyPropertyChanged. That method raises
 * PropertyChanged and then moves ObjectState from Unchanged to Modified, so a bound view sees both
 * the field change and the new state. The parameterised constructor writes the backing members
 * directly, so building an object raises no events and leaves it Unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace IdentityWPF.Presentation
{
    public class ClientServiceAllowance : INotifyPropertyChanged
    {

        private int id;
        private string clientSecret;
        private string clientSecretName;
        private string service;
        /// <summary>
        /// created, createdUser, lastEdit and lastEditUser are private auto-properties rather than
        /// plain fields. Outside the constructor they are reached only through the public wrappers
        /// below.
        /// </summary>
        private DateTime created { get; set; }
        private string createdUser { get; set; }
        private string lastEdit { get; set; }
        private string lastEditUser { get; set; }

        /// <summary>
        /// Writing straight to the backing members bypasses the setters, so no PropertyChanged
        /// fires and the object starts Unchanged even though every value was supplied.
        /// clientSecretName has no parameter and stays null.
        /// </summary>
        public ClientServiceAllowance(int id, string clientSecret, string service, string createdUser, DateTime created, string lastEditUser, string lastEdit)
        {
            this.id = id;
            this.clientSecret = clientSecret;
            this.service = service;
            this.createdUser = createdUser;
            this.created = created;
            this.lastEditUser = lastEditUser;
            this.lastEdit = lastEdit;
            this.objectState = WpfControls.Layout.ObjectState.Unchanged;
        }

        /// <summary>
        /// Leaves the strings null, id 0 and created at DateTime.MinValue, and objectState keeps
        /// its Unchanged initializer.
        /// </summary>
        public ClientServiceAllowance()
        { }

        public int ID
        {
            get { return id; }
            set
            {
                // Assigning the value already held returns without notifying, so it also cannot
                // mark the row Modified; every setter in this class follows this rule.
                if (value != id)
                {
                    id = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Excluded from automatically generated fields; the Client Secret display label sits on
        /// ClientSecretName instead.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string ClientSecret
        {
            get { return clientSecret; }
            set
            {
                if (value != clientSecret)
                {
                    clientSecret = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DisplayName("Client Secret")]
        public string ClientSecretName
        {
            get { return clientSecretName; }
            set
            {
                if (value != clientSecretName)
                {
                    clientSecretName = value;
                    NotifyPropertyChanged();
                }
            }
        }


        public string Service
        {
            get { return service; }
            set
            {
                if (value != service)
                {
                    service = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public DateTime Created
        {
            get { return created; }
            set
            {
                if (value != created)
                {
                    created = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (value != createdUser)
                {
                    createdUser = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (value != lastEdit)
                {
                    lastEdit = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (value != lastEditUser)
                {
                    lastEditUser = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get
            {
                return objectState;
            }

            set
            {
                // A repeated state is ignored, so no notification is raised for it.
                if (objectState == value) return;

                objectState = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the caller's property name, then marks the row Modified when
        /// that name is not exempt and the row is still Unchanged. Setting ObjectState re-enters
        /// this method under the exempt name ObjectState, so the recursion stops after one level.
        /// Example: setting Service on an Unchanged row raises Service, then ObjectState, and the
        /// state becomes Modified. A later edit raises only its own name. Rows in Added or Deleted
        /// are never moved to Modified here.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // These names must not mark the row as edited. Without ObjectState in the list, the
            // state change would try to mark itself again.
            var notifyProperties = new List<string>(new[] { "ObjectState", "IsExpanded", "ObjectStateImage" });

            if (!notifyProperties.Contains(propertyName) && ObjectState == WpfControls.Layout.ObjectState.Unchanged)
            {
                ObjectState = WpfControls.Layout.ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
