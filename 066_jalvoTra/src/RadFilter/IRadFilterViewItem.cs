using System.Collections.Generic;
using System.Data;
using elbeLix;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// One filter of a program's filter tool window (RadFilterView.Filters): a combo of values
    /// from the program's combo data, whose checked values give the program's SQL filter.
    /// </summary>
    public interface IRadFilterViewItem
    {
        MyjalvoTraCombo ComboData { get; set; }

        int ProgramId { get; set; }

        DataTable DataSource { get; set; }

        bool Visible { get; set; }

        int CheckedCount { get; }

        string Identity { get; }

        bool HasDefaultValue { get; }

        void DisposeMe();

        void OnCompanyChanged(MyjalvoTraSystem program);

        List<object> GetCheckedValues();

        List<object> GetRawValues();

        bool SetDefaultItem(string[] values);

        string GetWhereCondition(TableEditParam param);

        void SetDataSource(DataTable dataTable);
    }
}
