using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvoTra.SoundfileManager;

namespace jalvoTra
{
    /// <summary>
    /// Asks for the sub id a copied or moved sound file gets at the target component. When the
    /// target already has a file with that extension, language and sub id, the user may overwrite
    /// it: the event type then becomes the overwrite variant and FoundSoundID names that file.
    /// </summary>
    public class frmSoundSubID : RadForm
    {
        private RadLabel lblTarget;
        private RadLabel lblUsed;
        private RadSpinEditor spnSubID;
        private RadButton btnOk;
        private RadButton btnCancel;

        public string Extension { get; set; }
        public string Language { get; set; }
        public int Company { get; set; }
        /// <summary>Target company's PBX data; its "SoundFiles" table is searched for taken sub ids.</summary>
        public DataSet DsSoundManager { get; set; }
        public string TypeName { get; set; }
        public SoundFileEventType EventType { get; set; }
        /// <summary>The chosen sub id, as text.</summary>
        public string SubID { get; private set; }
        /// <summary>ID of the existing file the user chose to overwrite; 0 when none.</summary>
        public int FoundSoundID { get; private set; }

        public frmSoundSubID()
        {
            InitializeComponent();
        }

        /// <summary>Sub ids already used by non-deleted files of this extension, company and language.</summary>
        private DataRow[] TargetRows()
        {
            var table = DsSoundManager?.Tables["SoundFiles"];
            if (table == null)
                return new DataRow[0];
            return table.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted
                            && Convert.ToString(r["Extension"]) == Extension
                            && Convert.ToString(r["Company"]) == Company.ToString()
                            && Convert.ToString(r["Language"]) == Language
                            && !(r.Table.Columns.Contains("ToBeDeleted") && r["ToBeDeleted"] != DBNull.Value && (bool)r["ToBeDeleted"])
                            && !r.IsNull("SubID") && Convert.ToString(r["SubID"]) != "")
                .ToArray();
        }

        private void frmSoundSubID_Load(object sender, EventArgs e)
        {
            lblTarget.Text = $"{TypeName} {Extension} ({Language})";
            var used = TargetRows().Select(r => Convert.ToString(r["SubID"])).Distinct().OrderBy(s => s.Length).ThenBy(s => s).ToList();
            lblUsed.Text = used.Count > 0 ? "Used: " + string.Join(", ", used) : "Used: none";
            // Starts on the lowest sub id that is still free.
            int free = 1;
            while (used.Contains(free.ToString()) && free < spnSubID.Maximum)
                free++;
            spnSubID.Value = free;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string subId = ((int)spnSubID.Value).ToString();
            var existing = TargetRows().FirstOrDefault(r => Convert.ToString(r["SubID"]) == subId);
            FoundSoundID = 0;
            if (existing != null)
            {
                if (RadMessageBox.Show(this, "A sound file with this sub id already exists. Overwrite it?", "Sub ID", MessageBoxButtons.YesNo, RadMessageIcon.Question) != DialogResult.Yes)
                    return;
                FoundSoundID = existing.IsNull("ID") ? 0 : Convert.ToInt32(existing["ID"]);
                if (EventType == SoundFileEventType.Copy)
                    EventType = SoundFileEventType.Overwrite;
                else if (EventType == SoundFileEventType.Move)
                    EventType = SoundFileEventType.MoveAndOvewrite;
            }
            SubID = subId;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblTarget = new RadLabel { Location = new System.Drawing.Point(12, 12) };
            lblUsed = new RadLabel { Location = new System.Drawing.Point(12, 36) };
            spnSubID = new RadSpinEditor { Location = new System.Drawing.Point(12, 62), Size = new System.Drawing.Size(120, 20), Minimum = 1, Maximum = 99 };
            btnOk = new RadButton { Text = "Ok", Location = new System.Drawing.Point(118, 96), Size = new System.Drawing.Size(75, 24) };
            btnCancel = new RadButton { Text = "Cancel", Location = new System.Drawing.Point(199, 96), Size = new System.Drawing.Size(75, 24) };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { lblTarget, lblUsed, spnSubID, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(286, 132);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Sub ID";
            Load += frmSoundSubID_Load;
        }
    }
}
