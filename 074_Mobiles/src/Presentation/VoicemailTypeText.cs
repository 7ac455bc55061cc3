using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Presentation class for voicemail type texts
    /// </summary>
    public class VoicemailTypeText
    {
        /// <summary>
        /// Initializes a new instance of the VoicemailTypeText class
        /// </summary>
        /// <param name="voicemailType">voicemail type</param>
        /// <param name="text">text</param>
        public VoicemailTypeText(EnumMemberViewModel voicemailType, string text)
        {
            // Unlike the other text classes, the label is supplied by the caller rather than
            // looked up from the enum.
            VoicemailType = voicemailType;
            Text = text;
        }

        /// <summary>
        /// VoicemailType
        /// </summary>
        public EnumMemberViewModel VoicemailType { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }
    }
}
