/*
 * Hosts a configuration view model whose data is loaded asynchronously when the view loads. The
 * company ID and the event handlers are set first; the theme, any deferred layout and the search
 * are applied only after LoadData and Translate finish. HasChanges is derived from the
 * configuration's object state, and the view model can close the form through its close event.
 * Layout text follows the same deferred store-then-apply scheme as the list forms.
 */
using Autofac;
using CustomerContracts.ViewModels;
using Events;
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Caliburn.Micro;
using Events.Delegates;

namespace jalvoTra
{
    public class WhitelabelContractConfigurationView : WpfForm<WhitelabelConfigurationViewModel>
    {
        private System.ComponentModel.IContainer components = null;

        public WhitelabelContractConfigurationView(IContainer container) 
            : base(container)
        {

        }

        /// <summary>
        /// async void: the caller regains control at the first await, so the code after LoadData,
        /// including setting bootStrapperIsReady, runs only once loading completes.
        /// </summary>
        protected async override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
                // Lets the view model close this form by raising CloseProgramEvent.
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

                await ViewModel.LoadData();
                ViewModel.Translate();
            }

            OnThemeChanged();

            // Set only after the awaited load, so layout text passed in while data is still
            // loading is stored and applied here.
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // Wait until ViewModel is loaded and then set search
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            var layoutData = "";
            if (ViewModel != null)
            {
                var data = ViewModel.GetLayout();
                if (data != null)
                {
                    StreamReader reader = new StreamReader(data);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        /// <summary>
        /// Stores the text until the view has loaded, then passes non-blank text to the view model
        /// as a UTF-8 memory stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// True whenever a view model exists and its configuration's ObjectState is anything other
        /// than Unchanged; assignments are ignored, so the value always comes from that state.
        /// </summary>
        public override bool HasChanges
        {
            get => ViewModel != null && ViewModel.Configuration.ObjectState != WpfControls.Layout.ObjectState.Unchanged;
            set { /* Do nothing */ }
        }

        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the components container when disposing and it exists, then lets the base form
        /// dispose.
        /// </summary>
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
            this.Text = "WhitelabelContractConfigurationView";
        }
    }
}
