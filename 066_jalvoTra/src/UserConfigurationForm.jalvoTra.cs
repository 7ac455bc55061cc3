/*
 * Hosts the user view model in a WinForms form and runs the form's OnCompanyChanged once the base
 * view-load handling has finished.
 */
using Autofac;
using RoleSystem.ViewModels;

namespace jalvoTra
{
    public class UserConfigurationForm : WpfForm<UserViewModel>
    {
        public UserConfigurationForm(IContainer container)
            : base(container)
        {

        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.OnCompanyChanged();
        }
    }
}
