using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for CompanyDTO
    /// </summary>
    public class Company : CompanyDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Reference to the DTO object if class is based on one
        /// </summary>
        CompanyDTO CompanyData = null;
        /// <summary>
        /// Backup for ObjectState value
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        /// <summary>
        /// Initializes a new instance of Company class
        /// </summary>
        public Company() : base()
        {
            // Set after base construction so that field setup does not raise events or flag the
            // object Modified.
            this.IsInitialized = true;
        }


        /// <summary>
        /// Initializes a new instance of Company class based on DTO object
        /// </summary>
        /// <param name="company">DTO object</param>
        public Company(CompanyDTO company) : base()
        {
            // The DTO is kept so that ResetChanges can copy its values back later.
            CompanyData = company;
            this.FillBaseProperties(company);

            this.IsInitialized = true;
        }

        /// <summary>
        /// Initializes a new instance of Company with state specified 
        /// </summary>
        /// <param name="company">DTO object</param>
        /// <param name="objectState">Object state</param>
        public Company(CompanyDTO company, MobilesObjectState objectState) : this(company)
        {
            // IsInitialized is switched off while the state is written, so no events fire during
            // construction. The field is assigned directly, bypassing the setter.
            IsInitialized = false;
            this.objectState = objectState;
            IsInitialized = true;
        }

        /// <summary>
        /// Reset all changes to object to initial value
        /// </summary>
        public void ResetChanges()
        {
            // Without a source DTO there is nothing to restore, so nothing changes and the state
            // stays as it is.
            if (CompanyData != null)
            {
                this.FillBaseProperties(CompanyData);
                // Added items keep their state, because a reset must not make a new row look as if
                // it already exists.
                if (!(this.ObjectState == MobilesObjectState.Added))
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
            }
        }


        public string ActiveMarkedDisplayName
        {
            get
            {
                // Inactive companies get a trailing asterisk, for example "Acme (12)" becomes
                // "Acme (12) *" if NameWithId gives that.
                return IsActive ? NameWithId : $"{NameWithId} *";
            }
        }
         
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

            // Before initialization no events are raised and nothing is marked Modified, so
            // construction-time writes are never seen as edits.
            if (IsInitialized)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName != "ObjectState" && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
            }                
        }
        
        #endregion
    }

}
