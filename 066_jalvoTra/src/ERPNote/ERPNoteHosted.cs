/*
 * Shows the notes of the current record as a list inside a docking tool window and lets the user
 * add, open, recolor and delete them. Assigning CurrentERPNoteController attaches the control,
 * loads the controller's DataTable into _dataSource and fills the list. Each edit marks the
 * matching row in _dataSource, copies it into a one-row clone and passes that to the controller,
 * which returns the saved note and a refreshed table. Notes are edited in the modal
 * frmShowERPNote, and each list item's Tag holds its JalvoTraNote. Menu texts are translated when
 * a context menu opens, and each menu item keeps its untranslated text in Tag.
 */
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;
using Translations;

namespace jalvoTra.ERPNote
{
    public partial class ERPNoteHosted : UserControl
    {
        private ListView listViewERPNote;
        private ImageList imageListERPNote;
        private ContextMenuStrip contextMenuListView;
        private ToolStripMenuItem newToolStripMenuItem;
        private ContextMenuStrip contextMenuERPNote;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem categoryToolStripMenuItem;
        private Telerik.WinControls.UI.RadButton btnAddNote;
        private Telerik.WinControls.UI.RadButton btnDeleteNote;
        private FlowLayoutPanel flowLayoutPanel1;
        [DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
        private ToolWindow _toolWindow = null;
        private ERPNoteController _noteController = null;
        private DataTable _dataSource = null;
        private string _currentLang = null;

        /// <summary>
        /// The control is not placed into toolWindow here; that happens on the first controller
        /// assignment.
        /// </summary>
        public ERPNoteHosted(ToolWindow toolWindow)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            _toolWindow = toolWindow;
            SetWindowTheme(listViewERPNote.Handle, "Explorer", null);
            FillColorCategoryToContextMenu();
        }

        /// <summary>
        /// The first assignment adds this control to the tool window, detected by the window still
        /// having no controls. A non-null controller refreshes _dataSource, passing the current
        /// table back in, and rebuilds the list from CurrentRecordNotes. Null only empties the list
        /// and leaves _dataSource untouched.
        /// </summary>
        public ERPNoteController CurrentERPNoteController
        {
            set
            {
                if (_toolWindow.Controls.Count == 0)
                {
                    _toolWindow.Controls.Add(this);
                    _toolWindow.PerformLayout();
                }
                _noteController = value;
                if (_noteController != null)
                {
                    _dataSource = _noteController.GetDataSource(_dataSource);
                    FillListView(_noteController.CurrentRecordNotes);
                }
                else
                {
                    listViewERPNote.Items.Clear();
                }
            }
        }

        /// <summary>
        /// When several items are selected only the first one counts. Null means nothing is
        /// selected, which SaveNote treats as a request for a new note.
        /// </summary>
        private ListViewItem SelectedItem
        {
            get
            {
                if (listViewERPNote.SelectedItems.Count > 0)
                {
                    return listViewERPNote.SelectedItems[0];
                }
                return null;
            }
        }

        private JalvoTraNote SelectedJalvoTraNote
        {
            get
            {
                if (SelectedItem != null)
                {
                    return SelectedItem.Tag as JalvoTraNote;
                }
                return null;
            }
        }

        /// <summary>
        /// Shared handler of every color entry under Category. It sets both ImageIndex and Category
        /// to the enum's integer value, so imageListERPNote must hold its images in ERPNoteColor
        /// order. Enum.Parse throws if the name is not a member.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
            if (toolStripMenuItem != null && SelectedItem != null)
            {
                // The untranslated ERPNoteColor name is parsed: TranlateContextMenu keeps it in
                // Tag once Text is translated, and before that Text still holds it.
                string colorName = (toolStripMenuItem.Tag ?? toolStripMenuItem.Text).ToString();
                SelectedItem.ImageIndex = (int)Enum.Parse(typeof(ERPNoteColor), colorName);
                SelectedJalvoTraNote.Category = (int)Enum.Parse(typeof(ERPNoteColor), colorName);
                // SelectedJalvoTraNote is read again on each use; that is consistent because the
                // same item stays selected during the handler.
                DataRow datarow = SetRowModified(SelectedJalvoTraNote.Id);
                SaveChanges(SelectedJalvoTraNote, datarow);
            }
        }

        /// <summary>
        /// AcceptChanges first makes the row Unchanged, because DataRow.SetModified only works on
        /// Unchanged rows. Returns null and marks nothing when no row has this Id.
        /// </summary>
        private DataRow SetRowModified(int noteId)
        {
            DataRow datarow = GetDataRowById(noteId);
            if (datarow != null)
            {
                datarow.AcceptChanges();
                datarow.SetModified();
            }
            return datarow;
        }

