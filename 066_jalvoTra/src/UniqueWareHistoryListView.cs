/*
 * Hosts a WPF list view model inside a WinForms form. Its only setup on WPF load is the whitelabel
 * operator id. When the bootstrapper view loads, it subscribes to events, applies any layout that
 * arrived early, re-applies the theme and replays a search typed before the form existed.
 * SetLayoutData and GetLayoutData move layout text to and from the view model as UTF-8 streams,
 * and bootstrapperIsReady decides whether incoming text is stored or applied.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Warehouse.ViewModels;
using WebOrderModel;
using WpfWinforms;

namespace jalvoTra
{
    public class UniqueWareHistoryListView : WpfForm<UniqueWareHistoryListViewModel>
    {
        #region Declarations
        /// <summary>
        /// Set in OnBootStrapperViewLoaded; until then SetLayoutData keeps its argument in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Early layout text, applied and cleared once loading completes.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor

        public UniqueWareHistoryListView(Autofac.IContainer container) : base(container)
        {
        }


        /// <summary>
        /// Unlike the dated list forms, this form sets no filters or date range, only the operator
        /// id.
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            if (ViewModel != null)
            {
                ViewModel.SetWhitelabelId(Helper.WLOperatorID);
            }
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            // Set before re-entering SetLayoutData, or the parked text would only be stored again.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();
            // Set Search text if function was used before form was loaded - search was triggered before (i.e. loaded 50 bought products and searched for 'IP')
            string tempSearchString1 = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(tempSearchString1))
            {
                RadProgram.Search = tempSearchString1;
                OnRefreshBySearchBox(tempSearchString1);
            }
        }
        #endregion

        /// <summary>
        /// Adds no handling of its own; every command goes to the base form.
        /// </summary>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            return base.OnCommand(command);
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
            // Repeated early calls keep only the last text.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // Converts the text to a UTF-8 memory stream for the view model's SetLayout.
                var layoutByteArray = Encoding.UTF8.GetBytes(layoutData);
                var layoutStream = new MemoryStream(layoutByteArray);

                ViewModel.SetLayout(layoutStream);
            }
        }

        /// <summary>
        /// Reports true only when no view model is attached; the setter discards writes.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ViewModel == null;
            }
            set { }
        }

        void ViewModel_CloseProgramEvent()
        {
            Close();
        }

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
            this.Text = "SummedPurchaseStatisticListView";
        }
    }
}
