namespace DocumentHelper
{
    /// <summary>
    /// A picture placeholder of the template, by bookmark name, and the picture (the bytes of an
    /// image file) that is put there.
    /// </summary>
    public class PictureBookmark
    {
        public string KeyName { get; set; }

        public byte[] PictureBytes { get; set; }
    }
}
