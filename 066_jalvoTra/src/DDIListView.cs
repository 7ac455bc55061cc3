/*
 * Hosts the DDI list view model in a WinForms form and drives a separate details view model shown
 * in the details tool window. When the list view loads, the form passes the current company and
 * filters to the list view model. It then applies any layout stored earlier, loads data, reapplies
 * the search text and builds the details bootstrapper. Selection changes and details-window events
 * copy the selected DDI id into the details view model and reload it, but only while the details
 * window is open. Save requests go out as events, and a later SaveDoneEvent decides whether the
 * form closes.
 */
namespace jalvoTra
{
    using Autofac;
    using Caliburn.Micro;
    using CommonDTO;
    using DDI.Presentation;
    using DDI.ViewModels;
    using Events;
    using elbeLix;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Docking;
    using WpfControls.Layout;
    using WpfWinforms;

    public class DDIListView : WpfForm<DDIListViewModel>, IHandle<SaveDoneEvent>, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Created on first view load or by GetCustomToolWindowContent and null until then, which
        /// is why every details method checks it before use.
        /// </summary>
        protected WinformsCaliburnBootstrapper<DDIDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Set once the list view has loaded; until then SetLayoutData only stores the layout
        /// string.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text received before the view was ready; it is applied and cleared in
        /// OnBootStrapperViewLoaded.
        /// </summary>
        private string layout = null;
        public DDIListView(IContainer container) : base(container)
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
            // The flag must be set before the SetLayoutData call below, otherwise that call would
            // just store the string again instead of applying it.
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            { 
                SetLayoutData(layout);
                layout = null;
            }
            this.OnThemeChanged();
            // The search box text is read before the await and written back after the load, then
            // passed to OnRefreshBySearchBox so the freshly loaded data is filtered by it.
            var searchText = RadProgram.Search;
            await ViewModel.LoadData();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
            // when opening the form that holds the grid, initialize details bootstrapper
            if (detailsBootStrapper == null)
            {
                // Created only when no bootstrapper exists yet, so repeated loads do not attach
                // the ViewLoaded and KeyDownEvent handlers twice on this path.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<DDIDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
				detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
			}
			RadProgram.DetailsElementHost.AutoSize = false;
		}

		
		public string GetLayoutData()
		{
			var layout = "";
			if (ViewModel != null)
			{
				// Returns an empty string when there is no view model or it yields no layout
				// stream; otherwise the whole stream is read as text.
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
            // Before the view is ready the text is only cached, replacing any earlier cached
            // layout; afterwards blank text is ignored and the rest goes to the view model as a
            // UTF-8 memory stream.
            if (!bootStrapperIsReady)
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
            // With ?. the comparison is true when SaveEvent is null, so the form closes unless
            // CloseOnSucces is explicitly false; in that case the ribbon's OnOpenForm runs
            // instead.
            if (e.SaveEvent?.CloseOnSucces != false)
            {
                Close();
            }
            else
            {
                RadProgram.ribclass?.OnOpenForm();
            }
        }

        public void ValueChanged()
        {
            // Nothing is pushed while the details window is closed or before the details view
            // model exists.
            if (!RadMain.Instance.DetailsWindowOpen || detailsBootStrapper?.ViewModel == null) 
            { 
                return;
            }
            // With no selection the details view model gets -1 as its id.
            detailsBootStrapper.ViewModel.SelectedDDIId = ViewModel.SelectedDDI?.Id ?? -1;
            detailsBootStrapper.ViewModel.LoadSeletedDDI();
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Only selection events raised for this form's view model type are handled.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            ValueChanged();
        }

        public override bool OnSave()
        {
            // Both overloads return false after publishing; OnSave(true) builds its SaveEvent with
            // false and OnSave(false) with true.
            PublishEvent(new SaveEvent(false, ViewModel.GetType()));
            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            PublishEvent(new SaveEvent(!AllowRefresh));
            return false;
        }

        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            // Every call with ToolWindowContent set replaces detailsBootStrapper with a new one
            // bound to the same host and attaches both handlers to it; the host is returned either
            // way.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<DDIDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        private async void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel == null)
                return;
            // Fills the details view model once its view has loaded: all companies mapped to ID
            // and display name, the list's employees limited to the logged-in user's company, the
            // list's theme and the list view model itself, then translates and loads the selected
            // DDI.
            detailsBootStrapper.ViewModel.Companies = Helper.companies.Select(x => new DDI.Presentation.Company()
            {
                ID = x.Id,
                Name = x.DisplayString,
            }).ToList();

            detailsBootStrapper.ViewModel.Employees = ViewModel.Employees.Where(x => x.Company == Helper.loginResult.UserLogin.Company).ToList();
            detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
			detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
			detailsBootStrapper.ViewModel.TranslateNow();
            await detailsBootStrapper.ViewModel.LoadSeletedDDI();
        }

        public override void DetailsViewDisplaying()
        {
			if (detailsBootStrapper?.ViewModel == null)
			{
				return;
			}
			// Here an empty selection maps to 0, unlike the -1 used by ValueChanged.
			detailsBootStrapper.ViewModel.SelectedDDIId = ViewModel.SelectedDDI != null ? ViewModel.SelectedDDI.Id : 0;
		}

        public override async void DetailsViewDisplayed()
        {
            await TaskChanged();
        }

        public async Task TaskChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }
            // Skips the reload when the details bootstrapper or its view model is missing.
            if (detailsBootStrapper?.ViewModel?.SelectedDDIId != null)
            {
                detailsBootStrapper.ViewModel.SelectedDDIId = ViewModel.SelectedDDI != null ? ViewModel.SelectedDDI.Id : 0;
                await detailsBootStrapper.ViewModel.LoadSeletedDDI();
            }
        }

        public override void TranslateNow()
        {
	        base.TranslateNow();
			if (detailsBootStrapper?.ViewModel == null)
			{
				return;
			}
			// Keeps the details view translated together with this form.
			detailsBootStrapper.ViewModel.TranslateNow();
		}

        /// <summary>
        /// True when any loaded row's ObjectState differs from Unchanged; false when DDIRows is
        /// null or empty.
        /// </summary>
        public override bool HasChanges { get { return this.ViewModel?.DDIRows != null && this.ViewModel.DDIRows.Any(m => (ObjectState)m.ObjectState != ObjectState.Unchanged); } set { } }
	}
}
