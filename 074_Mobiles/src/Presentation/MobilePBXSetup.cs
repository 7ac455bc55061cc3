/*
 * Wraps a PBX setup DTO as a bindable object that raises PropertyChanged and tracks its own edit
 * state. Each overridden setter skips a value equal to the current one, stores a new one and calls
 * NotifyPropertyChanged. That method raises the event and moves an Unchanged object to Modified.
 * The constructors keep IsInitialized false while the base values are filled in, so loading raises
 * no events and leaves the state as given. The DTO passed in is kept so ResetChanges can refill
 * the properties from it and clear the Modified mark.
 */
using Mobiles.Contracts.DTOs;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    public class MobilePBXSetup : MobilePBXSetupDTO, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Holds the reference passed to the copy constructor, and ResetChanges returns to these
        /// values. It stays null for an object built with the parameterless constructor, and then
        /// ResetChanges does nothing.
        /// </summary>
        private MobilePBXSetupDTO mobilePBXSetupData = null;
        /// <summary>
        /// Backing store for ObjectState; the third constructor writes it directly, so the given
        /// state is set without going through the setter.
        /// </summary>
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public MobilePBXSetup()
            : base()
        {         
            this.IsInitialized = true;
        }

        /// <summary>
        /// IsInitialized is still false while FillBaseProperties runs, so any setter calls it makes
        /// raise no PropertyChanged and do not mark the object Modified.
        /// </summary>
        public MobilePBXSetup(MobilePBXSetupDTO mobilePBXSetup)
        {
            this.mobilePBXSetupData = mobilePBXSetup;
            this.FillBaseProperties(mobilePBXSetup);
            this.IsInitialized = true;
        }

        public MobilePBXSetup(MobilePBXSetupDTO mobilePBXSetup, MobilesObjectState objectState)
            : this(mobilePBXSetup)
        {
            this.IsInitialized = false;
            this.objectState = objectState;
            this.IsInitialized = true;            
        }

        /// <summary>
        /// The state is set after the refill, so if the refill's setter calls mark an Unchanged
        /// object Modified, it still ends Unchanged. An Added object stays Added; any other state
        /// becomes Unchanged.
        /// </summary>
        public void ResetChanges()
        {
            if (this.mobilePBXSetupData != null)
            {
                this.FillBaseProperties(mobilePBXSetupData);
                if (this.ObjectState != MobilesObjectState.Added)
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
                
            }
        }

        private string goToExtension;
        public override string GoToExtension
        {
            get { return goToExtension; }
            set
            {
                // Equal values return early, so assigning the same text again raises no event and
                // does not mark the object Modified.
                if (goToExtension == value) return;
                goToExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private string busyExtension;
        public override string BusyExtension
        {
            get { return busyExtension; }
            set
            {
                if (busyExtension == value) return;
                busyExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private string dNDExtension;
        public override string DNDExtension
        {
            get { return dNDExtension; }
            set
            {
                if (dNDExtension == value) return;
                dNDExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private string unavailExtension;
        public override string UnavailExtension
        {
            get { return unavailExtension; }
            set
            {
                if (unavailExtension == value) return;
                unavailExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private string dDIExtension;
        public override string DDIExtension
        {
            get { return dDIExtension; }
            set
            {
                if (dDIExtension == value) return;
                dDIExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private string dDIUnavailExtension;
        public override string DDIUnavailExtension
        {
            get { return dDIUnavailExtension; }
            set
            {
                if (dDIUnavailExtension == value) return;
                dDIUnavailExtension = value;
                NotifyPropertyChanged();
            }   
        }

        private bool showHiddenNumber;
        public override bool ShowHiddenNumber
        {
            get { return showHiddenNumber; }
            set
            {
                if (showHiddenNumber == value) return;
                showHiddenNumber = value;
                NotifyPropertyChanged();
            }   
        }

        private bool ringDual;
        public override bool RingDual
        {
            get { return ringDual; }
            set
            {
                if (ringDual == value) return;
                ringDual = value;
                NotifyPropertyChanged();
            }   
        }

        private string cID;
        public override string CID
        {
            get { return cID; }
            set
            {
                if (cID == value) return;
                cID = value;
                NotifyPropertyChanged();
            }   
        }

        private int? timeout;
        public override int? Timeout
        {
            get { return timeout; }
            set
            {
                if (timeout == value) return;
                timeout = value;
                NotifyPropertyChanged();
            }   
        }

        /// <summary>
        /// False until a constructor body sets it; while false, NotifyPropertyChanged does nothing
        /// at all.
        /// </summary>
        protected bool IsInitialized { get; set; }

        /// <summary>
        /// set the object state.
        /// </summary>
        public void SetObjectState(MobilesObjectState state)
        {
            this.ObjectState = state;
        }

        /// <summary>
        /// AutoGenerateField=false keeps this bookkeeping property out of fields generated from
        /// DataAnnotations metadata. The setter is protected, so outside code changes the state
        /// only through SetObjectState.
        /// </summary>
        [Display(AutoGenerateField=false)]
        public MobilesObjectState ObjectState {
            get
            {
                return this.objectState;
            }
            protected set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                this.NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (this.IsInitialized)
            {
                
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }

                // Marking Modified goes through the ObjectState setter, which calls back here with
                // "ObjectState"; the name check stops that call from recursing. Example: on an
                // Unchanged object, setting BusyExtension to "200" raises BusyExtension, then
                // ObjectState, and leaves the object Modified. On an Added object only
                // BusyExtension is raised.
                if (propertyName != "ObjectState" && this.ObjectState == MobilesObjectState.Unchanged)
                {
                    this.ObjectState = MobilesObjectState.Modified;
                }
            }
        }
 
    }
}
