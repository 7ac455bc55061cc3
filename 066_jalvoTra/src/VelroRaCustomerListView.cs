/*
 * Hosts the customer list view model in a WinForms window. When the hosted view finishes loading,
 * OnBootStrapperViewLoaded subscribes to save messages, passes filters and the current company to
 * the view model, and applies any layout that SetLayoutData buffered earlier. It then reruns the
 * current search text. Layout text moves to and from the view model as streams. A save message
 * clears the change flag and then either closes the window or refreshes the ribbon.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using jalvoTra.RibbonClasses;
using VelroRa.ViewModels;
using System;
using System.IO;
using System.Linq;
using System.Text;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class VelroRaCustomerListView : WpfForm<CustomerListViewModel>, IHandle<SaveDoneEvent>
    {
        /// <summary>
        /// False until loading finishes; until then SetLayoutData only stores text in layout, and a
        /// later call overwrites it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public VelroRaCustomerListView(IContainer container) : base(container)
        {
        } // constructor with container-----------------

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            if (this.ViewModel != null)
            {

                // Filters are keyed by Identity, so duplicate identities make ToDictionary throw.
                var filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                this.ViewModel.Filters = filters;
                this.ViewModel.CompanyId = Helper.CurrentCompany;
            }

            OnThemeChanged();

            // Must be true before the pending layout is replayed, or SetLayoutData would just
            // store it again. The pending text is cleared after one use.
            bootStrapperIsReady = true;

            if (!String.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            string search = RadProgram.Search;

            // Whitespace-only search text is skipped.
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
        }

        #region Implementation of IForm

        public string GetLayoutData()
        {
            // Gives an empty string when there is no view model or no layout stream; otherwise it
            // returns the stream's full text.
            string retVal = "";
            if (this.ViewModel != null)
            {
                var stream = this.ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader strm = new StreamReader(stream);
                    retVal = strm.ReadToEnd();
                }
            }

            return retVal;
        }

        public void SetLayoutData(string layoutData)
        {
            // After load, blank text is ignored and the rest goes to the view model as UTF-8 bytes
            // in a memory stream.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream eventStream = new MemoryStream(bytes);
                this.ViewModel.SetLayout(eventStream);
            }
        }

        #endregion Implementation of IForm

        #region Implementation of IHandle<in SaveDoneEvent>

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            this.HasChanges = false;

            // A null SaveEvent closes the window just as CloseOnSucces does.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
                return;
            }
            RadProgram.ribclass?.OnOpenForm();
        }

        #endregion Implementation of IHandle<in SaveDoneEvent>

        #region Implementation of IOfficeForm

        public override bool HasChanges
        {
            get
            {
                // True if any customer has a nonzero ObjectState, recomputed on each read. The
                // setter goes to the base class, which this getter does not consult.
                return this.ViewModel != null && this.ViewModel.Customers.Any(x => x.ObjectState != 0);
            }
            set { base.HasChanges = value; }
        }

        #endregion Implementation of IOfficeForm

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "VelroRaCustomerListView";
        }
    }
}
