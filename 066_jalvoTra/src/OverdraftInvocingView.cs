/*
 * Hosts an overdraft-invoicing view model inside a WinForms form. When the bootstrapper reports
 * that the view has loaded, the form gives the view model the signed-in user's ID and the current
 * company, hooks the load-time event, and then applies the theme, any deferred layout and any
 * pending search text. Layout text that arrives before that callback is kept in a field and
 * applied during it, so SetLayoutData can be called at any time. The two invoice commands only
 * await the view model and do nothing else.
 */
using Autofac;
using ContractRating.Contracts;
using CustomerContracts.ViewModels;
using Events;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class OverdraftInvocingView : WpfForm<OverdraftInvocingViewModel>
    {
        /// <summary>
        /// This flag turns true only near the end of OnBootStrapperViewLoaded. While it is false,
        /// SetLayoutData stores its argument instead of applying it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds layout text that was received before the view was ready. It is cleared after being
        /// applied, so a later load does not apply it again.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public OverdraftInvocingView(Autofac.IContainer container)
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
            // the text again and return.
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
                // The search text is written back unchanged and then used to refresh the view.
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            var layoutXml = "";

            if (this.ViewModel != null)
            {
                // If there is no view model or no layout stream, the result stays the empty
                // string.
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
                // The layout text is encoded as UTF-8 and wrapped in a memory stream, which is the
                // form that the view model's SetLayout takes.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(buffer);
                this.ViewModel.SetLayout(stream);
            }
        }

        public async Task CreateInvoices()
        {
            // There is no ViewModel check here, unlike in the layout methods, so the view model
            // must already exist when this is called.
            await this.ViewModel.CreateInvoices();
        }

        public async Task DeleteInvoicePeriod()
        {
            // As with CreateInvoices, this goes straight to the view model without checking it
            // first.
            await this.ViewModel.DeleteInvoicePeriod();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless InitializeComponent has run. In that case only the base
            // disposal happens.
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
            this.Text = "OverdraftInvocingView";
        }
        #endregion
    }
}
