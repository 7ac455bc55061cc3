using TaldeFen.Contracts;
using WpfControls.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using GarvoMex.Extensions;

namespace GarvoMex.Presentations
{
    /// <summary>
    /// Every column is read-only except NormalizationResult, and Data can be replaced. Nothing in
    /// this class raises change notifications, so a bound grid shows new values only when it reads
    /// the row again.
    /// </summary>
    public class ZenranixRawSalesRecord
    {
        /// <summary>
        /// The DTO that every pass-through column reads from. It is never checked for null, so with
        /// a null DTO the first read of any such column throws NullReferenceException.
        /// </summary>
        private ZenranixSalesRecordRawDTO data;
        /// <summary>
        /// Backing text for the Normalization result column. It is independent of
        /// data.NormalizationResult and stays null until the NormalizationResult setter is called.
        /// </summary>
        private string normalizationResult;

        /// <summary>
        /// Stores the DTO as given, with no validation. The NormalizationResult text is not filled
        /// in here.
        /// </summary>
        public ZenranixRawSalesRecord(ZenranixSalesRecordRawDTO data)
        {
            this.data = data;
        }

        /// <summary>
        /// AutoGenerateField = false keeps this member out of the generated columns. The setter
        /// swaps the whole DTO, and because each column reads data afresh they all follow it, but
        /// normalizationResult keeps its old text.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ZenranixSalesRecordRawDTO Data
        {
            get { return data; }
            set { this.data = value; }
        }

        /// <summary>
        /// Hidden from the grid. It is true only when the DTO's enum equals Failed and false for
        /// every other enum value. It reads the DTO, not the NormalizationResult string below.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool FailedToNormalized => this.data.NormalizationResult == TaldeFen.Enums.NormalizationResult.Failed;

        /// <summary>
        /// First column (Order = 1). Unlike its neighbours it has its own backing field and a
        /// setter, so the text shown can differ from the DTO's enum until a caller sets it.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Normalization result")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string NormalizationResult
        {
            get { return this.normalizationResult; }
            set { this.normalizationResult = value; }
        }

        /// <summary>
        /// The message comes straight from the DTO, while the result column beside it comes from
        /// the wrapper's own field. The two can therefore disagree if only one of them is updated.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Normalization message")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string NormalizationMessage => this.data.NormalizationMessage;

        /// <summary>
        /// Numeric columns like this long ID carry DisplayAlignment(TextAlignment.Right) so their
        /// digits line up. The text columns carry no alignment attribute.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Unique ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public long ID => this.data.ID;

