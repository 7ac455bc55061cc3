/*
 * Presents a porting DTO as an object that reports property changes and keeps an edit state. Every
 * overridden setter skips equal values, stores a new one and calls NotifyPropertyChanged, which
 * raises PropertyChanged and turns Unchanged into Modified. The constructors fill the base values
 * before IsInitialized becomes true, so a freshly built object raises no events and starts in the
 * state it was given. ResetChanges reapplies the kept DTO and clears the Modified mark.
 */
using Mobiles.Contracts.DTOs;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    public class MobilePorting : MobilePortingDTO, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Kept by reference for ResetChanges. It is null when the parameterless constructor is
        /// used, and then ResetChanges does nothing.
        /// </summary>
        private MobilePortingDTO mobilePortingData = null;
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public MobilePorting()
            : base()
        {         
            this.IsInitialized = true;
        }

        public MobilePorting(MobilePortingDTO mobilePorting)
        {
            this.mobilePortingData = mobilePorting;
            this.FillBaseProperties(mobilePorting);
            this.IsInitialized = true;
        }

        /// <summary>
        /// Chains to the copy constructor first, then writes the state field directly, so the
        /// caller's state, such as Added, is in place without a PropertyChanged event.
        /// </summary>
        public MobilePorting(MobilePortingDTO mobilePorting, MobilesObjectState objectState)
            : this(mobilePorting)
        {
            this.IsInitialized = false;
            this.objectState = objectState;
            this.IsInitialized = true;            
        }

        /// <summary>
        /// Reapplies the kept values and then, unless the object is Added, sets Unchanged. In that
        /// order, any Modified mark left by the refill's setter calls is cleared.
        /// </summary>
        public void ResetChanges()
        {
            if (this.mobilePortingData != null)
            {
                this.FillBaseProperties(mobilePortingData);
                if (this.ObjectState != MobilesObjectState.Added)
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
                
            }
        }

        private System.DateTime portDate;
        public override System.DateTime PortDate
        {
            get { return portDate; }
            set
            {
                // DateTime compares by value, so assigning the same date again is ignored.
                if (portDate == value) return;
                portDate = value;
                NotifyPropertyChanged();
            }   
        }

        private bool portDateConfirmed;
        public override bool PortDateConfirmed
        {
            get { return portDateConfirmed; }
            set
            {
                if (portDateConfirmed == value) return;
                portDateConfirmed = value;
                NotifyPropertyChanged();
            }   
        }

        private System.DateTime? exportTransDate;
        public override System.DateTime? ExportTransDate
        {
            get { return exportTransDate; }
            set
            {
                // Lifted nullable comparison: null equals null, and a date never equals null, so
                // clearing a set date raises an event.
                if (exportTransDate == value) return;
                exportTransDate = value;
                NotifyPropertyChanged();
            }   
        }

        private System.DateTime? exportConfirmedDate;
        public override System.DateTime? ExportConfirmedDate
        {
            get { return exportConfirmedDate; }
            set
            {
                if (exportConfirmedDate == value) return;
                exportConfirmedDate = value;
                NotifyPropertyChanged();
            }   
        }

        private string exportOperator;
        public override string ExportOperator
        {
            get { return exportOperator; }
            set
            {
                if (exportOperator == value) return;
                exportOperator = value;
                NotifyPropertyChanged();
            }   
        }

        private string donorICC;
        public override string DonorICC
        {
            get { return donorICC; }
            set
            {
                if (donorICC == value) return;
                donorICC = value;
                NotifyPropertyChanged();
            }   
        }

        protected bool IsInitialized { get; set; }

        /// <summary>
        /// set the object state.
        /// </summary>
        public void SetObjectState(MobilesObjectState state)
        {
            this.ObjectState = state;
        }

        [Display(AutoGenerateField=false)]
        public MobilesObjectState ObjectState {
            get
            {
                return this.objectState;
            }
            // Protected, so outside code changes the state only through SetObjectState.
            protected set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                this.NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // While IsInitialized is false, as during construction, neither the event nor the
            // Modified transition happens.
            if (this.IsInitialized)
            {
                
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }

                // The "ObjectState" exclusion stops the recursive call made by the ObjectState
                // setter from looping. Example: setting DonorICC on an Unchanged object raises
                // DonorICC and then ObjectState; on a Modified object only DonorICC is raised.
                if (propertyName != "ObjectState" && this.ObjectState == MobilesObjectState.Unchanged)
                {
                    this.ObjectState = MobilesObjectState.Modified;
                }
            }
        }
 
    }
}
