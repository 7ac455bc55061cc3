/*
 * Holds one whitelabel operator's contract display settings as an editable row that marks itself
 * dirty. Every guarded setter calls NotifyPropertyChanged, which first re-raises ObjectStateImage,
 * then the property itself, and then switches an Unchanged row to Modified unless the property is
 * in its excluded list. ObjectStateImage has no field; its getter maps the current state to an
 * icon pack URI. So values filled in after construction, audit fields included, leave the row
 * Modified unless ObjectState is set back to Unchanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace CustomerContracts.Model
{
    public class WhitelabelConfiguration : INotifyPropertyChanged
    {
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState { 
            get => objectState;
            set
            {
                // Skipping equal values keeps a repeated Modified assignment from raising events
                // again.
                if (objectState == value) return;
                objectState = value;
                // ObjectState is in the excluded list, so this call cannot change the state again;
                // it only raises ObjectStateImage and ObjectState.
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Computed on each read; bindings refresh it through the ObjectStateImage notification
            // raised at the start of NotifyPropertyChanged.
            get
            {
                string image = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case WpfControls.Layout.ObjectState.Modified:
                        return image + "Modified.png";
                    case WpfControls.Layout.ObjectState.Added:
                        return image + "Added.png";
                    case WpfControls.Layout.ObjectState.Deleted:
                        return image + "Deleted.png";
                    default:
                        // Unchanged gives null, so no icon.
                        return null;
                }
            }
        }

        private WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;

        /// <summary>
        /// Read-only in the grid and has no Display Order, but setting it still marks an Unchanged
        /// row Modified.
        /// </summary>
        [ReadOnly(true)]
        public int WLOperatorId {
            get => wlOperatorId;
            set
            {
                if (wlOperatorId == value) return;
                wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }
        int wlOperatorId;

        [Display(Order = 3)]
        [DisplayName("Show Contract Details")]
        public bool ShowContractDetails
        {
            get => showContractDetails;
            set
            {
                // Equal values return before NotifyPropertyChanged, so assigning the same value
                // again never marks the row Modified; the other setters follow the same rule.
                if (showContractDetails == value) return;
                showContractDetails = value;
                NotifyPropertyChanged();
            }
        }
        bool showContractDetails;

        [Display(Order = 4)]
        [DisplayName("Contract Text Template")]
        public string ContractTextTemplate
        {
            get => contractTextTemplate;
            set
            {
                if (contractTextTemplate == value) return;
                contractTextTemplate = value;
                NotifyPropertyChanged();
            }
        }
        string contractTextTemplate;

        [Display(Order = 5)]
        [DisplayName("Contract Detail Line Template")]
        public string ContractDetailLineTemplate
        {
            get => contractDetailLineTemplate;
            set
            {
                if (contractDetailLineTemplate == value) return;
                contractDetailLineTemplate = value;
                NotifyPropertyChanged();
            }
        }
        string contractDetailLineTemplate;

        #region Audit

        [ReadOnly(true)]
        [DisplayName("Created")]
        public DateTime Created
        {
            get => created;
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged();
            }
        }
        DateTime created;

        [ReadOnly(true)]
        [DisplayName("Created User")]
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
        string createdUser;

        [ReadOnly(true)]
        [DisplayName("Last Edit")]
        public DateTime LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged();
            }
        }
        DateTime lastEdit;

        [ReadOnly(true)]
        [DisplayName("Last Edit User")]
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
        string lastEditUser;

        #endregion

        #region Notify Property Changed

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The name check stops the recursion: the nested call for ObjectStateImage skips this
            // branch.
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Changes to these names never touch the state, which also keeps the ObjectState
            // assignment below from re-entering this step.
            var excluded = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only Unchanged becomes Modified; Added and Deleted are kept. For example, setting
            // ShowContractDetails to true on an Unchanged row raises ObjectStateImage and
            // ShowContractDetails, then through the ObjectState setter ObjectStateImage and
            // ObjectState again, leaving the row Modified.
            if (!(excluded.Contains(propertyName)) && ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
        #endregion
    }
}
