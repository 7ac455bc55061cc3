/*
 * Opens FrmMultiDDI with two lines in cmbExtensions and clicks btnOK twice: first with nothing
 * selected, then with the second line. It checks the warning, DialogResult and Extension after
 * each click.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using Xunit;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>The phone line picker: OK needs a selected line.</summary>
    public class MultiDdiDialogTests
    {
        [Fact]
        public void OkWithoutALineWarnsAndKeepsTheDialogOpenThenReturnsTheChosenLine()
        {
            string warning = null;
            // Handler on the shared RadMessageBox instance. It records the text and closes the box
            // as soon as it shows, so the warning does not hold up the test.
            EventHandler close = (s, e) => { warning = RadMessageBox.Instance.MessageText; RadMessageBox.Instance.Close(); };
            RadMessageBox.Instance.Shown += close;
            try
            {
                using (var form = new FrmMultiDDI())
                {
                    var lines = (RadDropDownList)form.Controls["cmbExtensions"];
                    var ok = (RadButton)form.Controls["btnOK"];
                    lines.Items.Add(new RadListDataItem("70201010"));
                    lines.Items.Add(new RadListDataItem("70202020"));
                    form.Show();

                    // -1 clears the selection, the case OK must refuse.
                    lines.SelectedIndex = -1;
                    ok.PerformClick();
                    Assert.Equal("Please select extension!", warning);
                    Assert.NotEqual(DialogResult.OK, form.DialogResult);
                    Assert.Null(form.Extension);

                    // Index 1 is "70202020", which becomes Extension once OK is accepted.
                    lines.SelectedIndex = 1;
                    ok.PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal("70202020", form.Extension);
                }
            }
            finally
            {
                // Removed in finally because RadMessageBox.Instance is shared; a leftover handler
                // would close message boxes in later tests.
                RadMessageBox.Instance.Shown -= close;
            }
        }
    }
}
