/*
 * Wraps a SIM card warning DTO for an editable grid. The four editable fields raise change
 * notifications and mark the object Modified, while Id, the audit fields and WarningSent pass
 * straight through to the base without any notification. ObjectState drives ObjectStateImage, so
 * every state change also tells the view to refresh the icon.
 */
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for SimCardWarningDTO
    /// </summary>
    public class SimCardWarning : SimCardWarningDTO, INotifyPropertyChanged
    {

        /// <summary>
        /// New instances start Unchanged; only a notifying setter or SetObjectState moves it.
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;
        public SimCardWarning() : base()
        {
        }
        public SimCardWarning(SimCardWarningDTO simCardWarning) : base()
        {
            this.FillBaseProperties(simCardWarning);
        }

        /// <summary>
        /// Besides the ObjectState and ObjectStateImage events from the setter, this raises an
        /// event named "SetObjectState", which fires even when the state is unchanged.
        /// </summary>
        public void SetObjectState(MobilesObjectState state)
        {
            ObjectState = state;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("SetObjectState"));
            }
        }

        #region Original Properties

        /// <summary>
        /// State of model
        /// </summary>
        [Display(AutoGenerateField = false)]
        public MobilesObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Equal values return early, so neither the state event nor the image event fires.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                // ObjectStateImage is computed from the state, so it needs its own event. Example:
                // Unchanged to Added raises "ObjectState" then "ObjectStateImage", and the image
                // becomes Added.png.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ObjectStateImage)));
            }
        }

        [Display(Order = 2)]
        public string ObjectStateImage
        {
            get
            {
                // WPF pack URI into the Images folder of the Mobiles assembly's resources; the
                // file name is picked by state.
                var baseURL = "pack://application:,,,/Mobiles;component/Images/";
                switch (ObjectState)
                {
                    case MobilesObjectState.Modified:
                        return baseURL + "Modified.png";
                    case MobilesObjectState.Added:
                        return baseURL + "Added.png";
                    case MobilesObjectState.Deleted:
                        return baseURL + "Deleted.png";
                }
                // Unchanged, or any state not listed, has no icon and returns null.
                return null;
            }
        }

        /// <summary>
        /// Pass-through with no notification, so changes to Id never affect ObjectState.
        /// </summary>
        [DisplayName("Id")]
        [ReadOnly(true)]
        public override int Id
        {
            get => base.Id;
            set => base.Id = value;
        }

        [Display(Order = 3)]
        [DisplayName("Card Type")]
        [ReadOnly(false)]
        public override SimCardType SimCardType
        {
            get { return base.SimCardType; }
            set
            {
                // Only a real change of the enum value notifies and marks the object Modified.
                if (value == base.SimCardType)
                    return;
                base.SimCardType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order =4)]
        [DisplayName("Network Operator")]
        [ReadOnly(false)]
        public override NetworkOperator NetworkOperator
        {
            get { return base.NetworkOperator; }
            set
            {
                if (value == base.NetworkOperator)
                    return;
                base.NetworkOperator = value;
                NotifyPropertyChanged();
            }
        }
     
        [Display(Order =5)] 
        [DisplayName("Warning Amount")]
        [ReadOnly(false)]
        public override int WarningAmount
        {
            get { return base.WarningAmount; }
            set
            {
                // Example: changing 100 to 200 while Unchanged raises "WarningAmount",
                // "ObjectState" and "ObjectStateImage", and the row shows Modified.png.
                if (base.WarningAmount == value)
                    return;
                
                    base.WarningAmount =value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Email To")]
        [ReadOnly(false)]
        public override string Email
        {
            get { return base.Email; }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as an edit.
                if (base.Email == value)
                    return;

                base.Email = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Audit fields are read-only in the grid and set silently, so loading or stamping them
        /// does not mark the object Modified.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public override DateTime Created
        {
            get => base.Created;
            set => base.Created = value;
        }

        [Display(Order = 8)]
        [DisplayName("Created By")]
        [ReadOnly(true)]
        public override string CreatedUser
        {
            get => base.CreatedUser;
            set => base.CreatedUser = value;
        }

        [Display(Order = 9)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public override DateTime LastEdit
        {
            get => base.LastEdit;
            set => base.LastEdit = value;
        }

        [Display(Order = 10)]
        [DisplayName("Last Edit By")]
        [ReadOnly(true)]
        public override string LastEditUser
        {
            get => base.LastEditUser;
            set => base.LastEditUser = value;
        }
        /// <summary>
        /// Also silent: flipping WarningSent does not mark the row Modified.
        /// </summary>
        [DisplayName("Warning Sent")]
        [ReadOnly(true)]
        public override bool WarningSent
        {
            get { return base.WarningSent; }
            set { base.WarningSent = value; }
        }


        [Display(AutoGenerateField = false)]
        public override int WLOperatorId { get => base.WLOperatorId; set => base.WLOperatorId = value; }

        #endregion
        #region INotifyPropertyChanged implementasjon
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first, then moves Unchanged to Modified for every name except
        /// ObjectState; ObjectStateImage events come only from the ObjectState setter.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName != "ObjectState" && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
        }
        #endregion
    }
}
