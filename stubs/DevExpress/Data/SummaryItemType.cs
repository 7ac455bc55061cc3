// Stand-in for DevExpress's data library (DevExpress.Data): kinds of column summaries.
namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}
