/*
 * Hosts the reseller view model in a form with the same load sequence as the DDI list. On view
 * load it sets company and filters, applies any layout cached before the view was ready, loads
 * data, then reapplies the search box text. Layout is exchanged as UTF-8 text. A SaveDoneEvent
 * closes the form unless its SaveEvent has CloseOnSucces set to false, in which case the ribbon's
 * OnOpenForm runs.
 */
namespace jalvoTra
{
    using Autofac;
    using Caliburn.Micro;
    using Events;
    using Reseller.ViewModels;
    using System.Linq;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Docking;

    public class ResellerView : WpfForm<ResellerViewModel>, IHandle<SaveDoneEvent>
    {
		private bool bootStrapperIsReady = false;
		private string layout = null;
		public ResellerView(IContainer container) : base(container)
        {
        }

        protected override async void OnBootStrapperViewLoaded()
		{
			base.OnBootStrapperViewLoaded();
			EventSender?.Subscribe(this);
			if (this.ViewModel != null)
			{
				ViewModel.CompanyId = Helper.CurrentCompany;
				var filter = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
				this.ViewModel.Filters = filter;
			}
			this.OnThemeChanged();
			// Set before the cached layout is applied so SetLayoutData applies it rather than
			// caching it again.
			bootStrapperIsReady = true;
			if (!string.IsNullOrWhiteSpace(layout))
			{
				SetLayoutData(layout);
				layout = null;
			}
			this.OnThemeChanged();
			var searchText = RadProgram.Search;
			// Search text is captured before this await and reapplied after the data is loaded.
			await ViewModel.LoadData();
			if (!string.IsNullOrWhiteSpace(searchText))
			{
				RadProgram.Search = searchText;
				OnRefreshBySearchBox(searchText);
			}
		}


		public string GetLayoutData()
		{
			var layout = "";
			if (ViewModel != null)
			{
				var stream = ViewModel.GetLayout();
				if (stream != null)
				{
					var reader = new System.IO.StreamReader(stream);
					layout = reader.ReadToEnd();
				}
			}
			return layout;
		}

		public void SetLayoutData(string layoutData)
		{
			// Before view load the text is only cached; after it, blank text is ignored.
			if (!(bootStrapperIsReady))
			{
				layout = layoutData;
			}
			else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
			{
				var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
				var stream = new System.IO.MemoryStream(byteArray);
				ViewModel.SetLayout(stream);
			}
		}

		void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            this.HasChanges = false;
            if (e.SaveEvent?.CloseOnSucces != false)
            {
                Close();
            }
            else
            {
				RadProgram.ribclass?.OnOpenForm();
			}
		}
    }
}
