/*
 * Master list form for phone automations that also drives a separate details pane. When the
 * bootstrapper loads the view, the form sets the user and company on the list view model, applies
 * the theme, any deferred layout and any search text, and then creates a second bootstrapper that
 * shows PhoneAutomationDetailListViewModel in RadProgram.DetailsElementHost. Selection-changed
 * events for this list's view model type copy SelectedPhoneAutomation into the details view model,
 * but only while the main details window is open. An OpenPageEvent that targets the detail view
 * model and carries an OpenPhoneAutomationDetail opens a WPF form for that view model, passing the
 * payload as its data parameter.
 */
using Autofac;
using CommonDTO;
using Events;
using PhoneActionAutomations.Models;
using PhoneActionAutomations.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;

namespace jalvoTra
{
    public class PhoneAutomationListView : WpfForm<PhoneAutomationListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<SelectionChangedEvent>, Caliburn.Micro.IHandle<OpenPageEvent>
    {
        /// <summary>
        /// Bootstrapper for the details pane. It is created on the first load, or by
        /// GetCustomToolWindowContent when tool window content exists. The details handlers do
        /// nothing while it or its view model is null.
        /// </summary>
        protected WinformsCaliburnBootstrapper<PhoneAutomationDetailListViewModel> detailsBootStrapper;
        /// <summary>
        /// While this flag is false, SetLayoutData only stores its argument. It turns true during
        /// OnBootStrapperViewLoaded.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text received before the view was ready. It is applied and then cleared in the
        /// load callback.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public PhoneAutomationListView(Autofac.IContainer container)
                                : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            this.EventSender.Subscribe(this);

            if (this.ViewModel != null)
            {
                this.ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            this.OnThemeChanged();

            // The flag must be set before SetLayoutData is called, or that call would only store
            // the text again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;
            }

            this.OnThemeChanged();

            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            // The null check means this callback builds the details bootstrapper only if the field
            // is still empty, so a repeated load does not create a second one.
            if (this.detailsBootStrapper == null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<PhoneAutomationDetailListViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                // Key presses in the details view are passed to mdiChild_KeyDown_Input.
                this.detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        public string GetLayoutData()
        {
            var layoutXml = "";

            if (this.ViewModel != null)
            {
                var itemsStream = this.ViewModel.GetLayout();
                if (itemsStream != null)
                {
                    var sr = new StreamReader(itemsStream);
                    layoutXml = sr.ReadToEnd();
                }
            }

            return layoutXml;
        }
        public void SetLayoutData(string layoutData)
        {
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(buffer);
                this.ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Makes the details host visible with fixed sizing and returns it as the tool window
        /// content. When RadProgram has tool window content, this builds a fresh details
        /// bootstrapper into that host and replaces whatever the field held before.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            this.RadProgram.DetailsElementHost.Visible = true;
            this.RadProgram.DetailsElementHost.AutoSize = false;
            /*
             RadProgram fr WPFWrapper shall not be used.
             RadProgram frr winforms shall beused because the content is a winforms host containing winforms control in this case.
             RadProgram in wpf wrapper does not have such control as DetailsElementHost,
             */
            if (this.RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<PhoneAutomationDetailListViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Nothing happens until the details view model exists.
            if (this.detailsBootStrapper?.ViewModel != null)
            {
                // The busy indicator is shown while the theme, list reference, translation and
                // selection are assigned, and it is hidden again afterwards.
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                // The details view model gets a direct reference to the list view model.
                this.detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                // The details pane starts on the automation that is currently selected in the
                // list.
                this.detailsBootStrapper.ViewModel.SelectedConfigValue = this.ViewModel.SelectedPhoneAutomation;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            // Brings the details pane up to date with the current selection when it is shown.
            this.ConfigValueChanged();
        }

        public void ConfigValueChanged()
        {
            // While the details window is closed, nothing is pushed. DetailsViewDisplayed calls
            // this method when the window appears, so the pane catches up then.
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            // This also returns when the details bootstrapper has not been created yet or its view
            // has not loaded.
            if (this.detailsBootStrapper?.ViewModel == null)
                return;

            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            this.detailsBootStrapper.ViewModel.SelectedConfigValue = this.ViewModel.SelectedPhoneAutomation;
            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;            
        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Events for other view model types are ignored, so only this list's selection updates
            // the details pane.
            if (message.ViewModelType != this.ViewModel.GetType())
                return;

            ConfigValueChanged();
        }

        void Caliburn.Micro.IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            // Only events that target the detail view model are handled here.
            if (message.ViewModelType != typeof(PhoneAutomationDetailViewModel))
                return;

            // A payload of any other type stops the handler, so the parameter below is never null.
            if (!(message.Selected is OpenPhoneAutomationDetail))
                return;

            // The payload is passed under FormParameterNames.Data, which is the key
            // PhoneAutomationDetailView reads in its load callback.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { FormParameterNames.Data, message.Selected as OpenPhoneAutomationDetail}
            };
            RadMain.Instance.OpenWpfForm(typeof(PhoneAutomationDetailViewModel), parameters);
        }

        public override bool HasChanges
        {
            // True when any automation's ObjectState is not Unchanged. An empty list gives false.
            // The setter discards assigned values.
            get { return this.ViewModel.PhoneAutomations.Any(m => m.ObjectState != ObjectState.Unchanged); }
            set { }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless InitializeComponent has run. In that case only the base
            // disposal occurs.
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
            this.Text = "PhoneAutomationListView";
        }
        #endregion
    }
}
