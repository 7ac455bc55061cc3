using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for ProfileMobileDTO
    /// </summary>
    public class ProfileMobile : ProfileMobileDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields behind the overridden properties. Writing them directly skips
        /// change notification and the Modified state.
        /// </summary>
        public ProfileDTO profile;
        public string msisdn;
        public DateTime startDate;
        public DateTime? endDate;
        /// <summary>
        /// Reference to the DTO object if class is based on one
        /// </summary>
        ProfileMobileDTO profileMobileData = null;
        /// <summary>
        /// Backup for ObjectState value
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        /// <summary>
        /// Initializes a new instance of ProfileMobile class
        /// </summary>
        public ProfileMobile() : base()
        {
            this.IsInitialized = true;
        }


        /// <summary>
        /// Initializes a new instance of ProfileMobile class based on DTO object
        /// </summary>
        /// <param name="profileMobile">DTO object</param>
        public ProfileMobile(ProfileMobileDTO profileMobile) : base()
        {
            // The DTO is kept so that ResetChanges can restore from it.
            profileMobileData = profileMobile;
            // The overridden properties write these backing fields, so the fill goes through them.
            // IsInitialized is still false here, so the fill raises no events and does not mark
            // the object Modified.
            this.FillBaseProperties(profileMobile);

            this.IsInitialized = true;
        }

        /// <summary>
        /// Initializes a new instance of ProfileMobile with state specified 
        /// </summary>
        /// <param name="profileMobile">DTO object</param>
        /// <param name="objectState">Object state</param>
        public ProfileMobile(ProfileMobileDTO profileMobile, MobilesObjectState objectState) : this(profileMobile)
        {
            // IsInitialized is turned off so the state can be written without notifications, even
            // though the direct field write would not raise any anyway.
            IsInitialized = false;
            this.objectState = objectState;
            IsInitialized = true;
        }

        /// <summary>
        /// Reset all changes to object to initial value
        /// </summary>
        public void ResetChanges()
        {
            if (profileMobileData != null)
            {
                // Refilling after initialization raises change events and marks the object
                // Modified. The next check then returns it to Unchanged, unless it was Added.
                this.FillBaseProperties(profileMobileData);
                if (!(this.ObjectState == MobilesObjectState.Added))
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
            }
        }

        #region Original Properties


        public override DateTime StartDate
        {
            get { return startDate; }
            set
            {
                if (startDate == value)
                    return;
                this.startDate = value;
                NotifyPropertyChanged();
            }
        }

        public override DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate == value)
                    return;
                this.endDate = value;
                NotifyPropertyChanged();
            }
        }

        public override string MSISDN
        {
            get { return msisdn; }
            set
            {
                if (msisdn == value)
                    return;
                this.msisdn = value;
                NotifyPropertyChanged();
            }
        }

        public override ProfileDTO Profile
        {
            get { return profile; }
            set
            {
                // A reference comparison, so assigning an equal but distinct ProfileDTO still
                // counts as an edit.
                if (profile == value)
                    return;
                this.profile = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Used internally by NotifyPropertyChanged to check if object is fully initialized
        /// </summary>
        protected bool IsInitialized { get; set; }

        #region State Management
        /// <summary>
        /// Set the object state
        /// </summary>
        /// <param name="state">Mobiles Object State</param>
        public void SetObjectState(MobilesObjectState state)
        {
            ObjectState = state;
        }

        /// <summary>
        /// Object state
        /// </summary>
        [Display(AutoGenerateField = false)]
        public MobilesObjectState ObjectState
        {
            get { return objectState; }
            protected set
            {
                if (objectState == value) return;
                objectState = value;
                this.NotifyPropertyChanged();
            }
        }
        #endregion
        #region INotifyPropertyChanged implementasjon
        /// <summary>
        /// Event for notifying UI
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method for raising the event to notify UI
        /// </summary>
        /// <param name="propertyName">Name of property that need updates</param>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {

            // Edits made before IsInitialized is true are not tracked.
            if (IsInitialized)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName != "ObjectState" && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
            }                
        }
        
        #endregion
    }

    /// <summary>
    /// Lightweight profile row with no state tracking. Only Profile raises PropertyChanged, so the
    /// other properties do not refresh bound views when set.
    /// </summary>
    public class ProfileMobileItem : INotifyPropertyChanged
    {

        public int Id { get; set; }
        public int ProfileId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        ProfileDTO profile = null;
        public ProfileDTO Profile
        {
            get { return profile; }
            set
            {
                if (profile == value)
                    return;
                this.profile = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Profile"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
