using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Controls;

namespace OfferSystem.Presentations
{
    public class OfferContractInformation : INotifyPropertyChanged
    {
        private int offerId;
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int OfferId
        {
            get { return offerId; }
            set
            {
                if (offerId == value)
                    return;

                offerId = value;
                NotifyPropertyChanged("OfferId");
            }
        }

        private string contractNumber;

        [DisplayName("Contract Number")]
        [ReadOnly(true)]
        public string ContractNumber
        {
            get { return contractNumber; }
            set
            {
                if (contractNumber == value)
                    return;

                contractNumber = value;
                NotifyPropertyChanged("ContractNumber");
            }
        }

        private string agreementNumber;

        [DisplayName("Agreement Number")]
        [ReadOnly(true)]
        public string AgreementNumber
        {
            get { return agreementNumber; }
            set
            {
                if (agreementNumber == value)
                    return;

                agreementNumber = value;
                NotifyPropertyChanged("AgreementNumber");
            }
        }

        private DateTime? startDate;

        [DisplayName("Start Date")]
        [ReadOnly(true)]
        public DateTime? StartDate
        {
            get { return startDate; }
            set
            {
                // Nullable comparison treats null == null as true, so clearing an already empty
                // date raises nothing, while a date and null count as different.
                if (startDate == value)
                    return;

                startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }

        private DateTime? endDate;

        [DisplayName("End Date")]
        [ReadOnly(true)]
        public DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate == value)
                    return;

                endDate = value;
                NotifyPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// int? compares the same way: 0 and null are different values, so setting 0 over null
        /// raises BindingPeriod.
        /// </summary>
        private int? bindingPeriod;

        [DisplayName("Binding Period")]
        [ReadOnly(true)]
        public int? BindingPeriod
        {
            get { return bindingPeriod; }
            set
            {
                if (bindingPeriod == value)
                    return;

                bindingPeriod = value;
                NotifyPropertyChanged("BindingPeriod");
            }
        }

        private DateTime created;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                // DateTime equality compares ticks only, so a new value that differs just in Kind
                // (local vs UTC) counts as unchanged and raises nothing.
                if (created == value)
                    return;

                created = value;
                NotifyPropertyChanged("Created");
            }
        }

        private string createdUser;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value)
                    return;

                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }

        private DateTime lastEdit;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;

                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }

        private string lastEditUser;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;

                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached, and does
        /// nothing otherwise. The setters pass their names explicitly, so the CallerMemberName
        /// default applies only when a caller leaves the argument out.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raised after the backing field is updated, so a handler that reads the property sees the
        /// new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
