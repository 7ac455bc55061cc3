/*
 * Hosts a WPF list view model inside a WinForms form and adds a second, details view model that is
 * shown in the program's details host. After the bootstrapper view loads, the form subscribes to
 * events, gives the view model the current company, applies any layout parked before loading,
 * replays a pending search, and then creates the details bootstrapper. Selection events pass
 * through a type filter before reaching SelectionChanged, and language events call Translate.
 * Layout text is stored in layout until bootstrapperIsReady is set and is sent to the view model
 * after that.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WebOrderModel;
using WpfWinforms;

namespace jalvoTra
{
    public class SwitchBoxListView : WpfForm<SwitchBox.ViewModels.SwitchBoxListViewModel>, ISupportLayoutSerialize,
        IHandle<SelectionChangedEvent>, IHandle<LanguageChanged>
    {
        #region Declarations
        /// <summary>
        /// Created once, on the first OnBootStrapperViewLoaded, and reused afterwards.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SwitchBox.ViewModels.SwitchBoxDetailsViewModel> detailsBootStrapper;
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        public SwitchBoxListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // The company id is set before the layout and search are applied, so both act on
                // data for the current company.
                ViewModel.CompanyId = Helper.CurrentCompany;
            }
            OnThemeChanged();

            // Set before the parked layout is applied, otherwise SetLayoutData would store it
            // again instead of applying it.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // A search typed before this form existed is passed on to OnRefreshBySearchBox so the
            // list opens already filtered.
            string tempSearchString1 = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(tempSearchString1))
            {
                RadProgram.Search = tempSearchString1;
                OnRefreshBySearchBox(tempSearchString1);
            }
            // The null check stops a second load event from creating another details view or
            // attaching its handlers twice.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SwitchBox.ViewModels.SwitchBoxDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                // Key presses in the details view go to the same handler the MDI child uses for
                // its own input.
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }


        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
        }

        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }

        /// <summary>
        /// Returns at once when the details window is closed.
        /// </summary>
        public void SelectionChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
                return;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Selection events from view models of other types are ignored, so only this list's
            // selection reaches SelectionChanged.
            if (message.ViewModelType != ViewModel.GetType())
                return;

            SelectionChanged();
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        void IHandle<LanguageChanged>.Handle(LanguageChanged message)
        {
            Translate();
        }

        public virtual void Translate()
        {
        }

        /// <summary>
        /// Returns the view model's layout as text, or an empty string when there is no view model
        /// or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var text = "";

            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var sr = new StreamReader(stream);
                    text = sr.ReadToEnd();
                }
            }
            return text;
        }

        public void SetLayoutData(string layoutData)
        {
            // Calls made before loading overwrite any earlier parked layout; only the last one is
            // applied.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // The text becomes a UTF-8 memory stream, the form the view model's SetLayout
                // accepts.
                var layoutByteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var layoutStream = new MemoryStream(layoutByteArray);

                ViewModel.SetLayout(layoutStream);
            }
        }
        #endregion

        #region Private methods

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
            this.Text = "SwitchBoxListView";
        }
        #endregion
    }
}
