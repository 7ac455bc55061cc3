/*
 * Form around the lead-campaign list view model. When WPF loading completes, it gives the view
 * model the current company and hooks its load-time and close events, the latter closing this
 * form. After the bootstrapper view loads, it subscribes to the event sender, applies any layout
 * stored before that point and reapplies search text. Layout is exchanged as text through the view
 * model's layout stream, and HasChanges always reports false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Translations;
using WebOrderModel;
using Autofac;
using Leads.ViewModels;
using elbeLix;
using System.IO;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI;
using Statistics.ViewModels;

namespace jalvoTra
{
    public class LeadCampaignListView : WpfForm<LeadCampaignListViewModel>, ISupportLayoutSerialize
    {

        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout handed to SetLayoutData before the bootstrapper view loaded; replayed and cleared
        /// once it has.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public LeadCampaignListView(Autofac.IContainer container) : base(container)
        {
        }


        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            OnThemeChanged();
            // Set before replaying stored layout so SetLayoutData applies it rather than storing
            // it again.
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();
            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }


        /// <summary>
        /// Returns layout as string data
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {

                // Returns an empty string when there is no view model or it hands back no stream;
                // otherwise the whole stream is read as text.
                var steam = ViewModel.GetLayout();
                if (steam != null)
                {
                    StreamReader reader = new StreamReader(steam);
                    output = reader.ReadToEnd();
                }
            }

            return output;
        }
        /// <summary>
        /// Set layout of data
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream inStr = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(inStr);
            }

        }

        public override bool HasChanges
        {
            // Always false, and assignments are ignored, so this form never reports unsaved
            // changes.
            get => false;
            set
            {
            }
        }


        /// <summary>
        /// Runs when the view model raises CloseProgramEvent, which WPF_LoadCompleted subscribes
        /// to.
        /// </summary>
        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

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
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "CampaignListView";
        }
    }
}
