/*
 * Hosts a view model in this form and lets its layout be saved and restored as plain text. Layout
 * text passed in before the hosted view has finished loading is kept and applied once loading
 * completes. On load the form subscribes to events, applies the theme and any pending layout,
 * refreshes, tells the view model it has loaded, then reapplies the search text that was present
 * beforehand.
 */
using Autofac;
using CustomerContracts.ViewModels;
using System.IO;
using System.Text;
using WpfControls;

namespace jalvoTra
{
    public class WLSummarySettingListView : WpfForm<WLSummarySettingListViewModel>, ISupportLayoutSerialize
    {
        private System.ComponentModel.IContainer components = null;

        public WLSummarySettingListView(IContainer container) 
            : base(container)
        {

        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);
            
            OnThemeChanged();

            bootStrapperIsReady = true;

            // The flag is already set, so SetLayoutData applies the deferred text instead of
            // storing it again; clearing it afterwards keeps it from being applied twice.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // The search text is read before OnRefresh and ViewLoaded and applied after them, so a
            // search present before loading still filters the list once loading is done.
            var search = RadProgram.Search;
            OnRefresh();
            ViewModel.ViewLoaded();

            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        /// <summary>
        /// Returns the whole layout stream read as text, or an empty string (never null) when there
        /// is no view model or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var layoutData = "";
            if (ViewModel != null)
            {
                var data = ViewModel.GetLayout();
                if (data != null)
                {
                    StreamReader reader = new StreamReader(data);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Set only in OnBootStrapperViewLoaded; until then SetLayoutData only stores its text in
        /// layout, and each later call overwrites the earlier text.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        /// <summary>
        /// Once ready, encodes the text as UTF-8 and passes it to the view model as a memory
        /// stream, so text returned by GetLayoutData can be fed back; null or whitespace text is
        /// ignored.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "WLSummarySettingListView";
        }
    }
}
