/*
 * Hosts a WPF list view model inside a WinForms form, with a date range taken from the shared
 * ribbon. WPF_LoadCompleted gets the ribbon date control, sets both ends of its range to the
 * current UTC time, and passes the filters, the whitelabel operator id and that range to the view
 * model. OnBootStrapperViewLoaded subscribes to events, applies any layout parked before loading,
 * re-applies the theme and replays a search typed before the form opened. The bootstrapperIsReady
 * flag decides whether SetLayoutData stores its text or sends it to the view model.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Warehouse.ViewModels;
using WebOrderModel;
using WpfWinforms;

namespace jalvoTra
{
    public class TransactionsListView : WpfForm<TransactionsListViewModel>
    {
        #region Declarations
        /// <summary>
        /// Set in OnBootStrapperViewLoaded; before that, layout text is only stored.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text received before loading; applied once and then cleared.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor

        public TransactionsListView(Autofac.IContainer container) : base(container)
        {
        }


        public override void WPF_LoadCompleted()
        {
            // Replaces btnDateTime with the control registered under btnDateName, so the dates
            // below are written to that control.
            this.btnDateTime = RadProgram.GetAdvanceDate(this.btnDateName);

            // Both ends start at the same UTC instant; ToDateValue.Value below cannot be null
            // because it is assigned here.
            this.btnDateTime.FromDateValue = DateTime.UtcNow;
            this.btnDateTime.ToDateValue = DateTime.UtcNow;

            if (ViewModel != null)
            {
                // Filter identities become dictionary keys, so a repeated Identity makes
                // ToDictionary throw.
                Dictionary<string, List<string>> tempFilter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = tempFilter;

                ViewModel.SetWhitelabelId(Helper.WLOperatorID);
                ViewModel.SetDateRange(this.btnDateTime.FromDateValue, this.btnDateTime.ToDateValue.Value);
            }
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            // Must come before applying the parked layout, or SetLayoutData would store it again.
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
            // Early calls overwrite any earlier parked text; only the last one is applied.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // Text is encoded as UTF-8 into a memory stream for the view model's SetLayout.
                var layoutByteArray = Encoding.UTF8.GetBytes(layoutData);
                var layoutStream = new MemoryStream(layoutByteArray);

                ViewModel.SetLayout(layoutStream);
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when no view model is attached; the setter discards writes.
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
