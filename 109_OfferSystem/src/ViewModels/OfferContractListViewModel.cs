/*
 * Shows the offer contracts of the current white-label operator, limited to the current company
 * unless ShowAllContracts is set. LoadData keeps the full server result in allContracts.
 * FilterContracts rebuilds the bound OfferContracts from that copy using the "Status" entries of
 * the inherited Filters, so changing the status filter needs no new request. A contract row opens
 * in a detail dialog.
 */
using ApiClients.EmployeeAPI;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts;
using Events;
using Translations;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.Enums;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Controls;
using WpfControls.Layout;
using WpfControls;
using WPFDialogs;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using OfferSystem.Views;

namespace OfferSystem.ViewModels
{
    public class OfferContractListViewModel : CommonListViewModel
    {
        private readonly IOfferContractService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;
        private OfferContract selectedOfferContract;
        /// <summary>
        /// Unfiltered result of the last successful load; OfferContracts is always rebuilt from
        /// this list, never from itself.
        /// </summary>
        private List<OfferContract> allContracts = new List<OfferContract>();
        private ObservableCollection<OfferContract> offerContracts = new ObservableCollection<OfferContract>();
        private List<OfferContract> selectedOfferContracts = new List<OfferContract>();
        /// <summary>
        /// Read only by LoadData; the setter just notifies, so a change takes effect on the next
        /// load.
        /// </summary>
        private bool showAllContracts = false;

        public OfferContractListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferContractService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
        }

        #region Properties

        public ObservableCollection<OfferContract> OfferContracts
        {
            get
            {
                return offerContracts;
            }
            set
            {
                if (offerContracts == value)
                    return;
                offerContracts = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => OfferContracts);
            }
        }

        public List<OfferContract> SelectedOfferContracts
        {
            get
            {
                return selectedOfferContracts;
            }
            set
            {
                if (selectedOfferContracts == value)
                    return;
                selectedOfferContracts = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedOfferContracts);
            }
        }

        public OfferContract SelectedOfferContract
        {
            get
            {
                return selectedOfferContract;
            }
            set
            {
                if (selectedOfferContract == value)
                    return;
                selectedOfferContract = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedOfferContract);
            }
        }

        public bool ShowAllContracts
        {
            get
            {
                return showAllContracts;
            }
            set
            {
                if (showAllContracts == value)
                    return;
                showAllContracts = value;
                NotifyOfPropertyChange(() => ShowAllContracts);
            }
        }

        #endregion

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                ResponseDTO<List<OfferContract>> response;
                // With the flag off, the request is also narrowed by CompanyId; with it on, only
                // WloperatorId is passed.
                if (showAllContracts)
                {
                    response = await service.GetOfferContracts(WloperatorId);
                }
                else
                {
                    response = await service.GetOfferContracts(WloperatorId, CompanyId);
                }
                
                // On failure, allContracts and OfferContracts keep the data from the previous
                // load.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Statuses"), response.Errors);
                    return;
                }
                allContracts = response.Data;
                OfferContracts = new ObservableCollection<OfferContract>(response.Data);
                // Applied right after loading, so an active status filter still holds after a
                // reload; the assignment just above is then replaced by the filtered collection.
                FilterContracts();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void OpenOfferContract(OfferContract value)
        {
            offerDialogs.ShowContractDetailDialog(value, TelerikTheme, $"{Translation.GetTranslation("Contract")}: {value.Id}");
        }

        /// <summary>
        /// Filter values may arrive quoted: the value 'X' in single quotes is parsed as X. Empty
        /// values and values that Enum.TryParse cannot turn into an EnvelopeStatus name or number
        /// are skipped.
        /// </summary>
        public void FilterContracts()
        {
            List<EnvelopeStatus> statusesToCheck = new List<EnvelopeStatus>();
            if (Filters.ContainsKey("Status"))
            {
                foreach (var status in Filters["Status"])
                {
                    if (string.IsNullOrEmpty(status))
                        continue;
                    var statusToCheck = status.Replace("'", "");
                    if (!Enum.TryParse<EnvelopeStatus>(statusToCheck, out EnvelopeStatus parsedEnum))
                    {
                        continue;
                    }
                    statusesToCheck.Add(parsedEnum);
                }
            }

            // When no usable status remains, every contract is shown, even if the filter held only
            // unparseable values.
            if (statusesToCheck.Count == 0)
            {
                OfferContracts = new ObservableCollection<OfferContract>(allContracts);
                return;
            }
            // A contract is kept when its Status matches any of the parsed statuses, so several
            // statuses combine as an OR.
            OfferContracts = new ObservableCollection<OfferContract>(allContracts.Where(x => statusesToCheck.Contains(x.Status)).ToList());
        }
    }
}
