/*
 * Holds an invoice heading, two text parts and an error e-mail value as plain settable strings
 * with no logic.
 */
#region Namespace Imports


#endregion

namespace CustomerContracts.Model
{
    public class CreateInvoiceResult
    {
        public string InvoiceHeading { get; set; }
        public string InvoiceTextOne { get; set; }
        public string InvoiceTextTwo { get; set; }
        public string ErrorEmail { get; set; }
    }
}
