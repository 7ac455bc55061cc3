// Translation.Services.Client is referenced under an alias: its root namespace "Translation"
// would hide Translations.Translation from the rest of this program.
extern alias TranslationServicesClient;
using Architecture.Contracts;
using Autofac;
using BackendService.OCH.Configurations;
using BackendService.WCF.Client;
using BackendService.WCF.DataService.Contracts;
using zalmenix.OCH.ViewModels.Transport;

namespace jalvoTra
{
    /// <summary>
    /// The OCH porting details of a number range, opened from the DDI ribbon with the selected
    /// number; hosts formsPortings on a PortingsViewModel that is searched at once.
    /// </summary>
    public class frmOCHPortings : mdiChild
    {
        private zalmenix.OCH.View.Transport.formsPortings formsPortings1;
        private System.ComponentModel.IContainer components = null;

        public frmOCHPortings(string number, string toNumber)
        {
            InitializeComponent();
            // Closing the embedded view closes this hosting child form.
            formsPortings1.onClose = Close;

            var viewModel = CreateViewModel();
            viewModel.Number = number;
            viewModel.ToNumber = toNumber;
            formsPortings1.ViewModel = viewModel;
            viewModel.RefreshCommand.Execute(null);
        }

        /// <summary>
        /// Taken from the container when it is registered there; otherwise built from the
        /// container's services, falling back to this program's CommonInfo and a WCF factory on the
        /// OCH service configuration under the session's user. No view model translates through the translator, so it may
        /// be null.
        /// </summary>
        private static PortingsViewModel CreateViewModel()
        {
            var container = IOC.diContainer;
            var viewModel = container?.ResolveOptional<PortingsViewModel>();
            if (viewModel != null)
                return viewModel;

            var commonInfo = container?.ResolveOptional<ICommonInfo>() ?? new CommonInfo();
            var translator = container?.ResolveOptional<TranslationServicesClient::Translation.Services.Client.ITranslationClient>();
            var serviceFactory = container?.ResolveOptional<IWCFServiceFactory>()
                ?? new WCFServiceFactory(new IWCFFactoryConfiguration[] { new OCHServiceConfiguration() }, new WCFUser());
            return new PortingsViewModel(commonInfo, translator, serviceFactory);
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
            this.formsPortings1 = new zalmenix.OCH.View.Transport.formsPortings();
            // 
            // formsPortings1
            // 
            this.formsPortings1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.formsPortings1.Location = new System.Drawing.Point(13, 13);
            this.formsPortings1.Name = "formsPortings1";
            this.formsPortings1.Size = new System.Drawing.Size(659, 437);
            this.formsPortings1.TabIndex = 0;
            // 
            // frmOCHPortings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.formsPortings1);
            this.Name = "frmOCHPortings";
            this.Text = "frmOCHPortings";
            this.ResumeLayout(false);

        }
    }
}
