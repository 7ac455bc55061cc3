/*
 * Hosts the reseller call log list view model in a WinForms window. After the bootstrapped view
 * loads, it subscribes to the event aggregator, passes the form's filters and the current company
 * to the view model, applies a layout that arrived early and reruns any pending search. Layout
 * text passes through GetLayoutData and SetLayoutData, which hold it in a field until the
 * bootstrapper is ready. A SaveDoneEvent either closes the window or asks the ribbon class to
 * refresh its form state.
 */
using Caliburn.Micro;
using Events;
using ResellerPBXStatus.Presentations;
using ResellerPBXStatus.ViewModels;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using WinForms = System.Windows.Forms;
using Autofac;

namespace jalvoTra
{
    public class ResellerCallLogListView : WpfForm<ResellerCallLogListViewModel>, IHandle<SaveDoneEvent>
    {
        private System.ComponentModel.IContainer components = null;

        public ResellerCallLogListView(Autofac.IContainer container) : base(container)
        {

        }

        #region Set ViewModel Data

        /// <summary>
        /// Wait until bootstrapper is ready for loading layout
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// The ready flag is raised before the buffered layout is replayed, so SetLayoutData then
        /// applies it and does not buffer it again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender?.Subscribe(this);

            if (ViewModel != null)
            {
                // Filters become a dictionary from Identity to their string values; two filters
                // with the same Identity would make ToDictionary throw an ArgumentException.
                var d = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = d;
                ViewModel.CompanyId = Helper.CurrentCompany;

            }


            OnThemeChanged();

            bootStrapperIsReady = true;

            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);

                layout = null;
            }

            OnThemeChanged();

            // A non-blank search already in the search box is written back and used to refresh the
            // list.
            var search = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;

                OnRefreshBySearchBox(search);
            }
        }

        /// <summary>
        /// Layout Sent after window is shown
        /// </summary>
        private new string layout = null;

        /// <summary>
        /// Get the Actual Datagrid Layout.
        /// If none exist, it will return blank
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            // Returns an empty string when there is no view model or GetLayout yields no stream.
            string result = "";
            if (ViewModel != null)
            {
                var layoutStream = ViewModel.GetLayout();
                if (layoutStream != null)
                {
                    var reader = new StreamReader(layoutStream);
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }

        /// <summary>
        /// Set Layout Configuration
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            // Before the bootstrapper is ready only the latest value is kept. After that, a
            // non-blank layout is encoded as UTF-8 and passed on as a memory stream.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(bytes);
                ViewModel.SetLayout(stream);
            }
        }

        #endregion

        #region Form Functions

        /// <summary>
        /// Clears the change flag first; the window then closes when the event carries no save
        /// details or asks to close on success, and otherwise the ribbon class is told to refresh.
        /// </summary>
        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            HasChanges = false;

            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnOpenForm();
            }
        }

        /// <summary>
        /// The getter always reports no changes; the setter still passes its value on to the base
        /// form.
        /// </summary>
        public override bool HasChanges
        {
            get { return false; }
            set { base.HasChanges = value; }
        }

        #endregion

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
            AutoScaleMode = WinForms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "ResellerCallLogListView";
        }
    }
}
