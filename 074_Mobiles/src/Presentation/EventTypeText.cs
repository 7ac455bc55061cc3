using Mobiles.Contracts.Enums;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for event type texts
    /// </summary>
    public class EventTypeText
    {
        public EventTypeText(EnumMemberViewModel type)
        {
            Type = type;
            // The enum member's own name is its text.
            Text = ((MobileEventType)Type.Value).ToString();
        }

        public EnumMemberViewModel Type { get; set; }

        public string Text { get; set; }
    }
}
