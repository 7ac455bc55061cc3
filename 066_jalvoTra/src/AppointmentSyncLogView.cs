/*
 * Hosts the appointment sync log list and saves and restores its grid layout as text. On WPF load
 * it passes the current company to the view model and hooks its load-time and close events. When
 * the bootstrapper view loads, the form marks itself ready, applies any layout stored earlier and
 * reruns a search already in the search box. Layout text that arrives before then is buffered in a
 * field.
 */
using System.IO;
using System.Text;
using WpfControls;

namespace jalvoTra
{
    public partial class AppointmentSyncLogView : WpfForm<Leads.ViewModels.AppointmentSyncLogViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Stays false until view-load setup runs; SetLayoutData only stores input while it is
        /// false.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text waiting for the view to load; cleared after it is applied.
        /// </summary>
        private string layout = null;

        public AppointmentSyncLogView(Autofac.IContainer container) : base(container) { }

        #region DataFetching and setup
        
        public override void WPF_LoadCompleted()
        {
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            (this.ViewModel as CommonListViewModel).ShowLoadedEvent += ShowLoadTime;
            (this.ViewModel as CommonListViewModel).CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            this.OnThemeChanged();
            // Must precede the SetLayoutData call below so the stored layout is applied, not
            // stored again.
            this.bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }
        }

        #endregion

        #region Functions

        public string GetLayoutData()
        {
            var layout = "";
            // Returns an empty string when there is no view model or no layout stream.
            if (this.ViewModel != null && (this.ViewModel as CommonListViewModel).GetLayout() is Stream LayoutStream)
            {
                var reader = new System.IO.StreamReader(LayoutStream);
                layout = reader.ReadToEnd();
            }
            return layout;
        }

        public void SetLayoutData(string layoutData)
        {
            if(!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            // Null or whitespace-only text is skipped; other text is UTF-8 encoded into a memory
            // stream.
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var bytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new System.IO.MemoryStream(bytes);
                (this.ViewModel as CommonListViewModel).SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            // Reports no unsaved changes at any time; the setter discards its value.
            get => false;
            set
            {
            }
        }
        #endregion

        #region ViewModel
        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        #endregion
    }
}
