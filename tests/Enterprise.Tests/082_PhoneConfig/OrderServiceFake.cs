/*
 * Serves the order service over a real WCF endpoint on the loopback address, so the phone config
 * helpers reach it through their generated client. The fake answers reads from fragment-registered
 * tables, returns one fixed scalar and records writes in public fields that tests read afterwards.
 * OrderServiceHost opens the endpoint and exposes a client bound to it, and disposing it closes
 * the host.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using WCFOrderServiceApi;
using WebOrderModel.WCFServiceClasses;

namespace Enterprise.Tests.PhoneConfiguration
{
    /// <summary>
    /// The order service operations 082 calls, under the contract name and namespace the client uses.
    /// </summary>
    [ServiceContract(Name = "IWCFOrderService", Namespace = "http://tempuri.org/")]
    public interface IPhoneConfigOrderService
    {
        [OperationContract]
        DataTable GetDataTable(string sql, EnumSelectDB dbtype, params object[] parameters);

        [OperationContract]
        object ExecuteScalar(string sql, params object[] parameters);

        [OperationContract]
        int ExecuteNonQuery(string sql, params object[] parameters);

        [OperationContract]
        DataTable SaveTable(DataTable dt, int programid, int company);
    }

    /// <summary>
    /// Answers each query with the table of the first registered SQL fragment it contains, and
    /// records the writes it receives.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PhoneConfigOrderService : IPhoneConfigOrderService
    {
        /// <summary>
        /// Checked in insertion order; the first fragment the SQL contains answers, and a query
        /// matching none gets an empty table named Empty rather than null.
        /// </summary>
        public readonly List<KeyValuePair<string, DataTable>> Tables = new List<KeyValuePair<string, DataTable>>();
        /// <summary>
        /// Returned for every scalar query, whatever its SQL.
        /// </summary>
        public object ScalarResult;
        /// <summary>
        /// Each entry is the SQL followed by its parameters, so a call with parameters a and b
        /// records [sql, a, b].
        /// </summary>
        public readonly List<object[]> NonQueries = new List<object[]>();
        /// <summary>
        /// Last table passed to SaveTable; the same table is echoed back as the result.
        /// </summary>
        public DataTable SavedTable;

        public DataTable GetDataTable(string sql, EnumSelectDB dbtype, params object[] parameters)
        {
            foreach (var t in Tables)
                if (sql.Contains(t.Key))
                    return t.Value;
            return new DataTable("Empty");
        }

        public object ExecuteScalar(string sql, params object[] parameters) => ScalarResult;

        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            var call = new object[parameters.Length + 1];
            call[0] = sql;
            parameters.CopyTo(call, 1);
            NonQueries.Add(call);
            // Reports one affected row for every statement.
            return 1;
        }

        public DataTable SaveTable(DataTable dt, int programid, int company)
        {
            SavedTable = dt;
            return dt;
        }

        /// <summary>A table whose rows arrive unchanged, as the database gives them.</summary>
        public static DataTable Table(string name, string[] columns, Type[] types, params object[][] rows)
        {
            var dt = new DataTable(name);
            for (int i = 0; i < columns.Length; i++)
                dt.Columns.Add(columns[i], types[i]);
            foreach (var r in rows)
                dt.Rows.Add(r);
            // Without AcceptChanges every row would stay Added, and code that reads row states
            // would treat seeded rows as new.
            dt.AcceptChanges();
            return dt;
        }
    }

    /// <summary>Hosts a PhoneConfigOrderService on 127.0.0.1 with a client pointed at it.</summary>
    public sealed class OrderServiceHost : IDisposable
    {
        private readonly ServiceHost host;

        public OrderServiceHost(PhoneConfigOrderService service)
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once so the service
            // host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var address = "http://127.0.0.1:" + port + "/WCFOrderService";

            // A ServiceHost built on an object instance needs InstanceContextMode.Single, which
            // the service class declares; that one instance serves every call, so its fields hold
            // what tests inspect.
            host = new ServiceHost(service);
            // The raised message size limit lets large DataTables through that the default limit
            // would reject.
            host.AddServiceEndpoint(typeof(IPhoneConfigOrderService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, address);
            host.Open();
            // The client is created after Open, so it points at an endpoint that is already
            // listening.
            Client = new WCFOrderService(address);
        }

        public WCFOrderService Client { get; }

        public void Dispose() => host.Close();
    }
}
