/*
 * Wraps a communication area DTO as a bindable model and adds an edit flag and a global flag.
 * IsGlobal can only be false when the record has a CompanyId other than 0.
 */
#region Namespace Imports

using System.ComponentModel;
using CustomerContracts.Contracts.DTOs;
using WpfControls.Converters;

#endregion

namespace CustomerContracts.Model
{
	public class CommunicationArea : CommunicationAreaDTO, INotifyPropertyChanged
	{
		#region Fields

		private bool canEdit;
		private bool isGlobal;

		#endregion

		#region Constructors

		public CommunicationArea() { }

		/// <summary>
		/// Builds the model from an existing DTO by handing it to FillBaseProperties.
		/// </summary>
		public CommunicationArea(CommunicationAreaDTO communicationArea)
		{
			this.FillBaseProperties(communicationArea);
		}

		#endregion

		#region Properties

		public bool CanEdit
		{
			get => canEdit;
			set
			{
				canEdit = value;
			}
		}

		public bool IsGlobal
		{
			get 
			{
				// A CompanyId of 0 overrides the stored flag, so setting IsGlobal to false on such
				// a record still reads back true.
				if (this.CompanyId == 0)
				{
					return true;
				}

				return isGlobal;
			}
			set => isGlobal = value;
		}

		#endregion

		#region Methods

		protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			if (PropertyChanged is not null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
