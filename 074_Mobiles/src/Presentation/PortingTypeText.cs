using System;
using Mobiles.Contracts.Enums;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for porting type texts
    /// </summary>
    public class PortingTypeText
    {
        /// <summary>
        /// Initializes a new instance of the PortingTypeText class
        /// </summary>
        /// <param name="type">type</param>
        public PortingTypeText(EnumMemberViewModel type)
        {
            // The Value of the EnumMemberViewModel must be a boxed PortingType, or the cast throws
            // InvalidCastException.
            Type = type;
            Text = getPortingType((PortingType)Type.Value);
        }

        /// <summary>
        /// Type
        /// </summary>
        public EnumMemberViewModel Type { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets the display text for a specific PortingType
        /// </summary>
        /// <param name="type">type</param>
        /// <returns>string</returns>
        private string getPortingType(PortingType type)
        {
            // The display text is just the enum member name, so renaming a member changes what the
            // list shows.
            return type.ToString();
        }
    }
}
