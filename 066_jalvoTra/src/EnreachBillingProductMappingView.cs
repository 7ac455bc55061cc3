/*
 * Form around the product-mapping view model. When WPF loading completes, it hooks the view
 * model's load-time event and passes the filter values. When the bootstrapper view has loaded, it
 * subscribes to the event sender, applies any layout stored earlier and reapplies the search text.
 * It accepts a ribbon command for only one command ID, without passing commands to the base class.
 * Layout is exchanged as text through the view model's layout stream.
 */
using Autofac;
using System;
using Translations;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using elbeLix;
using WebOrderModel;
using GarvoMex.ViewModels.Dialogs;
using GarvoMex.ViewModels;

namespace jalvoTra
{
    /// <summary>
    /// Custom erp view
    /// </summary>
    public class EnreachBillingProductMappingView : WpfForm<ProductMappingViewModel>
    {
        protected WpfWinforms.WinformsCaliburnBootstrapper<ZenranixProductMappingDialogViewModel> detailsBootStrapper;
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        public EnreachBillingProductMappingView(IContainer container) : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            if (ViewModel != null)
            {
                // Filters are keyed by Identity; duplicate identities make ToDictionary throw.
                ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
            }
            base.WPF_LoadCompleted();
        }

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            // Returns true only for ERPID 1589 with a view model present; every other command, and
            // this one when ViewModel is null, is reported as not handled.
            if (command.ERPID != 1589 || ViewModel is null) return false;

            return true;
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            // Set before replaying stored layout so SetLayoutData applies it rather than storing
            // it again.
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();
            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }
        /// <summary>
        /// Returns layout as string data
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {

                var steam = ViewModel.GetLayout();
                if (steam != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(steam);
                    output = reader.ReadToEnd();
                }
            }

            return output;
        }
        /// <summary>
        /// Set layout of data
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                // UTF-8 bytes, matching what GetLayoutData reads back, wrapped in a memory stream
                // for the view model.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream inStr = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(inStr);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // True only while there is no view model; assignments are ignored.
                return ViewModel == null;
            }

            set
            {
            }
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
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "EnreachBillingProductMappingView";
        }
    }
}
