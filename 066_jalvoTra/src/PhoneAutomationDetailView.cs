/*
 * Hosts the detail view model for a single phone automation. When the bootstrapper loads the view,
 * the form sets the company, hooks the load-time and close events, and translates. It then reads
 * the OpenPhoneAutomationDetail passed in Parameters under FormParameterNames.Data to choose which
 * automation and employee to show. It awaits LoadData before applying the theme, any deferred
 * layout and any search text. HasChanges reports the view model's own flag, so the host sees any
 * edits that are still pending.
 */
using Autofac;
using CommonDTO;
using Events;
using PhoneActionAutomations.Models;
using PhoneActionAutomations.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class PhoneAutomationDetailView : WpfForm<PhoneAutomationDetailViewModel>
    {
        private bool bootStrapperIsReady = false;
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public PhoneAutomationDetailView(Autofac.IContainer container)
                                : base(container)
        {
        }

        /// <summary>
        /// The method is async void so it can await LoadData. Everything after the await, including
        /// setting the ready flag, runs only once loading finishes, and the caller does not wait
        /// for it.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            
            this.EventSender.Subscribe(this);

            if (this.ViewModel != null)
            {                
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
                this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                this.ViewModel.Translate();
            }            

            if (this.ViewModel != null && this.Parameters != null)
            {
                // The IDs are assigned only when the data key is present. A missing key leaves
                // them as they were.
                if (this.Parameters.TryGetValue(FormParameterNames.Data, out object data))
                {
                    // The as cast yields null for any other type, and the ?? operators then set
                    // both IDs to 0. For example, if the data is a string, then PhoneAutomationId
                    // = 0 and SelectedEmployeeId = 0.
                    OpenPhoneAutomationDetail openData = data as OpenPhoneAutomationDetail;

                    this.ViewModel.PhoneAutomationId=  openData?.PhoneAutomationId ?? 0;
                    this.ViewModel.SelectedEmployeeId = openData?.EmployeeId ?? 0;
                }
            }

            // LoadData is awaited after the IDs are assigned, so they are in place when loading
            // starts.
            await this.ViewModel.LoadData();

            this.OnThemeChanged();

            // The form is marked ready only after loading. SetLayoutData calls made during the
            // await are stored and then applied just below.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                // The deferred text is cleared so it is applied only once.
                this.layout = null;
            }

            this.OnThemeChanged();

            var searchText = this.RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // The search text is written back unchanged and then used to refresh the view.
                this.RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            var layoutXml = "";

            if (this.ViewModel != null)
            {
                // If there is no view model or no layout stream, the result is the empty string.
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
                // The text becomes a UTF-8 memory stream for the view model's SetLayout. Blank
                // text or a missing view model does nothing.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(buffer);
                this.ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// The value is read from the view model and is false when there is no view model. The
        /// setter discards anything assigned to it.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (this.ViewModel != null)
                    return this.ViewModel.HasChanges;
                return false;
            }
            set
            {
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
            // components is null unless InitializeComponent has run, and then only the base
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
            this.Text = "PhoneAutomationDetailView";
        }
        #endregion
    }
}
