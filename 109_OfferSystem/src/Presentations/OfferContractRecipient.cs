/*
 * Describes one recipient of a contract envelope as a row in a read-only data grid. A row holds
 * who receives the envelope, in what routing order, its EnvelopeStatus, and when it was sent,
 * delivered and signed. Each setter stores a differing value and raises PropertyChanged under its
 * own name, and assigning an equal value raises nothing. Display(Order) attributes fix the visible
 * column sequence as Order, Name, Email, Status, Sent, Delivered, Signed, while Id and ContractId
 * are kept out of generated columns.
 */
using OfferSystem.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Controls;

namespace OfferSystem.Presentations
{
    public class OfferContractRecipient : INotifyPropertyChanged
    {
        private int id;

        /// <summary>
        /// Id has a DisplayName and a width setting, but AutoGenerateField = false keeps it out of
        /// generated columns, so its header text appears only if someone declares a column for it
        /// by hand.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        private int contractId;

        /// <summary>
        /// Hidden from generated columns like Id. Bindings in code can still reach it.
        /// </summary>
        [Display(AutoGenerateField = false)]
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

        private string name;

        /// <summary>
        /// The order numbers used here are 1 to 4 and 6 to 8, with RoutingOrder first, so a new
        /// column between Status and Sent can take 5 without renumbering the others.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;

                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private string email;

        [Display(Order = 3)]
        [DisplayName("Email")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Email
        {
            get { return email; }
            set
            {
                if (email == value)
                    return;

                email = value;
                NotifyPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Enum values compare by their underlying number, so only a real status change raises
        /// Status.
        /// </summary>
        private EnvelopeStatus status;

        [Display(Order = 4)]
        [DisplayName("Status")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public EnvelopeStatus Status
        {
            get { return status; }
            set
            {
                if (status == value)
                    return;

                status = value;
                NotifyPropertyChanged("Status");
            }
        }

        private int routingOrder;

        /// <summary>
        /// Shown under the header "Order" and placed first, so the grid lists the routing position
        /// before the name.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Order")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int RoutingOrder
        {
            get { return routingOrder; }
            set
            {
                if (routingOrder == value)
                    return;

                routingOrder = value;
                NotifyPropertyChanged("RoutingOrder");
            }
        }

        /// <summary>
        /// Sent, Delivered and Signed are nullable, and null means that step has no timestamp yet.
        /// Setting null over null raises nothing, and == compares ticks only, so two values with
        /// equal ticks but a different Kind count as equal.
        /// </summary>
        private DateTime? sent;

        [Display(Order = 6)]
        [DisplayName("Sent")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime? Sent
        {
            get { return sent; }
            set
            {
                if (sent == value)
                    return;

                sent = value;
                NotifyPropertyChanged("Sent");
            }
        }

        private DateTime? delivered;

        [Display(Order = 7)]
        [DisplayName("Delivered")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime? Delivered
        {
            get { return delivered; }
            set
            {
                if (delivered == value)
                    return;

                delivered = value;
                NotifyPropertyChanged("Delivered");
            }
        }

        private DateTime? signed;

        [Display(Order = 8)]
        [DisplayName("Signed")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime? Signed
        {
            get { return signed; }
            set
            {
                if (signed == value)
                    return;

                signed = value;
                NotifyPropertyChanged("Signed");
            }
        }

        private DateTime created;

        /// <summary>
        /// The audit columns carry no Display(Order), so they sit outside the numbered sequence
        /// above.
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
        /// Invokes handlers only when one is attached. Each setter passes a literal name that must
        /// match its property name exactly, or bindings on that property will not refresh. The
        /// CallerMemberName default is used only when the argument is left out.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handlers receive this recipient as the sender and the changed property's name in the
        /// event arguments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
