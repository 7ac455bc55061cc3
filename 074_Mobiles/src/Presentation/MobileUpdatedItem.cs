using Mobiles.Contracts.DTOs;
using Mobiles.Dialogs.Enums;

namespace Mobiles.Presentation
{
    /// <summary>
    /// A row of the "mobiles updated" dialog: a mobile, how its update went and a message.
    /// </summary>
    public class MobileUpdatedItem
    {
        public MobileUpdatedItem(MobileDTO mobile, ProgressState state, string message)
        {
            MobileNumber = mobile?.MobileNumber;
            Name = mobile?.Name;
            State = state;
            Message = message;
        }

        public string MobileNumber { get; set; }
        public string Name { get; set; }
        public ProgressState State { get; set; }
        public string Message { get; set; }
    }
}
