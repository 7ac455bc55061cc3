/*
 * Hosts the phone-automation action-log view model in a WinForms form. When the bootstrapper loads
 * the view, the form sets the current company, hooks the load-time and close events, and asks the
 * view model to translate itself. It then applies the theme, any deferred layout and any pending
 * search text. The view model can close this form by raising its close event. Layout moves between
 * callers and the view model as text, which is converted to and from streams.
 */
using Autofac;
using CommonDTO;
using Events;
using PhoneActionAutomations.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class PhoneAutomationActionLogListView : WpfForm<ActionLogListViewModel>
    {
        /// <summary>
        /// While this flag is false, SetLayoutData only stores its argument. It turns true during
        /// OnBootStrapperViewLoaded.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text received too early. It is applied and then cleared once the view is ready.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public PhoneAutomationActionLogListView(Autofac.IContainer container)
                                : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            this.EventSender.Subscribe(this);

            if (this.ViewModel != null)
            {                
                // Only the company is assigned here; this view does not set a user ID.
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
                // This lets the view model close the hosting form through
                // ViewModel_CloseProgramEvent.
                this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                this.ViewModel.Translate();
            }

            this.OnThemeChanged();

            // The flag must be set first, or the SetLayoutData call below would store the text
            // again instead of applying it.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                // Clearing the field stops the same layout from being applied a second time.
                this.layout = null;
            }

            this.OnThemeChanged();

            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                // The search text is written back unchanged before the view is refreshed with it.
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            var layoutXml = "";

            if (this.ViewModel != null)
            {
                // An empty string is returned when there is no view model or when the view model
                // gives no stream.
                var itemsStream = this.ViewModel.GetLayout();
                if (itemsStream != null)
                {
                    var sr = new StreamReader(itemsStream);
                    layoutXml = sr.ReadToEnd();
                }
            }

            return layoutXml;
        }
        public void SetLayoutData(string layoutData)
        {
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // Layout text is turned into a UTF-8 memory stream because SetLayout takes a
                // stream. Blank text does nothing.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(buffer);
                this.ViewModel.SetLayout(stream);
            }
        }

        private void ViewModel_CloseProgramEvent()
        {
            // Closes this form in response to the view model's close event.
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless InitializeComponent has run, in which case only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "PhoneAutomationActionLogListView";
        }
        #endregion
    }
}
