/*
 * Carries column-sizing data for a property: a unit type turned into a one-unit grid length, a
 * minimum width with a flag telling whether one was given, and a plain width. Readers check
 * MinWidthSet before relying on MinWidth.
 */
using System;
using Telerik.Windows.Controls;

namespace WpfControls.Attributes
{
    /// <summary>
    /// Attribute that defines column width in DataGrids (star or pixel units).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayViewLengthAttribute : Attribute
    {
        public GridViewLengthUnitType UnitType { get; set; }

        /// <summary>
        /// The value is fixed at 1, so a Star unit type yields a 1* width and Pixel yields 1 pixel.
        /// </summary>
        public GridViewLength ViewLength => new GridViewLength(1, UnitType, 0, 0);

        private double minWidth = 0;
        public double MinWidth
        {
            set
            {
                if (value == minWidth) return;
                minWidth = value;
                MinWidthSet = minWidth > 0;
            }
            get => minWidth;
        }

        private double width = 0;
        public double Width
        {
            set
            {
                if (value == width) return;
                width = value;
            }
            get => width;
        }

        public bool MinWidthSet { private set; get; }

        public DisplayViewLengthAttribute() { }

        public DisplayViewLengthAttribute(GridViewLengthUnitType viewLength)
        {
            UnitType = viewLength;
            MinWidthSet = false;
        }

        public DisplayViewLengthAttribute(double actualWidth)
        {
            // The setter skips equal values, so the flag is set directly here; with an actualWidth
            // of 0 MinWidthSet still ends up true.
            MinWidth = actualWidth;
            MinWidthSet = true;
        }
    }
}
