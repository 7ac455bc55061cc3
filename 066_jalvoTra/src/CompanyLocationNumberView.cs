/*
 * Hosts a WPF view model inside a form, and passes the current company and hooks the view model's
 * load-time and close events once loading completes. After the bootstrapper view loads, it
 * subscribes to the event sender, applies the theme, replays any layout received too early and
 * re-runs the program's search text. Layout travels as a string: GetLayoutData reads the view
 * model's stream into text, and SetLayoutData turns text back into a UTF-8 stream. SetLayoutData
 * stores its input in layout until bootStrapperIsReady is set. Change tracking comes from the view
 * model.
 */
using Autofac;
using CompanyLocationNumber.ViewModels;
using Events;
using WpfControls;

namespace jalvoTra
{
    public class CompanyLocationNumberView : WpfForm<CompanyLocationNumberViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Set at the end of view loading; before that, SetLayoutData only stores its argument.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds a layout string that arrived before the view was ready, and is cleared once it has
        /// been applied.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public CompanyLocationNumberView(IContainer container) : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);

            OnThemeChanged();
            // Must be set before the replay below, or SetLayoutData would just store the string in
            // layout again instead of applying it.
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // The search text already on the program is assigned back and used for a refresh, so a
            // search present at load time is applied to this view.
            string radProgramsearch = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(radProgramsearch))
            {
                RadProgram.Search = radProgramsearch;
                OnRefreshBySearchBox(radProgramsearch);
            }
        }

        #region (layout)

        public string GetLayoutData()
        {
            // Stays empty when there is no view model or the view model returns no stream.
            string GetAsString = "";

            if (ViewModel != null)
            {
                System.IO.Stream stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                    GetAsString = reader.ReadToEnd();
                }
            }

            return GetAsString;
        }

        public void SetLayoutData(string layoutData)
        {
            // For example, a layout restored right after construction lands here and is applied
            // later by OnBootStrapperViewLoaded.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            // A null, empty or whitespace-only layout is ignored, so the current layout stays as
            // it is.
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }
        #endregion (layout)

        public override bool HasChanges
        {
            // False without a view model, and the setter discards assignments, so the value comes
            // only from the view model.
            get => ViewModel != null ? ViewModel.HasChanges() : false;
            set { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "CompanyLocationNumberView";
        }
    }
}
