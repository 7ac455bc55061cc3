using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// A dialog listing items with check boxes (e.g. template variables); OK gives the texts of
    /// the checked items.
    /// </summary>
    public class frmCheckedListBox : Telerik.WinControls.UI.RadForm
    {
        public RadListView ListBox { get; } = new RadListView { Dock = DockStyle.Fill, ShowCheckBoxes = true };

        public frmCheckedListBox()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = Translations.Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Translations.Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(ListBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 420;
        }

        /// <summary>The items listed.</summary>
        public List<ListViewDataItem> DataSource
        {
            get => ListBox.Items.ToList();
            set
            {
                ListBox.Items.Clear();
                foreach (var item in value ?? new List<ListViewDataItem>())
                    ListBox.Items.Add(item);
            }
        }

        /// <summary>The texts of the checked items (a new list on each call).</summary>
        public List<string> CheckedItems => ListBox.CheckedItems.Select(i => i.Text).ToList();
    }
}
