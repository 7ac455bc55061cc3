using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// Hosts NumericTextBoxHosted inside a RadTextBox, so every key, paste and text change passes
    /// through the digit filter below.
    /// </summary>
    [Description("A TextBox that only allows digits to be entered.")]
    public class iNumericTextBox : RadTextBox
    {
        private readonly RadTextBoxItem txtItem = null;

        private NumericTextBoxHosted txtHost = null;

        /// <summary>
        /// Swaps Telerik's own text item for one built on the filtering host; the base Text then no
        /// longer reaches the editor, which is why Text is overridden too.
        /// </summary>
        public iNumericTextBox() : base()
        {
            this.txtHost = new NumericTextBoxHosted();
            this.txtItem = new RadTextBoxItem(txtHost);
            // Removing the default item keeps the two editors from showing side by side.
            this.TextBoxElement.Children.Remove(this.TextBoxElement.TextBoxItem);
            this.TextBoxElement.Children.Add(this.txtItem);
        }

        /// <summary>
        /// Reads and writes go straight to the hosted box, so setting Text also runs the
        /// OnTextChanged filter.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.txtHost.Text;
            }
            set
            {
                this.txtHost.Text = value;
            }
        }

        /// <summary>
        /// Returns null for blank text and for text int.TryParse refuses, such as a lone "-" or
        /// "99999999999", which is beyond int range; "+5" gives 5.
        /// </summary>
        public int? IntValue
        {
            get
            {
                int temp;
                if (string.IsNullOrWhiteSpace(this.txtHost.Text)) { return null; }
                if (!int.TryParse(this.txtHost.Text.Trim(), out temp)) { return null; }
                return temp;
            }
        }

        /// <summary>
        /// Forwards to the host, where it is checked on every key and every text change.
        /// </summary>
        public bool AllowAddSubtractKey
        {
            get
            {
                return txtHost.AllowAddSubtractKey;
            }
            set
            {
                txtHost.AllowAddSubtractKey = value;
            }
        }
    }
    /// <summary>
    /// Edit box that keeps its text to digits, with one optional leading sign, and falls back to
    /// DefaultText when it is emptied or refused.
    /// </summary>
    internal class NumericTextBoxHosted : HostedTextBoxBase
    {
        /// <summary>Initializes a new instance of the <see cref="T:NumericTextBox.NumericTextBoxHosted" /> class.</summary>
        public NumericTextBoxHosted()
        {
            // Matches the DefaultValue on TextAlign, so the designer does not write it out.
            this.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Defines the different possible values to indicate the paste reject reason.
        /// </summary>
        public enum PasteRejectReasons
        {
            /// <summary>
            /// Unknown reason.
            /// </summary>
            Unknown,
            /// <summary>
            /// No Data in the Clipboard.
            /// </summary>
            NoData,
            /// <summary>
            /// The Text has an invalid character.
            /// </summary>
            InvalidCharacter,
            /// <summary>
            /// The Text is accepted.
            /// </summary>
            Accepted
        }

        /// <summary>
        ///   Identifies the <see cref="F:System.Windows.Forms.Message.Msg" /> value specifying
        ///   a paste action.
        /// </summary>
        public const Int32 WM_PASTE = 0x302;

        /// <summary>
        /// Gets or sets the Default Text.
        /// </summary>
        [Category("Appearance"),
        Browsable(true),
        DefaultValue("0")]
        public string DefaultText
        {
            get
            {
                return this.defaultText;
            }
            set
            {
                // Setting the same value does nothing; null or empty throws before anything
                // changes.
                if (this.defaultText != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The text follows only if it still shows the old default: with default
                        // "0", text "0" becomes "1" when the default is set to "1", but text "5"
                        // stays.
                        string oldvalue = this.defaultText;
                        this.defaultText = value;
                        //just replace if the text box is empty.
                        if (this.Text == oldvalue)
                            this.Text = this.defaultText;
                    }
                    else
                        throw new ArgumentOutOfRangeException("value", "The default text cannot be empty.");
                }
            }
        }

        /// <summary>
        /// The default (and empty) value of the text box.
        /// </summary>
        private string defaultText = string.Empty;

        /// <summary>Gets or sets the editor's text.</summary>
        /// <value>The text associated with this editor.</value>
        [Category("Appearance"),
         Browsable(true),
         DefaultValue("0"),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>Gets or sets the text alignment for the text box.</summary>
        /// <returns>One of the <see cref="T:System.Windows.Forms.HorizontalAlignment" /> values. The default is <see cref="F:System.Windows.Forms.HorizontalAlignment.Left" /> which left aligns the contents of the text box.</returns>
        /// <exception cref="T:System.ComponentModel.InvalidEnumArgumentException">
        /// The value specified is not a valid <see cref="T:System.Windows.Forms.HorizontalAlignment" /> value. </exception>
        [Category("Appearance"), DefaultValue(typeof(HorizontalAlignment), "Right")]
        public HorizontalAlignment TextAlign
        {
            get { return base.TextAlign; }
            set { base.TextAlign = value; }
        }

        /// <summary>Occurs whenever a KeyDown event is suppressed.</summary>
        [Category("Behavior")]
        [Description("Occurs whenever a KeyDown event is suppressed.")]
        public event EventHandler<KeyRejectedEventArgs> KeyRejected;

        /// <summary>Occurs whenever a paste attempt is suppressed.</summary>
        [Category("Behavior")]
        [Description("Occurs whenever a paste attempt is suppressed.")]
        public event EventHandler<PasteEventArgs> PasteRejected;

        /// <summary>
        /// Called whenever the KeyRejected Occurs.
        /// </summary>
        protected virtual void OnKeyRejected(KeyRejectedEventArgs e)
        {
            // Copying to a local first means a handler removed between the null test and the call
            // is not invoked on a null reference.
            EventHandler<KeyRejectedEventArgs> handler = this.KeyRejected;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Called whenever the PasteRejected Occurs.
        /// </summary>
        protected virtual void OnPasteRejected(PasteEventArgs e)
        {
            EventHandler<PasteEventArgs> handler = this.PasteRejected;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Holds the arguments for the RejectedKey event.
        /// </summary>
        public class KeyRejectedEventArgs : EventArgs
        {
            /// <summary>Gets the rejected key.</summary>
            /// <value>The rejected key.</value>
            [ReadOnlyAttribute(true)]
            public Keys Key
            {
                get { return this.m_Key; }
            }

            /// <summary>
            /// Initializes a new instance of the KeyRejectedEventArgs
            /// </summary>
            /// <param name="key">The rejected key.</param>
            public KeyRejectedEventArgs(Keys key)
            {
                this.m_Key = key;
            }

            /// <summary>
            /// The rejected key.
            /// </summary>
            private Keys m_Key;

            /// <summary>Returns a <see cref="T:string"/> that contains the rejected key.</summary>
            /// <returns>A <see cref="T:string"/> that contains the rejected key/</returns>
            public override string ToString()
            {
                return string.Format("Rejected Key: {0}", this.Key.ToString());
            }
        }

        /// <summary>Holds the arguments for the PasteRejected event.</summary>
        public class PasteEventArgs : EventArgs
        {
            /// <summary>Initializes a new instance of the <see cref="T:NumericTextBox.NumericTextBoxHosted.PasteEventArgs"/> class.</summary>
            /// <param name="originalText">The original Text.</param>
            /// <param name="clipboardText">The Text from the Clipboard.</param>
            /// <param name="textResult">The result of the paste.</param>
            /// <param name="rejectReason">The reject reason.</param>
            public PasteEventArgs(string originalText, string clipboardText, string textResult, PasteRejectReasons rejectReason)
            {
                this.m_OriginalText = originalText;
                this.m_ClipboardText = clipboardText;
                this.m_TextResult = textResult;
                this.m_RejectReason = rejectReason;
            }

            /// <summary>The original Text.</summary>
            private string m_OriginalText;

            /// <summary>The Original Text.</summary>
            [ReadOnlyAttribute(true)]
            public string OriginalText
            {
                get { return this.m_OriginalText; }
            }

            /// <summary>The Text from the Clipboard.</summary>
            private string m_ClipboardText;

            /// <summary>Gets the Text from the Clipboard.</summary>
            /// <value>The Text from the Clipboard.</value>
            [ReadOnlyAttribute(true)]
            public string ClipboardText
            {
                get { return this.m_ClipboardText; }
            }

            /// <summary>The resulting text after the paste.</summary>
            private String m_TextResult;

            /// <summary>Gets the resulting Text after the paste.</summary>
            /// <value>The resulting Text after the paste.</value>
            [ReadOnlyAttribute(true)]
            public String TextResult
            {
                get { return this.m_TextResult; }
            }

            /// <summary>The reject Reason.</summary>
            private PasteRejectReasons m_RejectReason;

            /// <summary>Gets the reject reason.</summary>
            /// <value>The reject reason.</value>
            [ReadOnlyAttribute(true)]
            public PasteRejectReasons RejectReason
            {
                get { return this.m_RejectReason; }
            }

            /// <summary>Returns a <see cref="T:string"/> that contains the reject Reason.</summary>
            /// <returns>A <see cref="T:string"/> that represents this instance.</returns>
            public override string ToString()
            {
                return string.Format("Rejected reason: {0}", this.RejectReason.ToString());
            }
        }

        /// <summary>Gets or sets a value indicating whether [allow add subtract key].</summary>
        /// <value><c>true</c> if [allow add subtract key]; otherwise, <c>false</c> .</value>
        public bool AllowAddSubtractKey { get; set; }

        /// <summary>
        /// True only when AllowAddSubtractKey is on and the text, counting the pressed sign key,
        /// holds exactly one sign and that sign leads. With the key pressed, "-5" counts two and is
        /// refused, and "5" counts one without a leading sign and is refused, so a sign key passes
        /// only on an empty box.
        /// </summary>
        private bool IsAddSubtractCharAllowed(bool isAddSubtractKey = false)
        {
            if (!this.AllowAddSubtractKey)
            {
                return false;
            }
            // Both operands are bool, so & yields the same result as && here.
            if (string.IsNullOrEmpty(this.Text) & isAddSubtractKey)
            {
                return true;
            }
            int counter = Text.Count(c => c == '-' || c == '+');
            if (isAddSubtractKey)
            {
                counter++;
            }
            return counter == 1 && (this.Text.StartsWith("-") || this.Text.StartsWith("+"));
        }

        /// <summary>Selects the whole text when the control receives focus.</summary>
        /// <param name="e">A <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Selecting everything on focus lets the first typed digit replace the whole value.
            this.SelectAll();
            base.OnGotFocus(e);
        }

        /// <summary>Occurs when the <see cref="T:System.Windows.Forms.Control" /> loses focus.</summary>
        /// <param name="e">A <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            //Set the default value if the text box ever goes empty.
            if (string.IsNullOrEmpty(this.Text)) this.Text = defaultText;
            // Restoring the default before base.OnLostFocus means LostFocus handlers already see
            // it.
            base.OnLostFocus(e);
        }

        /// <summary>Raises the TextChanged event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Here true means the text is replaced by DefaultText, not that it is accepted.
            bool isValid = false;

            if (string.IsNullOrEmpty(this.Text)) isValid = true;

            // Whenever the current text holds exactly one leading sign, the character loop below
            // lets that sign through besides the digits.
            bool isAddSubtractKeyPressed = this.IsAddSubtractCharAllowed();
            foreach (char c in this.Text)
                if (!char.IsDigit(c) && !(isAddSubtractKeyPressed && (c == '-' || c == '+')))
                {
                    isValid = true;
                    break;
                }

            if (isValid)
            {
                // Assigning Text raises OnTextChanged again; with a non-empty, all-digit
                // DefaultText that second pass keeps the text.
                this.Text = this.defaultText;
                this.SelectAll();
            }
            else
                base.OnTextChanged(e);
        }

        /// <summary>Raises the KeyDown event.</summary>
        /// <param name="e">A KeyEventArgs that contains the event data. </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool valid = true;

            // Shift is excluded because Shift with a top-row digit types a symbol rather than the
            // digit.
            bool isNumeric = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 || e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) && e.Modifiers != Keys.Shift;
            // Ctrl+A is in no allow list, so it lands in the refusal branch, which selects all
            // itself and raises no KeyRejected.
            bool isSelection = (e.KeyCode == Keys.A && e.Modifiers == Keys.Control);

            //Whitelist certain key sequences (e.g. CRTL+x) which we don't want to reject
            bool allowedSequence = (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control) ||
                                    (e.KeyCode == Keys.X && e.Modifiers == Keys.Control) ||
                                    (e.KeyCode == Keys.C && e.Modifiers == Keys.Control) ||
                                    (e.KeyCode == Keys.V && e.Modifiers == Keys.Control) ||
                                    (e.KeyCode == Keys.Delete) ||
                                    (e.KeyCode == Keys.Back);

            //Whitelist navigation keys
            bool isNavigation =
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Home ||
                e.KeyCode == Keys.End;

            // Only the numeric-keypad plus and minus keys are looked at here.
            bool isAddSubtractKey = (e.KeyCode == Keys.Add) || (e.KeyCode == Keys.Subtract);
            bool isAddSubtractCharAllowed = isAddSubtractKey && this.IsAddSubtractCharAllowed(isAddSubtractKey);

            if (!isNumeric && !allowedSequence && !isNavigation && !isAddSubtractCharAllowed)
            {
                if (isSelection)
                {
                    this.SelectAll();
                }
                valid = false;
            }


            if (!valid)
            {
                //The key is not allowed

                e.SuppressKeyPress = true;
                // SuppressKeyPress stops the following KeyPress, so the refused character never
                // reaches the text.
                e.Handled = true;

                // KeyRejected reports only real refusals, not the handled Ctrl+A.
                if (!isSelection)
                {
                    this.OnKeyRejected(new KeyRejectedEventArgs(e.KeyCode));
                }
            }
            else
                base.OnKeyDown(e);
        }

        /// <summary>
        ///   The main port of entry for all Windows messages. Inheriting
        ///   controls should override this method to handle any Windows
        ///   messages they wish to receive. This method is called for every
        ///   message.
        /// </summary>
        /// <param name="m">Windows <see cref="T:System.Windows.Forms.Message" /> to process.//// 
        /// </param>
        protected override void WndProc(ref Message m)
        {
            //Paste
            if (m.Msg == WM_PASTE)
            {
                //Check if the Text is valid.
                PasteEventArgs pe = this.CheckPasteValid();
                //No Valid so stop
                if (pe.RejectReason != PasteRejectReasons.Accepted)
                {
                    // Returning without base.WndProc means the edit control never performs the
                    // paste.
                    m.Result = System.IntPtr.Zero;
                    this.OnPasteRejected(pe);
                    return;
                }
            }

            //Let the default process continue.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Checks if the paste Text is Valid.
        /// </summary>
        /// <returns>The PasteEventArgs of the text in the Clipboard.</returns>
        private PasteEventArgs CheckPasteValid()
        {
            PasteRejectReasons reason = PasteRejectReasons.Accepted;
            string originalText = this.Text;
            string clipboardText = string.Empty;
            string textResult = string.Empty;

            try
            {
                // Clipboard.GetText gives an empty string when the clipboard holds no text, which
                // ends up as NoData below.
                clipboardText = System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Text);
                if (clipboardText.Length > 0)
                {
                    // Replaces the selection with the pasted text: "1234" with selection start 1,
                    // length 2 and clipboard "9" gives "194". It is only reported in the event
                    // args; acceptance rests on the clipboard characters alone.
                    textResult = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, clipboardText);
                    foreach (char c in clipboardText)
                    {
                        // Any sign in the clipboard is refused here, whatever AllowAddSubtractKey
                        // says.
                        if (!char.IsDigit(c))
                        {
                            reason = PasteRejectReasons.InvalidCharacter;
                            break;
                        }
                    }
                }
                else
                    reason = PasteRejectReasons.NoData;
            }
            catch
            {
                // Any exception from reading the clipboard turns into a refusal instead of leaving
                // WndProc.
                reason = PasteRejectReasons.Unknown;
            }
            return new PasteEventArgs(originalText, clipboardText, textResult, reason);
        }
    }
}
