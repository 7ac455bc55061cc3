/*
 * Fills FrmInboundLinks.InboundLinks directly and calls GetSource with different search texts. It
 * checks what the form's single RadGridView is bound to and the count shown in its status strip
 * label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using Xunit;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>
    /// The designer's "Inbound Links" list: everything that leads to a block, narrowed by the
    /// search box.
    /// </summary>
    public class InboundLinksTests
    {
        [Fact]
        public void SearchKeepsLinksByExtensionOrByTypeIgnoringCaseAndCountsThem()
        {
            using (var form = new FrmInboundLinks())
            {
                form.InboundLinks.Add(new InboundLink { Extension = "201", Type = "SIPExtensions" });
                form.InboundLinks.Add(new InboundLink { Extension = "600", Type = "Queues" });
                form.InboundLinks.Add(new InboundLink { Extension = "7020", Type = "DDI" });
                var grid = form.Controls.OfType<RadGridView>().Single();

                // A null search keeps all three links.
                form.GetSource(null);
                Assert.Equal(3, ((List<InboundLink>)grid.DataSource).Count);

                // "queue" matches Type "Queues" regardless of case, and it matches no extension.
                form.GetSource("queue");
                Assert.Equal(new[] { "600" }, ((List<InboundLink>)grid.DataSource).Select(l => l.Extension));

                // "20" occurs inside both "201" and "7020", so links match on contained text, not
                // on a prefix; the status label ends with the count 2.
                form.GetSource("20");
                Assert.Equal(new[] { "201", "7020" }, ((List<InboundLink>)grid.DataSource).Select(l => l.Extension));
                Assert.EndsWith(": 2", form.Controls.OfType<RadStatusStrip>().Single().Items.OfType<RadLabelElement>().Single().Text);
            }
        }
    }
}