        /// <summary>
        /// AcceptChanges before Delete leaves the row in state Deleted; calling Delete on an Added
        /// row would remove it from the table instead of marking it.
        /// </summary>
        private DataRow SetRowDeleted(int noteId)
        {
            DataRow datarow = GetDataRowById(noteId);
            if (datarow != null)
            {
                datarow.AcceptChanges();
                datarow.Delete();
            }
            return datarow;
        }

        /// <summary>
        /// Builds a Select filter such as " Id = 42" and returns the first match, or null when
        /// there is no match or no data source.
        /// </summary>
        private DataRow GetDataRowById(int noteId)
        {
            if (_dataSource != null)
            {
                return _dataSource.Select(" Id = " + noteId).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Only the changed row is sent: Clone copies the schema without rows, and ImportRow copies
        /// the row together with its Modified or Deleted state. For note 42 the table holds just
        /// that row; with no row the table is empty. Afterwards _dataSource is reloaded from the
        /// controller, and the returned note is the one the caller displays.
        /// </summary>
        private JalvoTraNote SaveChanges(JalvoTraNote note, DataRow datarow)
        {
            if (_dataSource == null)
            {
                _dataSource = _noteController.ERPNoteDataTable;
            }
            DataTable tempDataTable = _dataSource.Clone();
            if (datarow != null)
            {
                tempDataTable.ImportRow(datarow);
            }
            note = _noteController.SaveChanges(note, tempDataTable);
            _dataSource = _noteController.GetDataSource(_dataSource);
            return note;
        }

        /// <summary>
        /// Rebuilds the list from scratch in ascending Created order. notes must not be null,
        /// because OrderBy throws on a null source.
        /// </summary>
        private void FillListView(List<JalvoTraNote> notes)
        {
            listViewERPNote.Items.Clear();
            foreach (JalvoTraNote note in notes.OrderBy(n => n.Created))
            {
                ListViewItem listViewItem = CreateListViewItem(note);
                listViewERPNote.Items.Add(listViewItem);
            }
        }

        /// <summary>
        /// Passing an existing item updates it in place, so it keeps its position in the list after
        /// an edit. ImageIndex is the note's Category, which picks the picture from
        /// imageListERPNote.
        /// </summary>
        private ListViewItem CreateListViewItem(JalvoTraNote note, ListViewItem listViewItem = null)
        {
            if (listViewItem == null)
            {
                listViewItem = new ListViewItem();
            }
            listViewItem.Name = note.Id.ToString();
            listViewItem.Text = GetFirstLine(note.Note);
            listViewItem.ImageIndex = note.Category;
            listViewItem.Tag = note;
            listViewItem.ToolTipText = _noteController.GetToolTipText(note.Id);
            return listViewItem;
        }

        /// <summary>
        /// Splits on either line-break character, so "Buy milk\r\nCall back" gives "Buy milk". A
        /// note that starts with a line break gets an empty caption.
        /// </summary>
        private string GetFirstLine(string text)
        {
            return text.Split(new char[] { '\r', '\n' }).FirstOrDefault();
        }

        private JalvoTraNote GetERPNote(ListViewItem selectedItem)
        {
            return selectedItem == null ? _noteController.NewERPNoteEntity : selectedItem.Tag as JalvoTraNote;
        }

        /// <summary>
        /// Saves only when the editor returns OK, which frmShowERPNote returns only for changed,
        /// non-blank text. A list item is added only for a new note; an existing item is updated by
        /// CreateListViewItem.
        /// </summary>
        private void SaveNote(ListViewItem selectedItem = null)
        {
            if (_noteController == null) return;
            var frmERPNote = new frmShowERPNote();
            frmERPNote.ERPNote = GetERPNote(selectedItem);
            if (frmERPNote.ShowDialog(RadMain.Instance) == DialogResult.OK)
            {
                DataRow datarow = SetRowModified(frmERPNote.ERPNote.Id);
                JalvoTraNote note = SaveChanges(frmERPNote.ERPNote, datarow);
                ListViewItem listViewItem = CreateListViewItem(note, selectedItem);
                if (selectedItem == null)
                {
                    listViewERPNote.Items.Add(listViewItem);
                }
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveNote(SelectedItem);
        }

        /// <summary>
        /// Also called by the Delete key and the delete button; it does not read its arguments.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item is kept in a local variable because removing it from the list clears the
            // selection, after which SelectedItem returns null.
            ListViewItem selectedItem = SelectedItem;
            if (selectedItem != null && AreyouSureToDeleteNote())
            {
                listViewERPNote.Items.Remove(selectedItem);
                JalvoTraNote note = (JalvoTraNote)selectedItem.Tag;
                DataRow datarow = SetRowDeleted(note.Id);
                SaveChanges(note, datarow);
            }
        }

        private bool AreyouSureToDeleteNote()
        {
            return Telerik.WinControls.RadMessageBox.Show(Translation.GetTranslation("Are you sure you want to delete selected note?"),
                 Translation.GetTranslation("Notes"), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveNote(null);
        }

        /// <summary>
        /// A right-click on the focused item opens the per-note menu at the cursor. A right-click
        /// on empty space is left to the list view's own menu.
        /// </summary>
        private void listViewERPNote_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (listViewERPNote.FocusedItem != null && listViewERPNote.FocusedItem.Bounds.Contains(e.Location))
                {
                    contextMenuERPNote.Show(Cursor.Position);
                }
            }
        }

        private void listViewERPNote_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SaveNote(SelectedItem);
        }

