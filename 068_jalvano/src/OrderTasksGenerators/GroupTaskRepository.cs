/*
 * Fetches a zipped table-edit definition from the server on first read, decompresses it and keeps
 * it in a static field shared by every caller.
 */
using jalvoTra;
using WebOrderModel;

namespace jalvano.OrderTasksGenerators
{
    public class GroupTaskRepository
    {
        static MyTableEditData data;
        public static MyTableEditData TableEditData
        {
            get
            {
                // A null cache triggers the fetch, so assigning null through the setter makes the
                // next read reload it.
                if (data == null)
                {
                    var cookies = Helper.GetDefaultParameters().ToArray();
                    var bytes = Helper.ZalmenixData.GetTableEditDataZipped(false, true, 194, Helper.company.Id, new string[] { "" }, cookies);
                    data = MyjalvoTraSystemWrapper.DecompressTableEditData(bytes, null);
                }
                return data;
            }
            set
            {
                data = value;
            }
        }
    }
}
