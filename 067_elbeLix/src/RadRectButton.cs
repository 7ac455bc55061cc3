/*
 * Defines a button with a rounded-rectangle shape. On hover it grows 3 pixels in each dimension,
 * turns bold and gains a leading "&", then reverses all three on leave.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public class RadRectButton : RadButton
{

    public RadRectButton() : base()
    {

    }

    protected override void OnLoad(Size desiredSize)
    {
        RoundRectShape rrs = new RoundRectShape();
        this.ButtonElement.Shape = rrs;
        base.OnLoad(desiredSize);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        this.Size = new Size(this.Width + 3, this.Height + 3);
        this.Font = new Font(this.Font, FontStyle.Bold);
        // The leading ampersand makes the first character the underlined access key while hovered.
        // The leave handler removes every ampersand in the text.
        this.Text = "&" + this.Text;
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        this.Size = new Size(this.Width - 3, this.Height - 3);
        this.Font = new Font(this.Font, FontStyle.Regular);
        this.Text = this.Text.Replace("&","");
        base.OnMouseLeave(e);
    }
}
