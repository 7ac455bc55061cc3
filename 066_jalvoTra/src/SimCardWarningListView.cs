/*
 * Shows a SIM card warning list form that refreshes, tells its view model the view has loaded, and
 * restores the search box text once the bootstrapper view has loaded. Grid layout is exchanged as
 * text: GetLayoutData reads the view model's layout stream into a string, and SetLayoutData
 * encodes a string as UTF-8 into a stream for the view model, deferring this until loading is
 * done. Dispose releases the components container before the base disposal.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using Events;
using ErpService.Contracts.DTO;
using Telerik.WinControls;
using elbeLix;
using ButtonBar = WpfControls.ButtonBar;
using WpfControls;
using DevExpress.XtraGrid;
using Autofac.Core;
using Mobiles.ViewModels;

namespace jalvoTra
{
    public class SimCardWarningListView : WpfForm<SimCardWarningListViewModel>, ISupportLayoutSerialize
    {
        bool bootStrapperIsReady = false;
        string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SimCardWarningListView(IContainer container) : base(container)
        {
        }

        #region Event handers
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);
            this.OnThemeChanged();
            // Setting the flag first makes the replayed SetLayoutData call apply the layout rather
            // than store it again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;
            }
            this.OnThemeChanged();

            // The search text is read before OnRefresh and ViewModel.ViewLoaded, then written back
            // and rerun afterwards.
            var searchText = this.RadProgram.Search;
            this.OnRefresh();
            this.ViewModel.ViewLoaded();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                this.RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            var data = "";
            if (this.ViewModel != null)
            {
                // Grab the serialized stream from the viewmodel and read it
                var stream = this.ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader sr = new StreamReader(stream);
                    data = sr.ReadToEnd();
                }
            }

            return data;
        }

        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            // Empty or whitespace layout text is ignored, and the view model keeps its current
            // layout.
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);

                this.ViewModel.SetLayout(stream);
            }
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "SimCardWarningListView";
        }
    }
}
