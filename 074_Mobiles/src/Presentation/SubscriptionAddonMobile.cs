/*
 * Wraps a subscription add-on DTO as an editable object that raises PropertyChanged and tracks its
 * own ObjectState. It keeps the DTO it was built from so ResetChanges can restore it.
 * CalculatedRate is recomputed whenever the discount or the add-on changes, and the state moves
 * from Unchanged to Modified on the first notified change. Notifications, and with them state
 * tracking, stay off until IsInitialized is set at the end of each constructor.
 */
using Mobiles.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
   public class SubscriptionAddonMobile : SubscriptionAddonMobileDTO,INotifyPropertyChanged
   {
        /// <summary>
        /// Holds the original DTO for ResetChanges; it is null when the parameterless constructor
        /// is used, which makes ResetChanges a no-op.
        /// </summary>
        private SubscriptionAddonMobileDTO subscriptionAddonMobileData = null;

        /// <summary>
        /// Public backing field: writing it directly skips the property's change check,
        /// PropertyChanged and ObjectState update. The same holds for endDate, discountRate and
        /// subscriptionAddon, and writing those last two directly also skips CalculateRate.
        /// </summary>
        public DateTime? startDate;


        public DateTime? endDate;


        public Decimal? discountRate;


        private Decimal calculatedRate;



        public AddonDTO subscriptionAddon;

        private MobilesObjectState objectState = MobilesObjectState.Unchanged;



        public SubscriptionAddonMobile()
        {
            this.IsInitialized = true;
        }

        public SubscriptionAddonMobile(SubscriptionAddonMobileDTO subscriptionAddonMobile)
        {
            this.subscriptionAddonMobileData = subscriptionAddonMobile;
            // IsInitialized is still false here, so any notifications raised while the base
            // properties are filled neither fire PropertyChanged nor mark the object Modified.
            this.FillBaseProperties<SubscriptionAddonMobile, SubscriptionAddonMobileDTO>(subscriptionAddonMobile);
            this.IsInitialized = true;
        }

        public SubscriptionAddonMobile(SubscriptionAddonMobileDTO subscriptionAddonMobile, MobilesObjectState objectState)
          : this(subscriptionAddonMobile)
        {
            this.IsInitialized = false;
            // The field is written directly, so the supplied state is taken as it is, without an
            // event.
            this.objectState = objectState;
            this.IsInitialized = true;
        }

        public void ResetChanges()
        {
            if (this.subscriptionAddonMobileData == null)
                return;
            // IsInitialized is true at this point, so refilling raises notifications that can set
            // Modified; the check below then puts the state back to Unchanged unless the object
            // was Added.
            this.FillBaseProperties<SubscriptionAddonMobile, SubscriptionAddonMobileDTO>(this.subscriptionAddonMobileData);
            if (!(this.ObjectState == MobilesObjectState.Added))
                this.ObjectState = MobilesObjectState.Unchanged;
        }

        public decimal CalculatedRate
        {
            get => this.calculatedRate;
            set
            {
                if (this.calculatedRate == value)
                    return;
                this.calculatedRate = value;
                this.NotifyPropertyChanged(nameof(CalculatedRate));
            }
        }
        public override DateTime? StartDate
        {
            get => this.startDate;
            set
            {
                DateTime? nullable = this.startDate;
                DateTime? newValue = value;
                // Returns early when both values are null or both hold the same date, so
                // reassigning an equal value raises no event and does not mark the object
                // Modified.
                if ((nullable.HasValue == newValue.HasValue ? (nullable.HasValue ? (nullable.GetValueOrDefault() == newValue.GetValueOrDefault() ? 1 : 0) : 1) : 0) != 0)
                    return;
                this.startDate = value;
                this.NotifyPropertyChanged(nameof(StartDate));
            }
        }

        public override DateTime? EndDate
        {
            get => this.endDate;
            set
            {
                DateTime? nullable = this.endDate;
                DateTime? newValue = value;
                if ((nullable.HasValue == newValue.HasValue ? (nullable.HasValue ? (nullable.GetValueOrDefault() == newValue.GetValueOrDefault() ? 1 : 0) : 1) : 0) != 0)
                    return;
                this.endDate = value;
                this.NotifyPropertyChanged(nameof(EndDate));
            }
        }

        public override decimal? DiscountRate
        {
            get => this.discountRate;
            set
            {
                Decimal? nullable1 = this.discountRate;
                Decimal? nullable2 = value;
                if (nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() & nullable1.HasValue == nullable2.HasValue)
                    return;
                this.discountRate = value;
                this.CalculateRate();
                this.NotifyPropertyChanged(nameof(DiscountRate));
            }
        }
        public override AddonDTO SubscriptionAddon
        {
            get => this.subscriptionAddon;
            set
            {
                if (this.subscriptionAddon == value)
                    return;
                // The field is set before CalculateRate runs so that the calculation reads the new
                // add-on.
                this.subscriptionAddon = value;
                this.CalculateRate();
                this.NotifyPropertyChanged(nameof(SubscriptionAddon));
            }
        }

        public void CalculateRate()
        {
            if (this.SubscriptionAddon == null)
            {
                this.CalculatedRate = Decimal.Zero;
            }
            else
            {
                if (!this.DiscountRate.HasValue)
                {
                    this.CalculatedRate = this.SubscriptionAddon.Rate;
                }
                else
                {
                    // The discount is a percentage of the add-on rate, e.g. Rate 200 with
                    // DiscountRate 15 gives 30 off and a CalculatedRate of 170; no add-on gives 0,
                    // and no discount gives the full rate.
                    Decimal num = this.DiscountRate.Value * this.SubscriptionAddon.Rate / 100M;
                    this.CalculatedRate = this.SubscriptionAddon.Rate - num;
                }
            }
        }

    




        protected bool IsInitialized { get; set; }

        public void SetObjectState(MobilesObjectState state) => this.ObjectState = state;

        [Display(AutoGenerateField = false)]
        public MobilesObjectState ObjectState
        {
            get => this.objectState;
            protected set
            {
                if (this.objectState == value)
                    return;
                this.objectState = value;
                this.NotifyPropertyChanged(nameof(ObjectState));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (!this.IsInitialized)
                return;
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // Returns on the ObjectState notification itself, which prevents recursion, and for
            // any state other than Unchanged, so Added or Modified is kept.
            if (!(propertyName != "ObjectState") || this.ObjectState != MobilesObjectState.Unchanged)
                return;
            this.ObjectState = MobilesObjectState.Modified;
        }

}
}
