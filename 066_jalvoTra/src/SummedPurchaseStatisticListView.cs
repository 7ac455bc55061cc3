/*
 * Hosts a WPF list view model inside a WinForms form and connects it to the shared ribbon state.
 * When the WPF content finishes loading, WPF_LoadCompleted takes the ribbon date control, sets
 * both ends of its range to the current UTC time, and passes the filters, the whitelabel operator
 * id and that range to the view model. Once the bootstrapper view has loaded, the form subscribes
 * to events, applies any layout that arrived early, and replays a search typed before the form
 * existed. Layout text is routed by the bootstrapperIsReady flag: before it is set, text is parked
 * in layout; after it is set, text goes straight to the view model.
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
    public class SummedPurchaseStatisticListView : WpfForm<SummedPurchaseStatisticListViewModel>
    {
        #region Declarations
        /// <summary>
        /// Set only in OnBootStrapperViewLoaded; until then SetLayoutData stores its argument
        /// instead of applying it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds layout text received too early; OnBootStrapperViewLoaded applies it once and then
        /// clears it.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        public SummedPurchaseStatisticListView(Autofac.IContainer container) : base(container)
        {
        }


        public override void WPF_LoadCompleted()
        {
            ((WpfControls.CommonListViewModel)ViewModel).ShowLoadedEvent += ShowLoadTime;

            // Replaces btnDateTime with the control registered under btnDateName, so the values
            // below are written to that control.
            this.btnDateTime = RadProgram.GetAdvanceDate(this.btnDateName);

            // Both ends get the same UTC instant; ToDateValue is nullable, and its .Value below
            // cannot be null because it is assigned here.
            this.btnDateTime.FromDateValue = DateTime.UtcNow;
            this.btnDateTime.ToDateValue = DateTime.UtcNow;

            if (ViewModel != null)
            {
                // Each filter's Identity becomes a key, so two filters with the same Identity make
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

            // The flag must be set before the parked layout is passed back to SetLayoutData, or
            // that call would only store it again.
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
        /// Reads the view model's layout stream to its end as text; returns an empty string when
        /// there is no view model or no stream.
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
            // Early calls overwrite any previously parked layout, so only the last one is applied.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // The text is encoded as UTF-8 bytes and wrapped in a memory stream, the form the
                // view model's SetLayout accepts.
                var layoutByteArray = Encoding.UTF8.GetBytes(layoutData);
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
            this.Text = "SummedPurchaseStatisticListView";
        }
        #endregion
    }
}
