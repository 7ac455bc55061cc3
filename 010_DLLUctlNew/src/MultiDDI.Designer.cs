using Microsoft.VisualBasic.CompilerServices;
using elbeLix;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;

namespace DLLUctlNew
{
    
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class MultiDDI : System.Windows.Forms.UserControl
    {

        // UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            _ComboBox = new iRadDropDownList();
            _ComboBox.SelectedIndexChanged += new PositionChangedEventHandler(ComboBox_SelectedIndexChanged);
            _ISoLateButton = new RadButton();
            ((System.ComponentModel.ISupportInitialize)_ComboBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_ISoLateButton).BeginInit();
            SuspendLayout();
            // 
            // ComboBox
            // 
            _ComboBox.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            _ComboBox.AutoSize = false;
            _ComboBox.Location = new Point(0, 0);
            _ComboBox.Name = "_ComboBox";
            _ComboBox.NullText = "Select DDI...";
            _ComboBox.Size = new Size(84, 16);
            _ComboBox.TabIndex = 0;
            // 
            // ISoLateButton
            // 
            _ISoLateButton.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            _ISoLateButton.Enabled = false;
            _ISoLateButton.Location = new Point(0, 19);
            _ISoLateButton.Name = "_ISoLateButton";
            _ISoLateButton.Size = new Size(84, 16);
            _ISoLateButton.TabIndex = 1;
            _ISoLateButton.Text = "isolate";
            // 
            // MultiDDI
            // 
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(_ISoLateButton);
            Controls.Add(_ComboBox);
            Name = "MultiDDI";
            Size = new Size(84, 35);
            ((System.ComponentModel.ISupportInitialize)_ComboBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)_ISoLateButton).EndInit();
            ResumeLayout(false);

        }

        private iRadDropDownList _ComboBox;

        public virtual iRadDropDownList ComboBox
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _ComboBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_ComboBox != null)
                {
                    _ComboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
                }

                _ComboBox = value;
                if (_ComboBox != null)
                {
                    _ComboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                }
            }
        }
        private RadButton _ISoLateButton;

        public virtual RadButton ISoLateButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _ISoLateButton;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ISoLateButton = value;
            }
        }
    }
}
