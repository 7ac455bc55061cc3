namespace OfferSystem.Extensions
{
    /// <summary>
    /// Content types of uploaded template files, looked up by file extension.
    /// </summary>
    public static class MimeTypeExtension
    {
        /// <summary>
        /// The content type for an extension such as ".docx"; unknown extensions give
        /// "application/octet-stream".
        /// </summary>
        public static string GetMimeType(string extension)
        {
            return System.Web.MimeMapping.GetMimeMapping(extension ?? string.Empty);
        }
    }
}
