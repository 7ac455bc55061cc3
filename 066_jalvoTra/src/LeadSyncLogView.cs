/*
 * Hosts the lead sync log view model in a form and saves and restores its layout as text.
 * WPF_LoadCompleted passes the current company to the view model and hooks its load-time and close
 * events. OnBootStrapperViewLoaded registers with EventSender, marks the form ready, applies a
 * layout stored earlier and reruns the program's search text. SetLayoutData defers work until that
 * readiness flag is set.
 */
using System;
using System.IO;

namespace jalvoTra
{
    public class LeadSyncLogView : WpfForm<Leads.ViewModels.LeadSyncLogViewModel>
    , ISupportLayoutSerialize

    {
        #region Constructors
        /// <summary>
        /// False until OnBootStrapperViewLoaded runs; until then SetLayoutData only stores its
        /// argument.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text that arrived before the view loaded. Only the latest value is kept, and it
        /// is cleared after being applied.
        /// </summary>
        private string layout = null;
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="container"></param>
        public LeadSyncLogView(Autofac.IContainer container) : base(container)
        {
        }

        #region BaseForm Overloads
        /// <summary>
        /// Load datasource 
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        /// <summary>
        /// Anything after the bootstrapper is finished loading.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            // Set before replaying the stored layout so that SetLayoutData applies it rather than
            // storing it again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;

            }

            this.OnThemeChanged();
            // Reapplies search text already held by RadProgram so the loaded log starts filtered
            // by it.
            string categoriesItemSearch = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(categoriesItemSearch))
            {
                RadProgram.Search = categoriesItemSearch;
                this.OnRefreshBySearchBox(categoriesItemSearch);
            }
        }
        #endregion
        #region Layout

        /// <summary>
        /// Returns the view model's layout stream read fully as text. The result is empty when
        /// there is no view model or the stream is null.
        /// </summary>
        public string GetLayoutData()
        {
            string layout = "";
            if (ViewModel != null)
            {
                Stream resultLayout = ViewModel.GetLayout();
                if (resultLayout != null)
                {
                    StreamReader sr = new StreamReader(resultLayout);
                    layout = sr.ReadToEnd();
                }
            }
            return layout;
        }

        /// <summary>
        /// Before readiness the text is only kept. After it, non-blank text is UTF-8 encoded and
        /// passed to the view model as a stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
                {
                    byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    MemoryStream stream = new MemoryStream(byteArray);
                    ViewModel.SetLayout(stream);
                }
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// Always reports no unsaved changes, and the setter ignores its value.
        /// </summary>
        public override bool HasChanges { get => false; set { } }
        #endregion

        /// <summary>
        /// Closes this form when the view model raises CloseProgramEvent.
        /// </summary>
        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        #region Declare UserControls Here

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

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
            this.Text = "LeadSyncLogView";
        }

        #endregion

        #endregion
    }
}
