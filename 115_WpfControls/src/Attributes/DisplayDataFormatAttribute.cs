using System;

namespace WpfControls.Attributes
{
    /// <summary>
    /// Attribute that specifies the display format for data properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayDataFormatAttribute : Attribute
    {
        public string Format { get; set; }

        public DisplayDataFormatAttribute() { }

        public DisplayDataFormatAttribute(string format)
        {
            Format = format;
        }
    }
}
