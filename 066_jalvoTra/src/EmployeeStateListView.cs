/*
 * Connects the employee state list view model to its hosting form after the bootstrapper signals
 * the view is loaded. The load handler sets the company id, attaches load-time and close handlers,
 * and translates the view model. It then replays a layout that SetLayoutData stored earlier and
 * any global search term. The bootStrapperIsReady flag and the layout field let SetLayoutData be
 * called in either order relative to loading. GetLayoutData and SetLayoutData turn the view
 * model's layout stream into a string and back.
 */
using Autofac;
using Events.Extensions;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class EmployeeStateListView : WpfForm<EmployeeStateWPF.ViewModels.EmployeeStateListViewModel>
    {
        public EmployeeStateListView(IContainer container)
            : base(container)
        {

        }
        /// <summary>
        /// Stays false until the load handler runs. While false, SetLayoutData parks its argument
        /// in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            if (this.ViewModel != null)
            {
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
                this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                this.ViewModel.Translate();
            }
            base.OnThemeChanged();
            // Must be true before SetLayoutData is called below, or the pending string would just
            // be stored back into layout.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            base.OnThemeChanged();
            // Replays a search term the global search box already holds when this view opens.
            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText))
            {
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

        /// <summary>
        /// After loading, the text is encoded as UTF-8 bytes and handed to the view model in a
        /// MemoryStream. Empty or whitespace strings are ignored.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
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
        /// <summary>
        /// Runs when the view model raises CloseProgramEvent and closes this form.
        /// </summary>
        void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }
    }
}
