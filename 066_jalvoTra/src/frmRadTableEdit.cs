using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// The window of a program that has no form of its own (RadMain opens it for every
    /// non-Windows-form program): the generic table editor (radTableEdit1) filling the window,
    /// which the window's commands are handed to.
    /// </summary>
    public class frmRadTableEdit : mdiChild
    {
        public RadTableEdit radTableEdit1;

        public frmRadTableEdit()
        {
            radTableEdit1 = new RadTableEdit { Name = "radTableEdit1", Dock = DockStyle.Fill };
            SuspendLayout();
            Controls.Add(radTableEdit1);
            Name = "frmRadTableEdit";
            ResumeLayout(false);
        }

        public override Rad3Program RadProgram
        {
            get => base.RadProgram;
            set
            {
                base.RadProgram = value;
                radTableEdit1.RadProgram = value;
            }
        }

        public override RadGridView RadGrid => radTableEdit1.RadGridView1;

        public override bool HasChanges
        {
            get => radTableEdit1.HasChanges;
            set => radTableEdit1.HasChanges = value;
        }

        public override DataRow SelectedRow
        {
            get => radTableEdit1.SelectedRow;
            set => radTableEdit1.SelectedRow = value;
        }

        public override void OnCompanyChanged() => radTableEdit1.OnCompanyChanged();

        public override void OnRefresh(ipoRefreshReason reason) => radTableEdit1.OnRefresh(reason);

        public override void OnNew() => radTableEdit1.OnNew();

        public override bool OnSave() => radTableEdit1.OnSave();

        public override bool OnSave(bool AllowRefresh) => radTableEdit1.OnSave(AllowRefresh);

        public override void OnPrint() => radTableEdit1.OnPrint();
    }
}
