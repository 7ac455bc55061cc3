/*
 * Holds one customer contract for display: its numbers, company, order, amounts, lifecycle dates,
 * flags, audit fields and related records. Every scalar setter skips an equal value; otherwise it
 * stores the value and raises PropertyChanged with its own name. The order and list properties
 * only store what they are given. Description and OrderStatus are computed on each read from the
 * attached order. Display attributes make every visible column read-only and give columns 1 to 15
 * their order. They hide the financing partner id, status, type, monthly amount, rate, indexing,
 * the order and the lists.
 */
#region Using Directives

using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Translations;
using WpfControls.Attributes;

#endregion

namespace CustomerContracts.Model
{
	public class Contract : INotifyPropertyChanged
	{
		#region Fields

		/// <summary>
		/// Source for Description and OrderStatus. While it is null, both of them read null.
		/// </summary>
		private OrderDTO order;
		private List<CustomerContractRedeem> contractRedeems;
        private int id;
        private string contractNumber;
		private string agreementNumber;
		private int companyId;
		private string companyName;
		private int orderId;
		private decimal operatingExpenditure;
		private DateTime startDate;
        private DateTime? endDate;
		private DateTime? extensionDate;
		private DateTime? cancellationDate;
		private DateTime? expiredDate;
		private string redeemedBy;
        private string redeeming;
        private string financingPartner;
		private int notificationDays;
		private int binding;
		private bool freeSimCards;
		private bool ownsHardwareAtEOL;
		private bool showNegative;
		private DateTime created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;
		private string note;
		private List<OrderLine> orderLines;
        private decimal monthlyExpenditure;
        private int? financingPartnerId;
		private ContractStatus status;
		private ContractType type;
		private decimal finacingRate;
		private int indexing;
		private List<CustomerContractRelationDTO> contractRelations;

		#endregion

