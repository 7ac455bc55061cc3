/*
 * Progress states that a progress list item's State can hold.
 */
namespace Mobiles.Dialogs.Enums
{
    public enum ProgressState
    {
        NotStarted,
        InProgress,
        Succeeded,
        Failed,
        Default,
        Error,
        Started,
        Success
    }
}
