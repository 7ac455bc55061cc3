// Stand-in for Telerik's WPF controls: column widths, mapped onto WPF's DataGridLength.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    public struct GridViewLength
    {
        public GridViewLength(double value)
            : this(value, GridViewLengthUnitType.Pixel)
        {
        }

        public GridViewLength(double value, GridViewLengthUnitType type)
        {
            Value = value;
            UnitType = type;
            DesiredValue = 0;
            DisplayValue = 0;
        }

        public GridViewLength(double value, GridViewLengthUnitType type, double desiredValue, double displayValue)
        {
            Value = value;
            UnitType = type;
            DesiredValue = desiredValue;
            DisplayValue = displayValue;
        }

        public static GridViewLength Auto => new GridViewLength(1, GridViewLengthUnitType.Auto);

        public double DesiredValue { get; }

        public double DisplayValue { get; }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }

        public bool IsAuto => UnitType == GridViewLengthUnitType.Auto;

        public bool IsStar => UnitType == GridViewLengthUnitType.Star;

        public bool IsAbsolute => UnitType == GridViewLengthUnitType.Pixel;

        public static implicit operator GridViewLength(double value)
        {
            return new GridViewLength(value);
        }

        /// <summary>
        /// Only the unit reaches WPF's DataGridLength, plus the value for Pixel and Star.
        /// DesiredValue and DisplayValue are dropped, though DataGridLength can hold both, so they
        /// read 0 after a trip back through FromDataGridLength.
        /// </summary>
        internal DataGridLength ToDataGridLength()
        {
            switch (UnitType)
            {
                case GridViewLengthUnitType.Pixel: return new DataGridLength(Value, DataGridLengthUnitType.Pixel);
                case GridViewLengthUnitType.SizeToCells: return new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
                case GridViewLengthUnitType.SizeToHeader: return new DataGridLength(1, DataGridLengthUnitType.SizeToHeader);
                case GridViewLengthUnitType.Star: return new DataGridLength(Value, DataGridLengthUnitType.Star);
                default: return DataGridLength.Auto;
            }
        }

        internal static GridViewLength FromDataGridLength(DataGridLength length)
        {
            switch (length.UnitType)
            {
                case DataGridLengthUnitType.Pixel: return new GridViewLength(length.Value, GridViewLengthUnitType.Pixel);
                case DataGridLengthUnitType.SizeToCells: return new GridViewLength(1, GridViewLengthUnitType.SizeToCells);
                case DataGridLengthUnitType.SizeToHeader: return new GridViewLength(1, GridViewLengthUnitType.SizeToHeader);
                case DataGridLengthUnitType.Star: return new GridViewLength(length.Value, GridViewLengthUnitType.Star);
                default: return new GridViewLength(1, GridViewLengthUnitType.Auto);
            }
        }
    }
}
