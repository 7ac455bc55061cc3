/*
 * Holds one summary row of aggregated duration and invoice figures for a company, period and
 * service code in an expandable grid. It follows the same pattern as Aggregated: setters raise
 * PropertyChanged only when the value changes, and attributes choose the columns, headers and
 * order. It has no row key, number, pool name, creation time or CDR list, and its durations are
 * double instead of long, so they can hold fractional values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using ContractRating.Contracts.Enums;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace CustomerContracts.Model
{
	public class AggregatedGroup : INotifyPropertyChanged
	{
		private int companyId;
		private DateTime period;
		private int serviceCodeId;
		private string serviceCode;
		private double duration;
		private double coveredDuration;
		private long unit;
		private AmountType unitType;
		private decimal invoiceAmount;
		private decimal coveredInvoiceAmount;
		private bool isExpanded;
		private int? poolId;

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

		/// <summary>
		/// DisplayViewLength from WpfControls carries Telerik's SizeToCells grid length unit for
		/// the Service Code column.
		/// </summary>
		[Display(Order = 1)]
		[DisplayName("Service Code")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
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

		[Display(Order = 3)]
		[DisplayName("Duration")]
		[ReadOnly(true)]
		public double Duration
		{
			get
			{
				return duration;
			}
			set
			{
				// This uses != on a double, and NaN never equals itself, so assigning NaN again
				// raises PropertyChanged every time.
				if (duration != value)
				{
					duration = value;
					NotifyPropertyChanged("Duration");
				}
			}
		}

		[Display(Order = 4)]
		[DisplayName("Covered Duration")]
		[ReadOnly(true)]
		public double CoveredDuration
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
		/// Assigns without comparing or notifying, unlike the other setters in this class.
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

		[Display(Order = 5)]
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

		[Display(Order = 6)]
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

		[Display(Order = 7)]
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
		/// Derived on read, e.g. 50.00 invoiced minus 12.00 covered gives 38.00. Changing either
		/// amount notifies only under that amount's own name.
		/// </summary>
		[Display(Order = 8)]
		[DisplayName("Final Invoice Amount")]
		[ReadOnly(true)]
		public decimal FinalInvoiceAmount
		{
			get
			{
				return invoiceAmount - coveredInvoiceAmount;
			}
		}

		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public bool IsExpanded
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
					NotifyPropertyChanged("IsExpanded");
				}
			}
		}

		/// <summary>
		/// Returns the constant true, so every group row presents itself as expandable.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public bool IsExpandable
		{
			get
			{
				return true;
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

		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// The local copy stops a handler removed on another thread from turning the delegate
			// null between the check and the call.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
