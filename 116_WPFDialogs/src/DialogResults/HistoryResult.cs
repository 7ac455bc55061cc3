/*
 * Carries no data; the history dialog passes null in its place.
 */
namespace WPFDialogs.DialogResults
{
    public class HistoryResult
    {
        public HistoryResult() { }
    }
}
