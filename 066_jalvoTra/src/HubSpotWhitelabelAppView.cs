/*
 * Hosts a whitelabel app view model inside a form and carries its layout as text. Once the hosted
 * view has loaded, OnBootStrapperViewLoaded sets the company, wires the load-time and close
 * events, and awaits data loading and translation. It then marks the form ready and applies any
 * layout that SetLayoutData stored before that point. GetLayoutData and SetLayoutData turn the
 * view model's layout stream into a string and back.
 */
using HubSpot.ViewModels;
using WpfWinforms;
using jalvoTra;
using Autofac;
using Caliburn.Micro;
using Events;
using Events.Delegates;
using zalmenix.OCH.View;

using System.Windows.Forms;

using WpfControls;
using Telerik.WinControls;
using System.Drawing;

using System.IO;
using System;


namespace jalvoTra
{
    public class HubSpotWhitelabelAppView : WpfForm<WhitelabelAppViewModel>
    {
        /// <summary>
        /// Stays false until the hosted view has loaded. While it is false, SetLayoutData only
        /// stores its input in layout and does not touch the view model.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds the latest layout passed in before load. A later call overwrites it, and it is
        /// cleared once replayed.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public HubSpotWhitelabelAppView(IContainer container) : base(container)
        {
        }

        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);
            if (ViewModel != null)
            {                
                ViewModel.CompanyId = Helper.CurrentCompany;

                ViewModel.ShowLoadedEvent += ShowLoadTime;
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

                // Because of this await, the ready flag is set only after loading completes. Until
                // then, SetLayoutData keeps deferring.
                await ViewModel.LoadData();
                ViewModel.Translate();
            }

            this.OnThemeChanged();
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }      

        public string GetLayoutData()
        {
            // Returns an empty string, not null, when there is no view model or it gives no
            // stream.
            string result = "";
            if (ViewModel != null)
            {
                Stream layoutStream = ViewModel.GetLayout();
                if(layoutStream != null)
                {
                    StreamReader reader = new StreamReader(layoutStream);
                    result = reader.ReadToEnd();
                }
                
            }
            return result;
        }

        public void SetLayoutData(string layoutData)
        {
            // Example: SetLayoutData("abc") before load stores "abc" and returns. On load it runs
            // again with the flag set, and the text is encoded as UTF-8 and handed to SetLayout as
            // a MemoryStream.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] layoutDataByte = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream memoryStream = new MemoryStream(layoutDataByte);
                ViewModel.SetLayout(memoryStream);
            }
        }

        public override bool HasChanges { 
            // Reports no changes when no view model is attached.
            get => ViewModel != null ? ViewModel.HasChanges : false; 
            set { } // Keine Änderungen für diese Klasse
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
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
            this.Text = "WhitelabelAppView";
        }
    }

    
    
}
