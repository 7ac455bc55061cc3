/*
 * Result type with no members, so it carries no data.
 */
namespace WPFDialogs.DialogResults
{
    public class ErrorsResult
    {
        public ErrorsResult() { }
    }
}
