/*
 * Carries the ten fields of one mobile call record for a read-only grid, as strings or nullable
 * values. Each property guards its private field, so PropertyChanged is raised only on a real
 * change, and CallerMemberName supplies the property name. Display orders 1 to 10 and DisplayName
 * fix the column sequence and headers. DisplayViewLength takes a Telerik GridViewLengthUnitType:
 * SizeToCells for text columns and SizeToHeader for the time, amount and duration columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class MobileCallReport : INotifyPropertyChanged
    {
        [Display(Order = 1)]
        [DisplayName("MSISDN")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string MSISDN
        {
            get => msisdn;
            set
            {
                // String == compares content, so a new string with the same characters raises
                // nothing. Null and an empty string count as different, so switching between them
                // raises the event.
                if (msisdn == value) return;
                msisdn = value;
                NotifyPropertyChanged();
            }
        }
        private string msisdn;

        [Display(Order = 2)]
        [DisplayName("Invoice Text")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string InvoiceText
        {
            get => invoiceText;
            set
            {
                if (invoiceText == value) return;
                invoiceText = value;
                NotifyPropertyChanged();
            }
        }
        private string invoiceText;

        [Display(Order = 3)]
        [DisplayName("Service Code")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string ServiceCode
        {
            get => serviceCode;
            set
            {
                if (serviceCode == value) return;
                serviceCode = value;
                NotifyPropertyChanged();
            }
        }
        private string serviceCode;

        [Display(Order = 4)]
        [DisplayName("Call Time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public DateTime? CallTime
        {
            get => callTime;
            set
            {
                // The lifted DateTime? comparison treats two nulls as equal and null against any
                // time as unequal. Two non-null values are equal when their ticks match even if
                // their DateTimeKind differs, and in that case the stored Kind is left as it was.
                if (callTime == value) return;
                callTime = value;
                NotifyPropertyChanged();
            }
        }
        private DateTime? callTime;

        [Display(Order = 5)]
        [DisplayName("To Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string ToNumber
        {
            get => toNumber;
            set
            {
                if (toNumber == value) return;
                toNumber = value;
                NotifyPropertyChanged();
            }
        }
        private string toNumber;

        [Display(Order = 6)]
        [DisplayName("Destination")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string DestinationName
        {
            get => destinationName;
            set
            {
                if (destinationName == value) return;
                destinationName = value;
                NotifyPropertyChanged();
            }
        }
        private string destinationName;

        [Display(Order = 7)]
        [DisplayName("Invoice Amount")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public decimal? InvoiceAmount
        {
            get => invoiceAmount;
            set
            {
                // Lifted decimal? equality means null to null is no change, but null to 0 is a
                // change and raises the event, so a blank amount and a zero amount stay distinct.
                if (invoiceAmount == value) return;
                invoiceAmount = value;
                NotifyPropertyChanged();
            }
        }
        private decimal? invoiceAmount;

        [Display(Order = 8)]
        [DisplayName("Duration")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public long? Duration
        {
            get => duration;
            set
            {
                // Same nullable rule as InvoiceAmount: going from null to 0 or back raises
                // PropertyChanged, while repeating the same number does not.
                if (duration == value) return;
                duration = value;
                NotifyPropertyChanged();
            }
        }
        private long? duration;

        [Display(Order = 9)]
        [DisplayName("Operator")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string Operator
        {
            // The property is exposed as Operator but stored in operatorName. The name sent with
            // PropertyChanged is still "Operator", because CallerMemberName takes the property's
            // name, not the field's.
            get => operatorName;
            set
            {
                if (operatorName == value) return;
                operatorName = value;
                NotifyPropertyChanged();
            }
        }
        private string operatorName;

        [Display(Order = 10)]
        [DisplayName("Call Type Group")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string CallTypeGroup
        {
            get => callTypeGroup;
            set
            {
                if (callTypeGroup == value) return;
                callTypeGroup = value;
                NotifyPropertyChanged();
            }
        }
        private string callTypeGroup;

        /// <summary>
        /// With no subscribers the handler is null and nothing is raised. Otherwise every attached
        /// handler gets this instance as sender.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
