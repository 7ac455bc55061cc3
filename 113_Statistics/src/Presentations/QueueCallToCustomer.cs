/*
 * Describes one call that a queue placed to a customer, for a read-only grid: start time, number
 * called, the queue's extension and name, and a callback extension. Each property stores into a
 * private field and raises PropertyChanged through NotifyPropertyChanged only when the value
 * actually changes, with CallerMemberName supplying the property name. Display orders 1 to 5 fix
 * the column sequence; the start time sizes to its cells and the rest to their headers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class QueueCallToCustomer : INotifyPropertyChanged
    {
        [Display(Order = 1)]
        [DisplayName("Start Time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public DateTime StartTime
        {
            get => startTime;
            set
            {
                // No DisplayDataFormat is set here, unlike the Date columns of the queue agent
                // reports. Equal ticks count as unchanged even if the DateTimeKind differs.
                if (startTime == value) return;
                startTime = value;
                NotifyPropertyChanged();
            }
        }
        private DateTime startTime;

        [Display(Order = 2)]
        [DisplayName("Number Called")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string NumberCalled
        {
            get => numberCalled;
            set
            {
                if (numberCalled == value) return;
                numberCalled = value;
                NotifyPropertyChanged();
            }
        }
        private string numberCalled;

        [Display(Order = 3)]
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public int? QueueExtension
        {
            get => queueExtension;
            set
            {
                // Extensions here are int?, while the agent reports use decimal? for
                // QueueExtension. Null is a distinct value, so clearing a set extension raises the
                // event and clearing an empty one does not.
                if (queueExtension == value) return;
                queueExtension = value;
                NotifyPropertyChanged();
            }
        }
        private int? queueExtension;

        [Display(Order = 4)]
        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string QueueName
        {
            get => queueName;
            set
            {
                if (queueName == value) return;
                queueName = value;
                NotifyPropertyChanged();
            }
        }
        private string queueName;

        [Display(Order = 5)]
        [DisplayName("Callback Extension")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public int? QueueCallbackExtension
        {
            get => queueCallbackExtension;
            set
            {
                if (queueCallbackExtension == value) return;
                queueCallbackExtension = value;
                NotifyPropertyChanged();
            }
        }
        private int? queueCallbackExtension;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
