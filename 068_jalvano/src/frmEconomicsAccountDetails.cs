/*
 * Fetches one account's entries for a date range through a client resolved from the container and
 * shows them in a grid sorted by date, with amounts right-aligned and optionally sign-flipped. The
 * public fields must be set before the form is shown, because the Load handler reads them once.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using ApiClients.EconomicAPI;
using Autofac;

namespace jalvano
{
    public partial class frmEconomicsAccountDetails : Form
    {
        IEconomicAccountClient economicAccountClient;
        /// <summary>
        /// Read only in the Load handler, so setting them after the form has loaded has no effect.
        /// </summary>
        public int accountno;
        public DateTime startdate;
        public DateTime enddate;
        public Boolean bTurnPrefix = false;

        public frmEconomicsAccountDetails()
        {
            InitializeComponent();
            this.economicAccountClient = jalvoTra.IOC.diContainer.Resolve<IEconomicAccountClient>();
        }

        private async void frmEconomicsAccountDetails_Load(object sender, EventArgs e)
        {
            // The fiscal year passed to the client is taken from the start date alone.
            var result = await this.economicAccountClient.GetAccountingPeriods(jalvoTra.Helper.WLOperatorID, accountno, startdate.Year, startdate, enddate);
            if (!result.Success)
            {
                // On failure the grid stays empty and no message is shown.
                return;
            }
            dataGridView1.Columns["Date"].DataPropertyName = "Date";
            dataGridView1.Columns["Number"].DataPropertyName = "VoucherNumber";
            dataGridView1.Columns["TextCol"].DataPropertyName = "Text";
            dataGridView1.Columns["Amount"].DataPropertyName = "Amount";
            // With auto-generation off, the grid shows only the four designer columns mapped
            // above.
            dataGridView1.AutoGenerateColumns = false;

            if (bTurnPrefix)
            {
                foreach (var oEntry in result.Data)
                {
                    // Negates each entry in place, e.g. 250 becomes -250, before the list is
                    // bound.
                    var amount = oEntry.Amount * -1;
                    oEntry.Amount = amount;
                }
            }

            dataGridView1.DataSource = result.Data.OrderBy(m => m.Date).ToList();
            // Cells can only be changed from code, so the grid is effectively read-only for the
            // user.
            dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridView1.AllowUserToAddRows = false;
            jalvoTra.Helper.AutoResizeGrid(dataGridView1);
            dataGridView1.Columns["Amount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }
    }
}
