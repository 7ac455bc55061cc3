/*
 * Routes Helper.ZalmenixData service calls through two ExecuteAction methods. Each runs the call
 * on a Task, waits a limited time and may retry it once after Helper.ValidateUser. Many wrappers
 * get compressed tables or datasets back and pass them through Helper.DecompressDataTable or
 * Helper.DecompressDataset; the save wrappers also compress before sending. Lambdas that return a
 * value bind to the generic ExecuteAction, which takes its timeout in seconds and walks the call
 * stack. Statement lambdas bind to the Action version, which always waits 60000 ms. The static
 * lastStackTrace and the hCatched table cache are shared by all callers.
 */
using ApiClients;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Telerik.Data.Core;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Calendar;

namespace jalvoTra
{
    public class MDIMain
    {

        /// <summary>
        /// GetMethodName applies this to the delegate's method name and keeps the first word inside
        /// angle brackets. For example, a name containing &lt;GetOrder&gt; gives GetOrder.
        /// </summary>
        private static readonly Regex functionName = new Regex("<(\\w+)>", RegexOptions.Compiled);
        /// <summary>
        /// Parameterless delegate returning T. A lambda that yields a value prefers this over
        /// Action, so it runs through ExecuteAction&lt;T&gt;.
        /// </summary>
        public delegate T MyAction<T>();

