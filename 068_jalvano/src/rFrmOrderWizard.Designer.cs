namespace jalvano
{
    partial class rFrmOrderWizard
    {
        /// <summary>
        /// The wizard's layout, written from the fields and the code that uses them (the designer
        /// part was not in the repository): a welcome page, one question page that the code fills
        /// step by step (the question, the default answers, the comment box and the product
        /// grid) and a completion page, with the row count in the status strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager(this.components);
            this.radWizard1 = new Telerik.WinControls.UI.RadWizard();
            this.wizardWelcomePage1 = new Telerik.WinControls.UI.WizardWelcomePage();
            this.wizardPage1 = new Telerik.WinControls.UI.WizardPage();
            this.wizardCompletionPage1 = new Telerik.WinControls.UI.WizardCompletionPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.radTextBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.rlDefaultAnswers = new Telerik.WinControls.UI.RadLabel();
            this.rddlDefaultAnswers = new Telerik.WinControls.UI.RadDropDownList();
            this.txtDescription = new Telerik.WinControls.UI.RadTextBox();
            this.rgwWizard = new Telerik.WinControls.UI.RadGridView();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radStatusStrip2 = new Telerik.WinControls.UI.RadStatusStrip();
            this.lblRows = new Telerik.WinControls.UI.RadLabelElement();
            this.lblRowsCount = new Telerik.WinControls.UI.RadLabelElement();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1 (welcome)
            //
            this.radLabel1.Location = new System.Drawing.Point(12, 12);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Text = "Order wizard";
            this.pictureBox1.Location = new System.Drawing.Point(12, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.radLabel1);
            this.panel1.Name = "panel1";
            //
            // panel2 (question page); txtDescription sits at (1, 1), or at (1, 47) below the
            // default answers when a step offers them.
            //
            this.radTextBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radTextBox1.Multiline = true;
            this.radTextBox1.Name = "radTextBox1";
            this.radTextBox1.ReadOnly = true;
            this.radTextBox1.Size = new System.Drawing.Size(560, 48);
            this.rlDefaultAnswers.Location = new System.Drawing.Point(1, 4);
            this.rlDefaultAnswers.Name = "rlDefaultAnswers";
            this.rlDefaultAnswers.Text = "Default answers";
            this.rlDefaultAnswers.Visible = false;
            this.rddlDefaultAnswers.Location = new System.Drawing.Point(110, 1);
            this.rddlDefaultAnswers.Name = "rddlDefaultAnswers";
            this.rddlDefaultAnswers.Size = new System.Drawing.Size(440, 20);
            this.rddlDefaultAnswers.Visible = false;
            this.txtDescription.Location = new System.Drawing.Point(1, 1);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(556, 120);
            this.rgwWizard.Location = new System.Drawing.Point(1, 1);
            this.rgwWizard.Name = "rgwWizard";
            this.rgwWizard.Size = new System.Drawing.Size(556, 250);
            var answerArea = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Fill, Name = "answerArea" };
            answerArea.Controls.Add(this.rgwWizard);
            answerArea.Controls.Add(this.txtDescription);
            answerArea.Controls.Add(this.rddlDefaultAnswers);
            answerArea.Controls.Add(this.rlDefaultAnswers);
            this.panel2.Controls.Add(answerArea);
            this.panel2.Controls.Add(this.radTextBox1);
            this.panel2.Name = "panel2";
            //
            // panel3 (completion)
            //
            this.radLabel2.Location = new System.Drawing.Point(12, 12);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Text = "The order wizard is complete.";
            this.panel3.Controls.Add(this.radLabel2);
            this.panel3.Name = "panel3";
            //
            // radWizard1
            //
            this.wizardWelcomePage1.ContentArea = this.panel1;
            this.wizardWelcomePage1.Name = "wizardWelcomePage1";
            this.wizardPage1.ContentArea = this.panel2;
            this.wizardPage1.Name = "wizardPage1";
            this.wizardCompletionPage1.ContentArea = this.panel3;
            this.wizardCompletionPage1.Name = "wizardCompletionPage1";
            this.radWizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radWizard1.Name = "radWizard1";
            this.radWizard1.WelcomePage = this.wizardWelcomePage1;
            this.radWizard1.Pages.Insert(1, this.wizardPage1);
            this.radWizard1.CompletionPage = this.wizardCompletionPage1;
            //
            // radStatusStrip2
            //
            this.lblRows.Name = "lblRows";
            this.lblRows.Text = "Rows :";
            this.lblRowsCount.Name = "lblRowsCount";
            this.lblRowsCount.Text = "0";
            this.radStatusStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radStatusStrip2.Items.AddRange(new Telerik.WinControls.RadItem[] { this.lblRows, this.lblRowsCount });
            this.radStatusStrip2.Name = "radStatusStrip2";
            //
            // rFrmOrderWizard
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 440);
            this.Controls.Add(this.radWizard1);
            this.Controls.Add(this.radStatusStrip2);
            this.Name = "rFrmOrderWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Order wizard";
            this.rgwWizard.CellValueChanged += this.rgwWizard_CellValueChanged;
            this.rgwWizard.SelectionChanged += this.rgwWizard_SelectionChanged;
            this.rddlDefaultAnswers.SelectedIndexChanged += this.rddlDefaultAnswers_SelectedIndexChanged;
            this.txtDescription.TextChanged += this.txtDescription_TextChanged;
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
