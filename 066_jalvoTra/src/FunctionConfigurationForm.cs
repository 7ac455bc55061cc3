/*
 * Hosts the function view model in a form and, once the bootstrapper view has loaded, runs the
 * base load handling and then the company-change handling.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using RoleSystem.ViewModels;
using Serilog;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;

namespace jalvoTra
{
    public class FunctionConfigurationForm : WpfForm<FunctionViewModel>
    {
        public FunctionConfigurationForm(IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            OnCompanyChanged();
        }
    }
}
