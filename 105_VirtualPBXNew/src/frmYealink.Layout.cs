using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    public partial class frmYealink
    {
        /// <summary>
        /// Lays out the dialog: the OK and Cancel buttons at the bottom and three pages. "Function
        /// Keys" is filled with generated boxes on load; "Memory" holds the six line keys (number
        /// with its label box) and the ten memory keys of the T28 and T38.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Panel1 = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            btnOK = new RadButton { Name = "btnOK", Text = "OK", Size = new Size(80, 24), Location = new Point(330, 8) };
            btnCancel = new RadButton { Name = "btnCancel", Text = "Cancel", Size = new Size(80, 24), Location = new Point(420, 8) };
            Panel1.Controls.Add(btnOK);
            Panel1.Controls.Add(btnCancel);
            RadPageView1 = new RadPageView { Name = "RadPageView1", Dock = DockStyle.Fill };
            tabKeys = new RadPageViewPage { Name = "tabKeys", Text = "Function Keys", AutoScroll = true };
            RadPageViewPage1 = new RadPageViewPage { Name = "RadPageViewPage1", Text = "Phone" };
            tabMemory = new RadPageViewPage { Name = "tabMemory", Text = "Memory" };
            RadLabel1 = new RadLabel { Name = "RadLabel1", Text = "Yealink", Location = new Point(10, 10), AutoSize = true };
            RadPageViewPage1.Controls.Add(RadLabel1);
            Panel2 = new Panel { Name = "Panel2", Dock = DockStyle.Fill, AutoScroll = true };
            tabMemory.Controls.Add(Panel2);
            lblFunction = new RadLabel { Name = "lblFunction", Text = "Line Keys", Location = new Point(10, 5), AutoSize = true };
            lblMemory = new RadLabel { Name = "lblMemory", Text = "Memory Keys", Location = new Point(260, 5), AutoSize = true };
            Panel2.Controls.Add(lblFunction);
            Panel2.Controls.Add(lblMemory);
            rpnl1 = new RadPanel { Name = "rpnl1", Location = new Point(10, 30), Size = new Size(240, 28) };
            RadRoundButton1 = new RadRoundButton { Name = "RadRoundButton1", Text = "L1", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL1 = new RadTextBox { Name = "txtL1", Location = new Point(32, 4), Width = 95 };
            txtN1 = new RadTextBox { Name = "txtN1", Location = new Point(135, 4), Width = 95 };
            rpnl1.Controls.Add(RadRoundButton1);
            rpnl1.Controls.Add(txtL1);
            rpnl1.Controls.Add(txtN1);
            Panel2.Controls.Add(rpnl1);
            rpnl2 = new RadPanel { Name = "rpnl2", Location = new Point(10, 62), Size = new Size(240, 28) };
            RadRoundButton2 = new RadRoundButton { Name = "RadRoundButton2", Text = "L2", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL2 = new RadTextBox { Name = "txtL2", Location = new Point(32, 4), Width = 95 };
            txtN2 = new RadTextBox { Name = "txtN2", Location = new Point(135, 4), Width = 95 };
            rpnl2.Controls.Add(RadRoundButton2);
            rpnl2.Controls.Add(txtL2);
            rpnl2.Controls.Add(txtN2);
            Panel2.Controls.Add(rpnl2);
            rpnl3 = new RadPanel { Name = "rpnl3", Location = new Point(10, 94), Size = new Size(240, 28) };
            RadRoundButton3 = new RadRoundButton { Name = "RadRoundButton3", Text = "L3", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL3 = new RadTextBox { Name = "txtL3", Location = new Point(32, 4), Width = 95 };
            txtN3 = new RadTextBox { Name = "txtN3", Location = new Point(135, 4), Width = 95 };
            rpnl3.Controls.Add(RadRoundButton3);
            rpnl3.Controls.Add(txtL3);
            rpnl3.Controls.Add(txtN3);
            Panel2.Controls.Add(rpnl3);
            rpnl4 = new RadPanel { Name = "rpnl4", Location = new Point(10, 126), Size = new Size(240, 28) };
            RadRoundButton4 = new RadRoundButton { Name = "RadRoundButton4", Text = "L4", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL4 = new RadTextBox { Name = "txtL4", Location = new Point(32, 4), Width = 95 };
            txtN4 = new RadTextBox { Name = "txtN4", Location = new Point(135, 4), Width = 95 };
            rpnl4.Controls.Add(RadRoundButton4);
            rpnl4.Controls.Add(txtL4);
            rpnl4.Controls.Add(txtN4);
            Panel2.Controls.Add(rpnl4);
            rpnl5 = new RadPanel { Name = "rpnl5", Location = new Point(10, 158), Size = new Size(240, 28) };
            RadRoundButton5 = new RadRoundButton { Name = "RadRoundButton5", Text = "L5", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL5 = new RadTextBox { Name = "txtL5", Location = new Point(32, 4), Width = 95 };
            txtN5 = new RadTextBox { Name = "txtN5", Location = new Point(135, 4), Width = 95 };
            rpnl5.Controls.Add(RadRoundButton5);
            rpnl5.Controls.Add(txtL5);
            rpnl5.Controls.Add(txtN5);
            Panel2.Controls.Add(rpnl5);
            rpnl6 = new RadPanel { Name = "rpnl6", Location = new Point(10, 190), Size = new Size(240, 28) };
            RadRoundButton6 = new RadRoundButton { Name = "RadRoundButton6", Text = "L6", Location = new Point(2, 2), Size = new Size(24, 24), TabStop = false };
            txtL6 = new RadTextBox { Name = "txtL6", Location = new Point(32, 4), Width = 95 };
            txtN6 = new RadTextBox { Name = "txtN6", Location = new Point(135, 4), Width = 95 };
            rpnl6.Controls.Add(RadRoundButton6);
            rpnl6.Controls.Add(txtL6);
            rpnl6.Controls.Add(txtN6);
            Panel2.Controls.Add(rpnl6);
            RadButton1 = new RadButton { Name = "RadButton1", Text = "M1", Location = new Point(260, 30), Size = new Size(40, 22), TabStop = false };
            txtM1 = new RadTextBox { Name = "txtM1", Location = new Point(305, 30), Width = 110 };
            Panel2.Controls.Add(RadButton1);
            Panel2.Controls.Add(txtM1);
            RadButton2 = new RadButton { Name = "RadButton2", Text = "M2", Location = new Point(260, 58), Size = new Size(40, 22), TabStop = false };
            txtM2 = new RadTextBox { Name = "txtM2", Location = new Point(305, 58), Width = 110 };
            Panel2.Controls.Add(RadButton2);
            Panel2.Controls.Add(txtM2);
            RadButton3 = new RadButton { Name = "RadButton3", Text = "M3", Location = new Point(260, 86), Size = new Size(40, 22), TabStop = false };
            txtM3 = new RadTextBox { Name = "txtM3", Location = new Point(305, 86), Width = 110 };
            Panel2.Controls.Add(RadButton3);
            Panel2.Controls.Add(txtM3);
            RadButton4 = new RadButton { Name = "RadButton4", Text = "M4", Location = new Point(260, 114), Size = new Size(40, 22), TabStop = false };
            txtM4 = new RadTextBox { Name = "txtM4", Location = new Point(305, 114), Width = 110 };
            Panel2.Controls.Add(RadButton4);
            Panel2.Controls.Add(txtM4);
            RadButton5 = new RadButton { Name = "RadButton5", Text = "M5", Location = new Point(260, 142), Size = new Size(40, 22), TabStop = false };
            txtM5 = new RadTextBox { Name = "txtM5", Location = new Point(305, 142), Width = 110 };
            Panel2.Controls.Add(RadButton5);
            Panel2.Controls.Add(txtM5);
            RadButton6 = new RadButton { Name = "RadButton6", Text = "M6", Location = new Point(260, 170), Size = new Size(40, 22), TabStop = false };
            txtM6 = new RadTextBox { Name = "txtM6", Location = new Point(305, 170), Width = 110 };
            Panel2.Controls.Add(RadButton6);
            Panel2.Controls.Add(txtM6);
            RadButton7 = new RadButton { Name = "RadButton7", Text = "M7", Location = new Point(260, 198), Size = new Size(40, 22), TabStop = false };
            txtM7 = new RadTextBox { Name = "txtM7", Location = new Point(305, 198), Width = 110 };
            Panel2.Controls.Add(RadButton7);
            Panel2.Controls.Add(txtM7);
            RadButton8 = new RadButton { Name = "RadButton8", Text = "M8", Location = new Point(260, 226), Size = new Size(40, 22), TabStop = false };
            txtM8 = new RadTextBox { Name = "txtM8", Location = new Point(305, 226), Width = 110 };
            Panel2.Controls.Add(RadButton8);
            Panel2.Controls.Add(txtM8);
            RadButton9 = new RadButton { Name = "RadButton9", Text = "M9", Location = new Point(260, 254), Size = new Size(40, 22), TabStop = false };
            txtM9 = new RadTextBox { Name = "txtM9", Location = new Point(305, 254), Width = 110 };
            Panel2.Controls.Add(RadButton9);
            Panel2.Controls.Add(txtM9);
            RadButton10 = new RadButton { Name = "RadButton10", Text = "M10", Location = new Point(260, 282), Size = new Size(40, 22), TabStop = false };
            txtM10 = new RadTextBox { Name = "txtM10", Location = new Point(305, 282), Width = 110 };
            Panel2.Controls.Add(RadButton10);
            Panel2.Controls.Add(txtM10);
            RadPageView1.Pages.Add(tabKeys);
            RadPageView1.Pages.Add(RadPageViewPage1);
            RadPageView1.Pages.Add(tabMemory);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(520, 480);
            Controls.Add(RadPageView1);
            Controls.Add(Panel1);
            Name = "frmYealink";
            StartPosition = FormStartPosition.CenterParent;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            Load += frmYealink_Load;
            Shown += frmYealink_Shown;
        }
    }
}
