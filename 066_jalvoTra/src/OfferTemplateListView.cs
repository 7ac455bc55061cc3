/*
 * Hosts the offer template list in a form and opens one detail page per template id when an
 * open-page event arrives. Layout text given before the hosted view loads is kept and applied in
 * OnBootStrapperViewLoaded, which also subscribes the form to events. Open pages are tracked by
 * id, so a repeat request activates the existing window instead of opening another.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Caliburn.Micro;
using WpfControls;

namespace jalvoTra
{
    public partial class OfferTemplateListView : WpfForm<OfferSystem.ViewModels.TemplateListViewModel>, ISupportLayoutSerialize, IHandle<Events.OpenPageEvent>, IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Open detail pages keyed by the parsed source id; Handle(OpenPageEvent) adds entries and
        /// PageDisposed removes them.
        /// </summary>
        private Dictionary<int, mdiChild> offerPages = new Dictionary<int, mdiChild>();
        /// <summary>
        /// Becomes true once the hosted view has loaded; until then SetLayoutData only stores its
        /// input.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public OfferTemplateListView(IContainer container) : base(container)
        {

        }
        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {
                Stream stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader sr = new StreamReader(stream);
                    output = sr.ReadToEnd();
                }
            }
            return output;
        }

        public void SetLayoutData(string layoutData)
        {
            // Before the view has loaded the text is only kept. A later call overwrites an earlier
            // one, so only the last layout is applied.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var configBytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(configBytes);
                ViewModel.SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // A missing view model or list counts as changed. Otherwise any template whose
                // state is not Unchanged makes this true; three templates with one in another
                // state give true.
                return ViewModel == null || ViewModel.Templates == null ? true : ViewModel.Templates.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            }
            set { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }


        public void Handle(Events.OpenPageEvent message)
        {
            // Null or non-numeric selections are ignored; a selection of 42, or its text "42",
            // gives sourceId 42.
            if (!int.TryParse(message.Selected?.ToString(), out int sourceId)) return;

            // An entry whose page is already disposed falls through and is replaced by a newly
            // opened page.
            if (offerPages.TryGetValue(sourceId, out var page))
            {
                if (!page.IsDisposed)
                {
                    RadMain.Instance.SetActiveWindow(page);
                    return;
                }
            }

            var parameters = new Dictionary<string, object>
            {
                { FormParameterNames.Data, sourceId }
            };
            var child = this.OpenForm(message.ViewModelType, parameters);
            if (child is not null)
            {
                // Only a non-null form is tracked. The Disposed hook removes it again, so a later
                // request opens a fresh page.
                child.Disposed += PageDisposed;
                offerPages[sourceId] = child;
            }
        }

        private void PageDisposed(object? sender, EventArgs e)
        {
            if (offerPages.Values.Contains(sender))
            {
                // Finds the key by reference to the disposed form, because the event carries only
                // the sender.
                var item = offerPages.Where(p => p.Value == sender).FirstOrDefault();
                offerPages.Remove(item.Key);
            }
        }

        public void Handle(Events.SelectionChangedEvent message)
        {
            RadProgram.ribclass.OnSelectedRowChanged();
        }
    }
}
