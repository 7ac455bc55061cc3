/*
 * Represents a client secret for editing in a WPF grid, exposing display metadata through
 * attributes and tracking an edit state. Each setter ignores an equal value. Otherwise it stores
 * the value and calls NotifyPropertyChanged, which raises PropertyChanged and turns an Unchanged
 * object into Modified. Changing ObjectState also announces ObjectStateImage, whose getter maps
 * the state to an image pack URI, so a bound icon follows the state. The Display Order values
 * place the state image first, then Name, Secret, Description and ShowAllFunctions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace IdentityWPF.Presentations
{
    public class ClientSecret : INotifyPropertyChanged
    {
        private int id;
        private string name;
        private string secret;
        private string description;
        private bool showAllFunctions;
        private DateTime? created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;

        /// <summary>
        /// A new instance starts Unchanged and leaves that state only through a property setter or
        /// an explicit assignment.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        /// <summary>
        /// Get the current Object state
        /// </summary>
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
                // ObjectStateImage has no setter and no backing field, so it must be announced
                // here by name; without this line a bound image would keep the old icon.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        /// <summary>
        /// Creates an image using the objectState 
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Builds the URI from a fixed pack prefix plus one file name per state. Example: Added
            // gives the prefix followed by Added.png. Unchanged, and any state not listed, gives
            // null.
            get
            {
                var image = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return image + "Modified.png";
                    case ObjectState.Added: return image + "Added.png";
                    case ObjectState.Deleted: return image + "Deleted.png";
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Hidden from generated fields and marked read-only, yet the setter still notifies, so
        /// assigning an id after creation marks an Unchanged object Modified.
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

        /// <summary>
        /// Client's name  
        /// </summary>
        [Display(Order = 2)]
        [DisplayViewLength(Width = 200)]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // Uses ordinal string equality: an identical string, including null replaced by
                // null, leaves the state untouched.
                if (name == value) return;

                name = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Client's secret used to identify the client.  
        /// </summary>
        [Display(Order = 3)]
        [DisplayViewLength(Width = 300)]
        [ReadOnly(false)]
        public string Secret
        {
            get
            {
                return secret;
            }

            set
            {
                if (secret == value) return;

                secret = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Description of the client and what it does.  
        /// </summary>
        [Display(Order = 4)]
        [DisplayViewLength(Width = 200)]
        [ReadOnly(false)]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                if (value == description)
                {
                    return;
                }

                description = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Flag determing wether this client should see what functions exist in the system or just the ones it has security for.
        /// </summary>
        [Display(Order = 5)]
        [DisplayViewLength(Width = 110)]
        [DisplayName("Show All Functions")]
        [ReadOnly(false)]
        public bool ShowAllFunctions
        {
            get
            {
                return showAllFunctions;
            }

            set
            {
                if (value == showAllFunctions)
                {
                    return;
                }

                showAllFunctions = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The audit values are marked read-only for display but keep public setters. Setting one
        /// still goes through NotifyPropertyChanged and can mark the object Modified.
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
                // Compares nullable values: null equals null, and a date never equals null, so
                // clearing a date that was set counts as a change.
                if (created == value)
                {
                    return;
                }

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
                if (createdUser == value)
                {
                    return;
                }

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
                if (lastEdit == value)
                {
                    return;
                }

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
                if (lastEditUser == value)
                {
                    return;
                }

                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, which defaults to the calling property's
        /// name. It then marks the object Modified if that name is not exempt and the state is
        /// still Unchanged. The state change calls back in with ObjectState and ObjectStateImage,
        /// both exempt, so it does not loop. Example: editing Secret on an Unchanged object raises
        /// Secret, ObjectState and ObjectStateImage in that order, and the image getter then
        /// returns the Modified.png URI. Objects already Added or Deleted keep their state.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Ignore the object state and the is expanded
            var notifyProperties = new List<string>(new[] { "ObjectState", "IsExpanded", "ObjectStateImage" });
            if (!notifyProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
