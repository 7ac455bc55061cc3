/*
 * Opens the offer system's edit and detail dialogs by building a new view model on each call and
 * returning whatever that view model's Show method returns. The three services passed to the
 * constructor are kept for the object's lifetime and handed on per call. Most detail editors get
 * the event aggregator and window manager, contract creation gets the window manager and token
 * manager, and the void, contract detail and sort dialogs get only the window manager. No dialog
 * state is kept here, so calls are independent and can come in any order.
 */
using Authentication;
using Caliburn.Micro;
using OfferSystem;
using OfferSystem.Interfaces;
using OfferSystem.Models;
using OfferSystem.Presentations;
using OfferSystem.ViewModels.Dialogs;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace OfferSystem
{
    public class OfferDialogs : IOfferDialogs
    {
        /// <summary>
        /// Shared by every dialog method; set once in the constructor and never reassigned.
        /// </summary>
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Stores the services as given, with no null checks, so a missing service only shows up
        /// when a dialog method passes it on.
        /// </summary>
        public OfferDialogs(
            IWindowManager windowManager,
            IEventAggregator eventAggregator,
            ITokenManager tokenManager
        )
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
            this.tokenManager = tokenManager;
        }

        public DialogResult<OfferStatus> ShowOfferStatusDetail(OfferStatus value, Theme telerikTheme, string title)
        {
            // A fresh view model per call means edits from an earlier dialog cannot carry over
            // into the next one.
            OfferStatusDetailViewModel viewModel = new OfferStatusDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }

        public DialogResult<OfferType> ShowOfferTypeDetail(OfferType value, Theme telerikTheme, string title)
        {
            OfferTypeDetailViewModel viewModel = new OfferTypeDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }

        public DialogResult<Placeholder> ShowPlaceholderDetail(Placeholder value, Theme telerikTheme, string title)
        {
            PlaceholderDetailViewModel viewModel = new PlaceholderDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }

        public DialogResult<CustomPlaceholder> ShowCustomPlaceholderDetail(CustomPlaceholder value, Theme telerikTheme, string title)
        {
            CustomPlaceholderDetailViewModel viewModel = new CustomPlaceholderDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }

        public DialogResult<CreateContract> ShowCreateContractDialog(CreateContract contract, Theme telerikTheme, string title)
        {
            // Only the create-contract dialog receives the token manager.
            CreateOfferContractViewModel viewModel = new CreateOfferContractViewModel(windowManager, tokenManager);

            // This view model's Show takes the title before the theme, the reverse of the detail
            // editors' argument order.
            return viewModel.Show(contract, title, telerikTheme);
        }

        public DialogResult<string> ShowVoidContractDialog(Theme telerikTheme, string title)
        {
            // Takes no input record, and the result carries a string rather than an edited model.
            VoidOfferContractViewModel viewModel = new VoidOfferContractViewModel(windowManager);

            return viewModel.Show(title, telerikTheme);
        }

        /// <summary>
        /// Returns the non-generic DialogResult, so the caller gets no contract back from this
        /// dialog.
        /// </summary>
        public DialogResult ShowContractDetailDialog(OfferContract contract, Theme telerikTheme, string title)
        {
            OfferContractDetailViewModel viewModel = new OfferContractDetailViewModel(windowManager);

            return viewModel.Show(contract, title, telerikTheme);
        }

        public DialogResult<ContractRecipient> ShowContractRecipientDetail(ContractRecipient value, Theme telerikTheme, string title)
        {
            ContractRecipientDetailViewModel viewModel = new ContractRecipientDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }

        public DialogResult<OfferTypeConfig> ShowOfferTypeConfigDetail(OfferTypeConfig value, List<OfferType> offerTypes, Theme telerikTheme, string title)
        {
            // The offer type list is passed through unchanged alongside the record being edited.
            OfferTypeConfigDetailViewModel viewModel = new OfferTypeConfigDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, offerTypes, telerikTheme, title);
        }

        public DialogResult<TemplateType> ShowTemplateTypeDetail(TemplateType value, List<OfferType> offerTypes, Theme telerikTheme, string title)
        {
            TemplateTypeDetailViewModel viewModel = new TemplateTypeDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, offerTypes, telerikTheme, title);
        }

        public DialogResult<List<TemplateType>> ShowTemplateTypeSort(List<TemplateType> templates, List<OfferType> offerTypes, Theme telerikTheme, string title)
        {
            // Works on a whole list of templates, and its result holds a list rather than a single
            // record.
            TemplateTypeSortViewModel viewModel = new TemplateTypeSortViewModel(windowManager);

            return viewModel.Show(templates, offerTypes, title, telerikTheme);
        }

        public DialogResult<EmployeeSigner> ShowEmployeeSignerDetail(EmployeeSigner value, List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            // The employee DTO list is handed to the view model together with the signer being
            // edited.
            EmployeeSignerDetailViewModel viewModel = new EmployeeSignerDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, employees, telerikTheme, title);
        }

        public DialogResult<SignerText> ShowSignerTextDetail(SignerText value, Theme telerikTheme, string title)
        {
            SignerTextDetailViewModel viewModel = new SignerTextDetailViewModel(eventAggregator, windowManager);

            return viewModel.Show(value, telerikTheme, title);
        }
    }
}
