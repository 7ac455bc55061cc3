namespace Events.Delegates
{
    public static class FileDelegates
    {
        /// <summary>A file was attached: the new attachment's id and the file's name.</summary>
        public delegate void AddFileAttachmentHandler(int fileId, string filePath);
    }
}
