using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// The session's shared state and helpers: who is signed in and to which whitelabel operator,
    /// the sign-in result, and the order service client every screen uses.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>The whitelabel operator the program runs for (setting "WLoperatorID", set by Program.Main).</summary>
        public static int WLOperatorID;

        /// <summary>This run's session id (setting "SessionUniqueID", set by Program.Main).</summary>
        public static string SessionUniqueID;

        /// <summary>The user name and password of the sign-in; remembered ones are read in before the login form shows.</summary>
        public static string Username;
        public static string Password;

        /// <summary>Whether the user's credentials and tokens are kept for the next start.</summary>
        public static bool RememberMe;

        /// <summary>The name of the system signed in to, shown in titles and logs (set by LoginValidator).</summary>
        public static string SystemName;

        /// <summary>The order service's answer to the sign-in: the user, access level and system data; null before sign-in.</summary>
        public static WebOrderModel.MyLoginResult loginResult;

        /// <summary>The order service client (RadMain.cli reads and writes it).</summary>
        public static global::WCFOrderServiceApi.WCFOrderService ZalmenixData;

        /// <summary>
        /// The memory the operating system reports as available, in MB, for the timing logs; 0
        /// where it reports none.
        /// </summary>
        public static long GetAvailableMemory()
        {
            try
            {
                using (var counter = new PerformanceCounter("Memory", "Available MBytes"))
                    return (long)counter.NextValue();
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>When the user's sign-in was last confirmed by the order service (MDIMain sets it).</summary>
        public static DateTime lastValidate;

        /// <summary>A table the order service sent packed (gzip of the table's XML); null stays null.</summary>
        public static DataTable DecompressDataTable(byte[] data)
        {
            return data == null ? null : HelperWeb.DataTableFromBytes(HelperWeb.Decompress(data));
        }

        /// <summary>A data set the order service sent packed (gzip of the set's XML); null stays null.</summary>
        public static DataSet DecompressDataset(byte[] data)
        {
            return data == null ? null : HelperWeb.DatasetFromBytes(HelperWeb.Decompress(data));
        }

        /// <summary>A data set packed the way the order service takes it; null stays null.</summary>
        public static byte[] CompressDataSet(DataSet ds)
        {
            return ds == null ? null : HelperWeb.Compress(HelperWeb.ToByteArray(ds));
        }

        /// <summary>A table packed the way the order service takes it; null stays null.</summary>
        public static byte[] CompressDataTable(DataTable dt)
        {
            return dt == null ? null : HelperWeb.Compress(HelperWeb.ToByteArray(dt));
        }

        /// <summary>
        /// The calling methods, innermost first, at most the given number of them, one per line
        /// ("Type.Method"); this method itself is left out.
        /// </summary>
        public static string StackTraceToString(int frames)
        {
            var trace = new StackTrace(1, false);
            return string.Join(Environment.NewLine, trace.GetFrames()
                .Take(frames)
                .Select(f => f.GetMethod())
                .Where(m => m != null)
                .Select(m => (m.DeclaringType != null ? m.DeclaringType.FullName + "." : "") + m.Name));
        }
    }
}
