/*
 * View model for the list of personal access tokens belonging to the current company. LoadData
 * fills Tokens from the token client. Create, edit, regenerate and revoke each go through a dialog
 * or a client call. After a successful change, the list is not edited directly; a RefreshEvent
 * carrying CompanyId is published instead. Search text typed elsewhere arrives through
 * SearchChanged, and the view reacts to the resulting SearchText notification. Failed client
 * results are turned into one titled error group for the dialog handler.
 */
using ApiClients.IdentityAPI;
using Autofac;
using Caliburn.Micro;
using Events;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using PersonalAccessTokens.Dialogs;
using PersonalAccessTokens.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls.Layout;
using Task = System.Threading.Tasks.Task;
using Authentication;

namespace PersonalAccessTokens.ViewModels
{
    public class PersonalAccessTokenViewModel : CommonListViewModel, IHandle<NewEvent>, IHandle<TableSearchEvent>
    {
        /// <summary>
        /// Client used to list, regenerate and revoke tokens.
        /// </summary>
        private readonly IPATClient patClient;
        /// <summary>
        /// Opens the create/edit and regenerate dialogs.
        /// </summary>
        private readonly IPATDialog dialog;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Backing field for the token that Regenerate and Revoke act on, through SelectedToken.ID.
        /// </summary>
        private PersonalAccessTokenDTO selectedToken;
        private List<PersonalAccessTokenDTO> tokens;

        /// <summary>
        /// Starts Tokens as an empty list, so the grid binds to a non-null collection before
        /// LoadData replaces it.
        /// </summary>
        public PersonalAccessTokenViewModel(IPATClient patClient, IPATDialog dialog, IEventAggregator eventAggregator, IConfiguration configuration, ITokenManager tokenManager, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.patClient = patClient;
            this.dialog = dialog;
            this.dialogHandler = dialogHandler;

            SearchChanged += PersonalAccessTokenViewModel_SearchChanged;

            Tokens = new List<PersonalAccessTokenDTO>();
        }

        public PersonalAccessTokenDTO SelectedToken
        {
            get { return selectedToken; }
            set
            {
                // Raises change notification on every set, even when the same token is assigned
                // again.
                selectedToken = value; NotifyOfPropertyChange(() => SelectedToken);
            }
        }

        public List<PersonalAccessTokenDTO> Tokens
        {
            get { return tokens; }
            // The whole list is swapped rather than edited in place, so the notification is what
            // makes the grid rebind.
            set { tokens = value; NotifyOfPropertyChange(() => Tokens); }
        }

        /// <summary>
        /// Asks for regeneration input, sends it with the selected token's ID, and shows the new
        /// token once.
        /// </summary>
        public async Task RegenerateToken()
        {
            var regenRes = dialog.ShowRegenerateTokenDialog(null);

            // A null dialog result means nothing was returned, so nothing is sent.
            if (regenRes == null) return;

            if (regenRes.Response == System.Windows.Forms.DialogResult.OK)
            {
                // regenRes.Data is passed through unchanged as the client's second argument.
                var res = await patClient.RegenerateToken(SelectedToken.ID, regenRes.Data);

                if (res.Success)
                {
                    // With a successful but empty token string, no message is shown and no refresh
                    // is published.
                    if (!String.IsNullOrEmpty(res.Data))
                    {
                        var messageBoxRes = System.Windows.MessageBox.Show("Token successfully regenerated: \n\n" + res.Data + " \n\nClick Ok to automatically copy token to clipboard \n\nOBS: Make sure you save token, it will not be displayed again", "Success", MessageBoxButton.OK);

                        if (messageBoxRes == MessageBoxResult.OK)
                        {
                            // The clipboard is written only when the box returns OK.
                            System.Windows.Clipboard.SetText(res.Data);
                        }

                        // Refresh data
                        EventAggregator.PublishOnCurrentThread(new RefreshEvent(false, CompanyId));
                    }
                }
                else
                {
                    // Reports the client's errors under one heading.
                    HandleAndShowErrors(res.Errors, "Could not regenerate token");
                }
            }
        }

        public async Task RevokeToken()
        {
            // No confirmation step; the selected token's ID goes straight to the client.
            var res = await patClient.RevokeToken(SelectedToken.ID);

            if (res.Success)
            {
                System.Windows.MessageBox.Show("Token successfully revoked", "Success", MessageBoxButton.OK);

                // Refresh data
                EventAggregator.PublishOnCurrentThread(new RefreshEvent(false, CompanyId));
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Could not revoke token");
            }
        }

        public async Task CreateToken()
        {
            // A null token tells the dialog to create a new one; the company, operator and
            // employee IDs come from the base class.
            var res = await dialog.ShowCreateTokenDialog(null, CompanyId, WloperatorId, EmployeeId);

            if (res == null) return;

            // Only an OK response triggers a refresh; any other response leaves the list as it is.
            if (res.Response == System.Windows.Forms.DialogResult.OK)
            {
                // Refresh data
                EventAggregator.PublishOnCurrentThread(new RefreshEvent(false, CompanyId));
            }
        }

        public async Task MouseDoubleClick(FrameworkElement element)
        {
            // Reuses the create dialog for editing by passing the grid's selected row; element is
            // cast as a RadGridView.
            var res = await dialog.ShowCreateTokenDialog((PersonalAccessTokenDTO)(element as RadGridView).SelectedItem, CompanyId, WloperatorId, EmployeeId);

            if (res == null) return;

            if (res.Response == System.Windows.Forms.DialogResult.OK)
            {
                // Refresh data
                EventAggregator.PublishOnCurrentThread(new RefreshEvent(false, CompanyId));
            }
        }

        private void PersonalAccessTokenViewModel_SearchChanged(string searchText)
        {
            // Setting SearchText and raising its notification is what makes the view apply the
            // search to the grid.
            SearchText = searchText;

            NotifyOfPropertyChange(() => SearchText);
        }

        public override void HandleNewEvent()
        {
            // Maps the base class's new-item action to the create-token dialog.
            CreateToken();
        }

        /// <summary>
        /// Wraps every ErrorDTO as an Error, using its code as a string, and shows them all under
        /// one key. For example, two errors with codes 1 and 2 and message "Could not revoke token"
        /// become { "Could not revoke token": [("1", ...), ("2", ...)] }.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            var errs = new Dictionary<string, List<Error>>();
            var errList = new List<Error>();

            foreach (var err in errors)
            {
                errList.Add(new Error(err.Code.ToString(), err.Message));
            }

            errs.Add(message, errList);

            dialogHandler.ShowErrors(errs);
        }

        public override async Task LoadData()
        {
            // Replaces Tokens with the client's list for the current CompanyId.
            Tokens = await patClient.GetTokens(CompanyId);
        }
    }
}
