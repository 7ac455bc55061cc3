/*
 * Asks the invoice file generator to build invoice files for a date range and send them to the
 * given addresses, with one GET for each billing target.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace ApiClients.InvoiceFileAPI
{
    public class InvoicefileGeneratorClient: IInvoicefileGeneratorClient
    {
        private readonly HttpClient httpclient;
        private string invoiceFileGeneratorurl;

        public InvoicefileGeneratorClient(HttpClient httpclient, IConfiguration configuration)
        {
            this.httpclient = httpclient;
            this.invoiceFileGeneratorurl = configuration["invoicefileGeneratorUrl"];
        }

        public async void GenerateCerillionInvoice(string datefrom, string dateto, string emails)
        {
            // The path is appended with no separator, so the configured base must end in a slash.
            // The three arguments go into the query exactly as passed.
            string requestUri = invoiceFileGeneratorurl + "Invoice/GenerateCerillionInvoice?datefrom=" + datefrom + "&dateto=" + dateto + "&emails="+ emails;
            // Being async void, this cannot be awaited by callers and returns nothing, and the
            // response is never inspected.
            await httpclient.GetAsync(requestUri);
        }

        public async void GenerateNavibillingInvoice(string datefrom, string dateto, string emails)
        {
            string requestUri = invoiceFileGeneratorurl + "Invoice/GenerateNavibillingInvoice?datefrom=" + datefrom + "&dateto=" + dateto + "&emails=" + emails;
            await httpclient.GetAsync(requestUri);
        }
    }
}
