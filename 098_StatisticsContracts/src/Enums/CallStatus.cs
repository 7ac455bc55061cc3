/*
 * UNKNOWN is 0, so an unset CallStatus reads as UNKNOWN.
 */
namespace Statistics.Contracts.Enums
{
    public enum CallStatus
    {
        UNKNOWN = 0,
        BUSY = 1,
        ANSWERED = 2,
        NO_ANSWER = 3,
        VOICEMAIL = 4
    }
}
