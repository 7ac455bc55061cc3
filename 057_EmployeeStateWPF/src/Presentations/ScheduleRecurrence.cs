/*
 * Holds one weekly recurrence of an employee schedule, a weekday plus start and end times, for a
 * read-only detail grid. Each setter saves only a changed value and then raises PropertyChanged
 * for that property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EmployeeStateSystem.Contracts.Enums;

namespace EmployeeStateWPF.Presentations
{
    public class ScheduleRecurrence : INotifyPropertyChanged
    {
        private DayOfWeek weekDay;
        /// <summary>
        /// The two times are set independently and no order between them is enforced in this class.
        /// </summary>
        private TimeSpan startTime;
        private TimeSpan endTime;

        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Week Day")]
        [ReadOnly(true)]
        public DayOfWeek WeekDay
        {
            get => weekDay;
            set
            {
                // Enum and TimeSpan compare by value, so reassigning the same day or time raises
                // nothing.
                if (weekDay == value)
                {
                    return;
                }

                weekDay = value;
                NotifyPropertyChanged();
            }
        }
        
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("Start Time")]
        [ReadOnly(true)]
        public TimeSpan StartTime
        {
            get => startTime;
            set
            {
                if (startTime == value)
                {
                    return;
                }

                startTime = value;
                NotifyPropertyChanged();
            }
        }
        
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("End Time")]
        [ReadOnly(true)]
        public TimeSpan EndTime
        {
            get => endTime;
            set
            {
                if (endTime == value)
                {
                    return;
                }

                endTime = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName supplies the property name, so setters call this without an argument.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
