/*
 * Holds the reseller record as a bindable object whose setters raise PropertyChanged only on a
 * real change, with the property name filled in by CallerMemberName. NotifyPropertyChanged
 * forwards the event and then applies the state rule. That state change raises its own
 * notification, and because ObjectState is excluded from the rule, the chain ends there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace VelroRa.Presentations
{
    /// <summary>
    /// The operator's white-label reseller record shown on the detail screen. It tracks edit state
    /// like PhoneConnector: the first real value change of an Unchanged record marks it Modified.
    /// </summary>
    public class WhitelabelReseller : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts Unchanged, so filling a new instance through its setters marks it Modified unless
        /// ObjectState is set back afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        public ObjectState ObjectState
        {
            get => objectState;
            set { if (objectState == value) return; objectState = value; NotifyPropertyChanged(); }
        }

        private int wlOperatorId;
        public int WLOperatorId
        {
            get => wlOperatorId;
            set { if (wlOperatorId == value) return; wlOperatorId = value; NotifyPropertyChanged(); }
        }

        private string resellerId;
        public string ResellerId
        {
            get => resellerId;
            set { if (resellerId == value) return; resellerId = value; NotifyPropertyChanged(); }
        }

        private string name;
        public string Name
        {
            get => name;
            set { if (name == value) return; name = value; NotifyPropertyChanged(); }
        }

        private string mail;
        public string Mail
        {
            get => mail;
            set { if (mail == value) return; mail = value; NotifyPropertyChanged(); }
        }

        private string website;
        public string Website
        {
            get => website;
            set { if (website == value) return; website = value; NotifyPropertyChanged(); }
        }

        private string phoneNumber;
        public string PhoneNumber
        {
            get => phoneNumber;
            set { if (phoneNumber == value) return; phoneNumber = value; NotifyPropertyChanged(); }
        }

        private string clientId;
        public string ClientId
        {
            get => clientId;
            set { if (clientId == value) return; clientId = value; NotifyPropertyChanged(); }
        }

        private DateTime? tombStone;
        public DateTime? TombStone
        {
            get => tombStone;
            set { if (tombStone == value) return; tombStone = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// The audit fields are plain auto-properties: setting them raises no event and leaves
        /// ObjectState alone.
        /// </summary>
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is public, so outside code can raise a notification under any name. Any name
        /// other than ObjectState also marks an Unchanged record Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var observablePropertys = new List<string> { "ObjectState" };
            // Example: on an Unchanged record, Name going from A to B raises Name. ObjectState
            // then becomes Modified and raises ObjectState, which is in the list, so nothing more
            // happens. Later edits raise only their own name, because the state is no longer
            // Unchanged.
            if (!observablePropertys.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