        /// <summary>
        /// Shows the "New" menu only when nothing is selected, so a single right-click on an item
        /// does not also open this menu. Translation runs even when the menu is cancelled.
        /// </summary>
        private void contextMenuListView_Opening(object sender, CancelEventArgs e)
        {
            ApplyTranslation();
            e.Cancel = SelectedItem != null;
        }

        /// <summary>
        /// Return opens the selected note, or creates a new one when nothing is selected.
        /// </summary>
        private void listViewERPNote_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteToolStripMenuItem_Click(null, null);
            }
            else if (e.KeyCode == Keys.Return)
            {
                SaveNote(SelectedItem);
            }
        }

        /// <summary>
        /// Each entry's text starts as the raw enum name and its Tag is empty; TranlateContextMenu
        /// later moves that name into Tag.
        /// </summary>
        private void FillColorCategoryToContextMenu()
        {
            string[] Values = Enum.GetNames(typeof(ERPNoteColor));
            foreach (string colorName in Values)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(colorName);
                item.Click += new EventHandler(toolStripMenuItem_Click);
                categoryToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Translates only when the current language differs from the one cached in _currentLang,
        /// so later openings do no work until the language changes.
        /// </summary>
        private void ApplyTranslation()
        {
            if (_currentLang != Translation.CurrentLanguage)
            {
                _currentLang = Translation.CurrentLanguage;
                TranlateContextMenu(contextMenuERPNote);
                TranlateContextMenu(contextMenuListView);
                TranslateToolTip();
            }
        }

        private void TranslateToolTip()
        {
            foreach (ListViewItem listViewItem in listViewERPNote.Items)
            {
                JalvoTraNote note = (JalvoTraNote)listViewItem.Tag;
                listViewItem.ToolTipText = _noteController.GetToolTipText(note.Id);
            }
        }

        /// <summary>
        /// The first pass stores each item's original text in Tag, and every pass translates from
        /// Tag. This way translated text is never translated a second time, and the color names
        /// stay available for parsing.
        /// </summary>
        private void TranlateContextMenu(ContextMenuStrip contextMenuStrip)
        {
            foreach (ToolStripMenuItem ctl in GetToolStripMenuItem(contextMenuStrip.Items))
            {
                if (ctl.Tag == null)
                {
                    ctl.Tag = ctl.Text;
                }
                ctl.Text = Translation.GetTranslation(ctl.Tag.ToString());
            }
        }

        /// <summary>
        /// Yields items depth-first, each parent before its children, so the color entries under
        /// Category are included. Every item must be a ToolStripMenuItem, because the typed foreach
        /// throws on any other kind.
        /// </summary>
        private static IEnumerable<ToolStripMenuItem> GetToolStripMenuItem(ToolStripItemCollection controls)
        {
            foreach (ToolStripMenuItem ctl in controls)
            {
                yield return ctl;

                if (ctl.DropDownItems.Count > 0)
                {
                    foreach (ToolStripMenuItem child in GetToolStripMenuItem(ctl.DropDownItems))
                        yield return child;
                }
            }
        }

        private void contextMenuERPNote_Opening(object sender, CancelEventArgs e)
        {
            ApplyTranslation();
        }

        private void btnAddNote_Click(object sender, EventArgs e)
        {
            SaveNote(null);
        }

        private void btnDeleteNote_Click(object sender, EventArgs e)
        {
            deleteToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// The text is translated on each request, so it follows language changes.
        /// </summary>
        private void btnDeleteNote_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            e.ToolTipText = Translation.GetTranslation("Delete note"); ;
        }

        private void btnAddNote_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            e.ToolTipText = Translation.GetTranslation("Add note"); ;
        }
    }
}
