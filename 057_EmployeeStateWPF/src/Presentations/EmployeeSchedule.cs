/*
 * Describes one employee schedule row for a WPF view, with a notifying property for each stored
 * value and computed flags over two child lists. Each setter stores a value only when it differs
 * and then raises PropertyChanged through NotifyPropertyChanged with the caller's property name.
 * The DisplayName, ReadOnly and DataAnnotations Display attributes label the columns, number their
 * order and ask auto-generating grids to skip the list and helper members. HasPhoneActions,
 * HasRecurrences, IsExpandable and IsExpanded are all derived from PhoneActions and Recurrences,
 * so both lists must be assigned before any of those flags is read.
 */
using EmployeeStateSystem.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EmployeeStateWPF.Presentations
{
    public class EmployeeSchedule : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties; write through the properties rather than
        /// these fields, or no PropertyChanged event is raised.
        /// </summary>
        private int id;
        private int companyId;
        private int employeeId;
        private string employeeName;
        private DateTime started;
        /// <summary>
        /// Nullable: the Ended setter's == treats null and null as equal, so clearing an already
        /// empty value raises nothing.
        /// </summary>
        private DateTime? ended;
        private int startStateId;
        private string startState;
        private string startDescription;
        private EndStrategy endStrategy;
        private int endStateId;
        private string endState;
        private string endDescription;

        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                // Each setter returns here on an equal value, so reassigning unchanged data from a
                // refresh raises no PropertyChanged and bound views are not redrawn.
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Id columns carry no Display Order, unlike the labelled columns numbered 1 to 10 below.
        /// </summary>
        [DisplayName("Company Id")]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value)
                {
                    return;
                }

                companyId = value;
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

        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Employee")]
        [ReadOnly(true)]
        public string EmployeeName
        {
            get => employeeName;
            set
            {
                // String == compares contents, so an equal string from a new object, or null
                // replacing null, raises no event.
                if (employeeName == value)
                {
                    return;
                }

                employeeName = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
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


        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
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

        [DisplayName("Start State Id")]
        [ReadOnly(true)]
        public int StartStateId
        {
            get => startStateId;
            set
            {
                if (startStateId == value)
                {
                    return;
                }

                startStateId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Start State")]
        [ReadOnly(true)]
        public string StartState
        {
            get => startState;
            set
            {
                if (startState == value)
                {
                    return;
                }

                startState = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [DisplayName("Start Description")]
        [ReadOnly(true)]
        public string StartDescription
        {
            get => startDescription;
            set
            {
                if (startDescription == value)
                {
                    return;
                }

                startDescription = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// EndStrategy is an enum from the shared contracts and is compared by value like the other
        /// fields.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        [DisplayName("End Strategy")]
        [ReadOnly(true)]
        public EndStrategy EndStrategy
        {
            get => endStrategy;
            set
            {
                if (endStrategy == value)
                {
                    return;
                }

                endStrategy = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("End State Id")]
        [ReadOnly(true)]
        public int EndStateId
        {
            get => endStateId;
            set
            {
                if (endStateId == value)
                {
                    return;
                }

                endStateId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        [DisplayName("End State")]
        [ReadOnly(true)]
        public string EndState
        {
            get => endState;
            set
            {
                if (endState == value)
                {
                    return;
                }

                endState = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 8)]
        [DisplayName("End Description")]
        [ReadOnly(true)]
        public string EndDescription
        {
            get => endDescription;
            set
            {
                if (endDescription == value)
                {
                    return;
                }

                endDescription = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Computed on every read from PhoneActions; it raises no PropertyChanged, so a view sees
        /// changes only when it reads the property again.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 9)]
        [DisplayName("Has Phone Actions")]
        [ReadOnly(true)]
        public bool HasPhoneActions => PhoneActions.Any();
        
        [System.ComponentModel.DataAnnotations.Display(Order = 10)]
        [DisplayName("Has Recurrences")]
        [ReadOnly(true)]
        public bool HasRecurrences => Recurrences.Any();

        /// <summary>
        /// True when either list has at least one item; for example no phone actions and two
        /// recurrences gives true, both empty gives false.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public bool IsExpandable => PhoneActions.Any() || Recurrences.Any();

        /// <summary>
        /// Stored expand flag; it is only consulted while IsExpandable is true.
        /// </summary>
        private bool isExpanded = false;
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public bool IsExpanded
        {
            get
            {
                // Reports false whenever there is nothing to expand, whatever the stored flag
                // says; e.g. stored true with both lists emptied reads false.
                if (!IsExpandable)
                {
                    return false;
                }
                
                return isExpanded;
            }
            set
            {
                // Writes are dropped, with no event, while the row has no children, so a view
                // cannot open an empty detail area.
                if (!IsExpandable)
                {
                    return;
                }
                
                if (isExpanded == value)
                {
                    return;
                }

                isExpanded = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Hidden from generated columns; replacing this list raises no notification, so the
        /// derived flags above are only re-read when the view asks.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public List<SchedulePhoneAction> PhoneActions { get; set; }
        
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public List<ScheduleRecurrence> Recurrences { get; set; }

        /// <summary>
        /// Plain auto-property hidden from generated columns; changing it raises no
        /// PropertyChanged.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public bool EmployeeClosed { get; set; }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter calls this with no
        /// argument; the ?. skips raising when no handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
