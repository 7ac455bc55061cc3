/*
 * Holds one extension of a switch box for binding in the editors and tracks whether it needs
 * saving. Every notifying setter skips equal values, then calls NotifyPropertyChanged, which
 * raises PropertyChanged and moves ObjectState from Unchanged to Modified. ObjectState and
 * IsActiveLeg are exempt from that step, so marking the active leg only sets HasLegChanged.
 * HasLegChanged and IsFailOverLeg are plain auto-properties that never notify or change
 * ObjectState.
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
    public class SwitchBoxExtensionModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts Unchanged, but the first property write on a new or mapped instance makes it
        /// Modified, so loaders reset it after mapping.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int switchBoxId;
        private int number;
        private string name;
        private string goToExtension;
        private string comment;
        private bool isActiveLeg;
        private DateTime lastEdit;
        private DateTime created;
        private string createdUser;
        private string lastEditUser;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            // Setting the same state again raises nothing. A real change notifies under the name
            // ObjectState, which NotifyPropertyChanged exempts, so the setter cannot re-enter
            // itself.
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


        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int SwitchBoxID
        {
            get => switchBoxId;
            set
            {
                if (switchBoxId == value) return;
                switchBoxId = value;
                NotifyPropertyChanged();
            }
        }

     
        public int Number
        {
            get => number;
            set
            {
                if (number == value) return;
                number = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Set by IsActiveLeg and never cleared in this class.
        /// </summary>
        public bool HasLegChanged { get; set; }

        /// <summary>
        /// SwitchBoxListViewModel leaves fail-over legs out of SaveData's change detection and
        /// strips them from every switch box before saving.
        /// </summary>
        public bool IsFailOverLeg { get; set; }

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


        public string GoToExtension
        {
            get => goToExtension;
            set
            {
                if (goToExtension != value)
                {
                    goToExtension = value;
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

        public bool IsActiveLeg
        {
            get => isActiveLeg;
            set
            {
                if (isActiveLeg == value) return;
                isActiveLeg = value;
                // Any real change sets HasLegChanged, which stays true even if the flag is toggled
                // back. The notification below does not mark the extension Modified, because
                // IsActiveLeg is in the exempt list.
                HasLegChanged = true;
                NotifyPropertyChanged();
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
                    // Passing the name explicitly gives the same result as the CallerMemberName
                    // default used by the other setters.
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
        public event PropertyChangedEventHandler PropertyChanged;

      
        /// <summary>
        /// Raises PropertyChanged first, then promotes the state. For example, with ObjectState
        /// Unchanged, setting Name to "Sales" raises Name, sets ObjectState to Modified and raises
        /// ObjectState. A state of Modified or Added is left as it is, so a new extension stays
        /// Added through edits.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Lists the names whose change must not count as an edit; the list is rebuilt on every
            // call.
            var notObjectState = new List<string>
        {
            nameof(ObjectState),
            nameof(IsActiveLeg)
        };

            if (!notObjectState.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }


    }
}
