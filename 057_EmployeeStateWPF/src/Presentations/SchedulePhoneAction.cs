/*
 * Holds one phone action of an employee schedule for display in a read-only detail grid, with its
 * extension, start type, action type and parameter text. Each setter stores only a changed value
 * and raises PropertyChanged with its own name, and Display Order numbers the four columns 1 to 4.
 */
using EmployeeStateSystem.Contracts.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EmployeeStateWPF.Presentations
{
    public class SchedulePhoneAction : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the four notifying properties; writing them directly skips the change
        /// event.
        /// </summary>
        private int extension;
        private StartType startType;
        private PhoneActionType phoneType;
        private string parameters;

        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Extension")]
        [ReadOnly(true)]
        public int Extension
        {
            get => extension;
            set
            {
                if (extension == value)
                {
                    return;
                }

                extension = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("Start Type")]
        [ReadOnly(true)]
        public StartType StartType
        {
            get => startType;
            set
            {
                if (startType == value)
                {
                    return;
                }

                startType = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The column is labelled Action while the property is named PhoneType; bindings must use
        /// the property name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Action")]
        [ReadOnly(true)]
        public PhoneActionType PhoneType
        {
            get => phoneType;
            set
            {
                if (phoneType == value)
                {
                    return;
                }

                phoneType = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Parameters")]
        [ReadOnly(true)]
        public string Parameters
        {
            get => parameters;
            set
            {
                // Parameters is free text compared by content, so an identical string raises no
                // event.
                if (parameters == value)
                {
                    return;
                }

                parameters = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName passes the calling property's name; no event is raised without
        /// subscribers.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
