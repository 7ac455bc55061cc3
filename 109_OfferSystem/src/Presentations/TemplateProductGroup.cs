/*
 * Holds one row linking a template to a product group, with the same change tracking as the
 * template record. Setters ignore equal values, raise PropertyChanged and mark an Unchanged row
 * Modified, and the ObjectState setter refreshes the ObjectStateImage icon. TemplateId is hidden,
 * while the Id, ProductGroupId, Name and audit columns are shown read-only.
 */
using Telerik.Windows.Controls.Navigation;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations
{
    /// <summary>
    /// Product group link for one template. LockTemplate is its only column editable in the grid.
    /// Any change to a non-skipped property marks an Unchanged record Modified.
    /// </summary>
    public class TemplateProductGroup : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns; ObjectStateImage shows the state instead. The public
        /// setter can also reset a row to Unchanged.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                // Both notices below use skipped names, so a state flip started inside
                // NotifyPropertyChanged ends after these two calls instead of recursing.
                objectState = value;
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Unchanged and any state not listed give null, meaning no icon.
            get
            {
                var path = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return path + "Modified.png";
                    case ObjectState.Added: return path + "Added.png";
                    case ObjectState.Deleted: return path + "Deleted.png";
                    default: return null;
                }
            }
        }

        [DisplayName("Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // An equal value returns before any notice, so re-assigning the current Id leaves
                // an Unchanged row Unchanged.
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged("Id");
            }
        }
        /// <summary>
        /// Hidden and read-only, but changing it from code still marks an Unchanged row Modified.
        /// Setting it does not touch any Template instance.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int TemplateId
        {
            get { return templateId; }
            set
            {
                if (templateId == value)
                    return;

                templateId = value;
                NotifyPropertyChanged("TemplateId");
            }
        }
        [DisplayName("Product Group Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int ProductGroupId
        {
            get { return productGroupId; }
            set
            {
                if (productGroupId == value)
                    return;

                productGroupId = value;
                NotifyPropertyChanged("ProductGroupId");
            }
        }
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Star)]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;

                name = value;
                NotifyPropertyChanged("Name");
            }
        }
        /// <summary>
        /// ReadOnly(false) leaves this column editable. Toggling it from false to true marks an
        /// Unchanged row Modified. Toggling it back does not return the row to Unchanged, because
        /// the only way back is an explicit ObjectState assignment.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Lock Template")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Star)]
        [ReadOnly(false)]
        public bool LockTemplate
        {
            get { return lockTemplate; }
            set
            {
                if (lockTemplate == value)
                    return;

                lockTemplate = value;
                NotifyPropertyChanged("LockTemplate");
            }
        }
        [DisplayViewLength]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get
            {
                return created;
            }

            set
            {
                // The audit setters also mark the row when assigned from code, so filling them in
                // on a loaded row changes its state.
                if (created == value)
                    return;

                created = value;
                NotifyPropertyChanged("Created");
            }
        }
        [DisplayViewLength]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }

            set
            {
                if (createdUser == value)
                    return;

                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }
        [DisplayViewLength]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return lastEdit;
            }

            set
            {
                if (lastEdit == value)
                    return;

                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }
        [DisplayViewLength]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }

            set
            {
                if (lastEditUser == value)
                    return;

                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }

        /// <summary>
        /// Raises the notice before the state check. Setting any non-skipped property on an
        /// Unchanged row, including during loading, turns it Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners see the property's notice first and ObjectState afterwards, so a handler
            // for the first notice still reads the old state.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // The ObjectState and ObjectStateImage entries keep state and icon notices from
            // re-marking the row. Without them, resetting to Unchanged would not hold.
            var skip = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };

            if (!skip.Contains(propertyName) &&
                ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Raised per changed property, plus once each for ObjectState and ObjectStateImage when a
        /// change marks the row Modified.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts Unchanged, so ObjectStateImage returns null until an edit or an explicit state
        /// change.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int templateId;
        private int productGroupId;
        private string name;
        private bool lockTemplate;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;
    }
}
