// Stand-in for the company's REST services: one local HTTP server on 127.0.0.1 answering every service's routes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Services
{
    /// <summary>
    /// Serves all service families on one port. The identity's sign-in, refresh and claims calls and
    /// its copy of an employee to white labels are answered by <see cref="IdentityStandIn"/>; every other route by the generic <see cref="RestStore"/>,
    /// wrapped as a ResponseDTO: {"success","data","errors","groupedErrors"} (+ paging for paged reads).
    /// </summary>
    public sealed class ServiceHost
    {
        private readonly IdentityStandIn identity;
        private readonly StatisticsService statistics;
        private readonly RedirectService redirect = new RedirectService();
        private HttpListener listener;

        private readonly RestStore store = new RestStore();
        public int Port { get; private set; }
        public string BaseAddress => $"http://127.0.0.1:{Port}";

        /// <summary>Where each answered request is written as one line; null writes nothing.</summary>
        public TextWriter Log { get; set; }

        public ServiceHost()
        {
            identity = new IdentityStandIn(store);
            statistics = new StatisticsService(store);
        }

        /// <summary>Listens on http://127.0.0.1:{port}/ (and localhost); port 0 takes a free one.</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        /// <summary>Seed data: { "/family/path": [ {...}, ... ] }, each item stored as a POST to that path would.</summary>
        public void LoadSeed(string json)
        {
            foreach (var pair in JsonNode.Parse(json).AsObject())
            {
                IEnumerable<JsonNode> items = pair.Value is JsonArray array ? array : new[] { pair.Value };
                foreach (JsonObject item in items.OfType<JsonObject>())
                {
                    store.Add(pair.Key, item);
                }
            }
        }

        /// <summary>What the stand-in keeps under a path's family, as copies.</summary>
        public List<JsonObject> Stored(string path) => store.Where(path, _ => true);

        private async Task Serve()
        {
            HttpListener current = listener;
            while (current != null && current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await current.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status;
            JsonNode body = null;
            string soap = null;
            try
            {
                byte[] received;
                using (var buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    received = buffer.ToArray();
                }
                string text = Encoding.UTF8.GetString(received);
                // The statistics service answers SOAP envelopes, the redirect servers XML-RPC, the other services JSON.
                if (request.HttpMethod == "POST" && request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant().EndsWith(StatisticsService.Path, StringComparison.Ordinal))
                {
                    (status, soap) = statistics.Answer(text);
                }
                // The phone makers' provisioning redirect servers answer XML-RPC.
                else if (request.HttpMethod == "POST" && request.Url.AbsolutePath.ToLowerInvariant().StartsWith(RedirectService.Path, StringComparison.Ordinal))
                {
                    (status, soap) = (200, redirect.Answer(request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant(), text));
                }
                else
                {
                    // A file upload is kept as one item: the file's name and text, with the query's values.
                    if (request.ContentType?.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        text = Upload(request.ContentType, text, Query(request.Url.Query)).ToJsonString();
                    }
                    string importPath = Uri.UnescapeDataString(request.Url.AbsolutePath).ToLowerInvariant();
                    if (request.HttpMethod == "POST" && ImportPaths.Any(import => importPath.StartsWith(import, StringComparison.Ordinal)))
                    {
                        (status, body) = Import(request.Url, received);
                    }
                    else
                    {
                        (status, body) = Route(request.HttpMethod, request.Url, request.Headers["Authorization"], text);
                    }
                }
            }
            catch (JsonException e)
            {
                (status, body) = (400, Envelope(new StoreReply { Status = 400, Error = "The body is not JSON: " + e.Message }, null));
            }
            catch (Exception e)
            {
                (status, body) = (500, Envelope(new StoreReply { Status = 500, Error = e.Message }, null));
            }

            Log?.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery} -> {status}");
            byte[] bytes = soap != null ? Encoding.UTF8.GetBytes(soap) : body == null ? new byte[0] : Encoding.UTF8.GetBytes(body.ToJsonString());
            try
            {
                context.Response.StatusCode = status;
                // Each answer closes its connection: Mono's clients may send the next request on a
                // kept-alive connection that the listener has already dropped.
                context.Response.KeepAlive = false;
                context.Response.ContentType = soap != null ? "text/xml; charset=utf-8" : "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The caller went away.
            }
        }

        private (int, JsonNode) Route(string method, Uri url, string authorization, string text)
        {
            string path = Uri.UnescapeDataString(url.AbsolutePath).TrimEnd('/').ToLowerInvariant();
            bool post = method == "POST";
            string prefix;

            if (post && (At(path, "/api/auth", out prefix) || At(path, "/api/auth/basic", out prefix)))
            {
                return identity.SignIn(prefix, Json.Parse(text) as JsonObject);
            }
            if (post && (At(path, "/api/auth/refresh", out _) || At(path, "/api/auth/refresh/basic", out _)))
            {
                return identity.Refresh(Json.Parse(text) as JsonObject);
            }
            if (method == "GET" && At(path, "/api/claims/userclaims", out prefix))
            {
                return identity.UserClaims(prefix, authorization);
            }
            if (post && At(path, "/api/identity/sendpasswordresettokenfromlogin", out prefix))
            {
                return identity.SendPasswordReset(prefix, Json.Parse(text) as JsonObject);
            }
            if (post && At(path, "/api/websocketauth/v1/authenticate", out _))
            {
                return identity.WebsocketToken(authorization);
            }

            var route = new RoutePath(url.AbsolutePath);
            if (post && route.Keys.Length == 1 && At(route.Family, "/api/employees/copyemployeeswl", out prefix))
            {
                return identity.CopyEmployee(prefix, route.Keys[0], Json.Parse(text) as JsonArray);
            }

            IDictionary<string, string> query = Query(url.Query);
            // A route whose query names its one item: a write keeps the query's values on the item, in place of the one kept under them.
            if (post && query.Count > 0 && QueryItemPaths.Any(item => path.StartsWith(item, StringComparison.Ordinal)) && Json.Parse(text) is JsonObject written)
            {
                store.Handle("DELETE", route, query, null);
                foreach (var pair in query)
                {
                    written[pair.Key] = pair.Value;
                }
                text = written.ToJsonString();
            }
            // A search route's body is its filter: the kept items are read with the body's values as the query's.
            if (post && SearchPaths.Any(search => path.StartsWith(search, StringComparison.Ordinal)) && Json.Parse(text) is JsonObject filter)
            {
                foreach (var pair in filter.Where(p => p.Value is JsonValue))
                {
                    query[pair.Key] = Json.Text(pair.Value);
                }
                (method, text) = ("GET", null);
            }
            // The billing service's batch deletion (a GET) takes the log of the batch and type its query names out of the import logs.
            if (method == "GET" && path == BillingDeleteBatchPath)
            {
                var batch = new Dictionary<string, string> { ["id"] = query.TryGetValue("batchid", out string id) ? id : "", ["type"] = query.TryGetValue("billingtype", out string type) ? type : "" };
                StoreReply deleted = store.Handle("DELETE", new RoutePath(BillingLogPath), batch, null);
                return (deleted.Status, Envelope(deleted, null));
            }
            StoreReply reply = store.Handle(method, route, query, Json.Parse(text));
            // A billing file uploaded to an import of a billing type is also kept as that import's log, which the upload answers.
            if (post && reply.Status < 400 && BillingImportPaths.TryGetValue(path, out int billingType) && reply.Data is JsonObject upload)
            {
                reply.Data = store.Add(BillingLogPath, new JsonObject { ["id"] = 0, ["type"] = billingType, ["period"] = upload["period"]?.DeepClone(), ["fileName"] = upload["fileName"]?.DeepClone(), ["importedDate"] = DateTime.UtcNow.ToString("s"), ["isImported"] = true }).DeepClone();
            }
            // An action route keeps the item and answers that it was done.
            if ((method == "PUT" || method == "POST") && reply.Status < 400 && DonePaths.Any(done => path.StartsWith(done, StringComparison.Ordinal)))
            {
                reply.Data = true;
            }
            // A route that answers one item answers the one its query names.
            if (method == "GET" && SinglePaths.Any(single => path.StartsWith(single, StringComparison.Ordinal)) && reply.Data is JsonArray items)
            {
                reply = items.Count > 0 ? new StoreReply { Data = items[0].DeepClone() } : new StoreReply { Status = 404, Error = "No item at " + url.PathAndQuery };
            }
            if (reply.Status < 400 && ErpEnvelopePaths.Any(erp => path.StartsWith(erp, StringComparison.Ordinal)))
            {
                return (reply.Status, new JsonObject { ["success"] = true, ["value"] = reply.Data });
            }
            if (reply.Status < 400 && BarePaths.Any(bare => path.StartsWith(bare, StringComparison.Ordinal))
                && !WrappedPaths.Any(wrapped => path.StartsWith(wrapped, StringComparison.Ordinal)))
            {
                return (reply.Status, reply.Data);
            }
            return (reply.Status, Envelope(reply, query));
        }

        /// <summary>The action routes that answer whether it was done: the marketing service's customer update, the identity service's user update and scheduled password resets.</summary>
        public List<string> DonePaths { get; } = new List<string> { "/office/marketingservice/v1/leads/updatecustomerinformation", "/identity/api/identity/updateuser", "/identity/api/identity/sendscheduledpasswordresettokens" };

        /// <summary>The operator billing service's imports of a billing file, with the billing type each keeps (0 CDR, 1 sale), and its import logs.</summary>
        public Dictionary<string, int> BillingImportPaths { get; } = new Dictionary<string, int> { ["/operatorbilling/api/v1/import/cdrs"] = 0, ["/operatorbilling/api/v1/import/sales"] = 1 };
        public const string BillingLogPath = "/operatorbilling/api/v1/log";
        public const string BillingDeleteBatchPath = "/operatorbilling/api/v1/import/deletebatch";

        /// <summary>The routes that search with a filter posted as the body: the marketing service's leads without a CVR and its company lookup.</summary>
        public List<string> SearchPaths { get; } = new List<string> { "/apiprod/api/marketing/leads/legacy/v1/getleadswithnocvr", "/apiprod/api/marketing/leads/v1/lookup" };

        /// <summary>The routes that answer one item, not a list: the number register's information on a number ("…/GetNumberInfo?msisdn=…"), the identity service's roles and functions, the rating service's progress, an operator's SMS quota, a company's anonymous inbound calls setting, a company's location numbers, an operator's distributor token.</summary>
        public List<string> SinglePaths { get; } = new List<string> { "/numbercentral/api/number/getnumberinfo", "/identity/api/role/rolesandfunctions", "/contractrating/api/log/overallprogress", "/contractrating/api/log/progress", "/sms/api/whitelabelquotas/", "/office/companies/v1/companyanonymousinboundcalls/", "/apiprod/api/customer/locations/v1/numbers", "/office/integrations/cloudfactory/v1/cloudfactorytokens/" };

        /// <summary>The routes whose query names the one item they read and write: a company's location numbers ("…/Numbers?company=…").</summary>
        public List<string> QueryItemPaths { get; } = new List<string> { "/apiprod/api/customer/locations/v1/numbers" };

        /// <summary>The routes that import a file posted as its bytes, named by the path's last segment: the appendix import ("…/ImportAppendix/v1/Postnord/{file name}").</summary>
        public List<string> ImportPaths { get; } = new List<string> { "/apiprod/api/importappendix/" };

        /// <summary>
        /// Where the settings file puts the services that answer with the plain JSON of the data, not
        /// a ResponseDTO: the identity service, the ERP service, the communicator data service, the
        /// voicemail service, the marketing service (under ApiProdURL), the rating service's log and the
        /// statistics service's call, mobile call and do-not-disturb history routes, and the TFS sync service.
        /// </summary>
        public List<string> BarePaths { get; } = new List<string> { "/identity/api/", "/erp/api/", "/communicator/api/communicatordataservice/", "/voicemail/", "/apiprod/", "/contractrating/api/log/", "/statistics/api/cdr/getcdr", "/statistics/api/cdrmobile/", "/statistics/api/dndhistory/", "/tfssync/api/" };

        /// <summary>The ERP service's routes that answer in its own envelope, { success, value }: a company's locations, the operator's departments.</summary>
        public List<string> ErpEnvelopePaths { get; } = new List<string> { "/erp/api/company/getcompanylocationsbycompany", "/erp/api/department/getdepartments" };

        /// <summary>
        /// The identity service's tokens and events, and the ERP service's column formattings, answer
        /// in their response shape after all.
        /// </summary>
        public List<string> WrappedPaths { get; } = new List<string> { "/identity/api/pat/", "/identity/api/events/", "/erp/api/columnformatting" };

        private static bool At(string path, string route, out string prefix)
        {
            bool at = path.EndsWith(route, StringComparison.Ordinal);
            prefix = at ? path.Substring(0, path.Length - route.Length) : null;
            return at;
        }

        private static IDictionary<string, string> Query(string query)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = part.IndexOf('=');
                string name = Uri.UnescapeDataString((equals < 0 ? part : part.Substring(0, equals)).Replace('+', ' '));
                string value = equals < 0 ? "" : Uri.UnescapeDataString(part.Substring(equals + 1).Replace('+', ' '));
                values[name] = value;
            }
            return values;
        }

        /// <summary>The file part of a multipart/form-data body as { fileName, content } and the query's values.</summary>
        private static JsonObject Upload(string contentType, string text, IDictionary<string, string> query)
        {
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase) + "boundary=".Length).Trim('"');
            var item = new JsonObject();
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int blank = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var name = System.Text.RegularExpressions.Regex.Match(part, "filename=\"?([^\";\r\n]+)");
                if (blank >= 0 && name.Success)
                {
                    item["fileName"] = name.Groups[1].Value;
                    item["content"] = part.Substring(blank + 4).TrimEnd('\r', '\n');
                }
            }
            foreach (var pair in query)
            {
                item[pair.Key] = pair.Value;
            }
            return item;
        }

        /// <summary>
        /// An imported file, kept as one item under the path without its name: { fileName, size,
        /// content (Base64) }; answered with the import's result, { success, messages }, naming the
        /// file and its size.
        /// </summary>
        private (int, JsonNode) Import(Uri url, byte[] file)
        {
            string path = Uri.UnescapeDataString(url.AbsolutePath).TrimEnd('/');
            string fileName = path.Substring(path.LastIndexOf('/') + 1);
            var item = new JsonObject { ["fileName"] = fileName, ["size"] = file.Length, ["content"] = Convert.ToBase64String(file) };
            foreach (var pair in Query(url.Query))
            {
                item[pair.Key] = pair.Value;
            }
            store.Add(path.Substring(0, path.LastIndexOf('/')), item);
            var message = new JsonObject { ["message"] = "{0} received: {1} bytes", ["parameters"] = new JsonArray(fileName, file.Length.ToString()) };
            return (200, new JsonObject { ["success"] = true, ["messages"] = new JsonArray(message) });
        }

        /// <summary>The ResponseDTO shape; failures carry one error (and the communicator's "fault").</summary>
        private static JsonObject Envelope(StoreReply reply, IDictionary<string, string> query)
        {
            bool success = reply.Status < 400;
            var envelope = new JsonObject
            {
                ["success"] = success,
                ["data"] = reply.Data,
                ["errors"] = success ? new JsonArray() : new JsonArray(new JsonObject { ["errorCode"] = reply.Status, ["message"] = reply.Error }),
                ["groupedErrors"] = new JsonObject(),
            };
            if (!success)
            {
                envelope["message"] = reply.Error;
                envelope["fault"] = new JsonObject { ["error"] = reply.Error, ["errorDetail"] = reply.Error, ["errorStatusCode"] = reply.Status };
            }
            if (reply.IsList && query != null && query.TryGetValue("pageNumber", out string pageText))
            {
                int.TryParse(pageText, out int pageNumber);
                int pageSize = query.TryGetValue("pageSize", out string sizeText) && int.TryParse(sizeText, out int size) ? size : 0;
                envelope["pageNumber"] = pageNumber;
                envelope["pageSize"] = pageSize;
                envelope["totalRecords"] = reply.TotalRecords;
                envelope["totalPages"] = pageSize > 0 ? (reply.TotalRecords + pageSize - 1) / pageSize : (reply.TotalRecords > 0 ? 1 : 0);
            }
            return envelope;
        }
    }
}
