/*
 * Hosts the Teams employee list view model in a WinForms form. When the view loads, it sets the
 * current company, applies any layout queued before the view was ready, loads the data, and then
 * reruns the search that was in the program's search box. Layout is saved and restored as UTF-8
 * text through the view model's streams.
 */
using System;
using System.Windows.Forms;
using elbeLix;
using Autofac;
using System.IO;
using WpfControls;
using jalvoTra.Interfaces;
using TeamsPresence.ViewModels;

namespace jalvoTra
{
    public class TeamsEmployeeListView : WpfForm<TeamsEmployeeListViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// While false, SetLayoutData only stores its argument in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Pending layout, applied and cleared once the view has loaded.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public TeamsEmployeeListView(IContainer container)
            : base(container)
        {

        }

        /// <summary>
        /// The search text is read before LoadData is awaited and rerun after it, so the search
        /// filters the freshly loaded rows.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);


            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            OnThemeChanged();
            // Set before the queued layout is applied so SetLayoutData passes it on instead of
            // queueing it again.
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            var searchText = RadProgram.Search;
            await ViewModel.LoadData();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        /// <summary>
        /// Returns an empty string without a view model or layout stream.
        /// </summary>
        public string GetLayoutData()
        {
            var layout = "";
            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new StreamReader(stream);
                    layout = reader.ReadToEnd();
                }
            }
            return layout;
        }

        /// <summary>
        /// After the view is ready, blank input is ignored; non-blank text is encoded as UTF-8 for
        /// the view model.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }

            else if (ViewModel != null)
            {
                if (!string.IsNullOrWhiteSpace(layoutData))
                {
                    var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    var stream = new MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }

        /// <summary>
        /// Disposes the components container only on explicit disposal, then calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "TeamsEmployeeListView";
        }
    }
}
