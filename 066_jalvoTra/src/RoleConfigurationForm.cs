/*
 * Hosts a role view model in a form. Once its view has loaded, it runs the base load handling and
 * then the company-change handling.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using Events.Delegates;
using zalmenix.OCH.View;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WpfWinforms;
using RoleSystem.ViewModels;


namespace jalvoTra
{
    public class RoleConfigurationForm : WpfForm<RoleViewModel>
    {
        public RoleConfigurationForm(IContainer container) : base(container)
        {
            
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            
            OnCompanyChanged();

        }

       
    }
}
