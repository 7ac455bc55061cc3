/*
 * Lets the user pick one of six fixed language codes. It starts from the code passed in through
 * Language and writes the pick back to it on OK.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Asks for the language a copied or moved sound file gets at the target; Language comes in
    /// as the preselected choice and holds the chosen one after OK.
    /// </summary>
    public class frmSoundTargetLanguage : RadForm
    {
        private static readonly string[] Languages = { "da", "en", "no", "de", "fi", "se" };
        private RadDropDownList drpLanguage;
        private RadButton btnOk;
        private RadButton btnCancel;

        public string Language { get; set; }

        public frmSoundTargetLanguage()
        {
            InitializeComponent();
        }

        private void frmSoundTargetLanguage_Load(object sender, EventArgs e)
        {
            drpLanguage.Items.Clear();
            foreach (var language in Languages)
                drpLanguage.Items.Add(language);
            // A null or unlisted Language falls back to the first entry, "da".
            int index = Array.IndexOf(Languages, Language);
            drpLanguage.SelectedIndex = index >= 0 ? index : 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The drop-down holds the codes in array order, so its index maps straight back into
            // Languages.
            Language = Languages[drpLanguage.SelectedIndex];
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves Language as it came in, so callers must check DialogResult before
            // trusting it.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            drpLanguage = new RadDropDownList { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(180, 20) };
            btnOk = new RadButton { Text = "Ok", Location = new System.Drawing.Point(36, 48), Size = new System.Drawing.Size(75, 24) };
            btnCancel = new RadButton { Text = "Cancel", Location = new System.Drawing.Point(117, 48), Size = new System.Drawing.Size(75, 24) };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { drpLanguage, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(204, 84);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Target Language";
            Load += frmSoundTargetLanguage_Load;
        }
    }
}
