/*
 * Form around the import-log view model, with a data grid added in InitializeComponent. When the
 * bootstrapper view has loaded, it subscribes to the event sender, applies any layout that was set
 * too early and reapplies the search text. Layout is exchanged as text through the view model's
 * layout stream. HasChanges reports true only while there is no view model and ignores any value
 * assigned to it.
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
using TaldeFen.Enums;
using GarvoMex.ViewModels;

namespace jalvoTra
{
    /// <summary>
    /// Visa importflaggans values for Taldefen program
    /// Custom erp view
    /// </summary>
    public class EnreachBillingImportLogsView : WpfForm<ImportLogsViewModel>
    {
        private DataGridView importDataGrid;
        /// <summary>
        /// Guards SetLayoutData: before the bootstrapper view loads, layout data is only kept in
        /// layout and applied later by OnBootStrapperViewLoaded.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        public EnreachBillingImportLogsView(IContainer container) : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            base.WPF_LoadCompleted();
        }
        /// <summary>
        /// This event is fired when the forms BootStrapper is ready
        /// So data is ready to load
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            // Set before replaying the stored layout, since SetLayoutData would otherwise store it
            // again instead of applying it.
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
        /// Function to handle commands in menu from forms ribbonbar
        /// </summary>
        /// <param name="command">Information about the command</param>
        /// <returns>bool. </returns>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            return base.OnCommand(command);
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
                // Encoded as UTF-8 so text from GetLayoutData can be passed back in and restored.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream inStr = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(inStr);
            }
        }

        public override bool HasChanges
        {
            get
            {
                return ViewModel == null;
            }

            set
            {
            }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions the status strip and the grid; setting both child indexes to 0 in this order
        /// leaves the status strip at index 0 and the grid at index 1 of the controls collection.
        /// </summary>
        private void InitializeComponent()
        {
            importDataGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)importDataGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radStatusStrip1
            // 
            radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // importDataGrid
            // 
            importDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            importDataGrid.Location = new System.Drawing.Point(12, 76);
            importDataGrid.Name = "importList";
            importDataGrid.Size = new System.Drawing.Size(615, 201);
            importDataGrid.TabIndex = 0;
            // 
            // EnreachBillingImportLogsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(importDataGrid);
            Name = "frmImportTaldeFenData";
            Text = "frmImportEnreachContactBillingData";
            Controls.SetChildIndex(importDataGrid, 0);
            Controls.SetChildIndex(radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).EndInit();
            ((System.ComponentModel.ISupportInitialize)importDataGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
