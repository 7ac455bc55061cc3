/*
 * Shows a template editor beside a read-only result pane. Test passes the editor's text and the
 * model given to the constructor to TemplateCompiler.CompileTemplate and puts the output or the
 * error in the result pane. The edited text is handed back through Template, which the caller
 * reads after OK.
 */
using System;
using System.Windows.Forms;
using PhoneConfig;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Lets a phone configuration template be edited and tried: Test renders the template against
    /// the model given by the caller and shows the result, or the compile error. OK hands the edited
    /// template back through Template.
    /// </summary>
    public class frmPhoneConfigTester : Form
    {
        /// <summary>
        /// Fixed for the dialog's lifetime, so every Test run renders against the same data.
        /// </summary>
        private readonly PhoneConfigModel model;
        private readonly TextBox txtTemplate = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true, AcceptsTab = true, Dock = DockStyle.Fill, Font = new System.Drawing.Font("Consolas", 9F) };
        private readonly TextBox txtResult = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, ReadOnly = true, Dock = DockStyle.Fill, Font = new System.Drawing.Font("Consolas", 9F) };

        /// <summary>
        /// Returns the editor text untouched, without trimming, so whitespace in the template is
        /// kept.
        /// </summary>
        public string Template { get => txtTemplate.Text; set => txtTemplate.Text = value; }

        public frmPhoneConfigTester(PhoneConfigModel model)
        {
            this.model = model;
            Text = Translation.GetTranslation("Test phone configuration template");
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Width = 1000;
            Height = 650;

            // Vertical orientation puts the template and the result side by side.
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
            split.Panel1.Controls.Add(txtTemplate);
            split.Panel2.Controls.Add(txtResult);

            var test = new Button { Text = Translation.GetTranslation("Test"), AutoSize = true };
            // Rendering happens only on demand; editing the template does not refresh the result.
            test.Click += (s, e) => RenderTemplate();
            // OK returns whatever is in the editor, whether or not it was tested or compiles.
            var ok = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(test);

            Controls.Add(split);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        private void RenderTemplate()
        {
            try
            {
                txtResult.Text = TemplateCompiler.CompileTemplate(txtTemplate.Text, model);
            }
            catch (TemplateCompilationException ex)
            {
                txtResult.Text = ex.Message;
            }
            catch (Exception ex)
            {
                txtResult.Text = ex.ToString();
            }
        }
    }
}
