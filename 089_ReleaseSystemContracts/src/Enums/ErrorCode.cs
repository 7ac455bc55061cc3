using System;

namespace ReleaseSystem.Contracts.Enums
{
    /// <summary>
    /// Values after SOFTWARE_NOT_FOUND are implicit, so inserting or reordering members shifts
    /// every later code.
    /// </summary>
    public enum ErrorCode : int
    {
        /// <summary>Unknown error</summary>
        UNKNOWN_ERROR = 0,
        /// <summary>Software not found</summary>
        SOFTWARE_NOT_FOUND = 1,
        /// <summary>Software name is required</summary>
        SOFTWARE_NAME_REQUIRED,
        /// <summary>Version of the entry is required</summary>
        RELEASE_NOTE_VERSION_REQUIRED,
        /// <summary>Same version already exists</summary>
        RELEASE_NOTE_VERSION_EXISTS,
        /// <summary>The entry was not found</summary>
        RELEASE_NOTE_NOT_FOUND,
        /// <summary>Pipeline of webhook is required</summary>
        RELEASE_WEBHOOK_PIPELINE_REQUIRED,
        /// <summary>Webhook was not found</summary>
        RELEASE_WEBHOOK_NOT_FOUND,
    }
}
