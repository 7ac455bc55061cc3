/*
 * Hosts the offer list view model in a Windows Forms child window. Before the base load runs, it
 * sets the company and, when the form's parameters carry offer data, the company and order taken
 * from that data. Once the hosted view has loaded, it subscribes to the event aggregator, applies
 * any layout parked while the view was not ready, and replays a search text that was already set.
 * Layout moves as a UTF-8 string between GetLayoutData/SetLayoutData and the view model's stream.
 * Open-page events open one form per offer id and remember it until that form is disposed.
 */
using Caliburn.Micro;
using WpfControls.Layout;
using OfferSystem.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace jalvoTra
{
    public class OfferListView : WpfForm<OfferListViewModel>, ISupportLayoutSerialize, 
                                  IHandle<Events.OpenOrderEvent>, IHandle<Events.OpenPageEvent>,
                                  IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Maps an offer id to the child form opened for it, so a repeated open request activates
        /// that form instead of opening a second one; PageDisposed removes the entry.
        /// </summary>
        private Dictionary<int, mdiChild> offerPages = new Dictionary<int, mdiChild>();

        private System.ComponentModel.IContainer components = null;

        public OfferListView(Autofac.IContainer container)
        : base(container)
        {
        }

        #region WPFChildPageControl overrides

        public override void WPF_LoadCompleted()
        {
            // Default company, replaced below when the Data parameter holds OpenOfferData.
            ViewModel.CompanyId = Helper.CurrentCompany;
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

            if (Parameters != null)
            {
                object dataParam;
                if (Parameters.TryGetValue(FormParameterNames.Data, out dataParam))
                {
                    var openOfferParameter = (dataParam as OfferSystem.Models.OpenOfferData);
                    ViewModel.CompanyId = openOfferParameter.CompanyId;
                    ViewModel.OrderId = openOfferParameter.OrderId;
                }
            }

            // Runs after CompanyId and OrderId are assigned, so the base load sees the final
            // values.
            base.WPF_LoadCompleted();
        }

        #endregion

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            // Handlers for the three IHandle interfaces receive events only from this point on.
            EventSender.Subscribe(this);

            //Because the listview checks for this value to see if its created the first time correctly the first time it would not update with this value.
            this.OnThemeChanged();

            //When the layout data is set before the bootstrapper is ready, becuase
            //the boot strapper is asynstron and the layout data is synstron
            bootStrapperIsReady = true;
            // A layout parked by SetLayoutData is applied here; the flag is set first so that call
            // applies it instead of parking it again.
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                // Cleared so the same layout is not applied on a later view load.
                layout = null;
            }

            this.OnThemeChanged();

            //When the panel is loaded after the page is loaded and the search text is already set.
            var search = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        #region dll specific codes

        private bool bootStrapperIsReady = false;
        private string layout = null;

        /// <summary>
        /// Returns an empty string when there is no view model or it returns no stream.
        /// </summary>
        public string GetLayoutData()
        {
            string ret = "";
            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new System.IO.StreamReader(stream);
                    ret = reader.ReadToEnd();
                }
            }
            return ret;
        }
        public void SetLayoutData(string layoutData)
        {
            // Until the view has loaded, only the latest string is kept; each earlier call is
            // overwritten.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(layoutData);
                    var stream = new System.IO.MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }
        /// <summary>
        /// True when any offer's state is not Unchanged; it is also true when the view model or its
        /// list is null. Assignments are ignored.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (ViewModel != null && ViewModel.Offers != null)
                    return ViewModel.Offers.Any(x => x.ObjectState != ObjectState.Unchanged);

                return true;
            }
            set { }
        }

        #endregion

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        void IHandle<Events.OpenOrderEvent>.Handle(Events.OpenOrderEvent message)
        {
            RadMain.OpenFormHandler.OpenOrder(message.OrderId);
        }

        void IHandle<Events.OpenPageEvent>.Handle(Events.OpenPageEvent message)
        {
            // Events whose Selected value is not OpenOfferData, including null, are ignored.
            if (!(message.Selected is OfferSystem.Models.OpenOfferData))
                return;

            var openOfferData = message.Selected as OfferSystem.Models.OpenOfferData;

            mdiChild windowPage;
            // A disposed form left in the map falls through and is replaced at the assignment
            // below.
            if (offerPages.TryGetValue(openOfferData.OfferId, out windowPage))
            {
                // Activate the page if it is still open
                if (!windowPage.IsDisposed)
                {
                    RadMain.Instance.SetActiveWindow(windowPage);
                    return;
                }
            }

            // Passes the offer data under the same Data key that WPF_LoadCompleted reads.
            var param = new Dictionary<string, object>() { { FormParameterNames.Data, openOfferData } };
            var newPage = OpenForm(message.ViewModelType, param);

            if (newPage != null)
            {
                // Lets PageDisposed drop the map entry once the form goes away.
                newPage.Disposed += PageDisposed;
                offerPages[openOfferData.OfferId] = newPage;
            }
        }

        private void PageDisposed(object sender, EventArgs e)
        {
            if (offerPages.Values.Contains(sender))
            {
                // Finds the key by its form; only the first match is removed.
                var item = offerPages.Where(p => p.Value == sender).FirstOrDefault();
                offerPages.Remove(item.Key);
            }
        }

        internal void DownloadPDF()
        {
            ViewModel.DownloadPDF();
        }

        void IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Forwarded for each selection change, whatever its ViewModelType.
            RadProgram.ribclass.OnSelectedRowChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // The container exists only once InitializeComponent has run.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "OfferListView";
        }
    }
}
