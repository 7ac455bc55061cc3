using System.Collections.Generic;
using System.Linq;

namespace elbeLix
{
    /// <summary>
    /// The SQL parameters of a program's data load, kept as parallel name and value lists (each
    /// name added is followed by its value). ToArray gives all names first, then all values, the
    /// form the data calls (MDIMain.GetDataset, ExecuteNonQuery) read.
    /// </summary>
    public class TableEditParam
    {
        public List<object> keys = new List<object>();

        public List<object> values = new List<object>();

        public object[] ToArray()
        {
            return keys.Cast<object>().Concat(values).ToArray();
        }
    }
}
