/*
 * Presents a porting-status DTO for binding. Each overridden property reads and writes the DTO
 * passed to the constructor rather than its own base storage, so edits land in that shared object.
 * Setters ignore writes when no DTO is held or the value is unchanged, and otherwise raise
 * PropertyChanged and move ObjectState from Unchanged to Modified.
 */
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for PortingStatusDTO
    /// </summary>
    public class PortingStatus : PortingStatusDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the same reference the caller passed in; nothing reassigns it after construction.
        /// </summary>
        PortingStatusDTO portingData = null;
        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        public PortingStatus(PortingStatusDTO portingStatus)
        {
            this.portingData = portingStatus;
            this.FillBaseProperties(portingStatus);
            // Set through the field, so no event is raised, and any Modified state set while
            // filling is cleared back to Unchanged.
            objectState = MobilesObjectState.Unchanged;
        }

        #region Original Properties


        [Display(AutoGenerateField = false)]
        public override int RejectCode
        {
            // With no DTO held this reads as 0, and the date and string properties below read as
            // null.
            get { return portingData?.RejectCode ?? 0; }
            set
            {
                // Writes are dropped silently when there is no DTO, so neither a notification nor
                // a state change happens.
                if (portingData == null)
                    return;
                if (value == portingData.RejectCode)
                    return;

                this.portingData.RejectCode = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override DateTime? RequestDate
        {
            get { return portingData?.RequestDate; }
            set
            {
                if (portingData == null)
                    return;
                // Lifted nullable equality: null equals null, and two dates are equal only when
                // both have matching values.
                if (value == portingData.RequestDate)
                    return;

                this.portingData.RequestDate = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override DateTime? ConfirmDate
        {
            get { return portingData?.ConfirmDate; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.ConfirmDate)
                    return;

                this.portingData.ConfirmDate = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override PortingType PortingType
        {
            // This getter and the one for Status read the DTO without a null guard, so both
            // require a DTO to be held.
            get { return portingData.PortingType; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.PortingType)
                    return;

                this.portingData.PortingType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override NPStatus Status
        {
            get { return portingData.Status; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.Status)
                    return;

                this.portingData.Status = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override string From
        {
            get { return portingData?.From; }
            set
            {
                if (portingData == null)
                    return;
                // Ordinal string equality; a change from null to empty text counts as a change and
                // marks the object Modified.
                if (value == portingData.From)
                    return;

                this.portingData.From = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override string To
        {
            get { return portingData?.To; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.To)
                    return;

                this.portingData.To = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public override string DonorICC
        {
            get { return portingData?.DonorICC; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.DonorICC)
                    return;

                this.portingData.DonorICC = value;
                NotifyPropertyChanged();
            }
        }
     
        [Display(AutoGenerateField = false)]
        public override string Message
        {
            get { return portingData?.Message; }
            set
            {
                if (portingData == null)
                    return;
                if (value == portingData.Message)
                    return;

                this.portingData.Message = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        #region State Management
        /// <summary>
        /// State of model
        /// </summary>
        [Display(AutoGenerateField = false)]
        public MobilesObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Setting the same state does nothing; otherwise the event is raised, and because
                // "ObjectState" is excluded below, this cannot recurse. The setter is public, so
                // any caller can set any state.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }
        #endregion
        #region INotifyPropertyChanged implementasjon
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// There is no initialization guard, so notifications fire from the first setter call
        /// onward.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners are notified first, then the state moves. Example: changing Message from
            // "A" to "B" while Unchanged raises "Message", then ObjectState becomes Modified and
            // raises "ObjectState".
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Names that never flip the state: the state itself and "Updated".
            List<string> exluded = new List<string>() { "ObjectState", "Updated" };
            // Only Unchanged moves to Modified; any other state is left as it is.
            if (!exluded.Contains(propertyName) && ObjectState == MobilesObjectState.Unchanged) ObjectState = MobilesObjectState.Modified;
        }
        #endregion
    }
}
