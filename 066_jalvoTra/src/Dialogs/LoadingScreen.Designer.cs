namespace jalvoTra.Dialogs
{
    partial class LoadingScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        internal System.Windows.Forms.Panel panel_bagground;
        internal System.Windows.Forms.Panel panel_logo;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(LoadingScreen));
            panel_bagground = new System.Windows.Forms.Panel();
            panel_logo = new System.Windows.Forms.Panel();
            panel_bagground.SuspendLayout();
            SuspendLayout();
            // 
            // panel_bagground
            // 
            panel_bagground.BackColor = System.Drawing.Color.Transparent;
            panel_bagground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            panel_bagground.Controls.Add(panel_logo);
            panel_bagground.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_bagground.Location = new System.Drawing.Point(0, 0);
            panel_bagground.Name = "panel_bagground";
            panel_bagground.Size = new System.Drawing.Size(460, 320);
            panel_bagground.TabIndex = 11;
            // 
            // panel_logo
            // 
            panel_logo.BackColor = System.Drawing.Color.Transparent;
            panel_logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            panel_logo.Location = new System.Drawing.Point(24, 30);
            panel_logo.Name = "panel_logo";
            panel_logo.Size = new System.Drawing.Size(270, 107);
            panel_logo.TabIndex = 11;
            // 
            // LoadingScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(460, 320);
            ControlBox = false;
            Controls.Add(panel_bagground);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(460, 320);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(460, 320);
            Name = "LoadingScreen";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Starter";
            TopMost = false;
            panel_bagground.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
