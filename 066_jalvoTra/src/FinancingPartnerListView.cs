/*
 * Hosts the financing partner list view model in a form and keeps a second, details view model in
 * step with the partner selected in the list. When the hosted view has loaded, the form subscribes
 * to the event sender, gives the list view model the signed-in user's ID and the current company,
 * applies any layout held back earlier, replays a stored search and creates the details
 * bootstrapper inside the details host. Layout text that arrives before loading finishes waits in
 * a field until the ready flag is set. Selection-changed messages for this view model type, and
 * the details window being shown, both push the selected partner into the details view model, but
 * only while the main window reports the details window open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using CustomerContracts;
using CustomerContracts.ViewModels;
using Autofac;

namespace jalvoTra
{
    public class FinancingPartnerListView : WpfForm<FinancingPartnerListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Drives the details view model shown in RadProgram.DetailsElementHost; it is null until
        /// OnBootStrapperViewLoaded or GetCustomToolWindowContent creates it, and each details
        /// update checks it for null first.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<FinancingPartnerDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Set only in OnBootStrapperViewLoaded; until then SetLayoutData stores its text in layout
        /// instead of handing it to the view model.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text received before the view was ready; it is applied and reset to null once
        /// loading completes.
        /// </summary>
        private string layout = null;

        public FinancingPartnerListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            // Runs the base load handling before this form uses ViewModel and EventSender.
            base.OnBootStrapperViewLoaded();
            // Subscribing lets the SelectionChangedEvent handler below receive messages from the
            // event sender.
            this.EventSender.Subscribe(this);
            if (this.ViewModel != null)
            {
                // Scopes the list to the signed-in user and current company; with a null ViewModel
                // this and the load-time handler are skipped.
                this.ViewModel.EmployeeId = jalvoTra.Helper.loginResult.UserLogin.ID;
                this.ViewModel.CompanyId = jalvoTra.Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            // The ready flag is already true, so SetLayoutData goes straight to the view model
            // instead of queueing again; clearing layout afterwards keeps the text from being
            // applied a second time.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // Writing the stored search text back and calling OnRefreshBySearchBox replays a
            // search entered before this list loaded; empty or whitespace text is skipped.
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            // Creates the details bootstrapper only if GetCustomToolWindowContent has not made one
            // yet; DetailsBootStrapperViewLoaded fills it once its view loads, and key presses in
            // it go to mdiChild_KeyDown_Input.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<FinancingPartnerDetailViewModel>(this.RadProgram.DetailsElementHost, (ILifetimeScope)jalvoTra.IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;

            }
        }


        /// <summary>
        /// Reads the view model's layout stream to the end as text; with no view model or no stream
        /// the result is an empty string.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutData = "";


            if (ViewModel != null)
            {
                Stream layoutStream = ViewModel.GetLayout();

                if (layoutStream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(layoutStream);
                    layoutData = reader.ReadToEnd();
                }
            }


            return layoutData;
        }

        /// <summary>
        /// Before loading finishes the text is only stored, replacing any earlier pending value;
        /// afterwards it is encoded as UTF-8 into a memory stream for the view model. Once ready,
        /// null, empty or whitespace text is not passed on.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null)
                {
                    if (!string.IsNullOrWhiteSpace(layoutData))
                    {
                        byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                        MemoryStream stream = new MemoryStream(byteArray);
                        ViewModel.SetLayout(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the details host at a fixed size and returns it as the tool window's content. When
        /// ToolWindowContent is set, each call builds a new details bootstrapper and replaces the
        /// one held in the field.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (this.RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<FinancingPartnerDetailViewModel>(RadProgram.DetailsElementHost, (ILifetimeScope)IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;

            }

            return this.RadProgram.DetailsElementHost;
        }



        /// <summary>
        /// Once the details view has loaded, it takes the list's theme, is translated and receives
        /// the selected partner, with its busy indicator raised around these steps.
        /// </summary>
        void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedFinancingPartner;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Brings the details up to date as soon as the details window is shown.
        /// </summary>
        public override void DetailsViewDisplayed()
        {

            ConfigValueChanged();
        }
        /// <summary>
        /// Copies the list's selected partner into the details view model. It returns early while
        /// the main window reports the details window closed, so changes made then reach the
        /// details only when DetailsViewDisplayed runs.
        /// </summary>
        public void ConfigValueChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedFinancingPartner;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Ignores messages whose ViewModelType is not exactly this form's view model runtime type.
        /// </summary>
        void Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            if (message.ViewModelType != this.ViewModel.GetType())
            {

                return;
            }
            ConfigValueChanged();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, before the base class
            // does its own cleanup.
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
            this.Text = "FinancingPartnerListView";
        }



        #endregion
        #endregion

    }
}
