/*
 * Wraps a supplier invoice DTO for a dialog, exposing its fields as properties that read and write
 * the DTO directly. On construction it builds one InvoiceLine wrapper per DTO line. It then sets
 * the invoice amount to the sum of quantity times unit price over those lines, replacing any
 * amount the DTO held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Warehouse.Contracts.DTO;

namespace Warehouse.Presentations.Dialogs
{
    public class Invoice : INotifyPropertyChanged
    {

        SupplierInvoiceDTO data;
        public Invoice(SupplierInvoiceDTO data)
        {
            this.data = data;
            this.InvoiceLines = new List<InvoiceLine>();
            // Lines must exist before the sum below. For example, lines of 2 × 10.00 and 1 × 5.50
            // give an InvoiceAmount of 25.50.
            UpdateInvoiceLines();
            InvoiceAmount = InvoiceLines.Sum(x => x.Quantity * x.UnitPrice);
        }

        public SupplierInvoiceDTO Data
        {
            get => data;
            // Replacing Data rebuilds neither InvoiceLines nor InvoiceAmount; call
            // UpdateInvoiceLines to refresh the lines.
            set => data = value;
        }

        public string InvoiceNumber
        {
            get => data.InvoiceNumber;
            set => data.InvoiceNumber = value;
        }

        public DateTime InvoiceDate
        {
            get => data.InvoiceDate;
            set
            {
                if (data.InvoiceDate != value)
                    data.InvoiceDate = value;
            }
        }

        public decimal InvoiceAmount
        {
            get => data.InvoiceAmount;
            set
            {
                data.InvoiceAmount = value;
                // InvoiceAmount is the only property here that raises PropertyChanged; changes to
                // the others are not announced to bindings.
                NotifyPropertyChanged();
            }
        }

        public void UpdateInvoiceLines()
        {
            // Clearing first means repeated calls rebuild the list rather than append duplicates;
            // the amount is not recomputed here.
            InvoiceLines.Clear();
            foreach (var l in data.InvoiceLines)
            {
                InvoiceLines.Add(new InvoiceLine(l));
            }
        }

        public List<InvoiceLine> InvoiceLines { get; set; }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
