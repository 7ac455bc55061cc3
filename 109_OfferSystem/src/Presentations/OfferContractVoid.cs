/*
 * Holds the record of a voided contract as a read-only grid row: the contract's id, the reason
 * given, and when and by whom the void was created. Setters raise PropertyChanged only when the
 * value actually differs, and Display(Order) places ContractId before Reason.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Controls;

namespace OfferSystem.Presentations
{
    public class OfferContractVoid : INotifyPropertyChanged
    {
        private int contractId;

        /// <summary>
        /// Order = 1 makes this the first column, and its DisplayName supplies the header "Contract
        /// Id".
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Contract Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int ContractId
        {
            get { return contractId; }
            set
            {
                if (contractId == value)
                    return;

                contractId = value;
                NotifyPropertyChanged("ContractId");
            }
        }

        private string reason;

        [Display(Order = 2)]
        [DisplayName("Reason")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Reason
        {
            get { return reason; }
            set
            {
                // String == compares content, so assigning a new string with the same text raises
                // nothing, while null and non-null text count as different.
                if (reason == value)
                    return;

                reason = value;
                NotifyPropertyChanged("Reason");
            }
        }

        private DateTime created;

        /// <summary>
        /// Created and CreatedUser have no Display(Order), so they sit outside the numbered pair of
        /// columns.
        /// </summary>
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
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

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached, and does nothing else.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
