/*
 * Hosts a personal-access-token view model in a WinForms form. When the bootstrapper reports that
 * the view has loaded, the form assigns the signed-in user's ID, subscribes to events if an event
 * sender exists, and applies the theme, any deferred layout and any pending search text.
 * GetLayoutData always returns an empty string, so layout only flows into the view model, never
 * out of it.
 */
using PersonalAccessTokens.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public class PersonalAccessTokensView : WpfForm<PersonalAccessTokenViewModel>
    {
        /// <summary>
        /// This flag turns true in OnBootStrapperViewLoaded, after the theme is first applied.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text that SetLayoutData received before the view was ready.
        /// OnBootStrapperViewLoaded applies it once the flag is set.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public PersonalAccessTokensView(Autofac.IContainer container)
                                : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (this.ViewModel != null)
            {
                // The user ID is read from the login result, so a user must already be signed in
                // when the view loads.
                this.ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
            }

            // Because the event sender is null-checked here, a missing sender skips the
            // subscription instead of throwing.
            if (this.EventSender != null)
                this.EventSender.Subscribe(this);

            if (this.ViewModel != null)
            {
                var projectFilter = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
            }

            this.OnThemeChanged();

            // This assignment must come before the SetLayoutData call below, or that call would
            // just store the text again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
            }

            this.OnThemeChanged();

            // A non-blank search text is written back and used to refresh the view.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        public string GetLayoutData()
        {
            // No layout is read from the view model, so callers always get the empty string.
            var layoutXml = "";

            return layoutXml;
        }
        public void SetLayoutData(string layoutData)
        {
            // Until the bootstrapper is ready the text is only stored and nothing more happens in
            // this method.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // The text is converted to UTF-8 bytes in a memory stream for the view model's
                // SetLayout. Blank text or a missing view model is ignored.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(buffer);
                this.ViewModel.SetLayout(stream);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless InitializeComponent has run, and then only the base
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
            this.Text = "PersonalAccessTokensView";
        }

        #endregion
    }
}
