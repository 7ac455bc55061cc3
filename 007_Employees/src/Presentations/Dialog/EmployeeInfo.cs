/*
 * Holds one employee row for a dialog grid and tracks whether it has been edited. Each setter
 * ignores a value equal to the current one, stores the new value and calls NotifyPropertyChanged.
 * That method raises PropertyChanged and then flips ObjectState from Unchanged to Modified. The
 * DataAnnotations attributes describe the grid: hidden fields, column order, header text and which
 * columns accept edits. Assigning any property other than ObjectState, even in an object
 * initializer right after construction, already marks the row Modified, so a loader that wants a
 * clean row has to set ObjectState back to Unchanged after filling it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Autofac;
using ApiClients;
using System.Net.Http;
using IdentityService.DTO.Enums;
using WPFDialogs;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
    
namespace Employees.Presentations.Dialog
{
    public class EmployeeInfo : INotifyPropertyChanged
    {
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }
        private ObjectState objectState = ObjectState.Unchanged;

        private int id;

        [Display(AutoGenerateField = false)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        private string name;

        /// <summary>
        /// Name is the only column here marked ReadOnly(false), so it is the one a grid honoring
        /// ReadOnlyAttribute lets users edit; Login, E-mail, SendEmail, Mobile, SendSMS and Handled
        /// are all read-only.
        /// </summary>
        [Display(Order = 1)]
        [ReadOnly(false)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        private string login;

        /// <summary>
        /// Every visible column in this class carries DisplayViewLength with Telerik's SizeToCells
        /// unit type.
        /// </summary>
        [Display(Order = 2)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public string Login
        {
            get
            {
                return login;
            }
            set
            {
                if (login == value) return;
                login = value;
                NotifyPropertyChanged();
            }
        }

        private string emailAddress;

        /// <summary>
        /// DisplayName replaces the header text with "E-mail", and Order 3 places it after Login.
        /// </summary>
        [Display(Order = 3)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        [DisplayName("E-mail")]
        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                if (emailAddress == value) return;
                emailAddress = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to true, and SendSMS defaults to false, through field initializers; these
        /// bypass the setters and so leave ObjectState Unchanged.
        /// </summary>
        private bool sendEmail = true;

        [Display(Order = 4)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public bool SendEmail
        {
            get
            {
                return sendEmail;
            }
            set
            {
                if (sendEmail == value) return;
                sendEmail = value;
                NotifyPropertyChanged();
            }
        }

        private bool sendSMS = false;

        /// <summary>
        /// The Order values run from Name at 1 to Handled at 7, with Phone at 5 although it is
        /// declared last, so sorting by Order puts Mobile between SendEmail and SendSMS.
        /// </summary>
        [Display(Order = 6)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public bool SendSMS
        {
            get
            {
                return sendSMS;
            }
            set
            {
                if (sendSMS == value) return;
                sendSMS = value;
                NotifyPropertyChanged();
            }
        }

        private bool handled = false;

        [Display(Order = 7)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public bool Handled
        {
            get
            {
                return handled;
            }
            set
            {
                if (handled == value) return;
                handled = value;
                NotifyPropertyChanged();
            }
        }

        private string phone;

        [Display(Order = 5)]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        [DisplayName("Mobile")]
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                if (phone == value) return;
                phone = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name. Example: setting
        /// Name on a fresh instance raises PropertyChanged("Name"), sees ObjectState Unchanged and
        /// sets it to Modified. That setter raises PropertyChanged("ObjectState") and re-enters
        /// this method, where the excluded name stops the recursion, so two events fire in all. A
        /// second edit raises only one event, because the state is no longer Unchanged.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // The exclusion list keeps state changes from marking themselves Modified. Any state
            // other than Unchanged is left alone, so edits never overwrite it.
            if (!(new List<string>() { "ObjectState", "ObjectStateImage" }).Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }

        private int companyId;

        /// <summary>
        /// Hidden like Id, yet still tracked, so changing it marks the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int CompanyId
        {
            get
            {
                return companyId;
            }
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
