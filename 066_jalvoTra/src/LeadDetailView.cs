/*
 * Opens one lead's detail view model in a form. The lead id comes from the form's Data parameter,
 * the data loads asynchronously, and unsaved edits are reported through HasChanges.
 */
using Autofac;
using Events.Extensions;
using Leads.ViewModels;
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WPFDialogs;

namespace jalvoTra
{
    public partial class LeadDetailView : WpfForm<LeadDetailViewModel>
    {
        public LeadDetailView(IContainer container)
            : base(container)
        {

        }

        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (this.EventSender != null)
            {
                this.EventSender.Subscribe(this);
            }
            this.ViewModel.CompanyId = this.companyId;
            if (this.ViewModel != null && this.Parameters != null)
            {
                if (this.Parameters.TryGetValue(FormParameterNames.Data, out var dataParam))
                {
                     // The parameter is converted with ToString and int.Parse. A value "42" sets
                     // LeadId to 42, while text that is not an integer throws FormatException.
                     this.ViewModel.LeadId = int.Parse(dataParam.ToString());
                }

            }

            // Runs after LeadId is set, so the load uses the id taken from the parameters.
            await this.ViewModel.LoadData();
            base.OnThemeChanged();
        }

        public override bool HasChanges 
        {
            // Any detail row whose ObjectState is not 0 counts as a change. With no view model or
            // no details, the getter reports true.
            get => (this.ViewModel != null && this.ViewModel.LeadDetails != null) ? this.ViewModel.LeadDetails.Any(x => x.ObjectState != 0) : true;
            set { }
        }

    }
}
