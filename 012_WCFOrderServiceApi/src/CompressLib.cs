using System.Data;
using WebOrderModel;

namespace WCFOrderServiceApi
{
    /// <summary>
    /// The zipped data-set form of the order service's "...Zipped" calls: the data set as XML with
    /// its schema (HelperWeb.ToByteArray), gzip-compressed (HelperWeb.Compress).
    /// </summary>
    public static class CompressLib
    {
        public static byte[] CompressDataSet(DataSet ds)
        {
            return HelperWeb.Compress(HelperWeb.ToByteArray(ds));
        }

        public static DataSet DecompressDataset(byte[] bytes)
        {
            return HelperWeb.DatasetFromBytes(HelperWeb.Decompress(bytes));
        }
    }
}
