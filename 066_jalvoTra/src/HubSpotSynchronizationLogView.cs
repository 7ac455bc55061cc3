/*
 * Displays a synchronization log view model in a form that implements ISupportLayoutSerialize, so
 * its layout can be saved and restored as a string. On load it passes the current company and the
 * form's Filter entries to the view model. It then applies any layout stored before loading and
 * awaits LoadData before replaying a pending search term. SetLayoutData defers to that handler
 * through the bootStrapperIsReady flag and the layout field.
 */
using Autofac;
using Events.Extensions;
using HubSpot.ViewModels;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WPFDialogs;

namespace jalvoTra {
    public partial class HubSpotSynchronizationLogView : WpfForm<HubSpotSynchronizationLogViewModel>, ISupportLayoutSerialize {
        public HubSpotSynchronizationLogView(IContainer container) : base(container) { }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        protected override async void OnBootStrapperViewLoaded() {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            if (this.ViewModel != null) {
                this.ViewModel.CompanyId = Helper.CurrentCompany;

                // Keys each filter by Identity with its StringValues. ToDictionary throws if two
                // entries share an Identity.
                var filter = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                this.ViewModel.Filters = filter;
            }
            base.OnThemeChanged();
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout)) {
                SetLayoutData(layout);
                layout = null;
            }
            base.OnThemeChanged();
            // Read before the await, so the search replayed afterwards is the value present when
            // loading started.
            var searchText = RadProgram.Search;
            await this.ViewModel.LoadData();
            if (!String.IsNullOrWhiteSpace(searchText)) {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            string layout = "";
            if (this.ViewModel != null)
            {
                var Stream = this.ViewModel.GetLayout();
                if (Stream != null)
                {
                    var sr = new StreamReader(Stream);
                    layout = sr.ReadToEnd();
                }
            }
            return layout;
        }

        public void SetLayoutData(string layoutData)
        {
            // Before the load handler runs, the string is kept for later. Once ready, empty or
            // whitespace input is ignored.
            if (this.bootStrapperIsReady == false)
            {
                layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                var layoutBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var layout = new MemoryStream(layoutBytes);
                this.ViewModel.SetLayout(layout);
            }
        }
    }
}
