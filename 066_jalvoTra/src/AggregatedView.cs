/*
 * Hosts an AggregatedViewModel in a form and saves and restores its grid layout as text. Layout
 * text given before the bootstrapper view has loaded is kept in a field, then applied once
 * OnBootStrapperViewLoaded marks the form ready; after that, SetLayoutData goes straight to the
 * view model. On load the view model gets the current company and the form's filters, then loads
 * its data, and a search already present is reapplied afterwards.
 */
using System.IO;
using System.Linq;
using System.Text;
using CustomerContracts.ViewModels;
using WpfControls;

namespace jalvoTra
{
    public partial class AggregatedView : WpfForm<AggregatedViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Becomes true only during view-load setup; until then SetLayoutData just stores its
        /// input.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Pending layout text held while not ready; cleared once it has been applied.
        /// </summary>
        private string layout = null;
        public AggregatedView(Autofac.IContainer container) : base(container) { }



        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            if (this.ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                // Maps each filter's Identity to its StringValues; two filters with the same
                // Identity would make ToDictionary throw.
                var filter = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
            }

            this.OnThemeChanged();
            // Must be set before the SetLayoutData call below, or that call would only store the
            // layout again and return.
            this.bootStrapperIsReady = true;
            
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            this.OnThemeChanged();
            // The search text is read before LoadData is awaited and written back afterwards, so
            // it runs against the loaded rows.
            var searchText = RadProgram.Search;
            await this.ViewModel.LoadData();

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            var layout = "";
            // Returns an empty string when there is no view model or GetLayout yields no stream.
            if (this.ViewModel != null && (this.ViewModel as CommonListViewModel).GetLayout() is Stream LayoutStream)
            {
                var reader = new System.IO.StreamReader(LayoutStream);
                layout = reader.ReadToEnd();
            }
            return layout;
        }

        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // Null or whitespace-only text is ignored; other text is UTF-8 encoded and wrapped
                // in a memory stream for the view model.
                var bytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new System.IO.MemoryStream(bytes);
                this.ViewModel.SetLayout(stream);
            }
        }
    }
}
