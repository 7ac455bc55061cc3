/*
 * Holds a background and foreground color pair as two public mutable fields.
 */
namespace DLLUctlNew
{
    public class ColorObject
    {
        public System.Drawing.Color BackColor;
        public System.Drawing.Color ForColor;
    }
}
