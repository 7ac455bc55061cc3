/*
 * Holds one call-log record for display. Each property stores its value in a private field and
 * raises PropertyChanged only when the value actually changes, with CallerMemberName supplying the
 * property name. There is no ObjectState, so setting a value never marks the row as edited. Every
 * column is read-only, and the operator and company ids are carried but hidden.
 */
namespace ResellerPBXStatus.Presentations
{
    #region using

    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// Read-only grid row for one Lorvano call event, mapped from LorvaNoCallLogDTO. CallId with
    /// SequenceNumber orders the events of a single call.
    /// </summary>
    public class LorvaNoCallLog : INotifyPropertyChanged
    {
        /// <summary>
        /// Id is a long here, unlike the int ids of the reseller rows.
        /// </summary>
        private long id;
        private int wlOperatorId;
        private int companyId;
        private string callId;
        /// <summary>
        /// Defaults to 0 until set, so an unset sequence number cannot be told apart from a real 0.
        /// </summary>
        private int sequenceNumber;
        private string branchId;
        /// <summary>
        /// DateTime fields hold DateTime.MinValue until something sets them.
        /// </summary>
        private DateTime timestamp;
        private string state;
        private string terminationReason;
        private string direction;
        private string localNumber;
        private string localUserId;
        private string deviceType;
        private string remoteNumber;
        private string remoteUserId;
        private DateTime created;

        /// <summary>
        /// Display Order runs from 1 to 14 over the visible columns; the two ids without an Order
        /// are the hidden ones.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Id")]
        [ReadOnly(true)]
        public long Id
        {
            get => id;
            set
            {
                // The early return keeps a repeated assignment silent, so setting the same data
                // again raises no events.
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Excluded from generated columns, but setting it still raises PropertyChanged.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get => wlOperatorId;
            set
            {
                if (wlOperatorId == value)
                {
                    return;
                }

                wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value)
                {
                    return;
                }

                companyId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Call Id")]
        [ReadOnly(true)]
        public string CallId
        {
            get => callId;
            set
            {
                // String == compares by value, ordinal and case-sensitive, and treats two nulls as
                // equal, so setting null on a null CallId raises nothing.
                if (callId == value)
                {
                    return;
                }

                callId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Sequence Number")]
        [ReadOnly(true)]
        public int SequenceNumber
        {
            get => sequenceNumber;
            set
            {
                // Setting 3 again on a sequence of 3 returns here; changing 3 to 4 stores the
                // value and notifies "SequenceNumber".
                if (sequenceNumber == value)
                {
                    return;
                }

                sequenceNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Branch Id")]
        [ReadOnly(true)]
        public string BranchId
        {
            get => branchId;
            set
            {
                if (branchId == value)
                {
                    return;
                }

                branchId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// When the event happened; Created is when the row was stored.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Timestamp")]
        [ReadOnly(true)]
        public DateTime Timestamp
        {
            get => timestamp;
            set
            {
                // DateTime == compares ticks only and ignores Kind. A UTC value and a local value
                // with the same ticks therefore count as equal, and the new Kind is not stored.
                if (timestamp == value)
                {
                    return;
                }

                timestamp = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("State")]
        [ReadOnly(true)]
        public string State
        {
            get => state;
            // State, TerminationReason and Direction are free strings: any value, null or empty
            // included, is stored as given without checks.
            set
            {
                if (state == value)
                {
                    return;
                }

                state = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stored independently of State; nothing here ties a termination reason to any particular
        /// state.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Termination Reason")]
        [ReadOnly(true)]
        public string TerminationReason
        {
            get => terminationReason;
            set
            {
                if (terminationReason == value)
                {
                    return;
                }

                terminationReason = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("Direction")]
        [ReadOnly(true)]
        public string Direction
        {
            get => direction;
            set
            {
                if (direction == value)
                {
                    return;
                }

                direction = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Numbers are kept as text, so leading zeros or a plus sign survive exactly as received.
        /// </summary>
        [Display(Order = 9)]
        [DisplayName("Local Number")]
        [ReadOnly(true)]
        public string LocalNumber
        {
            get => localNumber;
            set
            {
                if (localNumber == value)
                {
                    return;
                }

                localNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Local User Id")]
        [ReadOnly(true)]
        public string LocalUserId
        {
            get => localUserId;
            set
            {
                if (localUserId == value)
                {
                    return;
                }

                localUserId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 11)]
        [DisplayName("Device Type")]
        [ReadOnly(true)]
        public string DeviceType
        {
            get => deviceType;
            set
            {
                if (deviceType == value)
                {
                    return;
                }

                deviceType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [DisplayName("Remote Number")]
        [ReadOnly(true)]
        public string RemoteNumber
        {
            get => remoteNumber;
            set
            {
                if (remoteNumber == value)
                {
                    return;
                }

                remoteNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 13)]
        [DisplayName("Remote User Id")]
        [ReadOnly(true)]
        public string RemoteUserId
        {
            get => remoteUserId;
            set
            {
                if (remoteUserId == value)
                {
                    return;
                }

                remoteUserId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 14)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get => created;
            set
            {
                // Compares the same way as Timestamp: ticks only, Kind ignored.
                if (created == value)
                {
                    return;
                }

                created = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raised only through NotifyPropertyChanged from the setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so only this class and its subclasses can raise the event. With no
        /// subscribers the null-conditional call does nothing. CallerMemberName fills in the
        /// calling property's name, e.g. "RemoteNumber" from that setter.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
