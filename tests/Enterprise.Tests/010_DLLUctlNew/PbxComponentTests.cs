/*
 * Tests the WinForms call-flow blocks of DLLUctlNew, each built directly with no form or message
 * loop. They check how a component's kind decides whether its DDI selector sits among its child
 * controls, and where Draw puts the block for given scroll offsets. They also check how the DDI
 * selector's combo box and isolate button react as numbers are added, selected and removed, and
 * how a collapsible block shortens its description.
 */
using System.Data;
using System.Drawing;
using DLLUctlNew;
using Xunit;

namespace Enterprise.Tests.DLLUctlNew
{
    public class PbxComponentTests
    {
        [Fact]
        public void MultiNumberKindsGetTheDdiSelectorAndSingleKindsLoseIt()
        {
            var component = new PBXComponentNAS();

            // Switching to MultiComponent must make the MultiDDI instance the first child control.
            // That instance is kept so the later kinds can be checked against it.
            component.ComponentType = ComponentType.MultiComponent;
            var selector = component.MultiDDI;
            Assert.Same(selector, component.Controls[0]);

            // Destination keeps exactly one child control, while SingleComponent below leaves none
            // at all.
            component.ComponentType = ComponentType.Destination;
            Assert.Single(component.Controls);

            component.ComponentType = ComponentType.SingleComponent;
            Assert.Empty(component.Controls);
        }

        [Fact]
        public void DrawPlacesTheBlockOnScreenByTheScrollOffsets()
        {
            var component = new PBXComponent { Location = new Point(200, 300), Width = 91, Height = 40, Caption = "Reception", LblText = "100" };
            using (var bitmap = new Bitmap(400, 400))
            using (var g = Graphics.FromImage(bitmap))
            {
                // The expected rectangle fits X = 200 − 150 = 50 and Y = 300 − 250 = 50. So the
                // first offset argument moves the block vertically and the second horizontally,
                // while width and height pass through unchanged.
                component.Draw(g, 250, 150);
            }

            Assert.Equal(new Rectangle(50, 50, 91, 40), component.MainRectangle);
        }

        [Fact]
        public void DdiSelectorKeepsABlankEntryAndEnablesIsolateOnlyWithASelection()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("DDI", typeof(string));
            var first = table.Rows.Add(1, "70201010");
            var second = table.Rows.Add(2, "70202020");
            using (var selector = new MultiDDINAS())
            {
                selector.Add(first);
                var item = selector.Add(second);

                // A blank entry stays at index 0 ahead of the added numbers, which keep the order
                // they were added in; only the DDI column's text is shown.
                Assert.Equal(new[] { "", "70201010", "70202020" }, new[] { selector.ComboBox.Items[0].Text, selector.ComboBox.Items[1].Text, selector.ComboBox.Items[2].Text });
                // The isolate button follows the combo box selection: it is enabled for an added
                // number and disabled again once the index is −1.
                selector.ComboBox.SelectedItem = item;
                Assert.True(selector.ISoLateButton.Enabled);
                selector.ComboBox.SelectedIndex = -1;
                Assert.False(selector.ISoLateButton.Enabled);

                // Remove matches by the DDI text and reports whether an entry went; the second
                // call finds nothing. The count of 2 is the blank entry plus the number that
                // remains.
                Assert.True(selector.Remove("70201010"));
                Assert.False(selector.Remove("70201010"));
                Assert.Equal(2, selector.ComboBox.Items.Count);
            }
        }

        [Fact]
        public void CollapsibleBlockShortensItsDescriptionAndKeepsTheFullTextAsTooltip()
        {
            using (var block = new Uctl())
            {
                block.lblDescription.Text = "Main reception queue";

                // The flag is passed as the string "True". The description is then cut to its
                // first nine characters, the full text moves to the block's tooltip, and the label
                // gets an image.
                block.IsCollapsible("True");

                Assert.True(block.CanCollapsed);
                Assert.Equal("Main rece", block.lblDescription.Text);
                Assert.Equal("Main reception queue", block.ToolTip.GetToolTip(block.lblDescription));
                Assert.NotNull(block.lblDescription.Image);
            }
        }
    }
}
