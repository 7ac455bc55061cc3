namespace BackendService.WCF.Client.Impl
{
    /// <summary>
    /// A file a REST call answered with: the name the service gave it and its bytes.
    /// </summary>
    public class DownloadedFile
    {
        public string FileName { get; set; }

        public byte[] FileData { get; set; }
    }
}
