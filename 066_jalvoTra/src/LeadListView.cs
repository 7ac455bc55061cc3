/*
 * Hosts the lead list view model in a form, saves and restores its layout as text, and opens one
 * page per lead id. WPF_LoadCompleted gives the view model the current company and hooks its
 * load-time and close events. OnBootStrapperViewLoaded then registers the form with EventSender,
 * marks it ready, applies any layout that arrived early and reruns the program's search text.
 * OpenPageEvent messages go through leadPages, which reuses a live page for an id and drops a page
 * once it is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Caliburn.Micro;

namespace jalvoTra
{
    public class LeadListView : WpfForm<Leads.ViewModels.LeadListViewModel>
    , ISupportLayoutSerialize
    , IHandle<Events.OpenPageEvent>
    {
        /// <summary>
        /// Maps a lead id to the page opened for it. A second request for the same id activates
        /// that page instead of opening another, and PageDisposed removes the entry.
        /// </summary>
        private Dictionary<int, mdiChild> leadPages = new Dictionary<int, mdiChild>();
        #region Constructors
        /// <summary>
        /// Stays false until OnBootStrapperViewLoaded runs. While it is false, SetLayoutData only
        /// stores the layout and does not apply it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds layout text received before the view was ready. Only the latest value is kept, and
        /// it is cleared once applied.
        /// </summary>
        private string layout = null;
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="container"></param>
        public LeadListView(Autofac.IContainer container) : base(container)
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
            // Registers this form's IHandle handler, so OpenPageEvent can only open pages after
            // the view has loaded.
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            // Must be set before the pending layout is replayed, otherwise SetLayoutData would
            // store it again instead of applying it.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;

            }

            this.OnThemeChanged();
            // Applies search text already held by RadProgram, so the freshly loaded list starts
            // filtered by it.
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
        /// Reads the view model's layout stream to the end and returns it. The result is an empty
        /// string when there is no view model or no stream.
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
        /// Before the view is ready the text is parked in layout and replayed later. Afterwards it
        /// is encoded as UTF-8 and handed to the view model as a stream. Null or whitespace text is
        /// never applied.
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


        #region Events
        void IHandle<Events.OpenPageEvent>.Handle(Events.OpenPageEvent message)
        {

            int selectedId;
            // Selected can be any object, and only one whose text parses as an int opens a page;
            // for example 42 or "42" gives key 42.
            if (!int.TryParse(message.Selected.ToString(), out selectedId))
            {
                // We not get a valid ID
                return;
            }
            mdiChild foundPage = null;
            // A live page for the id is brought to the front. A disposed one falls through and is
            // replaced by a new page below.
            if (this.leadPages.TryGetValue(selectedId, out foundPage))
            {
                if (!foundPage.IsDisposed)
                {
                    RadMain.Instance.SetActiveWindow(foundPage);
                    return;
                }
            }

            Dictionary<string, object> parameters = new Dictionary< string, object >
            {
                {FormParameterNames.Data, selectedId}
            };

            // The id reaches the new form under FormParameterNames.Data. Only a non-null page is
            // tracked and hooked for disposal.
            mdiChild newPage = OpenForm(message.ViewModelType, parameters);
            if (newPage != null)
            {
                newPage.Disposed += PageDisposed;
                leadPages[selectedId] = newPage;
            }

        }

        private void PageDisposed(object sender, EventArgs e)
        {
            
                // The handler only receives the disposed page, so the entry is found by value.
                // Pages that are not in the map are ignored.
                if (leadPages.Values.Contains(sender))
                {
                    var key = leadPages.Where(p => p.Value == sender).FirstOrDefault();
                    leadPages.Remove(key.Key);
                }
           
        }
        #endregion
        #region Properties

        /// <summary>
        /// Reports no unsaved changes whatever the view model holds, and assignments are discarded.
        /// </summary>
        public override bool HasChanges { get => false; set { } }
        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }
        #endregion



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
            this.Text = "LeadListView";
        }

        #endregion

        #endregion
    }
}
