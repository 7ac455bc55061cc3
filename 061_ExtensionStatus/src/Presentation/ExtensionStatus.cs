/*
 * Grid row model for one phone extension. Each property setter stores a new value only when it
 * differs from the current one, then reports the change through NotifyPropertyChanged. That method
 * raises PropertyChanged and, for any property other than the three bookkeeping names it lists,
 * moves ObjectState from Unchanged to Modified, which raises a second notification. The attributes
 * drive the generated grid columns: Display.Order sets column order, AutoGenerateField = false
 * hides a property, and ReadOnly marks columns not meant for editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace ExtensionStatus.Presentation
{
    public class ExtensionStatus : INotifyPropertyChanged
    {
        #region fields
        private string id;
        private int company;
        private string extension;
        private string employeeName;
        private string status;
        private string userAgent;
        private string privateIP;
        private string publicIP;
        private DateTime lastConfig;
        private string codecOrder;
        #endregion

        #region properties

        /// <summary>
        /// Starts as Unchanged without raising any event. The first real change to any tracked
        /// property after construction flips it to Modified, and that includes the initial
        /// population of a freshly mapped row.
        /// </summary>
        ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get
            {
                return objectState;
            }

            set
            {
                // The early return keeps equal assignments silent. It is also what stops
                // NotifyPropertyChanged from looping, because setting ObjectState calls back into
                // that method.
                if(objectState == value)
                {
                    return;
                }

                objectState = value;
                NotifyPropertyChanged("ObjectState");
            }
        }

        /// <summary>
        /// Has no setter and returns null for every row, so it never raises a change of its own.
        /// Its name is in the NotifyPropertyChanged list, so a notification under that name does
        /// not mark the row Modified.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                return null;
            }
        }

        [Display(Order = 2)]
        [ReadOnly(true)]
        [DisplayName("ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Hidden from the generated columns, but OnReceiveEvent still uses it with Extension to
        /// match live events to rows.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int Company
        {
            get
            {
                return company;
            }

            set
            {
                if (company == value)
                {
                    return;
                }

                company = value;
                NotifyPropertyChanged("Company");
            }
        }

        [Display(Order = 3)]
        [ReadOnly(true)]
        [DisplayName("Extension")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Extension
        {
            get
            {
                return extension;
            }

            set
            {
                if (extension == value)
                {
                    return;
                }

                extension = value;
                NotifyPropertyChanged("Extension");
            }
        }

        [Display(Order = 4)]
        [ReadOnly(true)]
        [DisplayName("Caller ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string EmployeeName
        {
            get
            {
                return employeeName;
            }

            set
            {
                if (employeeName == value)
                {
                    return;
                }

                employeeName = value;
                NotifyPropertyChanged("EmployeeName");
            }
        }

        [Display(Order = 5)]
        [ReadOnly(true)]
        [DisplayName("Status")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                if (status == value)
                {
                    return;
                }

                status = value;
                NotifyPropertyChanged("Status");
            }
        }

        [Display(Order = 6)]
        [DisplayName("User Agent")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string UserAgent
        {
            get
            {
                return userAgent;
            }

            set
            {
                if (userAgent == value)
                {
                    return;
                }

                userAgent = value;
                NotifyPropertyChanged("UserAgent");
            }
        }

        /// <summary>
        /// PrivateIP and PublicIP carry no Display attribute, unlike the other visible columns, so
        /// no column order is set for them.
        /// </summary>
        [DisplayName("PrivateIP")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string PrivateIP
        {
            get
            {
                return privateIP;
            }

            set
            {
                if (privateIP == value)
                {
                    return;
                }

                privateIP = value;
                NotifyPropertyChanged("PrivateIP");
            }
        }
        [DisplayName("PublicIP")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string PublicIP
        {
            get
            {
                return publicIP;
            }

            set
            {
                if (publicIP == value)
                {
                    return;
                }

                publicIP = value;
                NotifyPropertyChanged("PublicIP");
            }
        }
        [Display(Order = 7)]
        [DisplayName("LastConfig")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime LastConfig
        {
            get
            {
                return lastConfig;
            }

            set
            {
                // DateTime equality compares ticks only, so two values for the same instant with
                // different Kind count as equal and raise nothing.
                if (lastConfig == value)
                {
                    return;
                }

                lastConfig = value;
                NotifyPropertyChanged("LastConfig");
            }
        }

        [Display(Order = 8)]
        [DisplayName("CodecOrder")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CodecOrder
        {
            get
            {
                return codecOrder;
            }

            set
            {
                if (codecOrder == value)
                {
                    return;
                }

                codecOrder = value;
                NotifyPropertyChanged("CodecOrder");
            }
        }

        #endregion

        #region events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this with its own property name. The CallerMemberName default only
        /// applies when a caller omits the argument, and then it supplies the calling member's
        /// name.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null check covers the case where nothing has subscribed yet; the state tracking
            // below runs either way.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            List<string> properties = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };

            // Only an Unchanged row is promoted, and a row already in another state keeps that
            // state. Example: an Unchanged row gets Status = "Busy". PropertyChanged fires for
            // Status, then ObjectState becomes Modified and fires again for ObjectState. That name
            // is in the list, so the recursion stops there.
            if (!properties.Contains(propertyName) && ObjectState == WpfControls.Layout.ObjectState.Unchanged)
            {
                ObjectState = WpfControls.Layout.ObjectState.Modified;
            }
        }

        #endregion
    }
}