        [Display(Order = 4)]
        [DisplayName("Import batch ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ImportBatchId => this.data.ImportBatchId;

        /// <summary>
        /// Passes the raw DTO value and a pattern to GetNullableDate. The pattern "yyyy MMMM" puts
        /// the four-digit year before the full month name, so this column never shows a day.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Import period")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ImportPeriod => DateTimeExtensions.GetNullableDate(this.data.ImportPeriod, "yyyy MMMM");

        [Display(Order = 6)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Description => this.data.Description;

        [Display(Order = 7)]
        [DisplayName("Customer name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CustomerName => this.data.CustomerName;

        [Display(Order = 8)]
        [DisplayName("Subscription costgroup")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string SubscriptionCostgroup => this.data.SubscriptionCostgroup;

        [Display(Order = 9)]
        [DisplayName("Account ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int AccountID => this.data.AccountID;

        [Display(Order = 10)]
        [DisplayName("Article number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ArticleNumber => this.data.ArticleNumber;

        [Display(Order = 11)]
        [DisplayName("Invoice number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int InvoiceNumber => this.data.InvoiceNumber;

        /// <summary>
        /// An int ID like AccountID and AccountNumber, but it has no DisplayAlignment attribute, so
        /// it does not get the right alignment those columns request.
        /// </summary>
        [Display(Order = 12)]
        [DisplayName("Target account ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int TargetAccountID => this.data.TargetAccountID;

        /// <summary>
        /// The pattern "dd/MM yyyy" gives a two-digit day and month around the separator, then the
        /// year. In .NET custom formats "/" stands for the date separator of the formatting
        /// culture, so the separator is not always a slash.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("Invoice date")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string InvoiceDate => DateTimeExtensions.GetNullableDate(this.data.InvoiceDate, "dd/MM yyyy");

        [Display(Order = 14)]
        [DisplayName("Account number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int AccountNumber => this.data.AccountNumber;

        [Display(Order = 15)]
        [DisplayName("Target account number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int TargetAccountNumber => this.data.TargetAccountNumber;

        [Display(Order = 16)]
        [DisplayName("Product group")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ProductGroup => this.data.ProductGroup;

        [Display(Order = 17)]
        [DisplayName("Product number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductNumber => this.data.ProductNumber;

        [Display(Order = 18)]
        [DisplayName("ProductIdentifier")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ProductIdentifier => this.data.ProductIdentifier;

        [Display(Order = 19)]
        [DisplayName("Article name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ArticleName => this.data.ArticleName;

        [Display(Order = 20)]
        [DisplayName("Interval")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int Interval => this.data.Interval;

        [Display(Order = 21)]
        [DisplayName("Invoice type")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string InvoiceType => this.data.InvoiceType;

        /// <summary>
        /// Period is passed through exactly as the DTO's string, with none of the date formatting
        /// that ImportPeriod above receives.
        /// </summary>
        [Display(Order = 22)]
        [DisplayName("Period")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Period => this.data.Period;

        /// <summary>
        /// Uses the same helper and "dd/MM yyyy" pattern as InvoiceDate, called through the
        /// DateTimeExtensions class.
        /// </summary>
        [Display(Order = 23)]
        [DisplayName("Start period")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string StartPeriod => DateTimeExtensions.GetNullableDate(this.data.StartPeriod, "dd/MM yyyy");

        /// <summary>
        /// Uses the same pattern as StartPeriod, but calls GetNullableDate with extension-method
        /// syntax on the DTO value instead of through DateTimeExtensions.
        /// </summary>
        [Display(Order = 24)]
        [DisplayName("Stop period")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string StopPeriod => this.data.StopPeriod.GetNullableDate("dd/MM yyyy");

        /// <summary>
        /// DataFormatString "{0:F2}" shows exactly two decimals. For example, 12.5 is displayed as
        /// 12.50 and 3.456 as 3.46, while the stored decimal stays unrounded.
        /// </summary>
        [Display(Order = 25)]
        [DisplayName("Unit price")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal UnitPrice => this.data.UnitPrice;

        /// <summary>
        /// Amount is an int with no format string, so it shows as a whole number. AmountNew further
        /// down is a separate string value from the DTO.
        /// </summary>
        [Display(Order = 26)]
        [DisplayName("Amount")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int Amount => this.data.Amount;

        [Display(Order = 27)]
        [DisplayName("VAT")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal Vat => this.data.Vat;

        [Display(Order = 28)]
        [DisplayName("VAT reversed")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal VatReversed => this.data.VatReversed;

        [Display(Order = 29)]
        [DisplayName("Total price")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal TotalPrice => this.data.TotalPrice;

        [Display(Order = 30)]
        [DisplayName("Product code")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ProductCode => this.data.ProductCode;

        [Display(Order = 31)]
        [DisplayName("Usage type")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string UsageType => this.data.UsageType;

        /// <summary>
        /// The usage columns are plain strings, so any numbers in them are shown as the DTO's text,
        /// without the two-decimal format or right alignment.
        /// </summary>
        [Display(Order = 32)]
        [DisplayName("Usage amount")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string UsageAmount => this.data.UsageAmount;

        [Display(Order = 33)]
        [DisplayName("Usage duration")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string UsageDuration => this.data.UsageDuration;

        [Display(Order = 34)]
        [DisplayName("Mobile number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string MobileNumber => this.data.MobileNumber;

        [Display(Order = 35)]
        [DisplayName("Extension")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Extension => this.data.Extension;

        [Display(Order = 36)]
        [DisplayName("Channel name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ChannelName => this.data.ChannelName;

        [Display(Order = 37)]
        [DisplayName("Address")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Address => this.data.Address;

        [Display(Order = 38)]
        [DisplayName("Dealer")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Dealer => this.data.Dealer;

        [Display(Order = 39)]
        [DisplayName("Reference")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Reference => this.data.Reference;

        [Display(Order = 40)]
        [DisplayName("Product name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ProductName => this.data.ProductName;

        [Display(Order = 41)]
        [DisplayName("Product description")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ProductDescription => this.data.ProductDescription;

        [Display(Order = 42)]
        [DisplayName("End customer name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string EndCustomerName => this.data.EndCustomerName;

        [Display(Order = 43)]
        [DisplayName("Channel ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ChannelID => this.data.ChannelID;

        /// <summary>
        /// This column and the other absolute and VAT totals below use the same two-decimal format.
        /// The wrapper only reads these values from the DTO and computes none of them.
        /// </summary>
        [Display(Order = 44)]
        [DisplayName("Absolute total price")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal AbsoluteTotalPrice => this.data.AbsoluteTotalPrice;

        [Display(Order = 45)]
        [DisplayName("Credit or debit")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CreditOrDebit => this.data.CreditOrDebit;

        [Display(Order = 46)]
        [DisplayName("Absolute total price including VAT")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal AbsoluteTotalPriceIncludingVat => this.data.AbsoluteTotalPriceIncludingVat;

        [Display(Order = 47)]
        [DisplayName("Total VAT amount")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal TotalVatAmount => this.data.TotalVatAmount;

        [Display(Order = 48)]
        [DisplayName("Stock keeping unit")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string StockKeepingUnit => this.data.StockKeepingUnit;

        /// <summary>
        /// A string column, unlike Amount, so its text appears exactly as the DTO holds it, with no
        /// numeric format or right alignment.
        /// </summary>
        [Display(Order = 49)]
        [DisplayName("Amount new")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AmountNew => this.data.AmountNew;

        /// <summary>
        /// The header comes from DisplayName, not from the property name, so renaming this property
        /// leaves the "Account of the dealer" header unchanged.
        /// </summary>
        [Display(Order = 50)]
        [DisplayName("Account of the dealer")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AccountidOfTheDealer => this.data.AccountidOfTheDealer;

        [Display(Order = 51)]
        [DisplayName("Company name of the dealer")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CompanyNameOfTheDealer => this.data.CompanyNameOfTheDealer;

        [Display(Order = 52)]
        [DisplayName("Currency")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Currency => this.data.Currency;

        [Display(Order = 53)]
        [DisplayName("Cost center")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CostCenter => this.data.CostCenter;

        [Display(Order = 54)]
        [DisplayName("Subscription UUID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string SubscriptionUUID => this.data.SubscriptionUUID;

        [Display(Order = 55)]
        [DisplayName("General reference")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string GeneralReference => this.data.GeneralReference;

        [Display(Order = 56)]
        [DisplayName("Customer ledger account number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CustomerLedgerAccountNumber => this.data.CustomerLedgerAccountNumber;

        [Display(Order = 57)]
        [DisplayName("Wholesaler ledger account number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string WholesalerLedgerAccountNumber => this.data.WholesalerLedgerAccountNumber;

        /// <summary>
        /// Last column (Order = 58). A new column meant to appear after it needs Order 59 or
        /// higher. Reusing an existing number leaves the relative order of the two columns to the
        /// grid.
        /// </summary>
        [Display(Order = 58)]
        [DisplayName("VAT ledger account number")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string VatLedgerAccountNumber => this.data.VatLedgerAccountNumber;
    }
}
