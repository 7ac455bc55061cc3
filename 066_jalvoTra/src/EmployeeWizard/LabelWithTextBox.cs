using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// A caption and a text box in one control. Text is the text box's text; IsValid marks a
    /// value the page found wrong.
    /// </summary>
    public class LabelWithTextBox : UserControl
    {
        private readonly RadLabel _label;
        private readonly RadTextBox _textBox;

        /// <param name="caption">Text of the caption.</param>
        /// <param name="text">Starting text of the text box.</param>
        /// <param name="captionOnLeft">True puts the caption left of the text box, false above it.</param>
        public LabelWithTextBox(string caption, string text, bool captionOnLeft)
        {
            _label = new RadLabel();
            _label.AutoSize = false;
            _label.Text = caption;
            _label.Location = new Point(0, 3);
            _label.Size = string.IsNullOrEmpty(caption) ? new Size(0, 18) : new Size(30, 18);

            _textBox = new RadTextBox();
            _textBox.Size = new Size(148, 20);
            _textBox.Text = text;
            _textBox.Location = captionOnLeft ? new Point(_label.Right, 0) : new Point(0, _label.Bottom);

            Controls.Add(_label);
            Controls.Add(_textBox);
            Size = new Size(_textBox.Right, _textBox.Bottom + 2);
        }

        [Browsable(true)]
        public override string Text
        {
            // The base constructor may read Text before the text box exists.
            get { return _textBox != null ? _textBox.Text : base.Text; }
            set
            {
                if (_textBox != null)
                    _textBox.Text = value;
                else
                    base.Text = value;
            }
        }

        public bool ReadOnly
        {
            get { return _textBox.ReadOnly; }
            set { _textBox.ReadOnly = value; }
        }

        public bool IsValid { get; set; } = true;
    }
}
