/*
 * Empty payload type carried by the move dialog's result.
 */
namespace DDI.DialogResults
{
    public class MoveDDIResult
    {
        public MoveDDIResult()
        {
        }
    }
}
