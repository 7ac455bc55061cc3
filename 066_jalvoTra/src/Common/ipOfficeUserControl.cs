using System.Data;
using System.Windows.Forms;
using jalvoTra;

namespace AlneDor.Common.UserControls
{
    /// <summary>
    /// The common base of the program's own user controls (the table editor, the detail and
    /// filter views, the company details): the program they show, its selected row and the
    /// commands the ribbon passes on, as a form's mdiChild has them. The base does nothing on a
    /// command; a control that handles one overrides it.
    /// </summary>
    public class ipOfficeUserControl : UserControl
    {
        public virtual Rad3Program RadProgram { get; set; }

        /// <summary>
        /// The program shown (that of RadProgram).
        /// </summary>
        public WebOrderModel.MyjalvoTraSystem program => RadProgram?.program;

        public virtual bool HasChanges { get; set; }

        /// <summary>
        /// The row the user is on: the selected row.
        /// </summary>
        public DataRow CurrentRow => SelectedRow;

        public virtual DataRow SelectedRow { get; set; }

        /// <summary>
        /// -1 while no record is selected.
        /// </summary>
        public virtual int SelectedRowId { get; set; } = -1;

        public virtual void OnCompanyChanged() { }

        public virtual void OnRefresh(ipoRefreshReason reason) { }

        /// <summary>Refreshes as the program itself asks (ipoRefreshReason.ByProgram).</summary>
        public void OnRefresh() => OnRefresh(ipoRefreshReason.ByProgram);

        /// <summary>The id of the company worked on; 0 when none is chosen (as mdiChild.ActiveCompany).</summary>
        public int ActiveCompany => Helper.company == null ? 0 : Helper.company.Id;

        /// <summary>
        /// Translates the control's texts; as in mdiChild.TranslateNow, HasChanges is kept, so
        /// translating alone never counts as an edit.
        /// </summary>
        public virtual void TranslateNow()
        {
            bool changes = HasChanges;
            TranslationsWinForm.FormTranslations.TranslateForm(this);
            HasChanges = changes;
        }

        public virtual void OnNew() { }

        /// <summary>
        /// True when saved (the caller then refreshes the grids).
        /// </summary>
        public virtual bool OnSave()
        {
            return true;
        }

        public virtual void OnPrint() { }
    }
}
