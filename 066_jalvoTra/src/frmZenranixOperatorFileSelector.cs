using System;
using System.Windows.Forms;
using TaldeFen.Enums;
using Telerik.WinControls.UI;
using Translations;
using TranslationsWinForm;

namespace jalvoTra
{
    /// <summary>
    /// Asks for an operator's billing file to upload: its billing type, its period and the file.
    /// The caller reads SelectedBillingType, Period and FilePath after OK.
    /// </summary>
    public partial class frmZenranixOperatorFileSelector : RadForm
    {
        private static readonly BillingType[] BillingTypes = { BillingType.CDR, BillingType.SALE };

        public frmZenranixOperatorFileSelector()
        {
            InitializeComponent();
        }

        public BillingType SelectedBillingType => BillingTypes[drpBillingType.SelectedIndex];

        public DateTime Period => rdtpPeriod.Value;

        public string FilePath => txtFilePath.Text;

        private void frmZenranixOperatorFileSelector_Load(object sender, EventArgs e)
        {
            drpBillingType.Items.Add(Translation.GetTranslation("CDR"));
            drpBillingType.Items.Add(Translation.GetTranslation("Sale"));
            drpBillingType.SelectedIndex = 0;
            rdtpPeriod.Value = DateTime.Today;
            FormTranslations.TranslateForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = openFileDialog.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Without a file, OK does nothing and the dialog stays open.
            if (string.IsNullOrWhiteSpace(FilePath)) return;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
