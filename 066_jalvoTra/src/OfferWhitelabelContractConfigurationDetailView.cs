/*
 * Hosts a single whitelabel contract configuration in a form. It takes the company id from the
 * form parameters when they carry offer data, and loads the data before finishing the base load.
 * Layout text given before the hosted view loads is kept and applied in OnBootStrapperViewLoaded.
 */
using Autofac;
using OfferSystem.Models;
using System.IO;
using System.Text;
using WpfControls;

namespace jalvoTra
{
    public partial class OfferWhitelabelContractConfigurationDetailView : WpfForm<OfferSystem.ViewModels.WhitelabelContractConfigurationDetailViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Set in OnBootStrapperViewLoaded; decides whether SetLayoutData applies its input or
        /// stores it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public OfferWhitelabelContractConfigurationDetailView(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Because the method is async void, it returns to its caller at the await, and
        /// base.WPF_LoadCompleted runs only after LoadData completes.
        /// </summary>
        public async override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            // The company id set above is replaced by the one in the Data parameter when that
            // parameter exists.
            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(FormParameterNames.Data, out var dataParam) == true)
                {
                    OpenOfferData data = dataParam as OpenOfferData;
                    ViewModel.CompanyId = data.CompanyId;
                }
            }
            await ViewModel.LoadData();
            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {
                Stream stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader sr = new StreamReader(stream);
                    output = sr.ReadToEnd();
                }
            }
            return output;
        }

        public void SetLayoutData(string layoutData)
        {
            // Layout arriving before load is stored and applied later; the last stored text wins.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var configBytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(configBytes);
                ViewModel.SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // Checks one object rather than a list: a missing view model or configuration
                // reads as changed, and otherwise any state other than Unchanged does.
                return ViewModel != null && ViewModel.WhitelabelContractConfig != null ? ViewModel.WhitelabelContractConfig.ObjectState != WpfControls.Layout.ObjectState.Unchanged : true;
            }
            set { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }
    }
}
