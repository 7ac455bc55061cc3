/*
 * Sends a batch of economic job headers to a remote service, making one CreateEconomicHeader call
 * per header. Start filters the headers and starts two threads: a listener thread that calls
 * OnProgress each time event_action is signaled, and a worker thread that runs Main. Main hands
 * each header to headAction, either one at a time or in groups of 15 that are awaited together.
 * headAction updates the row's Status, the shared job-id lists, the error lists and the totals
 * under headerLock. When Main ends it clears IsRunning, signals event_action so the listener
 * thread exits, and calls OnStopped.
 */
using Autofac;
using ApiClients.EconomicAPI;
using CommonDTO;
using Economics.Contracts.DTOs;
using jalvoTra;
using jalvano.EconomicJobs;
using Serilog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace jalvano
{
    class EconomicJobExecuterRest : EconomicJobs.EconomicJob
    {
        IEconomicJobClient economicJobClient;
        public EconomicJobExecuterRest()
        {
            // The client is resolved once per executer, so every header in a run goes through the
            // same client instance.
            economicJobClient = IOC.diContainer.Resolve<IEconomicJobClient>();
        }
        AutoResetEvent event_session = new AutoResetEvent(true);
        Thread thread;
        DataView dtHeader;
        DataTable dtLines;
        /// <summary>
        /// Volatile because Stop writes this flag on the caller's thread while headAction reads it
        /// on worker threads.
        /// </summary>
        volatile bool bStopped = false;
        IEconomicJobExecuter listener = null;

        public override async void Start(IEconomicJobExecuter listener, bool isDebugMode, DataTable dtHeader, DataTable dtLines)
        {
            EconomicsParameters.ReadParameters();

            this.listener = listener;
            this.isDebugMode = isDebugMode;
            // Keeps only rows whose Status is null or 1, ordered by Id. When headAction sets a
            // Status other than 1, the row drops out of this view, which is why Main copies the
            // rows into lists before it iterates.
            this.dtHeader = new DataView(dtHeader, "isnull(Status,1) = 1", "", DataViewRowState.CurrentRows) { Sort = "Id" };
            bStopped = false;
            this.dtLines = dtLines;
            // Created before either thread starts, because ListenerCaller blocks on it right away.
            event_action = new AutoResetEvent(false);
            IsRunning = true;
            threadListenerCaller = new Thread(new ParameterizedThreadStart(ListenerCaller));
            threadListenerCaller.Start();

            thread = new Thread(new ParameterizedThreadStart(Main));
            thread.Start();
            ErrorList.Clear();
        }

        /// <summary>
        /// Each wake-up produces one OnProgress call. AutoResetEvent merges several Set calls made
        /// before the next WaitOne into a single wake-up. IsRunning is checked again after waking
        /// so that the final Set from Main ends the thread without a progress call.
        /// </summary>
        private void ListenerCaller(object obj)
        {
            while (IsRunning)
            {
                event_action.WaitOne();
                if (!IsRunning)
                    return;
                listener.OnProgress(null, null);
            }
        }

        /// <summary>
        /// Stop does not clear IsRunning. headAction calls that have not yet passed their bStopped
        /// check return early, but calls already under way still finish. The Set only triggers a
        /// progress refresh.
        /// </summary>
        public override void Stop()
        {
            bStopped = true;
            bStopped = true;
            event_action.Set();
        }

        private async void Main(object param)
        {
            try
            {
                startTime = DateTime.Now;
                totallines_processed = 0;
                totalliheader_processed = 0;
                TotalAmount = 0;
                TotalGbry = 0;
                Logger.Log.Information("Starting Economic jobs: Parallel: {IsParallel} - IsDebug: {IsDebugMode}", IsParallel, isDebugMode);



                if (IsParallel)
                {
                    // Numbers the rows and groups them by index / 15. For example, 40 headers give
                    // groups of 15, 15 and 10, and each group must finish before the next starts,
                    // so at most 15 remote calls run at once.
                    List<List<DataRowView>> economicHeaders = dtHeader.OfType<DataRowView>().Select((x, i) => new { index = i, value = x }).GroupBy(x => x.index / 15).Select(x => x.Select(v => v.value).ToList()).ToList();
                    foreach (List<DataRowView> d in economicHeaders)
                    {
                        // Select is lazy. Task.WhenAll enumerates it, and that starts every
                        // headAction call in the group.
                        IEnumerable<Task> economicTasks = d.Select(x => headAction(x));
                        await Task.WhenAll(economicTasks);
                    }
                }
                else
                {
                    List<DataRowView> economicHeaders = dtHeader.OfType<DataRowView>().ToList();
                    foreach (DataRowView d in economicHeaders)
                    {
                        await headAction(d);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions that escape the loop are logged through the static AddError and do
                // not reach the caller.
                AddError(ex);
            }
            finally
            {
                // Runs on success or failure. IsRunning is cleared before the Set so that the
                // woken listener thread sees false and returns.
                IsRunning = false;
                event_action.Set();
                listener.OnStopped();
            }
        }


        /// <summary>
        /// Marks the header running, asks the service to create the header for this operator,
        /// company and id, then marks the row IsError or IsTransferred. On failure every returned
        /// error is recorded. On success the fee and total are added to the running sums.
        /// </summary>
        private async Task headAction(DataRowView rowHeader)
        {
            try
            {
                DateTime headStart = DateTime.UtcNow;
                Logger.Log.Information("Economic headAction started for header: {rowHeaderId} - {ecomonicJobs}", rowHeader["ID"].ToString(), true);

                // The check comes after the start log, so a header skipped after Stop is logged
                // but keeps its old Status.
                if (bStopped) return;
                // In parallel mode up to 15 of these calls write to shared DataRows and counters,
                // so row changes are made under headerLock. Each list also has its own lock.
                lock (headerLock)
                {
                    rowHeader["Status"] = (int)JobStatus.IsRunning;
                    lock (StartJobIdList) StartJobIdList.Add((int)rowHeader["Id"]);
                }
                event_action.Set();

                var dv = new DataView(dtLines, $"Transferred = false and EconomicJobHeaderId = {rowHeader["ID"]}", "EconomicJobHeaderId, Company, Sort", DataViewRowState.CurrentRows);

                DateTime headEnd = DateTime.UtcNow;
                double ms = (headEnd - headStart).TotalMilliseconds;

                CommonDTO.ResponseDTO<EconomicJobHeaderDTO> restResult = await economicJobClient.CreateEconomicHeader(Helper.WLOperatorID, (int)rowHeader["Company"], (int)rowHeader["Id"]);
                if (!restResult.Success)
                {
                    lock (headerLock)
                    {
                        rowHeader["Status"] = (int)JobStatus.IsError;
                        lock (ErrorJobIdList) ErrorJobIdList.Add((int)rowHeader["Id"]);

                        foreach(var error in restResult.Errors)
                        {
                            lock (ErrorList) ErrorList.Add($"Company:{(int)rowHeader["Company"]}: Failed with error ({error.Message} : {error.PropertyName})");
                            Logger.Log.Warning("Error on economic job for header: {rowHeaderId} - {ecomonicJobs} - {companyId} {errorMessage}", rowHeader["ID"].ToString(), true, (int)rowHeader["Company"], error.Message);
                        }
                    }
                    // Returning here skips the totals and EndJobIdList, so a failed header adds
                    // nothing to TotalAmount or TotalGbry.
                    return;
                }

                lock (headerLock)
                {
                    // Decimal.ToInt32 truncates toward zero, so 12.75 adds 12 and each header's
                    // fraction is lost before summing. A value outside the int range throws
                    // OverflowException, which the catch below turns into IsError.
                    TotalGbry += Decimal.ToInt32(restResult.Data.Gebyr);
                    TotalAmount += Decimal.ToInt32(restResult.Data.Total);


                    rowHeader["Status"] = (int)JobStatus.IsTransferred;

                    lock (EndJobIdList) EndJobIdList.Add((int)rowHeader["Id"]);
                }
                Logger.Log.Information("Economic headAction ended for header: {rowHeaderId} - Took {runTime} ms - {ecomonicJobs}", rowHeader["ID"].ToString(), ms, true);

                // Progress is reported twice: once through the listener thread and once directly
                // on this thread.
                event_action.Set();
                listener.OnProgress(null, null);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the remote call, leaves the row marked IsError
                // with its message in ErrorList.
                lock (headerLock)
                {
                    Logger.Log.Warning(ex, "Error on header: {rowHeaderId} for {companyId} with {errorMessage}, {ecomonicJobs}", rowHeader["ID"].ToString(), (int)rowHeader["Company"], ex.Message, true);
                    rowHeader["Status"] = (int)JobStatus.IsError;
                    lock (ErrorJobIdList) ErrorJobIdList.Add((int)rowHeader["Id"]);
                    lock (ErrorList) ErrorList.Add($"Company:{(int)rowHeader["Company"]}: threw exception {ex.Message}");
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Drops every character for which char.IsControl is true, so "A\tB\n" becomes "AB".
        /// </summary>
        private string StripControlCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str.Where(x => !char.IsControl(x)))
                sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// Static, so it is shared by all instances and by the static AddError methods. It starts
        /// null, so AddError needs Start to have run at least once.
        /// </summary>
        static AutoResetEvent event_action = null;
        /// <summary>
        /// Timestamped error log shared by all instances. It is separate from the per-run
        /// ErrorList.
        /// </summary>
        public static List<string> ErrorLists = new List<string>();
        ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim();
        private readonly object headerLock = new object();

        System.Threading.Thread threadListenerCaller;

        /// <summary>
        /// Marks each row Transferred, retrying every second with no limit until the assignment
        /// succeeds. It then deletes the matching lines in one statement; for example, Ids 5 and 9
        /// give "delete EconomicsJobLines Where Id in (5,9)". Ids pass through Convert.ToInt64, so
        /// only numbers enter the SQL. The Count check matters because Aggregate throws on an empty
        /// sequence. The caller's list is emptied afterwards.
        /// </summary>
        private void SetTransferredRows(List<DataRow> TransferredRows)
        {
            if (TransferredRows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow row in TransferredRows)
                {
                    while (true)
                    {
                        try
                        {
                            row["Transferred"] = true;
                            break;
                        }
                        catch
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                string sql = String.Format(@"delete EconomicsJobLines Where Id in (" + TransferredRows.AsQueryable().Select(c => Convert.ToInt64(c["Id"]).ToString()).Aggregate((i, j) => i + "," + j) + ")");
                ExecuteNonQuery(sql);
                TransferredRows.Clear();
            }
        }



        /// <summary>
        /// Makes up to three attempts and sleeps 3 seconds after each failure, including the last
        /// one. The row count is discarded, and if all three attempts fail no exception reaches the
        /// caller.
        /// </summary>
        private void ExecuteNonQuery(string sql)
        {
            int retries = 0;
            while (retries < 3)
            {
                retries++;
                try
                {
                    int result = MDIMain.ExecuteNonQuery(sql);
                    break;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(3000);
                }
            }
        }

        /// <summary>
        /// Logs the message, appends it prefixed with the local long time, then signals
        /// event_action so the listener thread reports progress.
        /// </summary>
        static public void AddError(string message)
        {
            lock (ErrorLists)
            {
                Logger.Log.Error("Economic job failed, {error}", message);

                ErrorLists.Add(DateTime.Now.ToLongTimeString() + ": " + message);
            }
            event_action.Set();
        }
        /// <summary>
        /// Same as the string overload, but logs the full exception and stores only its Message.
        /// </summary>
        static public void AddError(Exception ex)
        {
            lock (ErrorLists)
            {
                Logger.Log.Error(ex, "Economic job failed.");
                ErrorLists.Add(DateTime.Now.ToLongTimeString() + ": " + ex.Message);
            }
            event_action.Set();
        }
        public List<string> logString = new List<string>();
    }
}
