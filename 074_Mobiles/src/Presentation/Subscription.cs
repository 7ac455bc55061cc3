using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for SubscriptionDTO
    /// </summary>
    public class Subscription : SubscriptionDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Reference to the DTO object if class is based on one
        /// </summary>
        SubscriptionDTO subscriptionData = null;
        /// <summary>
        /// Backup for ObjectState value
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        /// <summary>
        /// Initializes a new instance of Subscription class
        /// </summary>
        public Subscription() : base()
        {
            this.IsInitialized = true;
        }


        /// <summary>
        /// Initializes a new instance of Subscription class based on DTO object
        /// </summary>
        /// <param name="subscription">DTO object</param>
        public Subscription(SubscriptionDTO subscription) : base()
        {
            // The source DTO is kept so that ResetChanges can restore it.
            subscriptionData = subscription;
            this.FillBaseProperties(subscription);

            this.IsInitialized = true;
        }

        /// <summary>
        /// Initializes a new instance of Subscription with state specified 
        /// </summary>
        /// <param name="subscription">DTO object</param>
        /// <param name="objectState">Object state</param>
        public Subscription(SubscriptionDTO subscription, MobilesObjectState objectState) : this(subscription)
        {
            // Sets the initial state without raising events or triggering the Modified rule.
            IsInitialized = false;
            this.objectState = objectState;
            IsInitialized = true;
        }

        /// <summary>
        /// Reset all changes to object to initial value
        /// </summary>
        public void ResetChanges()
        {
            if (subscriptionData != null)
            {
                // The refill marks the object Modified when any value actually changes. The check
                // below then returns it to Unchanged, unless it was Added.
                this.FillBaseProperties(subscriptionData);
                if (!(this.ObjectState == MobilesObjectState.Added))
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
            }
        }


        public string CloseMarkedDisplayName
        {
            // Closed subscriptions get a "*** " prefix. For example, "Sales" becomes "*** Sales".
            get { return IsClosed ? "*** " + Name : Name;  }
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

            // Events are suppressed until construction has finished.
            if (IsInitialized)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName != "ObjectState" && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
            }                
        }
        
        #endregion
    }

}
