/*
 * Holds one read-only grid row of aggregated usage and invoicing figures for a company, period and
 * service code, along with the StatisticCDR rows behind it. Nearly every setter compares the new
 * value with its backing field and raises PropertyChanged with the property's name only when they
 * differ, so assigning the same value again is silent. The Display and DisplayName attributes
 * decide which properties a generated grid shows, their headers and their column order.
 * IsExpandedCdr, IsExpandableCdr and CDRs hold the expansion state and child rows and are hidden
 * from generated columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using ContractRating.Contracts.Enums;

namespace CustomerContracts.Model
{
	public class Aggregated : INotifyPropertyChanged
	{
		private long id;
		private int companyId;
		private DateTime period;
		private long number;
		private int serviceCodeId;
		private string serviceCode;
		private string poolName;
		private long duration;
		private long coveredDuration;
		private long unit;
		private AmountType unitType;
		private decimal invoiceAmount;
		private decimal coveredInvoiceAmount;
		/// <summary>
		/// Starts as an empty list, so CDRs is non-null unless a caller later assigns null through
		/// the setter.
		/// </summary>
		private List<StatisticCDR> list = new List<StatisticCDR>();
		private int? poolId;
		/// <summary>
		/// This is the backing field for Created, not for a property of its own name.
		/// </summary>
		private DateTime dateTime;
		private bool isExpanded;

		/// <summary>
		/// AutoGenerateField = false keeps the key out of generated columns while code can still
		/// read it.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					// Names are passed as string literals, so renaming a property means changing
					// its string too, or listeners keep watching the old name.
					NotifyPropertyChanged("Id");
				}
			}
		}

		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int CompanyId
		{
			get
			{
				return companyId;
			}
			set
			{
				if (companyId != value)
				{
					companyId = value;
					NotifyPropertyChanged("CompanyId");
				}
			}
		}

		/// <summary>
		/// The format shows only year, month and day separated by slashes and drops any time part
		/// of the value.
		/// </summary>
		[DisplayName("Period")]
		[DisplayFormat(DataFormatString = "yyyy/MM/dd")]
		[ReadOnly(true)]
		public DateTime Period
		{
			get
			{
				return period;
			}
			set
			{
				if (period != value)
				{
					period = value;
					NotifyPropertyChanged("Period");
				}
			}
		}

		[Display(Order = 3)]
		[DisplayName("Number")]
		[ReadOnly(true)]
		public long Number
		{
			get
			{
				return number;
			}
			set
			{
				if (number != value)
				{
					number = value;
					NotifyPropertyChanged("Number");
				}
			}
		}

		[DisplayName("Service Code Id")]
		[ReadOnly(true)]
		public int ServiceCodeId
		{
			get
			{
				return serviceCodeId;
			}
			set
			{
				if (serviceCodeId != value)
				{
					serviceCodeId = value;
					NotifyPropertyChanged("ServiceCodeId");
				}
			}
		}

		[Display(Order = 4)]
		[DisplayName("Service Code")]
		[ReadOnly(true)]
		public string ServiceCode
		{
			get
			{
				return serviceCode;
			}
			set
			{
				if (serviceCode != value)
				{
					serviceCode = value;
					NotifyPropertyChanged("ServiceCode");
				}
			}
		}

		[Display(Order = 5)]
		[DisplayName("Pool")]
		[ReadOnly(true)]
		public string PoolName
		{
			get
			{
				return poolName;
			}
			set
			{
				if (poolName != value)
				{
					poolName = value;
					NotifyPropertyChanged("PoolName");
				}
			}
		}

		[Display(Order = 6)]
		[DisplayName("Duration")]
		[ReadOnly(true)]
		public long Duration
		{
			get
			{
				return duration;
			}
			set
			{
				if (duration != value)
				{
					duration = value;
					NotifyPropertyChanged("Duration");
				}
			}
		}

		[Display(Order = 7)]
		[DisplayName("Covered Duration")]
		[ReadOnly(true)]
		public long CoveredDuration
		{
			get
			{
				return coveredDuration;
			}
			set
			{
				if (coveredDuration != value)
				{
					coveredDuration = value;
					NotifyPropertyChanged("CoveredDuration");
				}
			}
		}

		/// <summary>
		/// Assigns without comparing or raising PropertyChanged, unlike the other setters, so a
		/// bound view sees a new Unit only when it reads the row again.
		/// </summary>
		public long Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
			}
		}

		[Display(Order = 8)]
		[DisplayName("Duration Type")]
		[ReadOnly(true)]
		public AmountType UnitType
		{
			get
			{
				return unitType;
			}
			set
			{
				if (unitType != value)
				{
					unitType = value;
					NotifyPropertyChanged("UnitType");
				}
			}
		}

		[Display(Order = 9)]
		[DisplayName("Invoice Amount")]
		[ReadOnly(true)]
		public decimal InvoiceAmount
		{
			get
			{
				return invoiceAmount;
			}
			set
			{
				if (invoiceAmount != value)
				{
					invoiceAmount = value;
					NotifyPropertyChanged("InvoiceAmount");
				}
			}
		}


		[Display(Order = 10)]
		[DisplayName("Covered Invoice Amount")]
		[ReadOnly(true)]
		public decimal CoveredInvoiceAmount
		{
			get
			{
				return coveredInvoiceAmount;
			}
			set
			{
				if (coveredInvoiceAmount != value)
				{
					coveredInvoiceAmount = value;
					NotifyPropertyChanged("CoveredInvoiceAmount");
				}
			}
		}

		/// <summary>
		/// Computed on every read, e.g. InvoiceAmount 120.50 with CoveredInvoiceAmount 20.50 gives
		/// 100.00. Setting either amount raises an event only under that amount's own name, not
		/// under this one.
		/// </summary>
		[Display(Order = 11)]
		[DisplayName("Final Invoice Amount")]
		[ReadOnly(true)]
		public decimal FinalInvoiceAmount
		{
			get
			{
				return invoiceAmount - coveredInvoiceAmount;
			}
		}

		[DisplayName("Pool Id")]
		[ReadOnly(true)]
		public int? PoolId
		{
			get
			{
				return poolId;
			}
			set
			{
				if (poolId != value)
				{
					poolId = value;
					NotifyPropertyChanged("PoolId");
				}
			}
		}

		[DisplayName("Created")]
		[ReadOnly(true)]
		public DateTime Created
		{
			get
			{
				return dateTime;
			}
			set
			{
				if (dateTime != value)
				{
					dateTime = value;
					NotifyPropertyChanged("Created");
				}
			}
		}

		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public bool IsExpandedCdr
		{
			get
			{
				return isExpanded;
			}
			set
			{
				if (isExpanded != value)
				{
					isExpanded = value;
					NotifyPropertyChanged("IsExpandedCdr");
				}
			}
		}

		/// <summary>
		/// Returns the constant true, so every row offers its CDR detail as expandable whether or
		/// not CDRs has entries.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public bool IsExpandableCdr
		{
			get
			{
				return true;
			}
		}

		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public List<StatisticCDR> CDRs
		{
			get
			{
				return list;
			}
			set
			{
				// For a List this is a reference comparison, so assigning the same instance is
				// silent, and adding or removing items in the current list raises nothing.
				if (list != value)
				{
					list = value;
					NotifyPropertyChanged("CDRs");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// CallerMemberName would supply the calling member's name, but every caller in this class
		/// passes an explicit string.
		/// </summary>
		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// The handler is copied to a local first, so a handler removed on another thread
			// between the null check and the call cannot cause a null invocation.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
