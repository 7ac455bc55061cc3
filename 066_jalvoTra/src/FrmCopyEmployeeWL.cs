/*
 * Dialog that lists whitelabel operators, one checkbox each, and collects which ones the user
 * ticks together with a reset date. The constructor copies each operator's ID and Name into a
 * WhitelabelInfo with CopyWL false and binds that list to the grid, so ticking a row writes CopyWL
 * through the binding. The Create button stores the date and the ticked IDs in public fields for
 * the caller to read after the dialog closes with OK. If Create is never clicked,
 * SelectedWLOperators stays an empty list and SelectedDate stays default.
 */
using ErpService.Contracts.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra
{
    public partial class FrmCopyEmployeeWL : RadForm
    {
        private List<WhitelabelInfo> wlOperators;
        public List<int> SelectedWLOperators = new List<int>();
        public DateTime SelectedDate;

        public FrmCopyEmployeeWL(List<WLOperatorDTO> wlOperators)
        {
            InitializeComponent();
            HandleWLOperators(wlOperators);
            // The minimum is today's UTC date, which near midnight can differ from the local date.
            dtpScheduledResetDate.MinDate = DateTime.UtcNow.Date;

            // The designer's English texts serve as translation keys here.
            btnClose.Text = btnClose.Text.GetTranslation();
            btnCreate.Text = btnCreate.Text.GetTranslation();
            radLabel1.Text = radLabel1.Text.GetTranslation();
            radDateLabel.Text = radDateLabel.Text.GetTranslation();
        }

        private void HandleWLOperators(List<WLOperatorDTO> wLOperators)
        {
            this.wlOperators = new List<WhitelabelInfo>();
            foreach (WLOperatorDTO item in wLOperators)
            {
                WhitelabelInfo newEntry = new WhitelabelInfo
                {
                    Id = item.ID,
                    Name = item.Name,
                    CopyWL = false
                };
                this.wlOperators.Add(newEntry);
            }

            gridWhitelabels.DataSource = this.wlOperators;
            // Columns 0, 1 and 2 are taken to be Id, Name and CopyWL. Only the checkbox column is
            // editable, so users can tick rows but cannot change IDs or names.
            gridWhitelabels.Columns[0].Width = 75;
            gridWhitelabels.Columns[0].ReadOnly = true;
            gridWhitelabels.Columns[1].Width = 250;
            gridWhitelabels.Columns[1].HeaderText = "Whitelabel".GetTranslation();
            gridWhitelabels.Columns[1].ReadOnly = true;
            gridWhitelabels.Columns[2].Width = 100;
            gridWhitelabels.Columns[2].HeaderText = "Use".GetTranslation();
            gridWhitelabels.Columns[2].ReadOnly = false;
            gridWhitelabels.Visible = true;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            SelectedDate = dtpScheduledResetDate.Value;
            // Keeps list order, e.g. ticking the rows with Id 3 and 7 gives [3, 7].
            SelectedWLOperators = this.wlOperators.Where(x => x.CopyWL).Select(x => x.Id).ToList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>
    /// Raises PropertyChanged only when CopyWL actually changes, so the bound grid tracks ticks;
    /// setting Id or Name raises nothing.
    /// </summary>
    internal class WhitelabelInfo : INotifyPropertyChanged
    {
        private bool copyWL;

        public int Id { get; set; }
        public string Name { get; set; }

        public bool CopyWL
        {
            get { return copyWL; }
            set
            {
                if (copyWL == value)
                    return;

                copyWL = value;
                OnPropertyChanged("CopyWL");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
