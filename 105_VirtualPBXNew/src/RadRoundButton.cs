/*
 * Draws a Telerik button as an ellipse; while the pointer is over it, the button grows, turns bold
 * and gets an ampersand before its text, and leaving undoes this.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
	public class RadRoundButton : RadButton
	{
		public RadRoundButton()
		{
		}

		protected override void OnLoad(Size desiredSize)
		{
			 EllipseShape shape = new EllipseShape();
			 ButtonElement.Shape = shape;
			 base.OnLoad(desiredSize);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			// Grows by 3 pixels each way, so 100x30 becomes 103x33; leaving takes the same 3 off.
			this.Size = new Size((int) (this.Width + 3L), (int) (this.Height + 3L));
			this.Font = new Font(this.Font, FontStyle.Bold);
			this.Text = "&" + this.Text;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.Size = new Size(this.Width - 3, this.Height - 3);
			this.Font = new Font(this.Font, FontStyle.Regular);
			this.Text = this.Text.Replace("&", "");
			base.OnMouseLeave(e);
		}
	}
}
