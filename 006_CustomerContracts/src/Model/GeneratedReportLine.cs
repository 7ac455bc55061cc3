/*
 * Read-only view over one summed overdraft line DTO, plus a settable MissingInEconomic flag stored
 * through SetProperty.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CustomerContracts.Model
{
    public class GeneratedReportLine : BaseModel, INotifyPropertyChanged
    {
        private OverdraftSummedLineDTO dto;
        private bool missingInEconomic;
        public GeneratedReportLine(OverdraftSummedLineDTO dto)
        {
            this.dto = dto;
        }

        public int Id => dto.Id;
        public int OverdraftReportId => dto.OverdraftReportId;
        public string InvoiceText => dto.InvoiceText;
        public decimal InvoiceAmount => dto.InvoiceAmount;
        public long Usage => dto.Usage;
        public decimal Amount => dto.Amount;
        /// <summary>
        /// The money type shows Amount, any other type shows Usage, each followed by the
        /// lower-cased enum name and a period; an Amount of 12.5 with AmountType.money gives "12.5
        /// money.".
        /// </summary>
        public string UsageText => dto.AmountType == AmountType.money ? dto.Amount.ToString() + " " + dto.AmountType.ToString().ToLower() + "." : dto.Usage.ToString() + " " + dto.AmountType.ToString().ToLower() + ".";
        public InvoiceUsageType Type => dto.Type;
        public AmountType AmountType => dto.AmountType;
        public string EconomicProductId => dto.EconomicProductId;
        public bool MarkedAsDeleted => dto.MarkedAsDeleted;
        public CreationType CreationType => dto.CreationType;
        public bool MissingInEconomic { get => missingInEconomic; set => SetProperty(ref missingInEconomic, value, nameof(this.MissingInEconomic)); }

        /// <summary>
        /// Raises the PropertyChanged event declared in this class, with the property name taken
        /// automatically from the caller through CallerMemberName.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
