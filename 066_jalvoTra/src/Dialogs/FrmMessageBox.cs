/*
 * Shows a translated yes/no message box centred on an owner form. Modal calls block and return the
 * clicked result; modeless calls report it through a callback. ShowYesNoBox has GetMessageBox
 * build and lay out the form, then swaps OK for Yes/No. The button handlers set DialogResult, and
 * FormClosed forwards it to the stored callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra.Dialogs
{
    public class FrmMessageBox : RadForm
    {
        /// <summary>
        /// When false, the button handlers must call Close themselves, because only a modal dialog
        /// closes when DialogResult is set.
        /// </summary>
        private bool _modal;
        /// <summary>
        /// Optional caller callback, invoked from FormClosed with the final DialogResult in both
        /// modal and modeless use.
        /// </summary>
        private Action<DialogResult> _closed;
        private RadButton BtnOk;
        private RadLabel LblHeader;
        private RadLabel LblMessage;
        private RadButton BtnNo;
        private RadButton BtnYes;
        private PictureBox picIcon;
        private System.ComponentModel.IContainer components = null;

        public FrmMessageBox()
        {
            InitializeComponent();

            FormClosed += FrmMessageBox_FormClosed;
        }

        private void FrmMessageBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            _closed?.Invoke(DialogResult);
        }

        /// <summary>
        /// A modal call returns the clicked Yes or No. A modeless call returns DialogResult.None at
        /// once, so the answer reaches the caller only through closeCallback.
        /// </summary>
        public static DialogResult ShowYesNoBox(
            string header,
            string message,
            string caption,
            string yesText = null,
            string noText = null,
            MessageBoxIcon icon = MessageBoxIcon.None,
            float headerfontsize = 8,
            float messagefontsize = 8,
            FontStyle messagefontstyle = FontStyle.Regular,
            Form owner = null,
            bool modal = true,
            Action<DialogResult> closeCallback = null
        )
        {
            var msgbox = GetMessageBox(
                header, 
                message, 
                caption, 
                icon, 
                headerfontsize,
                messagefontsize, 
                messagefontstyle, 
                owner,
                modal, 
                closeCallback
            );
            // OK shares the No button's row at y 132, so it is hidden and disabled to leave only
            // Yes and No.
            msgbox.BtnOk.Enabled = false;
            msgbox.BtnOk.Visible = false;
            // Custom texts go through translation like the defaults; a null text falls back to the
            // Yes or No key.
            msgbox.BtnYes.Text = yesText != null ? Translation.GetTranslation(yesText) : Translation.GetTranslation("Yes");
            msgbox.BtnNo.Text = noText != null ? Translation.GetTranslation(noText) : Translation.GetTranslation("No");
            // Shortens the message so it ends above the Yes button at y 102. With a header, 45 +
            // 62 becomes 45 + 52 = 97; without one, 12 + 90 becomes 12 + 80 = 92.
            msgbox.LblMessage.Height -= 10;
            
            if (modal) {
                return msgbox.ShowDialog();
            } else {
                msgbox.Show();
                return DialogResult.None;
            }
        }

        /// <summary>
        /// Builds the unshown form. Each null caption, header or message becomes empty, and fonts,
        /// callback, mode, position and icon layout are applied.
        /// </summary>
        private static FrmMessageBox GetMessageBox(
            string header,
            string message,
            string caption,
            MessageBoxIcon icon = MessageBoxIcon.None,
            float headerfontsize = 8,
            float messagefontsize = 8,
            FontStyle messagefontstyle = FontStyle.Regular,
            Form owner = null,
            bool modal = true,
            Action<DialogResult> closeCallback = null
        )
        {
            var msgbox = new FrmMessageBox();
            msgbox.Owner = owner == null ? RadMain.Instance : owner;
            msgbox.Text = caption != null ? Translation.GetTranslation(caption) : "";
            msgbox.LblHeader.Font = new Font(msgbox.LblHeader.Font.FontFamily, headerfontsize);
            msgbox.LblHeader.Text = header != null ? Translation.GetTranslation(header) : "";
            msgbox.LblMessage.Font = new Font(msgbox.LblMessage.Font.FontFamily, messagefontsize, messagefontstyle);
            msgbox.LblMessage.Text = message != null ? Translation.GetTranslation(message) : "";
            msgbox._closed = closeCallback;
            msgbox._modal = modal;

            msgbox.StartPosition = FormStartPosition.Manual;
            // Centres manually on the owner, which requires Owner to be set, so a null owner
            // relies on RadMain.Instance. For example, an owner at (100, 200) sized 800x600 and a
            // box 330x200 give X = 100 + 400 - 165 = 335 and Y = 200 + 300 - 100 = 400.
            msgbox.Location = new Point(
                msgbox.Owner.Location.X + ((msgbox.Owner.Width / 2) - (msgbox.Width / 2)),
                msgbox.Owner.Location.Y + ((msgbox.Owner.Height / 2) - (msgbox.Height / 2))
            );

            // No header specified, so the header label is not shown.
            // The message will be at top instead.
            if (string.IsNullOrWhiteSpace(header))
            {
                msgbox.LblHeader.Visible = false;
                // Moves the message to the header's top and stretches it toward the Yes button.
                msgbox.LblMessage.Top = 12;
                msgbox.LblMessage.Height = 90;
            }

            if (icon != MessageBoxIcon.None)
            {
                // Makes room for the 50-pixel icon at x 15; 65 + 242 = 307 keeps the designer's
                // right edge (12 + 295).
                msgbox.LblMessage.Left = 65;
                msgbox.LblMessage.Width = 242;

                msgbox.picIcon.Visible = true;
            } 
            else 
            {
                msgbox.picIcon.Visible = false;
            }

            SetIcon(msgbox, icon);

            return msgbox;
        }

        /// <summary>
        /// Enum aliases share values, so Exclamation, Hand, Stop and Asterisk land in these cases.
        /// None leaves the image unset.
        /// </summary>
        private static void SetIcon(FrmMessageBox msgbox, MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Warning:
                    msgbox.picIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    msgbox.picIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Information:
                    msgbox.picIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    msgbox.picIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // Setting DialogResult does not close a modeless form, so Close is called here to
            // raise FormClosed and the callback.
            if (!_modal) Close();
        }

        private void BtnYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            if (!_modal) Close();
        }

        private void BtnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            if (!_modal) Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BtnOk = new Telerik.WinControls.UI.RadButton();
            this.LblHeader = new Telerik.WinControls.UI.RadLabel();
            this.LblMessage = new Telerik.WinControls.UI.RadLabel();
            this.BtnNo = new Telerik.WinControls.UI.RadButton();
            this.BtnYes = new Telerik.WinControls.UI.RadButton();
            this.picIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.BtnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LblHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LblMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnYes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(129, 132);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(62, 24);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // lblHeader
            // 
            this.LblHeader.AutoSize = false;
            this.LblHeader.Location = new System.Drawing.Point(12, 12);
            this.LblHeader.Name = "lblHeader";
            this.LblHeader.Size = new System.Drawing.Size(295, 27);
            this.LblHeader.TabIndex = 1;
            this.LblHeader.Text = "headertext";
            this.LblHeader.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMessage
            // 
            this.LblMessage.AutoSize = false;
            this.LblMessage.Location = new System.Drawing.Point(12, 45);
            this.LblMessage.Name = "lblMessage";
            this.LblMessage.Size = new System.Drawing.Size(295, 62);
            this.LblMessage.TabIndex = 2;
            this.LblMessage.Text = "messagetext";
            this.LblMessage.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnNo
            // 
            this.BtnNo.Location = new System.Drawing.Point(12, 132);
            this.BtnNo.Name = "btnNo";
            this.BtnNo.Size = new System.Drawing.Size(296, 24);
            this.BtnNo.TabIndex = 1;
            this.BtnNo.Text = "No";
            this.BtnNo.Click += new System.EventHandler(this.BtnNo_Click);
            // 
            // btnYes
            // 
            this.BtnYes.Location = new System.Drawing.Point(12, 102);
            this.BtnYes.Name = "btnYes";
            this.BtnYes.Size = new System.Drawing.Size(296, 24);
            this.BtnYes.TabIndex = 4;
            this.BtnYes.Text = "Yes";
            this.BtnYes.Click += new System.EventHandler(this.BtnYes_Click);
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(15, 38);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(50, 50);
            this.picIcon.TabIndex = 5;
            this.picIcon.TabStop = false;
            // 
            // FrmMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 170);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.BtnYes);
            this.Controls.Add(this.BtnNo);
            this.Controls.Add(this.LblMessage);
            this.Controls.Add(this.LblHeader);
            this.Controls.Add(this.BtnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmMessageBox";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "captiontext";
            ((System.ComponentModel.ISupportInitialize)(this.BtnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LblHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LblMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnYes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
