/*
 * Hosts the identity reset view model in a form and ties the form's save commands to save events.
 * When the hosted view has loaded, the form subscribes to the event sender if one exists, passes
 * the current company and the form's filters to the view model, applies a layout held back
 * earlier, awaits the view model's data load and only then replays a stored search. Saving
 * publishes a SaveEvent and returns false straight away; a later SaveDoneEvent clears the change
 * flag and either closes the form or calls the ribbon's OnOpenForm.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.UI.Export.ExcelML;
using Telerik.WinControls.UI.Localization;
using Autofac;
using WpfWinforms;
using IdentityWPF.ViewModels;

namespace jalvoTra
{
    public class IdentityResetView : WpfForm<IdentityResetViewModel>, Caliburn.Micro.IHandle<Events.SaveDoneEvent>
    {

        /// <summary>
        /// Becomes true during loading; before that SetLayoutData only keeps its text.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public IdentityResetView(Autofac.IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Because the method is async, everything after the await runs after its caller has
        /// already returned.
        /// </summary>
        protected async override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (this.EventSender != null)
            {
                this.EventSender.Subscribe(this);
            }

            if (this.ViewModel != null)
            {
                this.ViewModel.CompanyId = jalvoTra.Helper.CurrentCompany;
                // Builds a dictionary keyed by each filter's Identity with its StringValues;
                // ToDictionary throws if two filters share an Identity.
                var filter = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                this.ViewModel.Filters = filter;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();
            // The search text is read before the awaited load and replayed only after LoadData
            // completes, so the search runs over loaded data.
            var searchText = RadProgram.Search;
            await ViewModel.LoadData();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        /// <summary>
        /// Returns the layout stream read fully as text, or an empty string when there is no view
        /// model or stream.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutData = "";


            if (ViewModel != null)
            {
                Stream layoutStream = ViewModel.GetLayout();

                if (layoutStream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(layoutStream);
                    layoutData = reader.ReadToEnd();
                }
            }


            return layoutData;
        }

        /// <summary>
        /// Keeps the text until loading is ready; afterwards non-blank text reaches the view model
        /// as a UTF-8 memory stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null)
                {
                    if (!string.IsNullOrWhiteSpace(layoutData))
                    {
                        byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                        MemoryStream stream = new MemoryStream(byteArray);
                        ViewModel.SetLayout(stream);
                    }
                }
            }
        }
        /// <summary>
        /// Clears HasChanges, then closes the form when the event carries no SaveEvent or its
        /// CloseOnSucces flag is set; otherwise it asks the ribbon, if present, to handle the open
        /// form.
        /// </summary>
        void Caliburn.Micro.IHandle<Events.SaveDoneEvent>.Handle(Events.SaveDoneEvent e)
        {
            this.HasChanges = false;


            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();

            }
            else
            {
                if (RadProgram.ribclass != null)
                {
                    RadProgram.ribclass.OnOpenForm();
                }
            }

        }

        /// <summary>
        /// Returns false at once; the save outcome is handled when a SaveDoneEvent arrives.
        /// </summary>
        public override Boolean OnSave()
        {

            this.PublishEvent(new Events.SaveEvent(false));

            return false;
        }

        public override Boolean OnSave(bool AllowRefresh)
        {


            // Passes the negation of AllowRefresh, so the argument is true when refresh is not
            // allowed.
            this.PublishEvent(new Events.SaveEvent(!AllowRefresh));

            return false;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IdentityResetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "IdentityResetForm";
            this.Text = "IdentityResetForm";

            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
