using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for AddressDTO
    /// </summary>
    public class Address : AddressDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the overridden properties, so the base DTO's own storage is not used
        /// by this class.
        /// </summary>
        private string streetName;
        private string houseNumber;
        private string postalCode;
        private string districtName;
        private string streetCode;
        private string municipalityCode;
        private string comment;
        /// <summary>
        /// Reference to the DTO object if class is based on one
        /// </summary>
        AddressDTO addressData = null;
        /// <summary>
        /// Backup for ObjectState value
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        /// <summary>
        /// Initializes a new instance of Address class
        /// </summary>
        public Address() : base()
        {
            this.IsInitialized = true;
        }


        /// <summary>
        /// Initializes a new instance of Address class based on DTO object
        /// </summary>
        /// <param name="address">DTO object</param>
        public Address(AddressDTO address) : base()
        {
            // The DTO is kept so that ResetChanges can restore from it.
            addressData = address;
            // The fill writes through the overridden setters into the local fields. IsInitialized
            // is still false, so no events fire and the state stays Unchanged.
            this.FillBaseProperties(address);

            this.IsInitialized = true;
        }

        /// <summary>
        /// Initializes a new instance of Address with state specified 
        /// </summary>
        /// <param name="address">DTO object</param>
        /// <param name="objectState">Object state</param>
        public Address(AddressDTO address, MobilesObjectState objectState) : this(address)
        {
            // Sets the initial state silently, so an Added address is not reported as a change.
            IsInitialized = false;
            this.objectState = objectState;
            IsInitialized = true;
        }

        /// <summary>
        /// Reset all changes to object to initial value
        /// </summary>
        public void ResetChanges()
        {
            // Addresses built without a DTO cannot be reset, and their state is left unchanged.
            if (addressData != null)
            {
                this.FillBaseProperties(addressData);
                // Added addresses stay Added after a reset, because they have no stored
                // counterpart.
                if (!(this.ObjectState == MobilesObjectState.Added))
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
            }
        }

        #region Original Properties
    
        public override string StreetName
        {
            get { return streetName; }
            set
            {
                // Plain string equality, so null and an empty string count as different, and
                // changing one to the other marks the address Modified.
                if (streetName == value)
                    return;
                this.streetName = value;
                NotifyPropertyChanged();
            }
        }
        public override string HouseNumber
        {
            get { return houseNumber; }
            set
            {
                if (houseNumber == value)
                    return;
                this.houseNumber = value;
                NotifyPropertyChanged();
            }
        }
        public override string PostalCode
        {
            get { return postalCode; }
            set
            {
                if (postalCode == value)
                    return;
                this.postalCode = value;
                NotifyPropertyChanged();
            }
        }
        
        public override string DistrictName
        {
            get { return districtName; }
            set
            {
                if (districtName == value)
                    return;
                this.districtName = value;
                NotifyPropertyChanged();
            }
        }
        public override string StreetCode
        {
            get { return streetCode; }
            set
            {
                if (streetCode == value)
                    return;
                this.streetCode = value;
                NotifyPropertyChanged();
            }
        }
        public override string MunicipalityCode
        {
            get { return municipalityCode; }
            set
            {
                if (municipalityCode == value)
                    return;
                this.municipalityCode = value;
                NotifyPropertyChanged();
            }
        }
        public override string Comment
        {
            get { return comment; }
            set
            {
                if (comment == value)
                    return;
                this.comment = value;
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

            // Until construction ends, property writes raise no events and leave the state
            // Unchanged.
            if (IsInitialized)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                // Only an Unchanged address becomes Modified. Added and Deleted are kept, and the
                // ObjectState notification itself is excluded so it does not loop.
                if (propertyName != "ObjectState" && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
            }                
        }
        
        #endregion
    }
}
