/*
 * Lists set variables beside a details panel and opens each variable's own page as a separate
 * child form. On view load it sets the company, turns Filter into a dictionary keyed by Identity,
 * hooks the close event, applies the theme, replays stored layout and search text, and creates the
 * details bootstrapper. The details view model keeps a reference to the list view model and loads
 * the selected variable. When the selection changes, the first selected variable's id is written
 * (0 when there is none) and the details reload, but only while the details window is open.
 * OpenPageEvent reuses a page that has not been disposed from setVariablePages, and entries leave
 * the map when their page is disposed.
 */
using Autofac;
using Events;
using SetVariables.ViewModels;
using SetVariables.ViewModels.Dialogs;
using SetVariables.Presentations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WpfControls;
using WpfWinforms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public class SetVariableListView : WpfForm<SetVariableListViewModel>, ISupportLayoutSerialize,
        Caliburn.Micro.IHandle<SaveDoneEvent>, 
        Caliburn.Micro.IHandle<OpenPageEvent>, 
        Caliburn.Micro.IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Renders the details view model into RadProgram.DetailsElementHost; it is null until view
        /// loading or GetCustomToolWindowContent creates it.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SetVariableDetailsViewModel> detailsBootStrapper;
        /// <summary>
        /// Maps each SetVariableModel to the page opened for it, so lookups depend on that type's
        /// equality. PageDisposed removes entries when pages go away.
        /// </summary>
        private Dictionary<SetVariableModel, mdiChild> setVariablePages = new Dictionary<SetVariableModel, mdiChild>();
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SetVariableListView(IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;

                // Each filter becomes an entry from Identity to StringValues; ToDictionary throws
                // if two filters share an Identity.
                Dictionary<string, List<string>> dictionary = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = dictionary;
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            }

            OnThemeChanged();
            // Set before the replay so SetLayoutData applies the stored layout rather than storing
            // it again.
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // The program's current search text is assigned back and used for a refresh, so it
            // applies to the newly loaded view.
            string radProgramsearch = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(radProgramsearch))
            {
                RadProgram.Search = radProgramsearch;
                OnRefreshBySearchBox(radProgramsearch);
            }

            // Create the boostraper for the details program
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SetVariableDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            // Auto-sizing is turned off whether the bootstrapper was created here or already
            // existed.
            RadProgram.DetailsElementHost.AutoSize = false;
        }

        private async void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                // The details view model gets a reference to the list view model; it is translated
                // before the selected variable is loaded.
                detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                await detailsBootStrapper.ViewModel.LoadSeletedSetVariable();
            }
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            if (detailsBootStrapper?.ViewModel == null)
                return;

            detailsBootStrapper.ViewModel.TranslateNow();
        }

        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        #region (layout)

        public string GetLayoutData()
        {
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
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }
        #endregion (layout)

        void Caliburn.Micro.IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            // Clears the change flag first. A missing SaveEvent is treated like CloseOnSucces, so
            // the form closes; otherwise the ribbon form is reopened.
            HasChanges = false;
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnOpenForm();
            }
        }

        public override bool OnSave()
        {
            // Publishes false together with the view model type; the overload below passes the
            // inverse of AllowRefresh and no type. Both return false because saving happens in the
            // event handlers.
            PublishEvent(new SaveEvent(false, ViewModel.GetType()));
            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            PublishEvent(new SaveEvent(!AllowRefresh));
            return false;
        }

        void Caliburn.Micro.IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            SetVariableModel setVariable = message.Selected as SetVariableModel;
            if (setVariable != null)
            {
                mdiChild child = null;
                // An open page is brought to the front only if it has not been disposed; a
                // disposed page falls through, and its entry is overwritten by the new form.
                if (setVariablePages.TryGetValue(setVariable, out child))
                {
                    if (!child.IsDisposed)
                    {
                        RadMain.Instance.SetActiveWindow(child);
                        return;
                    }
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add(jalvoTra.FormParameterNames.Data, setVariable);
                // The variable is passed under the Data parameter; when OpenForm returns null,
                // nothing is recorded.
                child = OpenForm(message.ViewModelType, parameters);
                if (child != null)
                {
                    // The Disposed hook keeps the map from holding pages that have already been
                    // closed.
                    child.Disposed += PageDisposed;
                    setVariablePages[setVariable] = child;
                }
            }
        }

        private void PageDisposed(object sender, EventArgs e)
        {
            // Finds the key by scanning the values, which costs time in proportion to the number
            // of open pages.
            if (setVariablePages.Values.Contains(sender))
            {
                var key = setVariablePages.Where(p => p.Value == sender).FirstOrDefault().Key;
                setVariablePages.Remove(key);
            }
        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            if (message.ViewModelType != ViewModel.GetType())
                return;

            ValueChanged();
        }

        public async void ValueChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            // Takes the first selected variable's Id, or 0 when the selection is null or empty.
            // For example, a selection of ids 7 and 9 gives 7.
            detailsBootStrapper.ViewModel.SelectedSetVariableId = ViewModel.SelectedSetVariables?.FirstOrDefault()?.Id ?? 0;
            await detailsBootStrapper.ViewModel.LoadSeletedSetVariable();
        }

        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SetVariableDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        public override void DetailsViewDisplaying()
        {
            // Only sets the id without loading; DetailsViewDisplayed then loads the variable
            // through TaskChanged.
            if (detailsBootStrapper?.ViewModel == null || ViewModel.SelectedSetVariables == null)
                return;

            detailsBootStrapper.ViewModel.SelectedSetVariableId = ViewModel.SelectedSetVariables.FirstOrDefault()?.Id ?? 0;
        }

        /// <summary>
        /// Declared async void because the overridden method returns void; it awaits TaskChanged.
        /// </summary>
        public override async void DetailsViewDisplayed()
        {
            await TaskChanged();
        }

        public async System.Threading.Tasks.Task TaskChanged()
        {
            // Does nothing while the details window is closed or no selection list exists.
            if (!RadMain.Instance.DetailsWindowOpen || ViewModel.SelectedSetVariables == null)
                return;

            if (detailsBootStrapper?.ViewModel == null || detailsBootStrapper.ViewModel.SelectedSetVariableId == null)
                return;

            // Uses the same first-selected-or-0 rule as ValueChanged, then reloads the details.
            detailsBootStrapper.ViewModel.SelectedSetVariableId = ViewModel.SelectedSetVariables.FirstOrDefault()?.Id ?? 0;
            await detailsBootStrapper.ViewModel.LoadSeletedSetVariable();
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
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "SetVariableListView";
        }
    }
}
