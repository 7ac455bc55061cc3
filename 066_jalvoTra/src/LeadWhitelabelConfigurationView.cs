/*
 * Hosts the whitelabel configuration view model in a form. After the hosted view loads, it
 * subscribes to the event sender when one exists, awaits data loading and then applies the theme.
 * It reports unsaved changes from the tenant configuration's object state.
 */
using Caliburn.Micro;
using Events;
using Events.Delegates;
using zalmenix.OCH.View;
using Leads.ViewModels;
using System;
using System.ComponentModel;
using Telerik.WinControls;
using WebOrderModel;
using WpfControls;
using WpfWinforms;


namespace jalvoTra
{
    public class LeadWhitelabelConfigurationView : WpfForm<WhitelabelConfigurationViewModel>
    {
        private System.ComponentModel.IContainer components = null;

        public LeadWhitelabelConfigurationView(Autofac.IContainer container) : base(container)
        {
        }

        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if(EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            await ViewModel.LoadData();
            this.OnThemeChanged();
        } 

        internal void SyncPlannedAppointments()
        {
            // Does nothing when no view model is attached.
            ViewModel?.SyncPlannedAppointments();
        }

        public override bool HasChanges
        {
            // True when the view model or its tenant configuration is missing. Otherwise true for
            // any object state other than Unchanged.
            get => ViewModel != null && ViewModel.TenantConfig != null ? ViewModel.TenantConfig.ObjectState != WpfControls.Layout.ObjectState.Unchanged : true;
            set
            {
            }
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "WhitelabelConfigurationView";
        }
    }
}
