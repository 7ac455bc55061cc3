using System;
using System.Windows;

namespace WpfControls.Attributes
{
    /// <summary>
    /// Custom attribute that defines text alignment for DataGrid cells.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayAlignmentAttribute : Attribute
    {
        public TextAlignment Alignment { get; set; }

        public DisplayAlignmentAttribute() { }

        public DisplayAlignmentAttribute(TextAlignment alignment)
        {
            Alignment = alignment;
        }
    }
}
