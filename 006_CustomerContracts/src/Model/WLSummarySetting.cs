/*
 * Wraps a WLSummarySettingDTO as a grid row that tracks its own edit state. Setting ObjectState
 * pushes a value into ObjectStateImage, whose setter ignores it and derives an icon pack URI from
 * the current state, so the icon stays in step with the state. Display attributes order the
 * visible columns and hide the id fields. The overridden DTO properties pass straight through to
 * the base without raising PropertyChanged; only ObjectState, ObjectStateImage and
 * ProductGroupName notify.
 */
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Converters;

namespace CustomerContracts.Model
{
    public class WLSummarySetting : WLSummarySettingDTO, INotifyPropertyChanged
    {
        public WLSummarySetting()
        {
        }

        public WLSummarySetting(WLSummarySettingDTO setting)
        {
            // The field initializer has already set ObjectState to Unchanged before this body
            // runs, so a row built from a DTO starts with no icon.
            this.FillBaseProperties(setting);
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { 
            get => objectState; 
            set
            {
                // Equal states return early, so no notification fires and the icon is not
                // recomputed.
                if (objectState == value) return;
                objectState = value;
                // The assigned string is not used; the assignment only makes the ObjectStateImage
                // setter recompute the path from the state, which is why objectState must be
                // stored on the line above first.
                ObjectStateImage = value.ToString();
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Rows start Unchanged, which maps to a null image.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        string objectStateImage;

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get => objectStateImage;
            set
            {
                // Base pack URI; the state picks the file name, so Added gives this base plus
                // Added.png.
                string image = @"pack://application:,,,/Mobiles;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        objectStateImage = image + "Modified.png";
                        break;
                    case ObjectState.Added:
                        objectStateImage = image + "Added.png";
                        break;
                    case ObjectState.Deleted:
                        objectStateImage = image + "Deleted.png";
                        break;
                    // Unchanged, and any other state, clears the icon.
                    default:
                        objectStateImage = null;
                        break;
                }
                // Raised on every set, even when the path did not change, since this setter has no
                // equality guard.
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Display Order places the columns: image 1, Id 2, product group 3, audit fields 4 to 7.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [ReadOnly(true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        /// <summary>
        /// Hidden from generated columns, like ProductGroupId; the row shows ProductGroupName as a
        /// read-only column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public override int WLOperatorId { get => base.WLOperatorId; set => base.WLOperatorId = value; }

        [Display(Order = 3)]
        [DisplayName("Product Group")]
        [ReadOnly(true)]
        public string ProductGroupName
        {
            get => productGroupName;
            set
            {
                if (productGroupName == value) return; 
                productGroupName = value;
                NotifyPropertyChanged();
            }
        }
        private string productGroupName;

        [Display(AutoGenerateField = false)]
        public override int ProductGroupId { get => base.ProductGroupId; set => base.ProductGroupId = value; }

        #region Audit
        [Display(Order = 4)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public override DateTime Created { get => base.Created; set => base.Created = value; }

        [Display(Order = 5)]
        [DisplayName("Created By")]
        [ReadOnly(true)]
        public override string CreatedUser { get => base.CreatedUser; set => base.CreatedUser = value; }

        [Display(Order = 6)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public override DateTime? LastEdit { get => base.LastEdit; set => base.LastEdit = value; }

        [Display(Order = 7)]
        [DisplayName("Last Edit By")]
        [ReadOnly(true)]
        public override string LastEditUser { get => base.LastEditUser; set => base.LastEditUser = value; }
        #endregion

        #region Notify Property Changed

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this with no
        /// argument.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // instance if a handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
