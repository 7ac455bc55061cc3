// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress WinForms), built on System.Windows.Forms.Button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A push button that shows its image before its text.</summary>
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
    }
}
