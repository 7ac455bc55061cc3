/*
 * Hosts the view model for employees not yet migrated to identity in a form, with layout saving
 * and restoring but no details pane. Once the hosted view has loaded, the form subscribes to the
 * event sender, gives the view model the signed-in user's ID and current company, applies any
 * layout held back earlier and replays a stored search. Layout text that arrives before loading
 * waits in a field until the ready flag is set, and Excel export is switched off for this list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using CustomerContracts;
using Autofac;
using IdentityWPF.ViewModels;

namespace jalvoTra
{
    public class IdentityEmployeeNotMigratedView : WpfForm<IdentityEmployeeNotMigratedViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Turned on in the load handler; until then SetLayoutData keeps its text in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text waiting for loading to finish; reset to null after it is applied.
        /// </summary>
        private string layout = null;

        public IdentityEmployeeNotMigratedView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);
            if (this.ViewModel != null)
            {
                // Skipped with a null ViewModel, which also leaves the load-time handler
                // unattached.
                this.ViewModel.EmployeeId = jalvoTra.Helper.loginResult.UserLogin.ID;
                this.ViewModel.CompanyId = jalvoTra.Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            // SetLayoutData takes its ready branch here; clearing the field stops the text being
            // applied twice.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // Replays a non-blank search entered before the list loaded.
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

        }


        /// <summary>
        /// Returns the layout stream read fully as text, or an empty string when the view model or
        /// the stream is missing.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutData = "";


            if (ViewModel != null)
            {
                Stream layoutStream = ViewModel.GetLayout();

                if (layoutStream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(layoutStream);
                    layoutData = reader.ReadToEnd();
                }
            }


            return layoutData;
        }

        /// <summary>
        /// Stores the text while not ready, overwriting any earlier value; afterwards non-blank
        /// text goes to the view model as a UTF-8 memory stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null)
                {
                    if (!string.IsNullOrWhiteSpace(layoutData))
                    {
                        byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                        MemoryStream stream = new MemoryStream(byteArray);
                        ViewModel.SetLayout(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Always returns true, turning off Excel export for this list; grouped export is turned
        /// off below in the same way.
        /// </summary>
        public override bool DisableExportToExcel { get => true; }

        public override bool DisableExportToExcelGrouping { get => true; }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing explicitly.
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
            this.Text = "IdentityEmployeeNotMigratedView";
        }



        #endregion
        #endregion

    }
}