        /// <summary>
        /// Keyed only by the caller's key and never cleared in this class. Once a key is stored,
        /// later calls with that key get the stored table, whatever query or parameters they pass.
        /// </summary>
        static Dictionary<string, System.Data.DataTable> hCatched = new Dictionary<string, System.Data.DataTable>();
        public static System.Data.DataTable GetDataTable(string query, params object[] parameters)
        {
            // Waits 60 seconds. Because of the params array, a call like GetDataTable(q, 30, x)
            // binds 30 as the timeout of the next overload, not as a query parameter.
            return GetDataTable(query, 60, parameters);
        }
        public static System.Data.DataTable GetDataTable(string query, int timeout, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataTable(Helper.ZalmenixData.GetDataTableZipped(query, parameters));
            }, timeout);
        }
        /// <summary>
        /// timeout is how many seconds this client waits; wosTimeOut is passed on to the service
        /// call itself.
        /// </summary>
        public static System.Data.DataTable GetDataTable(string query, int timeout,int wosTimeOut, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataTable(Helper.ZalmenixData.GetDataTableZippedSetTimeOut(query, wosTimeOut, parameters));
            }, timeout);
        }

        public static System.Data.DataTable GetDataTable(WebOrderModel.WCFServiceClasses.EnumSelectDB selectdb, string query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataTable(Helper.ZalmenixData.GetDataTable3Zipped(selectdb, query, parameters));
            });
        }
        public static System.Data.DataTable GetCachedDataTable(string key, string query, params object[] parameters)
        {
            // The service is queried only on the first call for a key. Copy gives each caller its
            // own table, so changes to the result never reach the cached one.
            if(!hCatched.ContainsKey(key))
            {
                Helper.lastValidate = DateTime.Now;
                hCatched[key] = GetDataTable(query, parameters);
            }
            return hCatched[key].Copy();
        }


        public static System.Data.DataSet GetDataset(string[] tablenames, string[] sqls, params object[] parameters)
        {
            return GetDataset(60, tablenames, sqls, parameters);
        }
        public static System.Data.DataSet GetDataset(int defaulttimeout, string[] tablenames, string[] sqls, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetDataset2Zipped(tablenames, sqls, parameters));
            }, defaulttimeout);
        }

        public static System.Data.DataSet GetDataset(int defaulttimeout, WebOrderModel.WCFServiceClasses.EnumSelectDB selectedDb, string[] tablenames, string[] sqls, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetDataset3Zipped(selectedDb, tablenames, sqls, parameters));
            }, defaulttimeout);
        }
        public static System.Data.DataSet GetDataset(string database, string[] tablenames, string[] sqls, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetDataset4Zipped(database, tablenames, sqls, parameters));
            });
        }

        public static int GetExtensionStartNo(string tablename, int company = 0, bool startfrombegining = false)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.GetExtensionStartNo(tablename, company, startfrombegining);
            });
        }

        /// <summary>
        /// Recurses upward until the check reports a free number. For example, with 100 and 101
        /// taken and 102 free, a call with 100 makes three queries and returns 102. Each taken
        /// number costs one round trip and one stack frame.
        /// </summary>
        public static int GetNextFreeExtension(int company, int extension, string tablename)
        {
            // The parameter names are passed first, then their values in the same order. With no
            // FROM clause, COUNT is 1 when dbo.checkCompanyExtension returns a non-null value and
            // 0 when it returns NULL.
            object obj = ExecuteScalar("SELECT COUNT(dbo.checkCompanyExtension(@Company, @Extension, @Tablename))"
                , "@Company", "@Extension", "@Tablename", company, extension, tablename);

            // The result is unboxed straight to int, so the service must return the count as a
            // boxed int.
            if ((int)obj > 0)
            {
                extension++;
                extension = GetNextFreeExtension(company, extension, tablename);
            }

            return extension;
        }

        public static int ExecuteNonQuery(string query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.ExecuteNonQuery(query, parameters);
            });
        }

        public static int ExecuteNonQuery(WebOrderModel.WCFServiceClasses.EnumSelectDB selectedDb, string[] query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.ExecuteNonQuery2(selectedDb, query, parameters);
            });
        }
        /// <summary>
        /// Same call with a client wait of timeout seconds. An int placed right after the query
        /// array binds here instead of going into parameters.
        /// </summary>
        public static int ExecuteNonQuery(WebOrderModel.WCFServiceClasses.EnumSelectDB selectedDb, string[] query, int timeout, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.ExecuteNonQuery2(selectedDb, query, parameters);
            }, timeout);
        }



        /// <summary>
        /// The single statement is wrapped in a one-element array for ExecuteNonQuery2.
        /// </summary>
        public static int ExecuteNonQuery(WebOrderModel.WCFServiceClasses.EnumSelectDB selectedDb, string query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.ExecuteNonQuery2(selectedDb, new string[] { query }, parameters);
            });
        }

        public static System.Data.DataSet GetTasks(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetTasksZipped(login, company, taskgroup, priority, status, donotshowclosed, fillcompos));
            });
        }

        public static System.Data.DataSet GetDataset(string query, params object[] parameters)
        {
            // This binds to GetDataset(int jalvoTra, string, ...), so -1 is sent to
            // GetDatasetZipped as the program id and the wait is 60 seconds.
            return GetDataset(-1, query, parameters);
        }

        public static System.Data.DataSet GetVirtualPbxData(int company, string role, string username)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.GetData2(company, role, username);
            });
        }
        public static System.Data.DataSet GetDataset(int jalvoTra, string query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetDatasetZipped(jalvoTra, query, parameters));
            }, 60, jalvoTra);
        }
        public static System.Data.DataSet SaveDataSet(int programid, System.Data.DataSet ds)
        {
            return SaveDataSet(programid, ds,60);
        }
        public static void saveData(System.Data.DataSet ds)
        {
            // A statement lambda, so it runs through ExecuteAction(Action): a fixed 60000 ms wait
            // and no sleep-state check.
            ExecuteAction(() =>
            {
                Helper.ZalmenixData.SaveData(ds);
            });
        }

        public static System.Data.DataSet SaveDataSet(int programid, System.Data.DataSet ds, int seconds)
        {
            return ExecuteAction(() =>
            {
                // ds is compressed before sending. The result is the service's reply decompressed
                // into a new dataset, not ds itself.
                return Helper.DecompressDataset(Helper.ZalmenixData.SaveZipped(Helper.CompressDataSet(ds), programid, true));
            }, seconds, programid);
        }

        public static System.Data.DataTable SaveDataTable(System.Data.DataTable dt)
        {
            // A null table returns null with no service call. Otherwise programid -1 is passed,
            // and ExecuteAction replaces it with the current program's ID.
            if (dt != null)
                return SaveDataTable(dt, -1);
            return null;
        }
        public static System.Data.DataTable SaveDataTable(System.Data.DataTable dt, int programid)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataTable(Helper.ZalmenixData.SaveTableZipped(Helper.CompressDataTable(dt), programid));
            }, 60, programid);
        }

        public static void ExecuteStored(string storednam, params Object[] parameters)
        {
            // Also a statement lambda, so it runs through the fixed-wait ExecuteAction(Action).
            ExecuteAction(() =>
            {
                Helper.ZalmenixData.ExecuteStored(storednam, parameters);
            });
        }
        public static WebOrderDB.jalvoTraSetup GetERPSetup(int company)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.GetERPSetup(company);
            });
        }

        /// <summary>The order with its lookup tables (products, task status, ...) for the order form.</summary>
        public static System.Data.DataSet GetOrder(int jalvoTraID, int orderid, int company)
        {
            return GetOrder(jalvoTraID, orderid, company, true);
        }

        public static System.Data.DataSet GetOrder(int jalvoTraID, int orderid, int company, bool fillookupCombos)
        {
            return ExecuteAction(() =>
            {
                return Helper.DecompressDataset(Helper.ZalmenixData.GetOrderZipped(jalvoTraID, orderid, company, fillookupCombos));
            }, 60, jalvoTraID);
        }
        public static WebOrderModel.MyjalvoTraColumnFormatting[] GetColumnFormattings(int program)
        {
            return ExecuteAction(() =>
            {
                // The service returns protobuf bytes, which are read back as an array of column
                // formatting records.
                using (MemoryStream ms = new MemoryStream(Helper.ZalmenixData.GetColumnFormattings(program)))
                {
                    return ProtoBuf.Serializer.Deserialize<WebOrderModel.MyjalvoTraColumnFormatting[]>(ms);
                }
            }, 60, program);
        }

        public static System.Data.DataSet GetCompany(int erpProgramId, int companyid, bool fillookupCombos)
        {
            return ExecuteAction(() =>
            {
                // Returned as the service gives it, with no decompression step.
                return Helper.ZalmenixData.GetCompany(erpProgramId, companyid, fillookupCombos);
            }, 60, erpProgramId);
        }

        internal static bool DeleteAttachedFile(int fileid)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.DeleteFile(fileid);
            });
        }

        public static void ExecuteAction(Action func)
        {
            // Recorded before the call and cleared only after a call that completes in time. After
            // a timeout or a fault it still holds this trace.
            lastStackTrace = Helper.StackTraceToString(10);
            Task task = new Task(() =>
            {
                try
                {
                    func();
                }
                catch (Exception ex)
                {
                    // The retry runs once inside the same task, so its time counts against the
                    // same 60000 ms. An exception thrown by the retry is not caught.
                    Logger.Log.Debug(ex, ex.Message);
                    if (Helper.ValidateUser())
                        func();
                    else
                        throw ex;
                }
            });
            task.Start();
            // If the task faulted, Wait throws an AggregateException wrapping the error before the
            // timeout check is reached. On a timeout the task is not cancelled and may still
            // finish later.
            task.Wait(60000);
            if (!task.IsCompleted)
            {
                throw new Exception("Timeout please try again");
            }
            lastStackTrace = null;
        }
        /// <summary>
        /// Waits defaulttimeout seconds, so 60 gives 60000 ms. The calling method name found on the
        /// stack is worked out here, and programId falls back to the current program or -1. If the
        /// error handler decides the machine was asleep, no retry is made and the exception is
        /// passed on.
        /// </summary>
        public static T ExecuteAction<T>(MyAction<T> func, int defaulttimeout = 60, int programId = -1)
        {
            // func's method name must contain a <word>. Otherwise methodName is null and the
            // Contains calls below throw ArgumentNullException.
            string methodName = GetMethodName(func.Method);

            // Frame 0 is this method. The loop counts the n frames whose names contain methodName
            // as a substring, then takes the frame just after the n-th match. Example: a caller
            // calls GetDataset(query), which calls GetDataset(-1, query). The frames are
            // ExecuteAction, GetDataset, GetDataset, caller; n is 2, so requestedMethodName is the
            // caller's name.
            StackTrace stackTrace = new StackTrace();
            StackFrame[] stackFrames = stackTrace.GetFrames();
            string requestedMethodName = "";
            bool Found = false;

            int foundMethodOccurance = stackFrames.Count(x => x.GetMethod().Name.Contains(methodName));
            int stackTraceCheckPointer = 0;
            foreach (StackFrame tracemethod in stackFrames)
            {
                // This test comes before the match test, so the frame taken is the one after the
                // last match, not the match itself.
                if (Found && stackTraceCheckPointer == foundMethodOccurance)
                {
                    requestedMethodName = tracemethod.GetMethod().Name;
                    break;
                }
                if (tracemethod.GetMethod().Name.Contains(methodName))
                {
                    stackTraceCheckPointer++;
                    Found = true;
                }
            }

            if (programId == -1)
            {
                programId = RadMain.Instance.Currentprogram?.program.ID ?? -1;
            }
            MDIMain.lastStackTrace = Helper.StackTraceToString(10);
            T ret = default(T);
            // ret is a captured local written by the task; it is read only after the wait finds
            // the task completed.
            Task task = new Task(() =>
            {
                try
                {
                    ret = func();
                }
                catch (Exception ex)
                {
                    // A retry happens only when Helper.SleepStateControl returns false and
                    // Helper.ValidateUser returns true. The retry shares the same wait.
                    if (!Helper.SleepStateControl())
                    {
                        if (Helper.ValidateUser())
                            ret = func();
                        else
                            throw ex;
                    }
                    else
                        throw;
                }
            });
            task.Start();
            // A negative defaulttimeout gives a value below -1, which Task.Wait rejects with
            // ArgumentOutOfRangeException. A faulted task makes Wait throw an AggregateException.
            task.Wait(1000 * defaulttimeout);

            if (!task.IsCompleted)
            {
                // The inner exception's message carries the trace recorded before the call.
                throw new Exception("Timeout please try again", new Exception(MDIMain.lastStackTrace));
            }

            MDIMain.lastStackTrace = null;
            return ret;
        }

        public static object ExecuteScalar(string query, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return Helper.ZalmenixData.ExecuteScalar(query, parameters);
            });
        }

        /// <summary>
        /// Static and shared by all calls, so calls running at the same time on different threads
        /// overwrite each other's trace.
        /// </summary>
        public static string lastStackTrace = null;
        internal static WebOrderModel.MySqlStoredInfo GetStoredInputParameters(string storedname, int jalvoTraID)
        {
            return ExecuteAction(() =>
            {
                return WebOrderModel.MySqlStoredInfo.Deserialize(Helper.ZalmenixData.GetStoredInputParameters2(storedname, jalvoTraID));
            }, 60, jalvoTraID);
        }

        internal static WebOrderModel.MyProgramData GetProgramData(int jalvoTraID, int company, params object[] parameters)
        {
            return ExecuteAction(() =>
            {
                return WebOrderModel.MyProgramData.Decompress(Helper.ZalmenixData.GetProgramData(jalvoTraID, company, parameters));
            }, 60, jalvoTraID);
        }

        internal static byte[] GetTableEditData(bool RefreshForceAll, bool bFirstTime, int defaulttimeout, WebOrderModel.MyjalvoTraSystem program, int company, string[] filter, object[] parameters)
        {
            return ExecuteAction(() =>
            {
                // Returns the service bytes as they are, without the decompression step the table
                // and dataset wrappers apply.
                return Helper.ZalmenixData.GetTableEditDataZipped(RefreshForceAll, bFirstTime, program.ID, company, filter, parameters);
            }, defaulttimeout, program.ID);
        }

        private static string GetMethodName(MethodInfo methodInfo)
        {
            // Returns the first captured word, or null when the name has no angle-bracketed word.
            var match = functionName.Match(methodInfo.Name);

            if (!match.Success)
            {
                return null;
            }

            return match.Groups[1].Value;
        }
    }
}
