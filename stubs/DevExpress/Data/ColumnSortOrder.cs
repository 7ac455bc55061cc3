// Stand-in for DevExpress's data library (DevExpress.Data): sort directions.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
