/*
 * Backs an offer list screen. LoadData fetches the offers for the current operator and company,
 * narrowed to one order when OrderId is above zero, and marks every row Unchanged. SaveData acts
 * only on rows whose state is Deleted: it calls the delete service for each one, removes each
 * successful row from Offers, and gathers failures by offer id into one error dialog. Selection
 * changes, opening an offer and opening its order are all done by publishing events through the
 * event aggregator. DownloadPDF asks for a target path first, then fetches the selected offer's
 * PDF and writes it there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Models;
using OfferSystem.Presentations;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using System.Windows.Forms;
using WpfControls.Layout;
using Microsoft.AspNetCore.Http;

namespace OfferSystem.ViewModels
{
    public class OfferListViewModel : CommonListViewModel
    {
        private readonly IOfferService offerService;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;

        /// <summary>
        /// LoadData replaces this whole collection instead of filling it, so the Offers setter runs
        /// and refreshes the row count text.
        /// </summary>
        private ObservableCollection<Offer> offers = new ObservableCollection<Offer>();
        private Offer selectedOffer;
        private List<Offer> selectedOffers = new List<Offer>();

        #region OrderId

        /// <summary>
        /// Zero means no order filter, so LoadData asks for every offer of the operator and
        /// company.
        /// </summary>
        private int orderId = 0;
        public int OrderId
        {
            get => orderId;
            set
            {
                if (orderId == value) return;
                orderId = value;
                NotifyOfPropertyChange(() => OrderId);
            }
        }

        #endregion OrderId



        public OfferListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferService offerService,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs) : base(configuration, eventAggregator)
        {
            this.offerService = offerService;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
        }


        public ObservableCollection<Offer> Offers
        {
            get { return offers; }
            set { if (offers == value) { return; } offers = value; SetRowCountText(); NotifyOfPropertyChange(() => Offers); }
        }

        public List<Offer> SelectedOffers
        {
            get { return selectedOffers; }
            set { if (selectedOffers == value) { return; } selectedOffers = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedOffers); }
        }

        public Offer SelectedOffer
        {
            get { return selectedOffer; }
            set
            {
                if (selectedOffer == value) { return; }
                selectedOffer = value;
                // The event carries the new value, which may be null, together with this view
                // model's type, and is published before the property change notification.
                base.EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedOffer);
            }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<List<Offer>> response;
                // A positive OrderId picks the overload that filters by order. Zero or a negative
                // value loads all offers for WloperatorId and CompanyId.
                if (OrderId > 0)
                {
                    response = await offerService.GetOffers(WloperatorId, CompanyId, OrderId);
                }
                else
                {
                    response = await offerService.GetOffers(WloperatorId, CompanyId);
                }

                if (!response.Success)
                {
                    // On failure the current Offers collection is left as it is.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offers"), response.Errors);
                }
                else
                {
                    // Rows start Unchanged, so SaveData ignores them until something marks them
                    // Deleted.
                    response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                    Offers = new ObservableCollection<Offer>(response.Data);
                }
            }
            finally
            {
                // Runs even when a service call throws, so the indicator is always cleared.
                ShowBusyIndicator = false;

            }
        }

        public async override Task<bool> SaveData()
        {

            try
            {
                ShowBusyIndicator = true;

                // Only Deleted rows are handled here. Other states on offers are not sent anywhere
                // by this method.
                var removingOffers = Offers.Where(x => x.ObjectState == ObjectState.Deleted).ToList();

                if (removingOffers.Count == 0)
                {
                    // With nothing to delete it returns true at once, and the finally block still
                    // clears the busy indicator.
                    return true;
                }

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // The deletes are awaited one after another, and a failure does not stop the loop.
                // For example, with three deleted rows where the second fails, the first and third
                // leave Offers and the method returns false.
                foreach (Offer offer in removingOffers)
                {
                    ResponseDTO response = await offerService.DeleteOffer(offer.WLOperatorId, offer.CompanyId, offer.OrderId, offer.Id);

                    if (!response.Success)
                    {
                        // A failed row stays in Offers with state Deleted, so a later SaveData
                        // tries it again.
                        errors.Add(offer.Id.ToString(), response.Errors);
                    }
                    else
                    {
                        // removingOffers is a separate list made by ToList, so removing from
                        // Offers here does not disturb the loop.
                        Offers.Remove(offer);
                    }
                }

                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void OpenOffer(Offer offer)
        {
            OpenOfferData data = new OpenOfferData { CompanyId = offer.CompanyId, OrderId = offer.OrderId, OfferId = offer.Id };
            // Names OfferDetailViewModel as the page to open and hands it the offer's company,
            // order and offer ids.
            OpenPageEvent pageEvent = new OpenPageEvent(typeof(OfferDetailViewModel), data);
            await EventAggregator.PublishOnUIThreadAsync(pageEvent);
        }

        public async void OpenOrder()
        {
            // Does nothing when no row is selected.
            if(SelectedOffer == null) return;

            await EventAggregator.PublishOnUIThreadAsync(new OpenOrderEvent(SelectedOffer.OrderId));
        }


        public async void DownloadPDF()
        {
            if(SelectedOffer == null) return;


            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "PDF file (*.pdf)|*.pdf",
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = SelectedOffer.FileName

            };
            // The dialog comes before the download, so cancelling it makes no service call.
            var result = dialog.ShowDialog();

            if (result!= System.Windows.Forms.DialogResult.OK)
            { 
                return;
            }

            ResponseDTO<MemoryStream> response = await offerService.DownloadOffer(SelectedOffer.WLOperatorId, SelectedOffer.CompanyId, SelectedOffer.OrderId, SelectedOffer.Id);

            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Download PDF"), response.Errors);
            }
            else
            {
                // FileMode.Create overwrites any existing file at the chosen path.
                using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.ReadWrite))
                {
                    // ToArray copies the whole stream content regardless of the stream's current
                    // Position.
                    byte[] bytes = response.Data.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }

                // The path just written is passed to Process.Start.
                Process.Start(dialog.FileName);
            }

        }


    }
}
