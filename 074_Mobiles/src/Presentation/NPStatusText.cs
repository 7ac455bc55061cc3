using Mobiles.Contracts.Enums;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for porting status type texts
    /// </summary>
    public class NPStatusText
    {
        public NPStatusText(EnumMemberViewModel type)
        {
            Type = type;
            // The enum member's own name is its text.
            Text = ((NPStatus)Type.Value).ToString();
        }

        public EnumMemberViewModel Type { get; set; }

        public string Text { get; set; }
    }
}
