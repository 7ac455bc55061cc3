/*
 * Wraps a communication area template DTO as an editable grid row that tracks its own change
 * state. Its overrides re-expose the DTO's properties with display attributes that set column
 * order, captions and read-only flags, or hide a column. Changing Name goes through
 * NotifyPropertyChanged, which raises PropertyChanged and also moves an Unchanged template to
 * Modified. ObjectStateImage turns that state into an image path for the first column.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using WpfControls.Converters;

#endregion

namespace CustomerContracts.Model
{
    public class CommunicationAreaTemplate : CommunicationAreaTemplateDTO, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Starts as Unchanged, so a new or freshly filled template shows no state image until
        /// something marks it.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #endregion

        #region Constructors

        public CommunicationAreaTemplate() { }

        public CommunicationAreaTemplate(CommunicationAreaTemplateDTO template)
        {
            this.FillBaseProperties(template);
        }

        #endregion

		#region Properties

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public ObjectState ObjectState
		{
			get => this.objectState;
			set
			{
				// Equal values return early, so reassigning the current state raises no event.
				if (this.objectState == value)
				{
					return;
				}
				this.objectState = value;
				this.NotifyPropertyChanged();
			}
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 1)]
		public string ObjectStateImage
		{
			get
			{
				string baseUri = "pack://application:,,,/CustomerContracts;component/Layout/Images/";
				// Example: Modified gives the path ending in Layout/Images/Modified.png.
				// Unchanged, and any other state, falls through to null, so no image is shown.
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


		[DisplayName("Id")]
		[ReadOnly(true)]
		public override int Id
		{
			get { return base.Id; }
			set { base.Id = value; }
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 2)]
		[DisplayName("Name")]
		public override string Name
		{
			get { return base.Name; }
			set
			{
				// Assigning the same name returns before notifying, so it does not mark the
				// template Modified.
				if (value == base.Name)
					return;

				base.Name = value;
				this.NotifyPropertyChanged("Name");
			}
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 3)]
		[DisplayName("Created")]
		[ReadOnly(true)]
		public override DateTime Created
		{
			get { return base.Created; }
			set { base.Created = value; }
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 3)]
		[DisplayName("Created User")]
		[ReadOnly(true)]
		public override string CreatedUser
		{
			get { return base.CreatedUser; }
			set { base.CreatedUser = value; }
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 4)]
		[DisplayName("Last Edit")]
		[ReadOnly(true)]
		public override DateTime LastEdit
		{
			get { return base.LastEdit; }
			set { base.LastEdit = value; }
		}

		[System.ComponentModel.DataAnnotations.Display(Order = 5)]
		[DisplayName("Last Edit By")]
		[ReadOnly(true)]
		public override string LastEditUser
		{
			get { return base.LastEditUser; }
			set { base.LastEditUser = value; }
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public override int WLOperatorId
		{
			get => base.WLOperatorId;
			set => base.WLOperatorId = value;
		}

		[System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
		public override List<CommunicationAreaTemplateZoneDTO> Zones
		{
			get => base.Zones;
			set => base.Zones = value;
		}

		#endregion

		#region Methods

		protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
        {
            if (this.PropertyChanged is not null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // ObjectState is skipped so that the setter's own notification does not re-enter this
            // rule. Only an Unchanged item is promoted, so an edit never overwrites Added or
            // Deleted. Example: renaming an Added template raises Name but keeps Added.
            List<string> skipList = new List<string> { "ObjectState", "IsExpanded" };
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
