/*
 * Backs an editable grid of signer texts for the current WloperatorId inherited from the base view
 * model. LoadData fetches that operator's texts and marks them Unchanged. HandleNewEvent and
 * OpenSignerText change rows only in memory through the signer text detail dialog. SaveData walks
 * the rows whose ObjectState is not Unchanged and calls create, delete or update, passing each
 * row's own WLOperatorId. Failures are collected per row and shown together, while saved rows are
 * swapped for the service's version. SignerTypes supplies every SignerType value, and a new
 * selection is broadcast as a SelectionChangedEvent.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.Enums;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using OfferSystem.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows;
using Translations;
using WpfControls;
using WpfControls.Converters;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class SignerTextListViewModel : CommonListViewModel
    {
        readonly ISignerTextService service = null;
        readonly IDialogHandler dialogHandler = null;
        readonly IOfferDialogs offerDialogs = null;

        SignerText selectedSignerText = null;

        /// <summary>
        /// Empty until LoadData succeeds, so bindings and SaveData never see null from the start.
        /// </summary>
        ObservableCollection<SignerText> signerTexts = new ObservableCollection<SignerText>();
        List<SignerText> selectedSignerTexts = new List<SignerText>();

        /// <summary>
        /// Starts at 0; its setter only stores the value and notifies, with no reload or other side
        /// effect.
        /// </summary>
        int whitelabelCompanyId = 0;

        public SignerTextListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            ISignerTextService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
        }

        //Collections
        public ObservableCollection<SignerText> SignerTexts
        {
            get
            {
                return signerTexts;
            }
            set
            {
                // Reference check: the same instance is ignored. Only replacing the collection
                // through here refreshes the row count, not adding or removing rows.
                if (signerTexts == value)
                {
                    return;
                }

                signerTexts = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SignerTexts);
            }
        }

        public List<SignerText> SelectedSignerTexts
        {
            get
            {
                return selectedSignerTexts;
            }
            set
            {
                if (selectedSignerTexts == value)
                {
                    return;
                }

                selectedSignerTexts = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSignerTexts);
            }
        }

        //Selected Items
        public SignerText SelectedSignerText
        {
            get
            {
                return selectedSignerText;
            }
            set
            {
                if (selectedSignerText == value)
                {
                    return;
                }

                selectedSignerText = value;
                // Publishes the new signer text, possibly null, with the runtime type of this view
                // model, then notifies the view.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedSignerText);
            }
        }

        public int WhitelabelCompanyId
        {
            get
            {
                return whitelabelCompanyId;
            }
            set
            {
                if (whitelabelCompanyId == value)
                {
                    return;
                }

                whitelabelCompanyId = value;
                NotifyOfPropertyChange(() => WhitelabelCompanyId);
            }
        }

        public List<SignerType> SignerTypes
        {
            get
            {
                // Builds a new list of all SignerType values on every read, in the order
                // Enum.GetValues returns them.
                return ((SignerType[])Enum.GetValues(typeof(SignerType))).ToList();
            }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Loads only the signer texts of the operator currently held in WloperatorId.
                var response = await service.GetSignerTexts(WloperatorId);

                if (!response.Success)
                {
                    // A failed load leaves the current rows in place; finally still clears the
                    // busy indicator.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Employee Signers"), response.Errors);
                    return;
                }

                // Setting the ObjectState so the UI looks better - When grouping the grid it shows new rows for now reason if we don't set the ObjectState
                response.Data
                    .ForEach(signer => {
                        signer.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                    });

                // Replacing the collection through the setter refreshes the row count and notifies
                // the view.
                SignerTexts = new ObservableCollection<SignerText>(response.Data);
            }

            finally
            {
                ShowBusyIndicator = false;
            }
        }

        // Saving data
        public async override Task<bool> SaveData()
        {
            try
            {
                // ToList fixes the set of rows to send, so removing and adding rows during the
                // loop is allowed. A freshly loaded grid has none, since LoadData marks every row
                // Unchanged.
                var changedRows = SignerTexts.Where(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged).ToList();

                if (changedRows.Count == 0)
                {
                    // Nothing pending is a successful save, and the busy indicator is not shown.
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();

                foreach (var row in changedRows)
                {
                    ResponseDTO<SignerText> response;

                    // Calls go to the operator stored on the row, not the current WloperatorId, so
                    // a row keeps the operator it was loaded or created with.
                    if (row.ObjectState == WpfControls.Layout.ObjectState.Added)
                    {
                        response = await service.CreateSignerText(row.WLOperatorId, row);
                    }
                    else if (row.ObjectState == WpfControls.Layout.ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteSignerText(row.WLOperatorId, row.Id);
                        // The delete result carries no signer text, so success maps to a Success
                        // response without Data.
                        response = deleted.Success ? new ResponseDTO<SignerText>() { Success = true } : new ResponseDTO<SignerText>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdateSignerText(row.WLOperatorId, row);
                    }

                    // A failed row remains with its ObjectState, so a later save retries it.
                    if (!response.Success)
                    {
                        // Keyed by "Id: SignerType"; new rows (Id 0) of the same type that fail
                        // have their errors combined.
                        var errorKey = $"{row.Id}: {row.SignerType}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // Remove the clicked row and add the new version
                        SignerTexts.Remove(row);

                        // The service's version of a created or updated row is marked Unchanged
                        // and added at the end; a deleted row has no Data and is only removed.
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                            SignerTexts.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
                {
                    // All failed rows are reported in one dialog after the loop; false means at
                    // least one row failed, although the others are already saved.
                    dialogHandler.ShowErrors(errors);

                    return false;
                }
                else
                {
                    return true;
                }

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        //Methods
        public override void HandleNewEvent()
        {
            // Id 0 with state Added sends this row to CreateSignerText on save; it takes the current
            // WloperatorId.
            var newSignerText = new SignerText()
            {
                Id = 0,
                WLOperatorId = WloperatorId,
                ObjectState = WpfControls.Layout.ObjectState.Added,
            };

            // The new row is added only on an OK result that is not null, and it reaches the
            // service only through SaveData.
            var signerResult = offerDialogs.ShowSignerTextDetail(newSignerText, TelerikTheme, Translation.GetTranslation("New Signer Text"));

            if (signerResult == null || signerResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            SignerTexts.Add(signerResult.Data);
        }

        public void OpenSignerText(SignerText value)
        {
            // Copy of the row before the dialog, which edits the row directly; it is used to undo
            // a cancelled edit.
            var clonedSignerText = new SignerText();
            var objectState = value.ObjectState;

            WpfControls.ObjectManipulator.CopyProperties(value, clonedSignerText);

            // For example, the row with Id 3 gives the translated "Edit Signer Text" text followed
            // by ": 3".
            var title = $"{Translation.GetTranslation("Edit Signer Text")}: {value.Id}";

            // Opening up the signer text detail
            var signerTextResult = offerDialogs.ShowSignerTextDetail(value, TelerikTheme, title);

            //Revert editing
            if (signerTextResult == null || signerTextResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                // Copying back and restoring ObjectState undoes the dialog's edits, so a cancelled
                // edit leaves the row's pending change as it was before.
                WpfControls.ObjectManipulator.CopyProperties(clonedSignerText, value);
                value.ObjectState = objectState;
            }
        }
    }
}
