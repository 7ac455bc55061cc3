/*
 * Edits a single note in a modal window whose background follows the note's category color.
 * Setting ERPNote fills in the text, styles the window and clears the change flag. Reading ERPNote
 * copies the edited text back into the same note object. Closing the window, Ctrl+S and Escape all
 * set DialogResult, which is OK only for changed, non-blank text; ERPNoteHosted checks for OK
 * before it saves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalvoTra.ERPNote
{
    public partial class frmShowERPNote : mdiChild
    {
        private JalvoTraNote _note = null;
        /// <summary>
        /// Set by every TextChanged event, including the one raised when BindData fills the box;
        /// this is why the ERPNote setter resets it last.
        /// </summary>
        bool _hasChange = false;

        public frmShowERPNote()
        {
            InitializeComponent();
        }
        public JalvoTraNote ERPNote
        {
            get
            {
                if (_note != null)
                {
                    _note.Note = txtNote.Text;
                }
                return _note;
            }
            // value must not be null, because BindData and BackColor read it directly.
            set
            {
                _note = value;
                BindData(_note);
                HideRadTextBoxBorder();
                UpdateTitleBar();
                SetBackColor(_note.BackColor);
                _hasChange = false;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            OnSave();
        }

        private void UpdateTitleBar()
        {
            FormElement.TitleBar.Padding = new System.Windows.Forms.Padding(0, -4, 0, -4);
            FormElement.TitleBar.FillPrimitive.BackColor = Color.LightGray;
            FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
        }

        /// <summary>
        /// Hides the second and third children of the text box element by index, so this depends on
        /// the order of those children.
        /// </summary>
        private void HideRadTextBoxBorder()
        {
            txtNote.TextBoxElement.Children[1].Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            txtNote.TextBoxElement.Children[2].Visibility = Telerik.WinControls.ElementVisibility.Hidden;
        }

        private void SetBackColor(Color backColor)
        {
            txtNote.TextBoxElement.TextBoxItem.BackColor = backColor;
            panel1.BackColor = backColor;
            this.BackColor = backColor;
        }

        private void BindData(JalvoTraNote note)
        {
            // For an empty note, the footer shows the logged-in user and the current time instead
            // of the stored values. Otherwise the caret is placed at the end of the text.
            if (!String.IsNullOrWhiteSpace(note.Note))
            {
                txtNote.Text = note.Note;
                txtNote.SelectionStart = txtNote.TextLength;
                lblLastEdit.Text = GetLastEditInfo(note.LastEditUser, note.LastEdit);
            }
            else
            {
                lblLastEdit.Text = GetLastEditInfo(Helper.loginResult.UserLogin.Login, DateTime.Now);
            }
        }

        private string GetLastEditInfo(string lastEditUser, DateTime lastEdit)
        {
            // Produces "user , day.month.year hours:minutes" with a 24-hour clock.
            return lastEditUser + " , " + lastEdit.ToString("dd.MM.yyyy HH:mm");
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it, so the keyboard shortcuts end the dialog
        /// with this result.
        /// </summary>
        private void OnSave()
        {
            if (!_hasChange || String.IsNullOrWhiteSpace(txtNote.Text))
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void frmShowERPNote_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Control && e.KeyCode == Keys.S) || e.KeyCode == Keys.Escape)
            {
                OnSave();
            }
        }

        private void txtNote_TextChanged(object sender, EventArgs e)
        {
            _hasChange = true;
        }

        /// <summary>
        /// Draws a one-pixel line along the top edge of the panel, separating the footer from the
        /// text.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Color bgColor = Color.FromArgb(85, 85, 68);
            using (Pen p = new Pen(bgColor, 1))
            {
                e.Graphics.DrawLine(p, 0, 0, panel1.Width, 0);
            }
        }
    }
}
