/*
 * Describes one employee state record for a WPF list: which employee held which state, its
 * description and its start and end times. Every setter compares with the stored value, saves a
 * change and raises PropertyChanged via NotifyPropertyChanged, so bindings update only on real
 * changes. Attributes label the columns, fix the order of the named ones from 1 to 5 and keep the
 * ids read-only. State, EmployeeName and EmployeeClosed are also assigned by the list view model
 * after loading, from separate employee and state lookups.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EmployeeStateWPF.Presentations
{
    public class EmployeeState : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; assign through the properties so that PropertyChanged is raised.
        /// </summary>
        private int id;
        private int employeeId;
        /// <summary>
        /// stateId and employeeId are the keys the list view model uses to look up State and
        /// EmployeeName.
        /// </summary>
        private int stateId;
        private string employeeName;
        private string state;
        private string description;
        private DateTime started;
        /// <summary>
        /// Null when no end time is set; the setter treats null to null as no change.
        /// </summary>
        private DateTime? ended;

        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                // Early return on an equal value means no event fires when a reload writes the
                // same id.
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }


        [DisplayName("Employee Id")]
        [ReadOnly(true)]
        public int EmployeeId
        {
            get => employeeId;
            set
            {
                if (employeeId == value)
                {
                    return;
                }

                employeeId = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("State Id")]
        [ReadOnly(true)]
        public int StateId
        {
            get => stateId;
            set
            {
                if (stateId == value)
                {
                    return;
                }

                stateId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Employee")]
        [ReadOnly(true)]
        public string EmployeeName
        {
            get => employeeName;
            set
            {
                if (employeeName == value)
                {
                    return;
                }

                employeeName = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("State")]
        [ReadOnly(true)]
        public string State
        {
            get => state;
            set
            {
                // Compared by content; the view model assigns null when no matching state is
                // found.
                if (state == value)
                {
                    return;
                }

                state = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Description")]
        [ReadOnly(true)]
        public string Description
        {
            get => description;
            set
            {
                if (description == value)
                {
                    return;
                }

                description = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Started")]
        [ReadOnly(true)]
        public DateTime Started
        {
            get => started;
            set
            {
                if (started == value)
                {
                    return;
                }

                started = value;
                NotifyPropertyChanged();
            }
        }


        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [DisplayName("Ended")]
        [ReadOnly(true)]
        public DateTime? Ended
        {
            get => ended;
            set
            {
                if (ended == value)
                {
                    return;
                }

                ended = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Hidden from generated columns and without notification; the view model sets it to true
        /// when the employee is closed or not found in the employee list.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public bool EmployeeClosed { get; set; }

        /// <summary>
        /// CallerMemberName supplies the setter's property name; nothing is raised when no handler
        /// is attached.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
