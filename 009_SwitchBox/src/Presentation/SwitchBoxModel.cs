/*
 * Holds one switch box with its extensions and tracks whether it needs saving, using the same
 * scheme as the extension model. Notifying setters skip equal values and call
 * NotifyPropertyChanged, which raises PropertyChanged and turns Unchanged into Modified; only
 * ObjectState is exempt. The extension list is held by reference: adding or removing items raises
 * nothing, and a change inside an extension does not touch this model's ObjectState. ActiveLegNum
 * holds the leg read from the service and NewLegNum the leg to switch to. The list view model
 * compares the two to decide which leg switches to send.
 */
using Telerik.Windows.Controls;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;
using System;
using System.Collections.Generic;

namespace SwitchBox.Presentation
{
    public class SwitchBoxModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts Unchanged, and any property written afterwards flips it to Modified. That is why
        /// HandleNewEvent sets ObjectState last and why loaders reset it after mapping.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        private int id;
        private int company;
        private string extension;
        private string failExtension;
        private string name;
        private string comment; 
        private DateTime lastEdit;
        private DateTime created;
        private string createdUser;
        private string lastEditUser;
        private double activeLegNum;
        private double newLegNum;
        /// <summary>
        /// Initialized empty, so a new instance can be iterated with ForEach without a null check.
        /// </summary>
        List<SwitchBoxExtensionModel> switchBoxExtensions = new List<SwitchBoxExtensionModel>();
        

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value) return;

                objectState = value;
                NotifyPropertyChanged();

            }
        }

        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int Company
        {
            get => company;
            set
            {
                if (company == value) return;
                company = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Kept as a string, but HandleNewEvent parses every Extension with int.Parse to pick the
        /// next number.
        /// </summary>
        public string Extension
        {
            get => extension;
            set
            {
                if (extension != value)
                {
                    extension = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string FailExtension
        {
            get => failExtension;
            set
            {
                if (failExtension != value)
                {
                    failExtension = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    NotifyPropertyChanged();
                }
            }
        }


        public string Comment
        {
            get => comment;
            set
            {
                if (comment != value)
                {
                    comment = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public DateTime LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit != value)
                {
                    lastEdit = value;
                    NotifyPropertyChanged(nameof(LastEdit));
                }
            }
        }

        public DateTime Created
        {
            get => created;
            set
            {
                if (created != value)
                {
                    created = value;
                    NotifyPropertyChanged(nameof(Created));
                }
            }
        }
        public string CreatedUser
        {
            get => createdUser;
            set
            {
                if (createdUser != value)
                {
                    createdUser = value;
                    NotifyPropertyChanged(nameof(CreatedUser));
                }
            }
        }
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser != value)
                {
                    lastEditUser = value;
                    NotifyPropertyChanged(nameof(LastEditUser));
                }
            }
        }

        /// <summary>
        /// A real change notifies and so marks an Unchanged box Modified. For example,
        /// RowDoubleClick moving it from 0 to 2 changes ObjectState.
        /// </summary>
        public double ActiveLegNum
        {
            get => activeLegNum;
            set
            {
                if (activeLegNum == value) return;
                activeLegNum = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike ActiveLegNum, this setter raises no notification, so changing it neither updates
        /// bindings nor alters ObjectState. A pending leg switch is found only when SaveData
        /// compares it with ActiveLegNum.
        /// </summary>
        public double NewLegNum
        {
            get => newLegNum;
            set
            {
                if (newLegNum == value) return;
                newLegNum = value;
            }
        }

        public List<SwitchBoxExtensionModel> SwitchBoxExtensions
        {
            get => switchBoxExtensions;
            set
            {
                // Compared by reference: assigning a new list with the same items still notifies
                // and marks the box Modified, while changing the current list does neither.
                if (switchBoxExtensions == value) return;
                switchBoxExtensions = value;
                NotifyPropertyChanged();
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

      
        /// <summary>
        /// Same promotion as in the extension model, but only ObjectState is exempt. A change to
        /// ActiveLegNum, SwitchBoxExtensions or any other notifying property turns Unchanged into
        /// Modified, and Added stays Added.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            var notObjectState = new List<string>
        {
            nameof(ObjectState),
        };
            
            if (!notObjectState.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
