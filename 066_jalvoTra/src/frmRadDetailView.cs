using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// A row of a table editor shown for editing in a dialog: the detail view of the row's table
    /// with OK, Cancel and (where the program allows deleting) Delete. OK writes the fields into
    /// the row given in CurrentRow; Delete closes with OK and IsDeleted set.
    /// </summary>
    public class frmRadDetailView : Form
    {
        public RadDetailView DetailView;

        /// <summary>The grid the row belongs to.</summary>
        public RadGridView radGrdView;

        /// <summary>Whether the user chose to delete the row.</summary>
        public bool IsDeleted { get; private set; }

        private readonly Button btnOk;
        private readonly Button btnCancel;
        private readonly Button btnDelete;
        private Rad3Program radProgram;

        public frmRadDetailView(string tableName)
        {
            DetailView = new RadDetailView { Dock = DockStyle.Fill };
            btnOk = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.None, Width = 90 };
            btnCancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel, Width = 90 };
            btnDelete = new Button { Text = Translation.GetTranslation("Delete"), Width = 90, Visible = false };
            btnOk.Click += BtnOk_Click;
            btnDelete.Click += BtnDelete_Click;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnDelete);

            SuspendLayout();
            Controls.Add(DetailView);
            Controls.Add(buttons);
            Text = tableName;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Width = 700;
            Height = 600;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ResumeLayout(false);
        }

        public Rad3Program RadProgram
        {
            get => radProgram;
            set
            {
                radProgram = value;
                DetailView.RadProgram = value;
                MyjalvoTraSystem program = value?.program;
                btnDelete.Visible = program != null && !program.ReadOnly && program.AllowToDelete != false;
                btnOk.Enabled = program == null || !program.ReadOnly;
            }
        }

        /// <summary>Shows the table's fields; a new row gets the new-row behaviour of the detail view.</summary>
        public void SetTable(MyTableEditData data, bool isNewRow)
        {
            DetailView.IsNewRow = isNewRow;
            if (isNewRow) btnDelete.Visible = false;
            DetailView.SetTable(data);
        }

        /// <summary>The row edited (a copy the caller takes the values back from on OK).</summary>
        public DataRow CurrentRow
        {
            get => DetailView.CurrentRow;
            set => DetailView.CurrentRow = value;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            DetailView.UpdateData();
            DialogResult = DialogResult.OK;
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Translation.GetTranslation("Delete this record?"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            IsDeleted = true;
            DialogResult = DialogResult.OK;
        }
    }
}
