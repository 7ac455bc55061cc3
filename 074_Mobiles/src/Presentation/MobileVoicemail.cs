/*
 * Exposes a voicemail settings DTO for binding, with change notification and a tracked edit state.
 * Setters drop equal values and otherwise store and report the change through
 * NotifyPropertyChanged, which also marks an Unchanged object Modified. Construction fills the
 * base values before IsInitialized is set, so no events fire and the state stays as passed in. The
 * DTO given at construction is kept and reapplied by ResetChanges.
 */
using Mobiles.Contracts.DTOs;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    public class MobileVoicemail : MobileVoicemailDTO, System.ComponentModel.INotifyPropertyChanged
    {


        /// <summary>
        /// Null unless the object was built from a DTO; ResetChanges returns to these values.
        /// </summary>
        private MobileVoicemailDTO mobileVoicemailData = null;
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public MobileVoicemail()
            : base()
        {         
            this.IsInitialized = true;
        }

        public MobileVoicemail(MobileVoicemailDTO mobileVoicemails)
        {
            this.mobileVoicemailData = mobileVoicemails;
            this.FillBaseProperties(mobileVoicemails);
            this.IsInitialized = true;
        }

        /// <summary>
        /// The state field is written directly after chaining, so the given state stands and no
        /// event is raised.
        /// </summary>
        public MobileVoicemail(MobileVoicemailDTO mobileVoicemail, MobilesObjectState objectState)
            : this(mobileVoicemail)
        {
            this.IsInitialized = false;
            this.objectState = objectState;
            this.IsInitialized = true;            
        }

        /// <summary>
        /// Order matters: refilling first and setting Unchanged afterwards clears any Modified mark
        /// left by the refill. Added survives a reset; every other state becomes Unchanged.
        /// </summary>
        public void ResetChanges()
        {
            if (this.mobileVoicemailData != null)
            {
                this.FillBaseProperties(mobileVoicemailData);
                if (this.ObjectState != MobilesObjectState.Added)
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
                
            }
        }

        private string language;
        public override string Language
        {
            get { return language; }
            set
            {
                if (language == value) return;
                language = value;
                NotifyPropertyChanged();
            }   
        }

        private bool newMessageSMS;
        public override bool NewMessageSMS
        {
            get { return newMessageSMS; }
            set
            {
                // Toggling NewMessageSMS from false to true raises an event and marks an Unchanged
                // object Modified; setting true again does nothing.
                if (newMessageSMS == value) return;
                newMessageSMS = value;
                NotifyPropertyChanged();
            }   
        }

        private bool newMessageEmail;
        public override bool NewMessageEmail
        {
            get { return newMessageEmail; }
            set
            {
                if (newMessageEmail == value) return;
                newMessageEmail = value;
                NotifyPropertyChanged();
            }   
        }

        private bool missedCallSMS;
        public override bool MissedCallSMS
        {
            get { return missedCallSMS; }
            set
            {
                if (missedCallSMS == value) return;
                missedCallSMS = value;
                NotifyPropertyChanged();
            }   
        }

        private bool sayCID;
        public override bool SayCID
        {
            get { return sayCID; }
            set
            {
                if (sayCID == value) return;
                sayCID = value;
                NotifyPropertyChanged();
            }   
        }

        private bool envelope;
        public override bool Envelope
        {
            get { return envelope; }
            set
            {
                if (envelope == value) return;
                envelope = value;
                NotifyPropertyChanged();
            }   
        }

        /// <summary>
        /// Gate read by NotifyPropertyChanged; it is false from field initialization until a
        /// constructor sets it.
        /// </summary>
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
            protected set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The caller's property name comes from CallerMemberName, so setters pass nothing.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (this.IsInitialized)
            {
                
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }

                // Setting Modified re-enters this method as "ObjectState", which this check
                // excludes, so the recursion ends after one ObjectState event. Added or already
                // Modified objects keep their state.
                if (propertyName != "ObjectState" && this.ObjectState == MobilesObjectState.Unchanged)
                {
                    this.ObjectState = MobilesObjectState.Modified;
                }
            }
        }
 
    }
}
