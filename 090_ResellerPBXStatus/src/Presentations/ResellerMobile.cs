/*
 * Keeps one editable reseller line for a grid. Each setter stores into its private field, returns
 * early when the value is equal, and otherwise calls NotifyPropertyChanged, which raises the event
 * and then handles the edit state. ObjectState's setter raises its own name and ObjectStateImage,
 * so the computed icon refreshes with every state move.
 */
namespace ResellerPBXStatus.Presentations
{
    #region using

    using ResellerSystem.Contracts.Enums;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    using WpfControls;
    using WpfControls.Layout;

    #endregion

    /// <summary>
    /// Grid row for one reseller phone line, mapped to and from ResellerMobileDTO. Any change
    /// raised through NotifyPropertyChanged moves an Unchanged row to Modified, so the save finds
    /// the edited rows by their state.
    /// </summary>
    public class ResellerMobile : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts Unchanged. A new instance reads as Added only when ObjectState is set to Added.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int wlOperatorId;
        private int companyId;
        /// <summary>
        /// ResellerType is an enum, so equality compares underlying values; a number cast outside
        /// the enum's named values is still stored.
        /// </summary>
        private ResellerType resellerType;
        private string msisdn;
        private string icc;
        private string description;
        private int? employeeId;
        private string employeeName;
        private DateTime? closed;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Id and the audit columns are read-only in the grid, yet their setters promote like any
        /// other. Filling an Unchanged row through its setters therefore leaves it Modified.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Hidden from generated columns, but a change still counts as an edit.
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

        [Display(Order = 3)]
        [DisplayName("Reseller Type")]
        public ResellerType ResellerType
        {
            get => resellerType;
            set
            {
                if (resellerType == value)
                {
                    return;
                }

                resellerType = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Msisdn and ICC are editable strings with no format check here. " 123" and "123" are
        /// different values, and either change promotes the row.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Msisdn")]
        public string Msisdn
        {
            get => msisdn;
            set
            {
                if (msisdn == value)
                {
                    return;
                }

                msisdn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("ICC")]
        public string ICC
        {
            get => icc;
            set
            {
                if (icc == value)
                {
                    return;
                }

                icc = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Description")]
        public string Description
        {
            get => description;
            set
            {
                if (description == value)
                {
                    return;
                }

                description = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Null when the line is not assigned to an employee; edited through the EmployeeName column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? EmployeeId
        {
            get => employeeId;
            set
            {
                // int? == is true when both sides are null or both hold the same number. Null to 5
                // or 5 to null is a change and promotes the row; null to null is not.
                if (employeeId == value)
                {
                    return;
                }

                employeeId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Looked up from the employee list by the view models; not part of the DTO.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Employee")]
        public string EmployeeName
        {
            // Nothing in this class keeps EmployeeName and EmployeeId in step; setting one leaves
            // the other as it was.
            get => employeeName;
            set
            {
                if (employeeName == value)
                {
                    return;
                }

                employeeName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Null while the line is open.
        /// </summary>
        [Display(Order = 8)]
        [DisplayName("Closed")]
        public DateTime? Closed
        {
            get => closed;
            set
            {
                // Works like int?: clearing a date to null, or setting one where there was null,
                // is a change.
                if (closed == value)
                {
                    return;
                }

                closed = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get => created;
            set
            {
                // Plain DateTime == ignores Kind, so a value differing only in Kind is not stored.
                if (created == value)
                {
                    return;
                }

                created = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => createdUser;
            set
            {
                if (createdUser == value)
                {
                    return;
                }

                createdUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stored as given. Nothing here stamps LastEdit or LastEditUser when another property
        /// changes.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value)
                {
                    return;
                }

                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser == value)
                {
                    return;
                }

                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Declared after the data members: ObjectManipulator.CopyProperties copies in declaration
        /// order, so a copy ends with the source's state rather than one promoted by the other
        /// setters.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                // This guard ends the recursion. Promotion sets Modified, whose notifications are
                // ignored, and setting Modified a second time returns here.
                if (objectState == value)
                {
                    return;
                }

                objectState = value;
                // Raises "ObjectState" through CallerMemberName, then ObjectStateImage by name,
                // because the icon has no field or setter to raise it.
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        /// <summary>
        /// Pack URI of the state icon inside the WpfControls assembly; null for Unchanged.
        /// </summary>
        [Display(Order = 1)]
        [ReadOnly(true)]
        public string ObjectStateImage
        {
            // Computed on each read from ObjectState and has no backing field.
            get
            {
                string baseUri = @"pack://application:,,,/WpfControls;component/Images/";

                // E.g. Added gives the base URI plus Added.png. Unchanged, or any state not
                // listed, falls to default.
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return baseUri + "Modified.png";

                    case ObjectState.Added:
                        return baseUri + "Added.png";

                    case ObjectState.Deleted:
                        return baseUri + "Deleted.png";

                    default:
                        return null;
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can raise a change notice without changing a value. For any name
        /// not ignored, this also promotes an Unchanged row.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event fires before the state check, so listeners of the edited property still
            // see the old state. E.g. setting Msisdn on an Unchanged row raises Msisdn, then
            // setting Modified raises ObjectState and ObjectStateImage, both ignored.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // The state itself and its icon are not edits; only an Unchanged row is promoted, so
            // new and deleted rows keep their state through later edits.
            var ignorePropertyNames = new List<string> { nameof(ObjectState), nameof(ObjectStateImage) };
            if (!ignorePropertyNames.Contains(propertyName)
                && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
