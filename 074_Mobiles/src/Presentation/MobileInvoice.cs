/*
 * Exposes invoice settings (invoicing company, dates, discount rates, order link and roaming
 * limit) as a bindable, change-tracking copy of MobileInvoiceDTO, in the same pattern as
 * MobileCard and MobileFeatures. Setters skip equal values, NotifyPropertyChanged raises
 * PropertyChanged and marks an Unchanged object Modified, and the DTO given to the constructor is
 * kept for ResetChanges.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Mobiles.Contracts.DTOs;

namespace Mobiles.Presentation;

public class MobileInvoice : MobileInvoiceDTO, INotifyPropertyChanged
{
	private int invoiceCompanyId;

	private DateTime? invoiceDate;

	private string invoiceText;

	private DateTime? invoiceClosedDate;

	private decimal? discountRate;

	private DateTime? costClosedDate;

	private decimal? addonDiscountRate;

	private OrderDTO order;

	private int? orderId;

	private decimal roamingLimit;

	private MobileInvoiceDTO mobileInvoiceData = null;

	private MobilesObjectState objectState = MobilesObjectState.Unchanged;

	/// <summary>
	/// ctor for MobileInvoice
	/// </summary>
	public MobileInvoice()
	{
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileInvoice
	/// </summary>
	public MobileInvoice(MobileInvoiceDTO mobileInvoice)
	{
		mobileInvoiceData = mobileInvoice;
		// IsInitialized defaults to false, so nothing loaded here counts as an edit.
		this.FillBaseProperties(mobileInvoice);
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileInvoice
	/// </summary>
	public MobileInvoice(MobileInvoiceDTO mobileInvoice, MobilesObjectState objectState)
		: this(mobileInvoice)
	{
		IsInitialized = false;
		// Stored in the field directly, so a passed Added or Modified state is kept without
		// raising an event.
		this.objectState = objectState;
		IsInitialized = true;
	}

	public void ResetChanges()
	{
		if (mobileInvoiceData != null)
		{
			// Any reloaded value that differs first sets Modified through its setter. The check
			// below then returns the invoice to Unchanged unless it is Added.
			this.FillBaseProperties(mobileInvoiceData);
			if (ObjectState != MobilesObjectState.Added)
			{
				ObjectState = MobilesObjectState.Unchanged;
			}
		}
	}

	public override int InvoiceCompanyId
	{
		get { return invoiceCompanyId; }
		set
		{
			if (invoiceCompanyId == value) return;
			invoiceCompanyId = value;
			NotifyPropertyChanged();
		}
	}

	public override DateTime? InvoiceDate
	{
		get { return invoiceDate; }
		set
		{
			if (invoiceDate == value) return;
			invoiceDate = value;
			NotifyPropertyChanged();
		}
	}

	public override string InvoiceText
	{
		get { return invoiceText; }
		set
		{
			if (invoiceText == value) return;
			invoiceText = value;
			NotifyPropertyChanged();
		}
	}

	public override DateTime? InvoiceClosedDate
	{
		get { return invoiceClosedDate; }
		set
		{
			if (invoiceClosedDate == value) return;
			invoiceClosedDate = value;
			NotifyPropertyChanged();
		}
	}

	public override decimal? DiscountRate
	{
		get { return discountRate; }
		set
		{
			// Nullable comparison treats null as equal to null but different from 0, so changing a
			// rate of 0 to null still counts as a change.
			if (discountRate == value) return;
			discountRate = value;
			NotifyPropertyChanged();
		}
	}

	public override DateTime? CostClosedDate
	{
		get { return costClosedDate; }
		set
		{
			if (costClosedDate == value) return;
			costClosedDate = value;
			NotifyPropertyChanged();
		}
	}

	public override decimal? AddonDiscountRate
	{
		get { return addonDiscountRate; }
		set
		{
			if (addonDiscountRate == value) return;
			addonDiscountRate = value;
			NotifyPropertyChanged();
		}
	}

	public override int? OrderId
	{
		get { return orderId; }
		set
		{
			if (orderId == value) return;
			orderId = value;
			NotifyPropertyChanged();
		}
	}

	public override OrderDTO Order
	{
		get { return order; }
		set
		{
			// Order and OrderId are separate fields, and setting one does not update the other.
			if (order == value) return;
			order = value;
			NotifyPropertyChanged();
		}
	}

	public override decimal RoamingLimit
	{
		get { return roamingLimit; }
		set
		{
			if (roamingLimit == value) return;
			roamingLimit = value;
			NotifyPropertyChanged();
		}
	}

	#region Implements the INotifyPropertyChanged interface
	protected bool IsInitialized { get; set; }

	public void SetObjectState(MobilesObjectState state)
	{
		ObjectState = state;
	}

	[Display(AutoGenerateField = false)]
	public MobilesObjectState ObjectState
	{
		get { return objectState; }
		protected set
		{
			if (objectState == value) return;
			objectState = value;
			NotifyPropertyChanged();
		}
	}

	protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
	{
		if (IsInitialized)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
			// An invoice already Modified or Added is left as it is. Only the first edit after
			// loading or ResetChanges switches Unchanged to Modified and raises an extra
			// "ObjectState" event.
			if (propertyName != "ObjectState")
			{
				if (ObjectState == MobilesObjectState.Unchanged)
				{
					ObjectState = MobilesObjectState.Modified;
				}
			}
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;
	#endregion Implements the INotifyPropertyChanged interface
}
