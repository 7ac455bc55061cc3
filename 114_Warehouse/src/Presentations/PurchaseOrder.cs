/*
 * Wraps one purchase order DTO as a grid row that can expand to show its supplier invoices and
 * per-product invoice totals. The constructor counts and sums the invoices and builds dictionaries
 * of ordered and received quantity per product. It then wraps each invoice, selects the first one
 * and calls GenerateInvoiceLines. That method rebuilds InvoiceLines from either the selected
 * invoice or from every invoice while SumAllInvoices is true, and the setter raises
 * PropertyChanged so the bound view refreshes. Column getters read through to the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using Warehouse.Core.Mappers;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using static Warehouse.Presentations.PresentationHelper;

namespace Warehouse.Presentations
{
    public class PurchaseOrder : INotifyPropertyChanged
    {
        public PurchaseOrder(PurchaseOrderDTO dto)
        {
            Data = dto;
            // dto.Invoices must not be null. An order with no invoices gets a total of 0 and a
            // count of 0.
            InvoiceTotal = dto.Invoices.Sum(x => x.InvoiceAmount);
            NumberOfInvoices = dto.Invoices.Count();
            // Must be created before the loop below, because Invoices has no setter and returns
            // this field.
            invoices = new List<Invoice>();

            // Flattens the wares of every supplier transaction, skipping transactions whose ware
            // list is null, and sums Quantity per ProductID. For example, two deliveries of
            // product 7 with quantities 3 and 4 give {7: 7}. Products that were never received are
            // absent and later read as 0.
            receivedQuantity = data.SupplierTransactions.Where(x => x.SupplierTransactionWares != null).SelectMany(x => x.SupplierTransactionWares).GroupBy(x => x.ProductID).ToDictionary(x => x.Key, x => x.Sum(r => r.Quantity));
            // Grouping first merges duplicate order lines for one product, so ToDictionary never
            // meets a repeated key.
            orderedQuantity = data.PurchaseOrderLines.GroupBy(x => x.ProductID).ToDictionary(x => x.Key, x => x.Sum(r => r.Amount));

            foreach (var item in dto.Invoices)
            {
                Invoices.Add(new Invoice(item));
            }

            // This is null when the order has no invoices, and GenerateInvoiceLines then includes
            // every line.
            SelectedInvoice = Invoices.FirstOrDefault();
            // Must run after both quantity dictionaries are filled, because the generated lines
            // look them up.
            GenerateInvoiceLines();
        }

        #region Data

        [Display(AutoGenerateField = false)]
        public PurchaseOrderDTO Data { get => data; set => data = value; }
        PurchaseOrderDTO data { get; set; }
        /// <summary>
        /// Raises the change event only when the value actually changes, and it also raises
        /// IsSelectionEnabled because that property is derived from this one. Setting it does not
        /// rebuild InvoiceLines; the caller must call GenerateInvoiceLines.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool SumAllInvoices { get => sumAllInvoices; set { if (sumAllInvoices != value) { sumAllInvoices = value; NotifyPropertyChanged(nameof(SumAllInvoices)); NotifyPropertyChanged(nameof(IsSelectionEnabled)); } } }

        #endregion

        #region Grid Columns

        [Display(Order = 1), DisplayName("ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int ID { get => data.Id; }
        [Display(Order = 4), DisplayName("Total cost"), DisplayFormat(DataFormatString = "{0:F2}"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public decimal TotalCost { get => data.TotalCost; }
        [Display(Order = 6), DisplayName("Concluded"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public bool IsConcluded { get => data.ConcludedDate.HasValue; }
        [Display(Order = 8), DisplayName("Concluded date"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ConcludedDate { get => GetDanishDateTime(data.ConcludedDate); }
        [Display(Order = 5), DisplayName("Created user"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser { get => data.CreatedUser; }
        [Display(Order = 6), DisplayName("Created"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Created { get => GetDanishDateTime(data.Created); }
        [Display(Order = 7), DisplayName("Last edit user"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string LastEditUser { get => data.LastEditUser; }
        [Display(Order = 8), DisplayName("Last edit"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string LastEdit { get => GetDanishDateTime(data.LastEdit); }
        [Display(Order = 2), DisplayName("Invoice number"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string InvoiceNumber { get => data.InvoiceNumber; }
        [Display(Order = 7), DisplayName("Concluded user"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ConcludedByUser { get => data.ConcludedByUser; }
        [Display(Order = 1), DisplayName("Supplier"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Supplier { get => data.Supplier; }
        [Display(Order = 2), DisplayName("Purchase order type"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public PurchaseOrderType PurchaseOrderType { get => data.PurchaseOrderType; }
        [Display(Order = 9), DisplayName("Return reference ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int? ReturnReferenceId { get => data.ReturnReferenceId; }
        /// <summary>
        /// Both NumberOfInvoices and InvoiceTotal are set in the constructor. Setting them later
        /// raises no PropertyChanged, so a bound grid would not refresh.
        /// </summary>
        [Display(Order = 5), DisplayName("Number of invoices"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int NumberOfInvoices { get => numberOfInvoices; set => numberOfInvoices = value; }
        [Display(Order = 4), DisplayName("Invoice sum"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public decimal InvoiceTotal { get => invoiceTotal; set => invoiceTotal = value; }

        #endregion

        #region Invoices

        [Display(AutoGenerateField = false)]
        public List<Invoice> Invoices { get => invoices; }
        /// <summary>
        /// Always notifies the view but does not regenerate the lines by itself.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public Invoice SelectedInvoice { get => selectedInvoice; set { selectedInvoice = value; NotifyPropertyChanged(nameof(SelectedInvoice)); } }
        [Display(AutoGenerateField = false)]
        public List<InvoiceLine> InvoiceLines { get => invoiceLines; set { invoiceLines = value; NotifyPropertyChanged(nameof(InvoiceLines)); } }
        [Display(AutoGenerateField = false)]
        public bool IsSelectionEnabled { get => !SumAllInvoices; }
        /// <summary>
        /// Counts the DTO's invoices rather than the wrapped Invoices list.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool IsExpandable { get => data.Invoices.Count() > 0; }
        [Display(AutoGenerateField = false)]
        public string SumAllInvoicesTxt { get => sumAllInvoicesTxt; set { sumAllInvoicesTxt = value; NotifyPropertyChanged(nameof(SumAllInvoicesTxt)); } }

        #endregion

        private int numberOfInvoices;
        private decimal invoiceTotal;
        List<Invoice> invoices;

        private Invoice selectedInvoice;
        private List<InvoiceLine> invoiceLines;

        Dictionary<int, int> receivedQuantity;
        Dictionary<int, int> orderedQuantity;

        /// <summary>
        /// Starts as true, so the constructor's first call to GenerateInvoiceLines aggregates every
        /// invoice.
        /// </summary>
        private bool sumAllInvoices = true;
        private string sumAllInvoicesTxt;

        /// <summary>
        /// generates the invoice lines bsaed on the selected invoice
        /// also includes all the invoice lines if SumAllInvoices is True
        /// </summary>
        public void GenerateInvoiceLines()
        {
            // This pass-everything filter is used when no invoice is selected.
            Func<SupplierInvoiceLineDTO, bool> invoiceLineFilter = x => true;

            if (selectedInvoice != null)
                invoiceLineFilter = x => x.SupplierInvoiceID == selectedInvoice.Data.ID || sumAllInvoices;

            var allinvoiceLines = data.Invoices.Where(x => x.InvoiceLines != null).SelectMany(x => x.InvoiceLines).Where(invoiceLineFilter).ToList();

            // Each product that appears on an invoice line gets one row; products that were
            // ordered but never invoiced get no row. For example, lines for product 5 with
            // quantity 2 at 10 and quantity 3 at 20 give TotalPrice 80, InvoicedQuantity 5 and
            // AveragePrice 16. A total quantity of zero yields an average of 0 instead of a
            // division by zero. Product is given the same ProductID value.
            var lines = allinvoiceLines.GroupBy(x => x.ProductID).Select(x => new InvoiceLine
            {
                ProductID = x.Key,
                Product = x.Key,
                AveragePrice = x.Sum(il => il.Quantity) == 0 ? 0 : x.Sum(il => il.UnitPrice * il.Quantity) / x.Sum(il => il.Quantity),
                TotalPrice = x.Sum(il => il.UnitPrice * il.Quantity),
                InvoicedQuantity = x.Sum(il => il.Quantity),
                OrderedQuantity = orderedQuantity.GetValueOrDefault(x.Key),
                ReceivedQuantity = receivedQuantity.GetValueOrDefault(x.Key)
            });

            // ToList fixes the result in place, and the setter then raises PropertyChanged for
            // InvoiceLines.
            InvoiceLines = lines.ToList();
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName would supply the calling property's name, but every caller here passes
        /// the name explicitly.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
