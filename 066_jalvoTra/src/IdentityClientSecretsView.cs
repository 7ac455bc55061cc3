/*
 * Hosts the identity client secrets list view model in a form and keeps a details view model
 * showing the client secret selected in the list. When the hosted view has loaded, the form
 * subscribes to events, gives the list the signed-in user's ID and current company, applies a
 * layout that arrived early, replays a stored search and creates the details bootstrapper inside
 * the details host. Until the ready flag is set, incoming layout text is kept in a field.
 * Selection-changed messages for this view model type, and the details window being shown, both
 * copy the selected secret into the details view model while the main window reports the details
 * window open.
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
using Autofac;
using IdentityWPF.ViewModels;

namespace jalvoTra
{
    public class IdentityClientSecretsView : WpfForm<IdentityClientSecretsViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Drives the details view model shown in RadProgram.DetailsElementHost; each use checks it
        /// and its view model for null.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<IdentityClientSecretsDetailsViewModel> detailsBootStrapper;
        /// <summary>
        /// Set in the load handler; before that SetLayoutData only stores layout text.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds layout text received before loading, cleared once it has been applied.
        /// </summary>
        private string layout = null;

        public IdentityClientSecretsView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            // Needed for the SelectionChangedEvent handler below to receive messages.
            this.EventSender.Subscribe(this);
            if (this.ViewModel != null)
            {
                // With a null ViewModel these assignments and the load-time handler are skipped.
                this.ViewModel.EmployeeId = jalvoTra.Helper.loginResult.UserLogin.ID;
                this.ViewModel.CompanyId = jalvoTra.Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            // Applies queued layout through the ready branch of SetLayoutData, then clears it so
            // it is not reapplied.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // A non-blank search entered before loading is written back and rerun through
            // OnRefreshBySearchBox.
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            // Creates the details bootstrapper only if none exists yet; its load event fills the
            // details and its key presses go to mdiChild_KeyDown_Input.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<IdentityClientSecretsDetailsViewModel>(this.RadProgram.DetailsElementHost, (ILifetimeScope)IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;

            }
        }


        /// <summary>
        /// Reads the view model's layout stream fully into a string; the result is empty when there
        /// is no view model or no stream.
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
        /// While not ready, the text replaces any earlier pending value; once ready, non-blank text
        /// is encoded as UTF-8 into a memory stream for the view model.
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
        /// Shows the details host at a fixed size and returns it; whenever ToolWindowContent is
        /// set, a new details bootstrapper replaces the stored one.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (this.RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<IdentityClientSecretsDetailsViewModel>(RadProgram.DetailsElementHost, (ILifetimeScope)IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;

            }

            return this.RadProgram.DetailsElementHost;
        }



        /// <summary>
        /// Sets theme and list reference before translating the details view, then assigns the
        /// selected client secret.
        /// </summary>
        void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.SelectedValue = ViewModel.SelectedClientSecret;
            }
        }

        /// <summary>
        /// Brings the details up to date when the details window is shown.
        /// </summary>
        public override void DetailsViewDisplayed()
        {

            ValueChanged();
        }
        /// <summary>
        /// Copies the selected client secret into the details view model, but returns at once while
        /// the main window reports the details window closed.
        /// </summary>
        public void ValueChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.SelectedValue = ViewModel.SelectedClientSecret;
            }
        }

        /// <summary>
        /// Only messages whose ViewModelType equals this form's view model runtime type lead to a
        /// refresh.
        /// </summary>
        void Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            if (message.ViewModelType != this.ViewModel.GetType())
            {

                return;
            }
            ValueChanged();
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
            // Designer components are released only on explicit disposal, then the base class
            // cleans up.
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
            this.Text = "IdentityClientSecretsView";
        }



        #endregion
        #endregion

    }
}
