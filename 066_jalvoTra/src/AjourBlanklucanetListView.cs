/*
 * Hosts the view model in a WPF form; after the view loads it subscribes to events, applies the
 * theme, reapplies company state and reruns any pending search.
 */
using Autofac;
using Events;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WpfControls;


namespace jalvoTra
{
    public partial class AjourBlanklucanetListView : WpfForm<AjourBlanklucanetListViewModel>
    {
        public AjourBlanklucanetListView(Autofac.IContainer container) : base(container) { }
        
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            this.OnThemeChanged();

            // Captured before OnCompanyChanged runs, so the earlier search text is what gets
            // written back and searched.
            string search = RadProgram.Search;
            
            OnCompanyChanged();
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }
    }
}
