/*
 * Payload of the copy-to-white-label dialog result, holding one string.
 */
namespace Employees.Dialogs.DialogResults
{
    public class CopyToWhiteLabelResults
    {
        public string copyToWhiteLabel { get; set; }
    }
}
