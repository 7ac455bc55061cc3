/*
 * Holds an error code and a message as plain settable strings; the parameterless constructor
 * leaves both null.
 */
namespace WPFDialogs.Presentation
{
    public class Error
    {
        public string Code { get; set; }

        public string Message { get; set; }

        public Error() { }

        public Error(string code, string message)
        {
            this.Code = code;
            this.Message = message;
        }
    }
}
