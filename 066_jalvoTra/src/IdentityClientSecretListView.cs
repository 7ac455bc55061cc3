/*
 * Hosts the identity client secret list view model. When its view loads, the form subscribes to
 * events, applies the theme, runs the company-changed handling, and reapplies any text from the
 * shared search box.
 */
namespace jalvoTra
{
    using Autofac;
    using Caliburn.Micro;
    using IdentityWPF.ViewModels;

    public partial class IdentityClientSecretListView : WpfForm<IdentityClientSecretListViewModel>
    {
        public IdentityClientSecretListView(IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            // Read before OnCompanyChanged and written back afterwards.
            var searchText = RadProgram.Search;
            OnCompanyChanged();

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }
    }
}
