/*
 * Form around the sales-data view model. When WPF loading completes, it hooks the load-time event
 * and sets the date element to the current UTC time at both ends. It then passes the filters and
 * that date range to the view model, and does not call base.WPF_LoadCompleted. After the
 * bootstrapper view loads, it applies any stored layout and reapplies search text. It accepts a
 * ribbon command for only one command ID.
 */
using Autofac;
using GarvoMex.ViewModels;
using System;
using Translations;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using elbeLix;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Custom erp view
    /// </summary>
    public class EnreachBillingSalesDataView : WpfForm<SalesDataViewModel>
    {
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        public EnreachBillingSalesDataView(IContainer container) : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            // The date element is looked up by name from the ribbon; both ends start at the
            // current UTC time, so ToDateValue is non-null when its Value is read below.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            if (ViewModel != null)
            {
                ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.SetDateRange(btnDateTime.FromDateValue, btnDateTime.ToDateValue.Value);
            }
        }

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            // Returns true only for ERPID 1590 with a view model present; base.OnCommand is never
            // called.
            if (command.ERPID != 1590 || ViewModel is null) return false;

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

                // Returns an empty string when there is no view model or it hands back no stream;
                // otherwise the whole stream is read as text.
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
            Text = "EnreachBillingSalesDataView";
        }
    }
}
