/*
 * Backs a company details screen for the HubSpot integration. LoadData fetches the company's
 * information for CompanyId and derives the invite list and the two accepted-state flags from it.
 * SendInvite, DeleteIntegration and ImportContacts each call a service for the same CompanyId and
 * show any errors through the dialog handler. On success they either raise ShowSendEmail or reload
 * everything through LoadData. Every call that reaches a service turns ShowBusyIndicator on and
 * resets it in a finally block. A CompanyChangedEvent clears the shown data, passes the event to
 * the base class, then reloads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using HubSpot.Interfaces.Services;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Caliburn.Micro;
using Events;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;

namespace HubSpot.ViewModels
{
    public class HubSpotCompanyViewModel : CommonDetailsViewModel
    {
        private readonly ICompanyInformationService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IInviteService inviteService;
        private readonly IImportService importService;

        private CompanyInformationDTO info;
        private bool showInvite;
        private bool isAccepted;
        private string inviteEmailAddress;
        /// <summary>
        /// Starts as an empty list so bindings see no invites before the first load.
        /// </summary>
        private List<InviteStateDTO> invites = new List<InviteStateDTO>();

        public HubSpotCompanyViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            ICompanyInformationService service, IDialogHandler dialogHandler,
            IInviteService inviteService, IImportService importService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.inviteService = inviteService;
            this.importService = importService;
        }

        public CompanyInformationDTO Info
        {
            get => info;
            set
            {
                // Reference comparison: assigning the same object raises no change notification,
                // while any new DTO instance always does.
                if (info == value)
                    return;

                info = value;
                NotifyOfPropertyChange(() => Info);
            }
        }

        public List<InviteStateDTO> Invites
        {
            get => invites;
            set
            {
                if (invites == value)
                    return;

                invites = value;
                NotifyOfPropertyChange(() => Invites);
            }
        }

        public bool ShowInvite
        {
            get => showInvite;
            set
            {
                if (showInvite == value)
                    return;

                showInvite = value;
                NotifyOfPropertyChange(() => ShowInvite);
            }
        }

        public bool IsAccepted
        {
            get => isAccepted;
            set
            {
                if (isAccepted == value)
                    return;

                isAccepted = value;
                NotifyOfPropertyChange(() => IsAccepted);
            }
        }

        public string InviteEmailAddress
        {
            get => inviteEmailAddress;
            set
            {
                if (inviteEmailAddress == value)
                    return;

                inviteEmailAddress = value;
                NotifyOfPropertyChange(() => InviteEmailAddress);
            }
        }

        /// <summary>
        /// On failure the errors are shown and the previously loaded Info and Invites are left as
        /// they were; the finally block still clears the busy indicator.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetCompanyInformation(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("HubSpot Company App", response.Errors);
                    return;
                }

                Info = response.Data;
                // A null InviteStates is replaced by an empty list, so Invites is never null after
                // a successful load.
                Invites = response.Data.InviteStates ?? new List<InviteStateDTO>();

                // The two flags are always opposites. When Accepted has no value, the invite
                // section shows and IsAccepted is false. When it has any value, the invite is
                // hidden and IsAccepted is true.
                ShowInvite = !Info.Accepted.HasValue;
                IsAccepted = Info.Accepted.HasValue;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Info and Invites are cleared first so the previous company's data is not shown while the
        /// new one loads; if that load fails they stay empty.
        /// </summary>
        public override async void Handle(CompanyChangedEvent message)
        {
            Info = null;
            Invites = new List<InviteStateDTO>();
            base.Handle(message);
            await LoadData();
        }

        public async void SendInvite()
        {
            // Validation runs before the try block, so a missing address shows an error without
            // touching the busy indicator or calling the service.
            if (string.IsNullOrEmpty(InviteEmailAddress))
            {
                var error = new Error("MISSING_EMAIL", "Email address must be set");
                dialogHandler.ShowErrors("HubSpot App", error);
                return;
            }

            try
            {
                ShowBusyIndicator = true;
                // Only the company id goes to the service; the entered address is not sent with it
                // and is used only when raising ShowSendEmail.
                var response = await inviteService.CreateInvite(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("HubSpot App", response.Errors);
                    return;
                }

                // With no subscriber the null-conditional call does nothing, so a successful
                // invite then has no visible effect here.
                ShowSendEmail?.Invoke(InviteEmailAddress, response.Data.InviteUrl);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void DeleteIntegration()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.RemoveCompany(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("HubSpot App", response.Errors);
                    return;
                }

                // The reload sets and clears the busy indicator itself, and the outer finally
                // clears it again, so the indicator ends off either way.
                await LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void ImportContacts()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await importService.ImportContacts(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("HubSpot App", response.Errors);
                    return;
                }

                await LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Raised by SendInvite with the entered address and the InviteUrl returned by the invite
        /// service.
        /// </summary>
        public event Delegates.ShowSendEmail ShowSendEmail;
    }
}
