/*
 * A bindable grid row for a company's other mobile number. Each setter ignores an equal value and
 * otherwise calls NotifyPropertyChanged with its property name as a literal string. That call
 * first announces ObjectStateImage, then the property itself, and then marks an Unchanged row
 * Modified unless the name is filtered. Setting Name on an Unchanged row therefore raises
 * ObjectStateImage, Name, ObjectStateImage and ObjectState in that order; the first icon event
 * still reads the Unchanged state and the second reads Modified. The Display and DisplayViewLength
 * attributes set the column order and widths, and hide ObjectState, Company, EmployeeId and
 * Employees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using EmployeeService.Contracts.DTOs;
using WpfControls.Layout;
using WpfControls.Attributes;

namespace MobileNumberOthersWPF.Presentations
{
    /// <summary>
    /// Editable row of a company's other (non-subscription) mobile number. Any change to a
    /// tracked property moves ObjectState from Unchanged to Modified; the list resets it after
    /// loading and saving.
    /// </summary>
    public class MobileNumberOther : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized on the backing field keeps the subscribers out of any field serialization
        /// of the row.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                // Names are passed as literals here, not through CallerMemberName, so renaming a
                // property means changing its string and, for the filtered ones, the filter list
                // too.
                NotifyPropertyChanged("ObjectState");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the WpfControls assembly's resources; Unchanged maps to no image
                // and an empty cell.
                string imageRootPath = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return imageRootPath + "Modified.png";
                    case ObjectState.Added:
                        return imageRootPath + "Added.png";
                    case ObjectState.Deleted:
                        return imageRootPath + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Read-only in the grid, yet a change made in code still marks an Unchanged row Modified.
        /// </summary>
        int id;
        [ReadOnly(true)]
        [Display(Order = 2)]
        [DisplayName("Id")]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Hidden from the grid but tracked like the shown columns.
        /// </summary>
        int company;
        [ReadOnly(true)]
        [Display(AutoGenerateField = false)]
        public int Company
        {
            get
            {
                return company;
            }
            set
            {
                if (company == value)
                    return;
                company = value;
                NotifyPropertyChanged("Company");
            }
        }

        string name;
        [Display(Order = 3)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Name")]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Stored as entered; nothing here validates or normalizes the number.
        /// </summary>
        string msisdn;
        [Display(Order = 4)]
        [DisplayViewLength(Width = 120)]
        [DisplayName("MSISDN")]
        [ReadOnly(false)]
        public string MSISDN
        {
            get
            {
                return msisdn;
            }
            set
            {
                if (msisdn == value)
                    return;
                msisdn = value;
                NotifyPropertyChanged("MSISDN");
            }
        }

        /// <summary>
        /// The backing field is operatorName, but the notification uses the property name Operator,
        /// which is the name bindings listen to.
        /// </summary>
        string operatorName;
        [Display(Order = 5)]
        [DisplayViewLength(Width = 120)]
        [DisplayName("Operator")]
        [ReadOnly(false)]
        public string Operator
        {
            get
            {
                return operatorName;
            }
            set
            {
                if (operatorName == value)
                    return;
                operatorName = value;
                NotifyPropertyChanged("Operator");
            }
        }

        string emailAddress;
        [Display(Order = 6)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Email Address")]
        [ReadOnly(false)]
        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                if (emailAddress == value)
                    return;
                emailAddress = value;
                NotifyPropertyChanged("EmailAddress");
            }
        }

        string mobileStatus;
        [Display(Order = 7)]
        [DisplayViewLength(Width = 100)]
        [DisplayName("Mobile Status")]
        [ReadOnly(false)]
        public string MobileStatus
        {
            get
            {
                return mobileStatus;
            }
            set
            {
                if (mobileStatus == value)
                    return;
                mobileStatus = value;
                NotifyPropertyChanged("MobileStatus");
            }
        }

        /// <summary>
        /// Nullable; the == check treats null over null as no change.
        /// </summary>
        DateTime? closed;
        [Display(Order = 8)]
        [DisplayName("Closed")]
        [ReadOnly(false)]
        public DateTime? Closed
        {
            get
            {
                return closed;
            }
            set
            {
                if (closed == value)
                    return;
                closed = value;
                NotifyPropertyChanged("Closed");
            }
        }

        /// <summary>
        /// Hidden; EmployeeName is a separate property and is not derived from EmployeeId here, so
        /// both have to be set to keep them matching.
        /// </summary>
        int? employeeId;
        [Display(AutoGenerateField = false)]
        public int? EmployeeId
        {
            get
            {
                return employeeId;
            }
            set
            {
                if (employeeId == value)
                    return;
                employeeId = value;
                NotifyPropertyChanged("EmployeeId");
            }
        }

        string employeeName;
        [Display(Order = 9)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Employee")]
        [ReadOnly(false)]
        public string EmployeeName
        {
            get
            {
                return employeeName;
            }
            set
            {
                if (employeeName == value)
                    return;
                employeeName = value;
                NotifyPropertyChanged("EmployeeName");
            }
        }

        bool isMobile;
        [Display(Order = 10)]
        [DisplayViewLength(Width = 100)]
        [DisplayName("Is Mobile")]
        [ReadOnly(false)]
        public bool IsMobile
        {
            get
            {
                return isMobile;
            }
            set
            {
                if (isMobile == value)
                    return;
                isMobile = value;
                NotifyPropertyChanged("IsMobile");
            }
        }

        /// <summary>
        /// Starts as an empty list, so a row read before a list is assigned gives an empty combo
        /// rather than null.
        /// </summary>
        List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();
        /// <summary>
        /// The employee choices of the row's combo box (shared by all rows of the list); filtered
        /// from the change tracking.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<EmployeeSimpleDTO> Employees
        {
            get
            {
                return employees;
            }
            set
            {
                // Compared by reference: assigning another list raises Employees, but because the
                // name is filtered it never marks the row Modified.
                if (employees == value)
                    return;
                employees = value;
                NotifyPropertyChanged("Employees");
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The guard stops the recursion; ObjectStateImage is announced for every other name,
            // including each ObjectState change.
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            // The property's own event follows the icon event and comes before any state change.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // Properties in this list never mark the row Modified.
            List<string> notificationFilter = new List<string>() { "ObjectState", "ObjectStateImage", "Employees" };

            // Only Unchanged moves to Modified; Added and Deleted rows keep their state through
            // later edits, and Modified stays as it is.
            if (!notificationFilter.Contains(propertyName))
                if (ObjectState == ObjectState.Unchanged)
                    ObjectState = ObjectState.Modified;
        }
    }
}
