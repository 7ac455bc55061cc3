/*
 * Hosts the template detail view model in a Windows Forms child window. On load, it sets the
 * company and a template id parsed from the form's Data parameter. It then awaits the view model's
 * LoadData before running the base load. After the hosted view loads, it subscribes to events,
 * applies any parked layout and replays an existing search text. Layout is saved and restored as a
 * UTF-8 string, with SetLayoutData parking it until the view is ready. Changes are judged from the
 * single Template's state. Open-order events and UploadTemplate are passed on to the main window
 * and the view model.
 */
using OfferSystem.ViewModels;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace jalvoTra
{
    public class OfferTemplateDetailView : WpfForm<TemplateDetailViewModel>, ISupportLayoutSerialize,
        Caliburn.Micro.IHandle<Events.OpenOrderEvent>
    {
        private System.ComponentModel.IContainer components = null;

        public OfferTemplateDetailView(Autofac.IContainer container)
        : base(container)
        {
        }

        #region WPFChildPageControl overrides

        /// <summary>
        /// As async void, callers resume at the first await, and base.WPF_LoadCompleted runs only
        /// after LoadData finishes.
        /// </summary>
        public override async void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

            if (ViewModel != null)
            {
                if(Parameters != null)
                {
                    object dataParam;
                    if (Parameters.TryGetValue(FormParameterNames.Data, out dataParam))
                    {
                        // The value is parsed through ToString, so the int 42 and the string "42"
                        // both give 42; text that is not an integer makes int.Parse throw
                        // FormatException.
                        ViewModel.TemplateId = int.Parse(dataParam.ToString());
                    }
                }
            }

            // TemplateId is set before this call, so LoadData sees the requested template.
            await ViewModel.LoadData();

            base.WPF_LoadCompleted();
        }
        #endregion

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            //Because the listview checks for this value to see if its created the first time correctly the first time it would not update with this value.
            this.OnThemeChanged();

            //When the layout data is set before the bootstrapper is ready, becuase
            //the boot strapper is asynstron and the layout data is synstron
            bootStrapperIsReady = true;
            // The flag is already true, so the parked layout is applied rather than stored again,
            // then cleared.
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            //When the panel is loaded after the page is loaded and the search text is already set.
            var search = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
        }

        #region dll specific codes
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public string GetLayoutData()
        {
            string ret = "";
            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new System.IO.StreamReader(stream);
                    ret = reader.ReadToEnd();
                }
            }
            return ret;
        }
        public void SetLayoutData(string layoutData)
        {
            // A call made before the view has loaded is stored and applied from
            // OnBootStrapperViewLoaded.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(layoutData);
                    var stream = new System.IO.MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }
        /// <summary>
        /// Unlike the list views, this checks only the one Template; without a view model or
        /// template it reports true.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (ViewModel != null && ViewModel.Template != null)
                    return ViewModel.Template.ObjectState != WpfControls.Layout.ObjectState.Unchanged;

                return true;
            }
            set { }
        }
        #endregion
        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        void Caliburn.Micro.IHandle<Events.OpenOrderEvent>.Handle(Events.OpenOrderEvent message)
        {
            // Order ids from the event go straight to the main window's form opener.
            RadMain.OpenFormHandler.OpenOrder(message.OrderId);
        }

        /// <summary>
        /// Passed straight on to the view model.
        /// </summary>
        internal void UploadTemplate()
        {
            ViewModel.UploadTemplate();
        }

        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when called from Dispose and the container was created.
            if (disposing && components != null)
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
            this.Text = "OfferTemplateDetailView";
        }
    }
}
