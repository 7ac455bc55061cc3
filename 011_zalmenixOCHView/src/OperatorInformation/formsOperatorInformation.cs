/*
 * Windows Forms user control that hosts the WPF operator information control in an ElementHost and
 * forwards calls to the IViewModel found in that control's DataContext. A close action may be
 * given before or after a view model is present: the setter stores it and applies it at once if a
 * view model exists, and the DataContextChanged handler applies the stored action to each view
 * model set later. Search terms reach the view model only when one is present and are dropped
 * otherwise.
 */
using Architecture.Plugins.Contracts;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace zalmenix.OCH.View.OperatorInformation
{
    public class formsOperatorInformation : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ElementHost elementHost1;
        private OperatorInformationUserControl operatorInformation1;

        public formsOperatorInformation()
        {
            InitializeComponent();
            operatorInformation1.DataContextChanged += operatorInformation1_DataContextChanged;
        }

        private Action _onClose;
        private void operatorInformation1_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (viewModel != null && _onClose != null)
            {
                viewModel.onClose = _onClose;
            }
        }

        /// <summary>
        /// Read afresh on every access, so it follows the hosted control's current DataContext.
        /// </summary>
        private IViewModel viewModel => operatorInformation1.DataContext as IViewModel;

        public void SetSearchTerm(string searchTerm)
        {
            if (viewModel != null)
            {
                viewModel.SetSearch(searchTerm);
            }
        }

        public void NotifyUser(string text)
        {
            System.Windows.Forms.MessageBox.Show(text);
        }

        public Action onClose
        {
            set
            {
                _onClose = value;
                if (viewModel != null) viewModel.onClose = _onClose;
            }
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
            this.elementHost1 = new ElementHost();
            this.operatorInformation1 = new OperatorInformationUserControl();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.elementHost1.Location = new Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(400, 400);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.operatorInformation1;
            // 
            // formsOperatorInformation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "formsOperatorInformation";
            this.Size = new Size(400, 400);
            this.ResumeLayout(false);
        }
    }
}
