using Mobiles.Contracts.Enums;
using System;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for card type texts
    /// </summary>
    public class CardTypeText
    {
        /// <summary>
        /// Initializes a new instance of the CardTypeText class
        /// </summary>
        /// <param name="type">type</param>
        public CardTypeText(EnumMemberViewModel type)
        {
            // The Value of the EnumMemberViewModel must be a boxed CardType, or the cast throws.
            Type = type;
            Text = getCardTypeText((CardType)Type.Value);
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
        /// Gets the display text for a specific CardType
        /// </summary>
        /// <param name="type">type</param>
        /// <returns>string</returns>
        private string getCardTypeText(CardType type)
        {
            // The returned texts are the user-facing labels. Any CardType member not listed here
            // gets an empty string.
            switch (type)
            {
                case CardType.Hovedkort: return "Hovedkort";
                case CardType.Datadelingskort: return "Datadelingskort";
            }
            return "";
        }
    }
}
