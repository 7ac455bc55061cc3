/*
 * Wraps one customer subscription record for a read-only grid. The constructor keeps the given
 * record, and most properties read through to it on every get, so those columns show whatever the
 * record holds but raise no change notices. The exceptions are the three Translated properties:
 * they hold their own text, start as null, are filled in by the caller, and raise PropertyChanged
 * so bound cells update. Status, BillingTerm and RecursionTerm are hidden from the grid and hold
 * the raw values that the translated columns show in their place.
 */
using CloudFactorySystem.Contracts.DTOs;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace GarbeVia.Presentations;

public class CustomerSubscription : INotifyPropertyChanged
{
    /// <summary>
    /// Read on each get of a pass-through property; a null record makes those getters throw
    /// NullReferenceException.
    /// </summary>
    private CustomerSubscriptionDTO data;
    /// <summary>
    /// Kept apart from the record, so setting translated text leaves the record's own values
    /// unchanged.
    /// </summary>
    private string translatedStatus;
    private string translatedBillingTerm;
    private string translatedRecursionTerm;

    public CustomerSubscription(CustomerSubscriptionDTO data)
    {
        this.data = data;
    }

    [Display(Order = 1)]
    [DisplayName("WLOperator")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string WLOperatorName
    {
        get => data.WLOperatorName;
    }

    /// <summary>
    /// With no Display attribute, this column and the other unordered ones (ProductId,
    /// ExternalProductId, both Months columns, FoundProduct, FoundCompany) get no explicit Order,
    /// though DisplayName and ReadOnly still apply.
    /// </summary>
    [DisplayName("Subscription Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string SubscriptionId
    {
        get => data.SubscriptionId;
    }

    [DisplayName("Product Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int ProductId
    {
        get => data.ProductId;
    }

    [DisplayName("External Product Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string ExternalProductId
    {
        get => data.ExternalProductId;
    }

    [Display(Order = 2)]
    [DisplayName("Company Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int CompanyId
    {
        get => data.CompanyId;
    }

    [Display(Order = 3)]
    [DisplayName("Customer")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string CustomerName
    {
        get => data.CustomerName;
    }

    [Display(Order = 4)]
    [DisplayName("Product")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string ProductName
    {
        get => data.ProductName;
    }

    [Display(Order = 5)]
    [DisplayName("Category")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string Category
    {
        get => data.Category;
    }

    /// <summary>
    /// Hidden column with the raw status; TranslatedStatus takes its place in the grid under the
    /// header Status.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public string Status
    {
        get => data.Status;
    }

    [Display(Order = 6)]
    [DisplayName("Status")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string TranslatedStatus
    {
        get => translatedStatus;
        set
        {
            // Assigning the same text again is ignored, so translating a second time with
            // identical output raises nothing.
            if (translatedStatus == value)
                return;

            translatedStatus = value;
            NotifyPropertyChanged();
        }
    }

    [Display(Order = 7)]
    [DisplayName("Amount")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int Amount
    {
        get => data.Amount;
    }

    [Display(Order = 8)]
    [DisplayName("Used")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int Used
    {
        get => data.Used;
    }

    [Display(AutoGenerateField = false)]
    public string BillingTerm
    {
        get => data.BillingTerm;
    }

    [Display(Order = 9)]
    [DisplayName("Billing Term")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string TranslatedBillingTerm
    {
        get => translatedBillingTerm;
        set
        {
            if (translatedBillingTerm == value)
                return;

            translatedBillingTerm = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Billing Term Months")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int BillingTermMonths
    {
        get => data.BillingTermMonths;
    }

    [Display(AutoGenerateField = false)]
    public string RecursionTerm
    {
        get => data.RecursionTerm;
    }

    [Display(Order = 10)]
    [DisplayName("Recursion Term")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public string TranslatedRecursionTerm
    {
        get => translatedRecursionTerm;
        set
        {
            if (translatedRecursionTerm == value)
                return;

            translatedRecursionTerm = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Recursion Term Months")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int RecursionTermMonths
    {
        get => data.RecursionTermMonths;
    }

    /// <summary>
    /// Prices are nullable and passed through as they are; nothing here turns a null into zero.
    /// </summary>
    [Display(Order = 11)]
    [DisplayName("Cost price per unit")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public decimal? CostPricePerUnit
    {
        get => data.CostPricePerUnit;
    }
    [Display(Order = 12)]
    [DisplayName("Sale price per unit")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public decimal? SalePricePerUnit
    {
        get => data.SalePricePerUnit;
    }

    [Display(Order = 13)]
    [DisplayName("Total Cost Price")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public decimal? CostPrice
    {
        get => data.CostPrice;
    }

    [Display(Order = 14)]
    [DisplayName("Total Sale Price")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public decimal? SalePrice
    {
        get => data.SalePrice;
    }

    /// <summary>
    /// DisplayDataFormat shows the value as a two-digit day, a two-digit month and a four-digit
    /// year joined by hyphens; a null date has nothing to format.
    /// </summary>
    [Display(Order = 15)]
    [DisplayName("Creation Date")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayDataFormat(Format = "dd-MM-yyyy")]
    [ReadOnly(true)]
    public DateTime? CreationDate
    {
        get => data.CreationDate;
    }

    [Display(Order = 16)]
    [DisplayName("Start Date")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayDataFormat(Format = "dd-MM-yyyy")]
    [ReadOnly(true)]
    public DateTime? StartDate
    {
        get => data.StartDate;
    }

    [Display(Order = 17)]
    [DisplayName("End Date")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayDataFormat(Format = "dd-MM-yyyy")]
    [ReadOnly(true)]
    public DateTime? EndDate
    {
        get => data.EndDate;
    }

    [DisplayName("Found Product")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public bool FoundProduct
    {
        get => data.FoundProduct;
    }

    [DisplayName("Found Company")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public bool FoundCompany
    {
        get => data.FoundCompany;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Only raises the event; unlike CloudFactoryToken there is no edit state to update, since
    /// every column here is read-only.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
