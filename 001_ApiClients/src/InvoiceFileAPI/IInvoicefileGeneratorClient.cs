/*
 * Declares two synchronous void operations that take a date range and emails, all passed as
 * strings.
 */
using CommonDTO.Extensions;

namespace ApiClients.InvoiceFileAPI
{
    public interface IInvoicefileGeneratorClient
    {
        void GenerateCerillionInvoice(string datefrom, string dateto, string emails);
        void GenerateNavibillingInvoice(string datefrom, string dateto, string emails);
    }
}
