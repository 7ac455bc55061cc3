/*
 * Hosts a WPF list view model inside a WinForms form and gives it the program's company list once
 * the view has loaded. It also wires the view model's load-time event to ShowLoadTime and applies
 * the theme. Layout is kept through ISupportLayoutSerialize as a string: GetLayoutData reads the
 * view model's layout stream into text, and SetLayoutData UTF-8 encodes a non-blank string into a
 * stream and applies it at once.
 */
using NumberCentralNumberListWPF.ViewModels;
using SelnoNex.ViewModels;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using elbeLix;
using WPFToolbarButton = WpfControls.ToolbarButton;
using ItemsChoiceView = WpfControls.ItemsChoiceView;
using Action = Events.Action;
using System.Windows.Controls;

namespace jalvoTra
{
    public class SelnoNexListView : WpfForm<SelnoNexListViewModel>, ISupportLayoutSerialize
    {
        private System.ComponentModel.IContainer components = null;

        public SelnoNexListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
           
            if(ViewModel != null)
            {
                // The view model gets a new list object holding the same elements as
                // Helper.companies.
                ViewModel.Companies = new List<Company>(Helper.companies.Select(s => s));

                ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
        }

        public string GetLayoutData()
        {
            string retVal = "";
            if (ViewModel != null)
            {
                // A null stream leaves the result as an empty string.
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                    retVal = reader.ReadToEnd();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Nothing is queued here: while ViewModel is null, or the string is blank, the layout is
        /// neither applied nor kept.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(stream);
            }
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
            this.Text = "SelnoNexListView";
        }
    }
}
