/*
 * Holds one company's configuration flags and audit fields as an editable grid row that tracks
 * whether it has changed. Each setter ignores an equal value; otherwise it stores the value and
 * calls NotifyPropertyChanged. That method first announces ObjectStateImage, then the property
 * itself, and finally moves an Unchanged object to Modified. As a result, any new value assigned
 * to any property other than the state itself marks the row as edited. Display attributes set
 * column order, captions and read-only flags.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WpfControls.Layout;

#endregion

namespace CustomerContracts.Model
{
    public class CompanyConfiguration : INotifyPropertyChanged
    {
        #region Fields

        private int companyId;
        private bool showContractDetails;
		private bool attachOverDraftReport;
		private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;
        /// <summary>
        /// Starts Unchanged, so ObjectStateImage reads null until a property change promotes the
        /// row.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #endregion

        #region Properties

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                objectState = value;
                this.NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Images here come from the WpfControls assembly, not from CustomerContracts as in
                // the template model. Unchanged falls through to null.
                string baseUri = "pack://application:,,,/WpfControls;component/Images/";
                switch (this.ObjectState)
                {
                    case ObjectState.Modified:
                        return baseUri + "Modified.png";
                    case ObjectState.Added:
                        return baseUri + "Added.png";
                    case ObjectState.Deleted:
                        return baseUri + "Deleted.png";
                }
                return null;
            }
        }


        [ReadOnly(true)]
        public int CompanyId
        {
            get { return companyId; }
            set
            {
                // Equal ids return early. Any other value marks an Unchanged configuration
                // Modified, even while the object is first being filled, so ObjectState has to be
                // set back after filling for the row to start clean.
                if (companyId == value)
                    return;
                companyId = value;
                this.NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Show Contract Details")]
        public bool ShowContractDetails
        {
            get { return showContractDetails; }
            set
            {
                if (showContractDetails == value)
                    return;
                showContractDetails = value;
                this.NotifyPropertyChanged();
            }
        }

		[System.ComponentModel.DataAnnotations.Display(Order = 4)]
		[DisplayName("show overDraftReport")]
		public bool AttachOverDraftReport
		{
			get { return attachOverDraftReport; }
			set
			{
				if (attachOverDraftReport == value)
					return;
				attachOverDraftReport = value;
				this.NotifyPropertyChanged();
			}
		}

		[ReadOnly(true)]
        [DisplayName("Created")]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value)
                    return;
                created = value;
                this.NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Created User")]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value)
                    return;
                createdUser = value;
                this.NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Last Edit")]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;
                lastEdit = value;
                this.NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        [DisplayName("Last Edit User")]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;
                lastEditUser = value;
                this.NotifyPropertyChanged();
            }
        }

        #endregion

        #region Methods

        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
        {
            // The image column depends on ObjectState, so every notification first refreshes it.
            // The name check stops this inner call from recursing on itself.
            if (propertyName != "ObjectStateImage")
            {
                this.NotifyPropertyChanged("ObjectStateImage");
            }

            if (this.PropertyChanged is not null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // ObjectState and ObjectStateImage are skipped so that the state's own notifications
            // never trigger promotion again. Trace: setting ShowContractDetails on an Unchanged
            // row raises ObjectStateImage and then ShowContractDetails. The ObjectState setter
            // then raises ObjectStateImage and ObjectState, and the chain stops there. Added and
            // Deleted rows keep their state.
            List<string> skipList = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" };
            if (!skipList.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
