/*
 * Backs one editable set variable row. Every setter returns early when the new value equals the
 * stored one; otherwise it stores the value and calls NotifyPropertyChanged. That method raises
 * PropertyChanged for the property and then flags the row Modified if it is still Unchanged. Code
 * that fills a row property by property must therefore set ObjectState last, after the values are
 * in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace SetVariables.Presentations
{
    /// <summary>
    /// One set variable row of the list grid and the details dialog. Setting any property other
    /// than ObjectState moves an Unchanged row to Changed, so edits in the grid are sent on save;
    /// New and Deleted rows keep their state.
    /// </summary>
    public class SetVariableModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Has no initializer, so a new row starts at the ObjectState enum's zero value until
        /// something assigns it.
        /// </summary>
        private ObjectState objectState;
        private int id;
        private int companyId;
        private decimal extension;
        private string name;
        private string value;
        private string contentHolder;
        private string goToExtension;
        private DateTime? created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ReadOnly(true) only stops editing in the grid. Code can still assign Id, and a changed
        /// Id on an Unchanged row flips it to Modified like any other property.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Compared with decimal equality, so 5 and 5.0 count as the same value. Assigning one over
        /// the other neither notifies nor marks the row.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Extension")]
        public decimal Extension
        {
            get => extension;
            set
            {
                if (extension == value) return;
                extension = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Name")]
        public string Name
        {
            get => name;
            set
            {
                // String == compares ordinally and case-sensitively. "a" to "A" is a change, and
                // so is null to an empty string; each marks an Unchanged row Modified.
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Value")]
        public string Value
        {
            // this.value is the field, while a bare value inside the setter is the incoming
            // argument. Dropping this. would compare the argument with itself and never store it.
            get => this.value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Content Holder")]
        public string ContentHolder
        {
            get => contentHolder;
            set
            {
                if (contentHolder == value) return;
                contentHolder = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Go To Extension")]
        public string GoToExtension
        {
            get => goToExtension;
            set
            {
                if (goToExtension == value) return;
                goToExtension = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The audit columns have no Display Order and are read-only in the grid. They still count
        /// as changes when assigned, so writing them onto an Unchanged row after a save marks it
        /// Modified.
        /// </summary>
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime? Created
        {
            get => created;
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => createdUser;
            set
            {
                if (createdUser == value) return;
                createdUser = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners hear the property change first, while ObjectState still holds its old
            // value, and only then does the row switch. Example: Name from "A" to "B" on an
            // Unchanged row raises Name, then the ObjectState setter stores Modified and raises
            // ObjectState.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // ObjectState is exempt, or setting it would come back here.
            if (propertyName != nameof(ObjectState) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
