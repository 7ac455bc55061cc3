/*
 * Hosts the lead field list view model in a layout-serializable form. WPF_LoadCompleted gives the
 * view model the current company and attaches the load-time and close handlers.
 * OnBootStrapperViewLoaded marks the form ready, applies any layout string SetLayoutData stored
 * earlier, and replays an existing search term. Layout passes to and from the view model as a
 * UTF-8 stream. HasChanges is fixed at false, so this form never reports pending edits.
 */
using Autofac;
using Events.Extensions;
using Leads.Presentation;
using Leads.ViewModels;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WPFDialogs;

namespace jalvoTra
{
    public partial class LeadFieldListView : WpfForm<LeadFieldListViewModel>, ISupportLayoutSerialize
    {
        public LeadFieldListView(IContainer container)
            : base(container)
        {

        }

        /// <summary>
        /// Handlers and company id are set here rather than in OnBootStrapperViewLoaded, before the
        /// base completion runs.
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        /// <summary>
        /// False until OnBootStrapperViewLoaded. While false, SetLayoutData keeps its argument in
        /// layout instead of applying it.
        /// </summary>
        private bool bootStrapperIsReady = false;

        private string layout = null;

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            base.OnThemeChanged();
            // Set before the pending layout is replayed so that SetLayoutData applies it rather
            // than storing it again.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            base.OnThemeChanged();
            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        /// <summary>
        /// Reads the layout stream to its end as text. Returns "" when there is no view model or
        /// the stream is null.
        /// </summary>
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
            if (this.bootStrapperIsReady == false)
            {
                layout = layoutData;
                return;
            }

            // Empty or whitespace strings leave the current layout untouched. Other text is
            // encoded as UTF-8 and passed in a MemoryStream.
            if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                var layoutBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var layout = new MemoryStream(layoutBytes);
                this.ViewModel.SetLayout(layout);
            }
        }


        /// <summary>
        /// The getter always returns false and the setter discards values.
        /// </summary>
        public override bool HasChanges
        {
            get => false;
            set { }
        }

        /// <summary>
        /// Closes the form when the view model raises CloseProgramEvent, subscribed in
        /// WPF_LoadCompleted.
        /// </summary>
        void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }
    }
}
