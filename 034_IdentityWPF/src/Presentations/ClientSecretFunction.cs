/*
 * Represents a link between a client secret and a function as a bindable grid row that records
 * whether it has been edited. Each setter ignores equal values, otherwise stores the value and
 * calls NotifyPropertyChanged, which raises PropertyChanged and moves an Unchanged row to
 * Modified. The ids and the display names are separate fields with no link between them in this
 * class, so changing a name leaves its id untouched. Attributes shape the generated grid: ids
 * hidden, names editable, audit fields read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls;
using WpfControls.Layout;

namespace IdentityWPF.Presentations
{
    /// <summary>
    /// Editable grid row for a function linked to a client secret. The ids are what is saved; the
    /// two names are shown in their place and filled in by the list view model from its lookups.
    /// Edit-state tracking works the same way as in ClientSecret.
    /// </summary>
    public class ClientSecretFunction : INotifyPropertyChanged
    {
        private int id;
        private int clientSecretId;
        private string clientSecretName;
        private int functionId;
        private string functionName;
        private DateTime? created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Every instance starts Unchanged; a setter changing any tracked property, even during
        /// initial filling, turns it Modified.
        /// </summary>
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
                if (objectState == value) return;

                objectState = value;
                NotifyPropertyChanged();
                // The name is a string literal and has to match the property ObjectStateImage, or
                // bound images would not refresh when the state changes.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // All three images share this pack URI folder; only the file name depends on the
                // state.
                var image = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return image + "Modified.png";
                    case ObjectState.Added: return image + "Added.png";
                    case ObjectState.Deleted: return image + "Deleted.png";
                    // Unchanged and any other state show no image.
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Hidden from generated columns and read-only, yet still tracked: assigning a new id marks
        /// the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [System.ComponentModel.ReadOnly(true)]
        public int Id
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

        [Display(AutoGenerateField = false)]
        public int ClientSecretId
        {
            get
            {
                return clientSecretId;
            }

            set
            {
                if (clientSecretId == value) return;

                clientSecretId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Shown in place of ClientSecretId; the grid edits it with a combo box of the secrets.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Client Secret")]
        [ReadOnly(false)]
        public string ClientSecretName
        {
            get
            {
                return clientSecretName;
            }

            // Setting a name updates only the name; ClientSecretId keeps its old value until it is
            // assigned too, and each assignment promotes the state on its own.
            set
            {
                if (clientSecretName == value) return;

                clientSecretName = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int FunctionId
        {
            get
            {
                return functionId;
            }

            set
            {
                if (functionId == value) return;

                functionId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Shown in place of FunctionId; the grid edits it with a combo box of the functions.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Function")]
        [ReadOnly(false)]
        public string FunctionName
        {
            get
            {
                return functionName;
            }

            set
            {
                if (functionName == value) return;

                functionName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only only in the grid; code setting the audit fields still promotes an Unchanged
        /// row.
        /// </summary>
        [ReadOnly(true)]
        public DateTime? Created
        {
            get
            {
                return created;
            }
            set
            {
                if (created == value) return;

                created = value;
                NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Created User")]
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }
            set
            {
                if (createdUser == value) return;

                createdUser = value;
                NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Last Edit")]
        public DateTime? LastEdit
        {
            get
            {
                return lastEdit;
            }
            set
            {
                if (lastEdit == value) return;

                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Last Edit User")]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }
            set
            {
                if (lastEditUser == value) return;

                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Raises the event first, then promotes the edit state.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // Checked for null first because a row with no bound view has no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Names in this list never promote the state; ObjectState and ObjectStateImage are
            // here so the promotion below does not recurse further.
            var notifyProperties = new List<string>(new[] { "ObjectState", "IsExpanded", "ObjectStateImage" });
            // Example: changing FunctionName from Read to Write on an Unchanged row raises the
            // event, then sets Modified; on an Added row the state stays Added.
            if (!notifyProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // Going through the ObjectState setter also announces ObjectStateImage, so the
                // grid's state icon updates.
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
