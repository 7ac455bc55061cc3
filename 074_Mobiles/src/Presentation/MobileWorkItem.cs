/*
 * Wraps one Mobile as a row in a progress list, copying its number and name into bindable
 * properties and carrying a per-row Message. Each setter skips unchanged values and otherwise
 * calls the inherited NotifyPropertyChanged.
 */
using Mobiles.Dialogs.PresentationClasses;
using System.ComponentModel.DataAnnotations;

namespace Mobiles.Presentation
{
    /// <summary>
    /// ProgressListItem representing single Mobile
    /// </summary>
    public class MobileWorkItem : ProgressListItem
    {
        private string _mobileNumber;
        private string _message;
        private string _name;
        private Mobile _mobile = null;

        /// <summary>
        /// Initialize a new instance of MobileWorkItem
        /// </summary>
        /// <param name="mobile"></param>
        public MobileWorkItem(Mobile mobile)
        {
            // The Mobile is assigned before its fields are read, so a null mobile throws on the
            // next line. Number and Name are copied once here, so later edits to the Mobile do not
            // show up in them.
            this.Mobile = mobile;
            this.MobileNumber = mobile.MobileNumber;
            this.Name = mobile.Name;
        }

        /// <summary>
        /// Number of Mobile
        /// </summary>
        [Display(Name = "Mobile", Order = 1)]
        public string MobileNumber
        {
            get { return _mobileNumber; }
            set
            {
                if (_mobileNumber == value) return;
                _mobileNumber = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Name of Mobile
        /// </summary>
        [Display(Order = 1)]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                this.NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Message about update to Mobile
        /// </summary>
        [Display(Order = 3)]
        public string Message
        {
            get { return _message; }
            set
            {
                // Equal values return early, so setting the same message again raises no
                // notification.
                if (_message == value) return;
                _message = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Get/Set the Mobile
        /// </summary>
        [Display(AutoGenerateField = false)]
        public Mobile Mobile
        {
            get { return _mobile; }
            set
            {
                if (_mobile == value) return;
                _mobile = value;
                NotifyPropertyChanged();
            }
        }

    }
}
