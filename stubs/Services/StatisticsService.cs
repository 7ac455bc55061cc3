// Stand-in for the company's statistics SOAP service (Service1.asmx, namespace http://tempuri.org/): answers the SOAP 1.1 calls of the statistics screens from the rows the stand-in keeps.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Services
{
    /// <summary>
    /// The statistics service's operations that the screens call (the queue calls screen's
    /// getQueueCalls2, the queue reports' getData2 and getQueueReport4, the call reports'
    /// getCDRReport2, the rates' getRates2), answered from rows kept in the store (seeded as any
    /// other items): queue calls under "/statistics/Service1.asmx/QueueCalls", a company's queues
    /// under ".../Queues", call records under ".../CDR", rates under ".../Rates". A call belongs
    /// to the company in its "Company" property and to the day of its "CallTime"; its other
    /// properties are the columns answered.
    /// </summary>
    internal sealed class StatisticsService
    {
        public const string Path = "/statistics/service1.asmx";
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Tempuri = "http://tempuri.org/";

        private readonly RestStore store;

        public StatisticsService(RestStore store)
        {
            this.store = store;
        }

        /// <summary>Answers one SOAP request: the reply envelope, or a SOAP fault (status 500).</summary>
        public (int, string) Answer(string body)
        {
            try
            {
                XElement call = XDocument.Parse(body).Root.Element(XName.Get("Body", Soap)).Elements().First();
                Dictionary<string, string> values = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value, StringComparer.OrdinalIgnoreCase);
                switch (call.Name.LocalName)
                {
                    case "getQueueCalls2":
                        return (200, Envelope(call.Name.LocalName, Kept("QueueCalls", values)));
                    case "getCDRReport2":
                        return (200, Envelope(call.Name.LocalName, CallReport(Kept("CDR", values), int.Parse(values["ReportType"], CultureInfo.InvariantCulture))));
                    case "getData2":
                        return (200, Envelope(call.Name.LocalName, Table("Queues", OfCompany("Queues", values["Company"]))));
                    case "getQueueReport4":
                        return (200, Envelope(call.Name.LocalName, QueueReport(Kept("QueueCalls", values), values["Queue"], int.Parse(values["ReportType"], CultureInfo.InvariantCulture))));
                    case "getRates2":
                        return (200, Envelope(call.Name.LocalName, Rates(values["Destination"])));
                    default:
                        return (500, Fault("The stand-in does not answer " + call.Name.LocalName));
                }
            }
            catch (Exception e)
            {
                return (500, Fault(e.Message));
            }
        }

        /// <summary>
        /// The kept rows (queue calls, CDR) of the call's company on the days of its FromDate..toDate,
        /// as a table of their columns.
        /// </summary>
        private DataTable Kept(string name, Dictionary<string, string> values)
        {
            string company = values["Company"];
            DateTime from = XmlConvert.ToDateTime(values["FromDate"], XmlDateTimeSerializationMode.RoundtripKind).Date;
            DateTime to = XmlConvert.ToDateTime(values["toDate"], XmlDateTimeSerializationMode.RoundtripKind).Date;
            return Table(name, OfCompany(name, company).Where(item =>
            {
                DateTime day = DateTime.Parse(Json.Text(item, "CallTime"), CultureInfo.InvariantCulture).Date;
                return day >= from && day <= to;
            }));
        }

        /// <summary>The items kept under the name for the company.</summary>
        private IEnumerable<JsonObject> OfCompany(string name, string company) =>
            store.Where(Path + "/" + name, i => Json.Text(i, "Company") == company);

        /// <summary>The kept rates of the destinations whose name holds the searched text.</summary>
        private DataTable Rates(string destination) =>
            Table("Rates", store.Where(Path + "/Rates", i => (Json.Text(i, "Destination") ?? string.Empty).IndexOf(destination, StringComparison.OrdinalIgnoreCase) >= 0));

        /// <summary>
        /// The call records' report, one row a day ("CDR"): the report types the screen names 2
        /// (number of calls) and 3 (call duration, the sum of the records' Duration in seconds).
        /// </summary>
        private static DataTable CallReport(DataTable calls, int reportType)
        {
            if (reportType != 2 && reportType != 3)
            {
                throw new NotSupportedException("The stand-in does not answer report type " + reportType);
            }
            var report = new DataTable("CDR");
            report.Columns.Add("Date", typeof(DateTime));
            report.Columns.Add(reportType == 2 ? "Calls" : "Duration", typeof(long));
            foreach (var day in calls.Rows.Cast<DataRow>().GroupBy(r => ((DateTime)r["CallTime"]).Date).OrderBy(d => d.Key))
            {
                report.Rows.Add(day.Key, reportType == 2 ? day.Count() : day.Sum(r => (long)r["Duration"]));
            }
            return report;
        }

        /// <summary>
        /// The queue report ("CDR") over the calls of the chosen queue (their "Queue"): the report
        /// type the screen names 1 (daily), a row a day with its calls, those answered (their
        /// "Answered") and those abandoned, and the day as a number to sort by.
        /// </summary>
        private static DataTable QueueReport(DataTable calls, string queue, int reportType)
        {
            if (reportType != 1)
            {
                throw new NotSupportedException("The stand-in does not answer queue report type " + reportType);
            }
            var report = new DataTable("CDR");
            report.Columns.Add("Date", typeof(string));
            report.Columns.Add("DateSort", typeof(int));
            foreach (string count in new[] { "Calls", "Answ. Calls", "Abandoned" })
            {
                report.Columns.Add(count, typeof(int));
            }
            var ofQueue = calls.Rows.Cast<DataRow>().Where(r => calls.Columns.Contains("Queue") && r["Queue"].ToString() == queue);
            foreach (var day in ofQueue.GroupBy(r => ((DateTime)r["CallTime"]).Date).OrderBy(d => d.Key))
            {
                int answered = day.Count(r => r["Answered"] is bool yes && yes);
                report.Rows.Add(day.Key.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), int.Parse(day.Key.ToString("yyyyMMdd", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture), day.Count(), answered, day.Count() - answered);
            }
            return report;
        }

        /// <summary>Items as a table of their properties (but the company they belong to).</summary>
        private static DataTable Table(string name, IEnumerable<JsonObject> items)
        {
            var table = new DataTable(name);
            foreach (JsonObject item in items)
            {
                DataRow row = table.NewRow();
                foreach (var pair in item.Where(p => !string.Equals(p.Key, "Company", StringComparison.OrdinalIgnoreCase)))
                {
                    object value = Value(pair.Value);
                    if (!table.Columns.Contains(pair.Key))
                    {
                        table.Columns.Add(pair.Key, value.GetType());
                    }
                    row[pair.Key] = value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static object Value(JsonNode node)
        {
            string text = Json.Text(node);
            if (node is JsonValue value && value.TryGetValue(out JsonElement element))
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.Number: return element.TryGetInt64(out long whole) ? (object)whole : element.GetDecimal();
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                }
            }
            if (text != null && text.Length >= 10 && DateTime.TryParseExact(text, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return date;
            }
            return (object)text ?? DBNull.Value;
        }

        /// <summary>The reply as ASMX writes it: the result element holds the data's schema and its diffgram.</summary>
        private static string Envelope(string operation, IXmlSerializable result)
        {
            var text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(new StringWriter(text), new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", Soap);
                writer.WriteStartElement("Body", Soap);
                writer.WriteStartElement(operation + "Response", Tempuri);
                writer.WriteStartElement(operation + "Result", Tempuri);
                result.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static string Fault(string message) =>
            new XElement(XName.Get("Envelope", Soap), new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(XName.Get("Body", Soap),
                    new XElement(XName.Get("Fault", Soap),
                        new XElement("faultcode", "soap:Server"),
                        new XElement("faultstring", message)))).ToString(SaveOptions.DisableFormatting);
    }
}