		#region Properties

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public OrderDTO Order
		{
			get { return order; }
			set
			{
				// Only reference equality is checked, and no PropertyChanged is raised.
				// Description and OrderStatus, which read from Order, are therefore not announced
				// when the order is replaced.
				if (order == value)
					return;

				order = value;
			}
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public List<CustomerContractRedeem> ContractRedeems
        {
            get { return contractRedeems; }
            set
            {
                if (contractRedeems == value)
                    return;

                contractRedeems = value;
            }
        }

        /// <summary>
        /// Has no setter and no field. The value is read through Order each time a binding asks for
        /// it.
        /// </summary>
        [DisplayName("Order Description")]
		[ReadOnly(true)]
		public string Description
		{
			get
			{
				return order?.Description;
			}
		}

		[DisplayName("Id")]
		[ReadOnly(true)]
		public int Id
        {
            get { return id; }
            set
            {
                // Equal ids return early. NotifyPropertyChanged takes the caller's name through
                // CallerMemberName, so this call raises the event for Id.
                if (id == value)
                    return;

                id = value;
                this.NotifyPropertyChanged();
            }
        }

        [DisplayName("Contract Number")]
		[System.ComponentModel.DataAnnotations.Display(Order = 1)]
		[ReadOnly(true)]
		public string ContractNumber
        {
            get { return contractNumber; }
            set
            {
                // String == compares text, not references, so assigning an equal number loaded
                // elsewhere raises nothing.
                if (contractNumber == value)
                    return;

                contractNumber = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Agreement Number")]
		[System.ComponentModel.DataAnnotations.Display(Order = 2)]
		[ReadOnly(true)]
		public string AgreementNumber
		{
			get { return agreementNumber; }
			set
			{
				if (agreementNumber == value)
					return;

				agreementNumber = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Company Id")]
		[System.ComponentModel.DataAnnotations.Display(Order = 3)]
		[ReadOnly(true)]
		public int CompanyId
		{
			get { return companyId; }
			set
			{
				if (companyId == value)
					return;

				companyId = value;
				this.NotifyPropertyChanged();
			}
		}

		[DisplayName("Company")]
		[System.ComponentModel.DataAnnotations.Display(Order = 4)]
		[ReadOnly(true)]
		public string CompanyName
		{
			get { return companyName; }
			set
			{
				if (value == companyName)
					return;

				companyName = value;
				this.NotifyPropertyChanged();
			}
		}

		[DisplayName("Order Id")]
		[System.ComponentModel.DataAnnotations.Display(Order = 5)]
		[ReadOnly(true)]
		public int OrderId
		{
			get { return orderId; }
			set
			{
				if (orderId == value)
					return;

				orderId = value;
				NotifyPropertyChanged();
			}
		}


		/// <summary>
		/// The "{0:n}" format shows a grouped number with the culture's default decimals. For
		/// example, 1234.5 shows as 1,234.50 under en-US.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Display(Order = 6)]
		[ReadOnly(true)]
		[DisplayName("Monthly Operating Expenditure")]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:n}")]
		[DisplayAlignment(Alignment = System.Windows.TextAlignment.Right)]
		public decimal OperatingExpenditure
		{
			get { return operatingExpenditure; }
			set
			{
				if (operatingExpenditure == value)
					return;

				operatingExpenditure = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Start Date")]
		[System.ComponentModel.DataAnnotations.Display(Order = 7)]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "d")]
		[ReadOnly(true)]
		public DateTime StartDate
		{
			// A DateTime reads DateTime.MinValue until assigned, and assigning that same value is
			// skipped as unchanged.
			get { return startDate; }
			set
			{
				if (startDate == value)
					return;

				startDate = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The "d" format shows the culture's short date pattern.
		/// </summary>
		[DisplayName("End Date")]
		[System.ComponentModel.DataAnnotations.Display(Order = 8)]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "d")]
		[ReadOnly(true)]
		public DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                // Lifted comparison on DateTime?: null to null returns early, while switching
                // between null and a date, or between two dates, notifies.
                if (endDate == value)
                    return;

                endDate = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Extension Date")]
		[System.ComponentModel.DataAnnotations.Display(Order = 9)]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "d")]
		[ReadOnly(true)]
		public DateTime? ExtensionDate
		{
			get { return extensionDate; }
			set
			{
				if (extensionDate == value)
					return;

				extensionDate = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Cancellation Date")]
		[System.ComponentModel.DataAnnotations.Display(Order = 10)]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "d")]
		[ReadOnly(true)]
		public DateTime? CancellationDate
		{
			get { return cancellationDate; }
			set
			{
				if (cancellationDate == value)
					return;

				cancellationDate = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Expired Date")]
		[System.ComponentModel.DataAnnotations.Display(Order = 11)]
		[System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "d")]
		[ReadOnly(true)]
		public DateTime? ExpiredDate
		{
			get { return expiredDate; }
			set
			{
				if (expiredDate == value)
					return;

				expiredDate = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Order Status")]
		[System.ComponentModel.DataAnnotations.Display(Order = 12)]
		[ReadOnly(true)]
		public string OrderStatus
		{
			// Returns null while Order is unset, like Description.
			get
            {
				if (Order == null)
					return null;
				// The checks run from the latest stage back: an invoice date wins over
				// OrderConfirmed, which wins over OrderDate. Example: OrderDate and OrderConfirmed
				// set, InvoiceDate empty gives the translation of "Approved". An order with none
				// of the three dates reads "Open". Each key passes through
				// Translation.GetTranslation before it is returned.
				if (Order.InvoiceDate.HasValue)
					return Translation.GetTranslation("Invoiced");
				else if (Order.OrderConfirmed.HasValue)
					return Translation.GetTranslation("Approved");
				else if (Order.OrderDate.HasValue)
					return Translation.GetTranslation("Confirmed");
				else
					return Translation.GetTranslation("Open");
			}
		}

        [DisplayName("Redeemed By")]
        [System.ComponentModel.DataAnnotations.Display(Order = 13)]
        [ReadOnly(true)]
        public string RedeemedBy
        {
            get { return redeemedBy; }
            set
            {
                // Same pattern as the other string setters: an equal text returns early, anything
                // else, including null, stores and notifies.
                if(value == redeemedBy)
                    return;

                redeemedBy = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Redeeming")]
        [System.ComponentModel.DataAnnotations.Display(Order = 14)]
        [ReadOnly(true)]
        public string Redeeming
        {
            get { return redeeming; }
            set
            {
                if (value == redeeming)
                    return;

                redeeming = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Financing Partner")]
        [System.ComponentModel.DataAnnotations.Display(Order = 15)]
        [ReadOnly(true)]
        public string FinancingPartner
        {
            get { return financingPartner; }
            set
            {
                if (value == financingPartner)
                    return;

                financingPartner = value;
                NotifyPropertyChanged();
            }
        }

		/// <summary>
		/// NotificationDays through Note carry no Display Order, unlike the fifteen columns above,
		/// but they stay visible and read-only.
		/// </summary>
		[DisplayName("Notification Days")]
		[ReadOnly(true)]
		public int NotificationDays
		{
			get { return notificationDays; }
			set
			{
				if (notificationDays == value)
					return;

				notificationDays = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Binding")]
		[ReadOnly(true)]
		public int Binding
		{
			get { return binding; }
			set
			{
				if (binding == value)
					return;

				binding = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Free Sim Cards")]
		[ReadOnly(true)]
		public bool FreeSimCards
		{
			get { return freeSimCards; }
			set
			{
				if (freeSimCards == value)
					return;

				freeSimCards = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Owns Hardware After Contract")]
		[ReadOnly(true)]
		public bool OwnsHardwareAtEOL
		{
			get { return ownsHardwareAtEOL; }
			set
			{
				if (ownsHardwareAtEOL == value)
					return;

				ownsHardwareAtEOL = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Show Negative Lines")]
		[ReadOnly(true)]
		public bool ShowNegative
		{
			get { return showNegative; }
			set
			{
				if (showNegative == value)
					return;

				showNegative = value;
				NotifyPropertyChanged();
			}
		}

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
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Created By")]
		[ReadOnly(true)]
		public string CreatedUser
		{
			get { return createdUser; }
			set
			{
				if (createdUser == value)
					return;

				createdUser = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Last Edit")]
		[ReadOnly(true)]
		public DateTime? LastEdit
		{
			get { return lastEdit; }
			set
			{
				if (lastEdit == value)
					return;

				lastEdit = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Last Edit By")]
		[ReadOnly(true)]
		public string LastEditUser
		{
			get { return lastEditUser; }
			set
			{
				if (lastEditUser == value)
					return;

				lastEditUser = value;
				NotifyPropertyChanged();
			}
		}

		[DisplayName("Note")]
		[ReadOnly(true)]
		public string Note
		{
			get { return note; }
			set
			{
				if (note == value)
					return;

				note = value;
				NotifyPropertyChanged();
			}
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public List<OrderLine> OrderLines
		{
			get { return orderLines; }
			set
			{
				// Stored with no equality check and no notification, so bindings see a replaced
				// list only when they read it again.
				orderLines = value;
			}
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public decimal MonthlyExpenditure
		{
			get { return monthlyExpenditure; }
			set
			{
				if (monthlyExpenditure == value)
					return;

				monthlyExpenditure = value;
				NotifyPropertyChanged();
			}
		}

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int? FinancingPartnerId
        {
            get { return financingPartnerId; }
            set
            {
                // Lifted int? comparison: null to null returns early, and any switch between null
                // and a number notifies.
                if (financingPartnerId == value)
                    return;

                financingPartnerId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public ContractStatus Status
		{
			get { return status; }
			set
			{
				if (status == value)
					return;

				status = value;
				NotifyPropertyChanged();
			}
		}


        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public ContractType Type
		{
			get { return type; }
			set
			{
				if (type == value)
					return;

				type = value;
				NotifyPropertyChanged();
			}
		}

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public decimal FinacingRate
		{
			get { return finacingRate; }
			set
			{
				// Decimal == ignores trailing zeros. Assigning 1.50m over a stored 1.5m is
				// skipped, and the stored value keeps its old scale.
				if (finacingRate == value)
					return;

				finacingRate = value;
				NotifyPropertyChanged();
			}
		}

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int Indexing
		{
			get { return indexing; }
			set
			{
				if (indexing == value)
					return;

				indexing = value;
				NotifyPropertyChanged();
			}
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public List<CustomerContractRelationDTO> ContractRelations
		{
			get { return contractRelations; }
			set
			{
				// Reference check only. A different list with the same items is stored, but it
				// still raises no notification.
				if (contractRelations == value)
					return;

				contractRelations = value;
			}
		}

		#endregion

		#region Constructors

		public Contract() { }

		#endregion

		#region Methods

		/// <summary>
		/// Unlike the template and configuration models, this method keeps no change state; it only
		/// forwards the name to subscribers.
		/// </summary>
		protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
		{
            if (PropertyChanged is not null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

	}
}
