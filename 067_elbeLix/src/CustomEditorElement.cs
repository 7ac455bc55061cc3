using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// Drop-down element of iRadDropdownMultiList: its items are CustomListDataItems with a check
    /// box, the list stays open while items are ticked, and the edit area shows the ticked items'
    /// texts joined by "; ".
    /// </summary>
    public class CustomEditorElement : RadDropDownListElement
    {
        private ToolStripDropDown m_popup;

        public CustomEditorElement()
        {
            this.SelectionMode = SelectionMode.MultiSimple;
            this.PopupOpened += CustomEditorElement_PopupOpened;
        }

        protected override RadListDataItem CreateItem()
        {
            return new CustomListDataItem();
        }

        /// <summary>
        /// Writes the ticked items' texts into the edit area. Call it after ticking items from
        /// code.
        /// </summary>
        public void SynchronizeText()
        {
            this.Text = string.Join("; ", this.Items.OfType<CustomListDataItem>().Where(i => i.Checked).Select(i => i.Text));
        }

        /// <summary>
        /// The plain list is swapped for a checked list; a tick sets both Checked and Selected,
        /// so SelectedItems holds the ticked items.
        /// </summary>
        private void CustomEditorElement_PopupOpened(object sender, EventArgs e)
        {
            Control view = this.GetView();
            if (view == null)
                return;
            view.BeginInvoke(new Action(() =>
            {
                this.ClosePopup();
                var list = new CheckedListBox
                {
                    CheckOnClick = true,
                    Width = Math.Max(view.Width, 150),
                    Height = Math.Min(300, 18 * Math.Max(1, this.Items.Count) + 6)
                };
                foreach (var item in this.Items)
                {
                    var custom = item as CustomListDataItem;
                    list.Items.Add(item, custom != null && custom.Checked);
                }
                list.ItemCheck += (s, a) =>
                {
                    var custom = list.Items[a.Index] as CustomListDataItem;
                    if (custom == null)
                        return;
                    custom.Checked = a.NewValue == CheckState.Checked;
                    custom.Selected = custom.Checked;
                    view.BeginInvoke(new Action(SynchronizeText));
                };
                if (m_popup != null)
                    m_popup.Dispose();
                m_popup = new ToolStripDropDown();
                m_popup.Items.Add(new ToolStripControlHost(list) { AutoSize = false, Size = list.Size });
                m_popup.Show(view, new Point(0, view.Height));
            }));
        }
    }
}
