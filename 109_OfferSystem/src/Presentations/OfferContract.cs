/*
 * Holds one contract attached to an offer: its ids, envelope status, audit fields, recipients,
 * document and void reason, as a bindable object for WPF views. Every setter skips an equal value;
 * otherwise it stores the value and raises PropertyChanged. Unlike the offer and signer rows,
 * nothing here tracks an edit state, so no change marks this object as modified. Recipients,
 * Document and VoidReason are hidden from generated columns and are compared by reference.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;
using WpfControls.Attributes;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using OfferSystem.Contracts.Enums;

namespace OfferSystem.Presentations
{
    public class OfferContract : INotifyPropertyChanged
    {
        #region private members

        private int id;
        private int offerId;
        private string contractId;
        private int companyId;
        private int orderId;
        private OfferSystem.Contracts.Enums.EnvelopeStatus status;
        /// <summary>
        /// Starts as an empty list rather than null, so a new contract can be enumerated or added
        /// to without a null check.
        /// </summary>
        private List<OfferContractRecipient> recipients = new List<OfferContractRecipient>();
        private OfferContractDocument document;
        private OfferContractVoid voidReason;

        #endregion


        #region public properties


        /// <summary>
        /// Display Order puts Id, OfferId, Status and the audit columns in sequence. Properties
        /// without an Order are still generated, just not placed by number.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// Carries no DisplayViewLength, unlike Id, CompanyId and OrderId.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Offer Id")]
        [ReadOnly(true)]
        public int OfferId
        {
            get => offerId;
            set
            {
                if (offerId == value) return;
                offerId = value;
                NotifyPropertyChanged(nameof(OfferId));
            }
        }

        /// <summary>
        /// Declared as a string, compared with the string == operator, so the comparison is ordinal
        /// and case-sensitive.
        /// </summary>
        [DisplayName("Contract Id")]
        [ReadOnly(true)]
        public string ContractId
        {
            get => contractId;
            set
            {
                if (contractId == value) return;
                contractId = value;
                NotifyPropertyChanged(nameof(ContractId));
            }
        }

        [DisplayName("Company Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyPropertyChanged(nameof(CompanyId));
            }
        }

        [DisplayName("Order Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int OrderId
        {
            get => orderId;
            set
            {
                if (orderId == value) return;
                orderId = value;
                NotifyPropertyChanged(nameof(OrderId));
            }
        }

        /// <summary>
        /// An EnvelopeStatus enum value. The guard compares the underlying enum value, so
        /// reassigning the same status raises nothing.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Status")]
        [ReadOnly(true)]
        public EnvelopeStatus Status
        {
            get => status;
            set
            {
                if (status == value) return;
                status = value;
                NotifyPropertyChanged(nameof(Status));
            }
        }

        private System.DateTime created;
        [Display(Order = 4)]
        [DisplayViewLength]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public System.DateTime Created 
        { 
            get => created;
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged(nameof(Created));
            }
        }

        private string createdUser;
        [Display(Order = 4)]
        [DisplayViewLength]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser 
        { 
            get => createdUser;
            set
            {
                if (createdUser == value) return;
                createdUser = value;
                NotifyPropertyChanged(nameof(CreatedUser));
            }
        }

        private System.DateTime lastEdit;
        [DisplayViewLength]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public System.DateTime LastEdit 
        { 
            get => lastEdit;
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged(nameof(LastEdit));
            }
        }

        private string lastEditUser;
        [DisplayViewLength]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser 
        { 
            get => lastEditUser;
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;
                NotifyPropertyChanged(nameof(LastEditUser));
            }
        }

        /// <summary>
        /// The setter notifies only when a different list object is assigned. Adding to or removing
        /// from the current list raises nothing, since List&lt;T&gt; has no change notification.
        /// Null can be assigned and is then returned as is.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<OfferContractRecipient> Recipients
        {
            get => recipients;
            set
            {
                if (recipients == value) return;
                recipients = value;
                NotifyPropertyChanged(nameof(Recipients));
            }
        }

        [Display(AutoGenerateField = false)]
        public OfferContractDocument Document
        {
            get => document;
            set
            {
                // Reference comparison: assigning another OfferContractDocument with equal field
                // values still notifies, while changes made inside the current one surface only
                // through its own PropertyChanged event.
                if (document == value) return;
                document = value;
                NotifyPropertyChanged(nameof(Document));
            }
        }

        [Display(AutoGenerateField = false)]
        public OfferContractVoid VoidReason
        {
            get => voidReason;
            set
            {
                if (voidReason == value) return;
                voidReason = value;
                NotifyPropertyChanged(nameof(VoidReason));
            }
        }

        #endregion
        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only raises the event. There is no ObjectState to promote, so this class never records
        /// that it was edited.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
