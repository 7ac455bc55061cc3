using Mobiles.Contracts.Enums;
using System;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for profile type texts
    /// </summary>
    public class ProfileTypeText
    {
        /// <summary>
        /// Initializes a new instance of the ProfileTypeText class
        /// </summary>
        /// <param name="type">type</param>
        public ProfileTypeText(EnumMemberViewModel type)
        {
            Type = type;
            // The Value of the EnumMemberViewModel must be a boxed ProfileType, or the cast
            // throws.
            Text = getCardTypeText((ProfileType)Type.Value);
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
        /// Gets the display text for a specific ProfileType
        /// </summary>
        /// <param name="type">type</param>
        /// <returns>string</returns>
        private string getCardTypeText(ProfileType type)
        {
            switch (type)
            {
                // Pool is shown as "Pulje". Any unlisted member gets an empty string.
                case ProfileType.Pool: return "Pulje";
                case ProfileType.Standard: return "Standard";
            }
            return "";
        }
    }
}
