/*
 * Lets the user pick a network operator and a SIM card type, choose one or more files, and import
 * them one at a time through ISimCardRepository.CreateSimCards. The click handler reads the radio
 * buttons, sets the file filter to CSV for normal cards or TXT for ESim and smartwatch cards, then
 * awaits ImportFiles. ImportFiles shows progress, stops at the first failed file and reports
 * either that file's errors or completion. Choosing LorvaNo hides the ESim and smartwatch choices
 * and forces Normal; choosing SYSAZA shows them again.
 */
using Autofac;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Model;
using ResponseDTO = CommonDTO.ResponseDTO;
using System;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class frmImportSIM : mdiChild
    {
        private readonly ISimCardRepository simCardRepository;

        public frmImportSIM()
        {
            InitializeComponent();
            // Resolved once from IOC.diContainer and used for every import started from this form.
            simCardRepository = IOC.diContainer.Resolve<ISimCardRepository>();
        }

        /// <summary>
        /// Always reports no unsaved changes; assignments still go to the base property.
        /// </summary>
        public override bool HasChanges { get => false; set => base.HasChanges = value; }

        private void frmImportSIM_Load(object sender, EventArgs e)
        {
            labelProgress.Visible = false;
        }

        private void frmImportSIM_Shown(object sender, EventArgs e)
        {
            groupNetworkOperator.Text = Translations.Translation.GetTranslation("Network Operator");
            buttonChooseFiles.Text = Translations.Translation.GetTranslation("Choose Files");
            TranslateNow();
        }

        private async void buttonChooseFiles_Click(object sender, EventArgs e)
        {
            // Read once per click and passed unchanged for every file in the batch.
            int wlOperator = Helper.WLOperatorID;
            NetworkOperator networkOperator = NetworkOperator.SYSAZA;
            SimCardType simCardType = SimCardType.Normal;

            if (radioLorvaNo.Checked)
            {
                networkOperator = NetworkOperator.LorvaNo;
            }

            // Only one card-type button is normally checked, so one of these blocks sets both the
            // card type and the filter. The filter is set again before each ShowDialog.
            if (radioESim.Checked)
            {
                simCardType = SimCardType.ESim;
                openFileDialog.Filter = "TXT files|*.txt";
            }

            if (radioSmartwatch.Checked)
            {
                simCardType = SimCardType.Smartwatch;
                openFileDialog.Filter = "TXT files|*.txt";
            }

            if (radioNormal.Checked)
            {
                simCardType = SimCardType.Normal;
                openFileDialog.Filter = "CSV files|*.csv";
            }

            DialogResult result = openFileDialog.ShowDialog();
            // Cancelling the dialog imports nothing.
            if (result == DialogResult.OK)
            {
                await ImportFiles(openFileDialog.FileNames, wlOperator, networkOperator, simCardType);
            }
        }

        private async Task ImportFiles(string[] fileNames, int wlOperator, NetworkOperator networkOperator, SimCardType simCardType)
        {
            // Files are imported in order, each awaited before the next. For example, with three
            // files where the second fails, the label shows 2/3, the third file is never sent and
            // no Completed message appears.
            int importCount = 0;
            int totalFiles = fileNames.Length;
            bool success = true;

            ShowProgressIndicators();

            foreach (var file in fileNames)
            {
                // The counter goes up before the call, so the label names the file now being
                // imported.
                importCount++;
                UpdateProgressLabel(importCount, totalFiles);

                ResponseDTO response = await simCardRepository.CreateSimCards(wlOperator, networkOperator, file, simCardType);
                if (!response.Success)
                {
                    success = false;
                    var errorMessage = GetErrorMessage(file, response);
                    RadMessageBox.Show(this, errorMessage, Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                    break;
                }
            }
            if (success)
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("Completed"), Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            HideProgressIndicators();
        }

        private void UpdateProgressLabel(int importCount, int totalFiles)
        {
            var importTranslation = Translations.Translation.GetTranslation("Importing");
            labelProgress.Text = $"{importTranslation} {importCount}/{totalFiles}";
            // Repaints the form at once so the new count shows before the import call starts.
            Update();
        }

        private string GetErrorMessage(string file, ResponseDTO response)
        {
            // The message is the file path, a blank line, then one line for each error in
            // response.Errors.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(file + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            foreach (var error in response.Errors)
            {
                stringBuilder.Append(error.Message + Environment.NewLine);
            }
            var errorMessage = stringBuilder.ToString();
            return errorMessage;
        }

        private void ShowProgressIndicators()
        {
            labelProgress.Visible = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void HideProgressIndicators()
        {
            labelProgress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        private void radioLorvaNo_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both check and uncheck, hence the Checked guard. LorvaNo
            // leaves only the Normal type, so the hidden buttons are also unchecked.
            if (radioLorvaNo.Checked)
            {
                radioESim.Checked = false;
                radioESim.Visible = false;
                radioSmartwatch.Checked = false;
                radioSmartwatch.Visible = false;
                radioNormal.Checked = true;
            }
        }

        private void radioSYSAZA_CheckedChanged(object sender, EventArgs e)
        {
            if (radioSYSAZA.Checked)
            {
                // Only makes the buttons visible again; the Normal selection forced by LorvaNo
                // stays checked.
                radioESim.Visible = true;
                radioSmartwatch.Visible = true;
            }
        }
    }
}
