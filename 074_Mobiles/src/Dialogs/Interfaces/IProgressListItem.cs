using System.ComponentModel;
using Mobiles.Dialogs.Enums;

namespace Mobiles.Dialogs.Interfaces
{
    /// <summary>
    /// Items tracked and shown in progress list dialogs.
    /// <para/> See: <see cref="IMobileDialog"/>
    /// </summary>
    public interface IProgressListItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Current progress of item
        /// </summary>
        ProgressState State { get; set; }
    }
}
