/*
 * Hosts the sale appointment view model in a WinForms window and opens one child page per
 * appointment. On load it copies appointment statuses from the filter combos into the view model,
 * sets the company and awaits the data load. Each OpenPageEvent whose selection parses as an
 * integer id either activates the existing page for that id or opens a new form. The leadPages
 * dictionary maps ids to pages, and an entry is removed when its page is disposed.
 */
using Events;
using jalvoTra.RadFilter;
using elbeLix;
using Leads.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Caliburn.Micro;
using Autofac;

namespace jalvoTra
{
    public class SaleAppointmentView : WpfForm<SaleAppointmentViewModel>, IHandle<OpenPageEvent>
    {
        /// <summary>
        /// List of open sale appointments
        /// </summary>
        private Dictionary<int, mdiChild> leadPages = new Dictionary<int, mdiChild>();

        private System.ComponentModel.IContainer components = null;

        public SaleAppointmentView(Autofac.IContainer container)
            : base(container)
        { }

        /// <summary>
        /// Statuses and company are set before LoadData is awaited; the theme is applied only after
        /// loading has finished.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            UpdateViewModelFromCombos();
            ViewModel.CompanyId = companyId;

            await ViewModel.LoadData();

            OnThemeChanged();
        }

        #region Privet Functions

        /// <summary>
        /// Only API filter items whose SQLName ends with "/appointmentstatuses", in any letter
        /// case, are read. The status list is cleared and refilled from their rows, and rows whose
        /// Id is not an integer are skipped; a row with Id "7" becomes an entry with key 7 and that
        /// row's Name.
        /// </summary>
        private void UpdateViewModelFromCombos()
        {
            foreach (var item in RadProgram.FilterView.Filters)
            {
                var filter = item as ApiRadFilterViewItem;
                if (filter == null) continue;

                if (filter.ComboData.SQLName.ToLower().EndsWith("/appointmentstatuses"))
                {
                    ViewModel.AppointmentStatuses.Clear();
                    DataRowCollection rows = item.DataSource.Rows;
                    foreach (DataRow row in rows)
                    {
                        var strId = row["Id"].ToString();
                        var name = row["Name"].ToString();

                        int id;
                        if (!int.TryParse(strId, out id)) continue;

                        ViewModel.AppointmentStatuses.Add(id, name);
                    }
                }
            }
        }

        /// <summary>
        /// Handel open page event
        /// </summary>
        void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            int id;

            // A selection that does not parse as an integer is ignored.
            if (!int.TryParse(message.Selected.ToString(), out id)) return;


            mdiChild page = null;
            // A page that is still open is brought to the front; a disposed one falls through and
            // is replaced by a new form.
            if (leadPages.TryGetValue(id, out page))
            {
                if (!page.IsDisposed)
                {
                    RadMain.Instance.SetActiveWindow(page);
                    return;
                }
            }

            // The appointment id is passed to the new form under the Data parameter name.
            var param = new Dictionary<string, object>() { {FormParameterNames.Data, id } } ;

            var item = OpenForm(message.ViewModelType, param);

            if (item != null)
            {
                // Forms that fail to open are not tracked; opened ones remove themselves from the
                // dictionary on disposal.
                item.Disposed += PageDisposed;
                leadPages[id] = item;
            }
        }

        private void PageDisposed(object sender, EventArgs e)
        {
            // The entry is found by its page, since only the sender is known here.
            if (leadPages.Values.Contains(sender))
            {
                var item = leadPages.Where(p => p.Value == sender).FirstOrDefault();
                leadPages.Remove(item.Key);
            }
        }

        #endregion

        #region Form Functions

        /// <summary>
        /// Always reports no changes and ignores assigned values.
        /// </summary>
        public override bool HasChanges
        {
            get { return false; }
            set { }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container, when one exists, before the base form is disposed.
        /// </summary>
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
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "SaleAppointmentView";
        }
    }
}
