/*
 * Bindable overdraft report row whose properties raise PropertyChanged only when their value
 * actually changes. Each setter compares the new value with the stored field and returns early if
 * they are equal. Otherwise it stores the value and calls NotifyPropertyChanged, which gets the
 * property name through CallerMemberName. The attributes set column captions, order and read-only
 * state for a generated grid, and they hide Updated, SummedLines and MarkedDelete.
 */
using ContractRating.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace CustomerContracts.Model
{
    /// <summary>
    /// Implements INotifyPropertyChanged directly instead of deriving from BaseModel, so it carries
    /// its own event and notification helper.
    /// </summary>
    public class OverdraftReport : System.ComponentModel.INotifyPropertyChanged
    {
        private int id;
        private int companyId;
        private string companyName;
        private DateTime period;
        private decimal total;
        private OverdraftReportStatus status;
        private OverdraftType overdraftType;
        private DateTime created;
        private DateTime? updated;
        /// <summary>
        /// Null until assigned; nothing in this class creates the list.
        /// </summary>
        private List<OverdraftSummedLine> summedLines;
        private bool markedDelete;
        private bool hasErrors;
        private bool companyHasContract;

        [Display(Order = 1)]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                // The early return on an equal value skips the notification, so assigning the
                // current id raises no event.
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Company Id")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value)
                {
                    return;
                }

                companyId = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Company")]
        [Display(Order = 3)]
        [ReadOnly(true)]
        public string CompanyName
        {
            get => companyName;
            set
            {
                // String == compares contents, so an equal string held in a different instance
                // raises no event.
                if (companyName == value)
                {
                    return;
                }

                companyName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// DisplayDataFormat shows the period as year-month-day.
        /// </summary>
        [Display(Order = 4)]
        [DisplayDataFormat("yyyy-MM-dd")]
        [DisplayName("Period")]
        [ReadOnly(true)]
        public DateTime Period
        {
            get => period;
            set
            {
                // Compares the full DateTime, time of day included, so the same day with a
                // different time still counts as a change.
                if (period == value)
                {
                    return;
                }

                period = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Total")]
        [ReadOnly(true)]
        public decimal Total
        {
            get => total;
            set
            {
                // Decimal equality ignores trailing zeros, so assigning 10.0 over 10 raises no
                // event and keeps the stored 10.
                if (total == value)
                {
                    return;
                }

                total = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Status")]
        [ReadOnly(true)]
        public OverdraftReportStatus Status
        {
            get => status;
            set
            {
                if (status == value)
                {
                    return;
                }

                status = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Type")]
        [ReadOnly(true)]
        public OverdraftType OverdraftType
        {
            get => overdraftType;
            set
            {
                if (overdraftType == value)
                {
                    return;
                }

                overdraftType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get => created;
            set
            {
                if (created == value)
                {
                    return;
                }

                created = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [DisplayName("Updated")]
        [ReadOnly(true)]
        public DateTime? Updated
        {
            get => updated;
            set
            {
                // Nullable comparison: null over null returns early, while null to a value, or a
                // value back to null, counts as a change.
                if (updated == value)
                {
                    return;
                }

                updated = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public List<OverdraftSummedLine> SummedLines
        {
            get => summedLines;
            set
            {
                // Compares list references only, so a new list with the same items notifies, while
                // adding to or removing from the current list never does.
                if (summedLines == value)
                {
                    return;
                }

                summedLines = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public bool MarkedDelete
        {
            get => markedDelete;
            set
            {
                if (markedDelete == value)
                {
                    return;
                }

                markedDelete = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Has Errors")]
        [ReadOnly(true)]
        public bool HasErrors
        {
            get => hasErrors;
            set
            {
                if (hasErrors == value)
                {
                    return;
                }

                hasErrors = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Company Has Contract")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public bool CompanyHasContract
        {
            get => companyHasContract;
            set
            {
                if (companyHasContract == value)
                {
                    return;
                }

                companyHasContract = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Lets each setter call with no argument and still report its own property name; nothing
        /// is raised when no handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
