/*
 * Shows a list of queue callbacks in a bootstrapped form. When the view loads, the form subscribes
 * to events, gives the view model the current company and filters, and replays any layout stored
 * by an earlier SetLayoutData. It then reapplies existing search text and finally sets the
 * ribbon's date range control to the current UTC time at both ends. Layout text moves as UTF-8
 * through the view model's GetLayout and SetLayout streams.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using GarbeVia.Presentations;
using jalvoTra.RibbonClasses;
using elbeLix;
using Statistics.ViewModels;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class QueueCallbackListView : WpfForm<QueueCallbackListViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Until the view has loaded, SetLayoutData stores its input in layout instead of applying
        /// it. The last stored value wins and is cleared after being replayed.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private readonly string btnDateName = "from-to-datetime";
        private RadAdvanceDateTimeElement btnDateTime = null;
        private System.ComponentModel.IContainer components = null;

        public QueueCallbackListView(Autofac.IContainer container)
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                var dictionary = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = dictionary;
            }

            OnThemeChanged();
            // Set before the replay so the SetLayoutData call below applies the layout rather than
            // storing it again.
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            LoadControls();
        }

        /// <summary>
        /// Looks up the shared from-to date element by name and starts both ends at now in UTC, so
        /// the range initially covers a single instant.
        /// </summary>
        private void LoadControls()
        {
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns the view model's layout as text, or an empty string when there is no view model
        /// or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var layoutData = "";
            if (this.ViewModel != null)
            {
                var stream = this.ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new StreamReader(stream);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Once the view is ready, empty or whitespace-only layout text is ignored and the current
        /// layout stays in place.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(byteArray);
                this.ViewModel.SetLayout(stream);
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
            this.Text = "QueueCallbackListView";
        }
    }
}
