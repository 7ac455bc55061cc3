/*
 * Values are implicit, with DOWNLOAD_MP3 as 0 and LISTEN_MP3 as 1, so inserting a member earlier
 * shifts them.
 */
namespace RecordingSystem.Contracts.Enums
{
    public enum RecordingDownloadPurpose
    {
        DOWNLOAD_MP3,
        LISTEN_MP3
    }
}
