/*
 * Builds a delivery note document for an order. Order, customer company and salesman data are read
 * with SQL, the template with RecId 4 is loaded, and flat bookmarks plus two bookmark tables are
 * filled before the document is saved. PrintInternal drives the whole flow and calls
 * GetEconomicProductID once to map every product on the note to its EconomicProductID value. The
 * "DeliveryNote" table gets one row per delivery line, while "UniqueTable" lists each product's
 * unique ids only once.
 */
using Autofac;
using DependencyInjection;
using DocumentHelper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.Windows.Diagrams.Core;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using Translations;
using CustomerContracts;

namespace jalvoTra.DocumentGenerator
{
    public class DeliveryNoteGenerator
    {
        /// <summary>
        /// Prints a delivery note document
        /// </summary>
        /// <param name="deliveryNote"></param>
        /// <param name="dtOrderLineDetails"></param>
        /// <param name="extension"></param>
        /// <param name="deliveryNoteType"></param>
        public string PrintInternal(DeliveryNoteDTO deliveryNote, DataTable dtOrderLineDetails, DocumentFormatExt extension, DeliveryNoteType deliveryNoteType)
        {
            // The order must exist: Rows[0] throws IndexOutOfRangeException when the query returns
            // no row.
            int orderId = (int)deliveryNote.OrderId;
            DataRow drOrder = MDIMain.GetDataTable("SELECT Company, Salesman, Description, DeliveryCompany, DeliveryAddress, DeliveryPostalCode, DeliveryCounty, DeliveryCountry FROM Orders with (nolock) where ID = " + orderId)
                                               .Rows[0];
            DataRow drCompany = MDIMain.GetDataTable("SELECT Name, Street, HouseNumber, PostalCode, DistrictName, ContactPerson, Phone, Email, Cvr FROM Companies with (nolock) where ID =  " + ((int)drOrder["Company"])
                                               ).Rows[0];
            DataRow drSalesMan = null;
            // The salesman is the order's own salesman when that column is set and the employee
            // row exists; otherwise the logged-in user's employee row is used, and that row must
            // exist.
            if (!drOrder.IsNull("Salesman"))
            {
                DataTable dtSalesMan = MDIMain.GetDataTable("SELECT Name, Company FROM Employees with (nolock) where [ID] =  " + ((int)drOrder["Salesman"]));
                if (dtSalesMan.Rows.Count > 0) drSalesMan = dtSalesMan.Rows[0];
            }
            if (drSalesMan == null) drSalesMan = MDIMain.GetDataTable("SELECT Name, Company from Employees with (nolock) where [ID] =  " + Helper.loginResult.UserLogin.ID).Rows[0];
            // The "my..." bookmarks and the logo come from the company of whichever employee was
            // chosen above.
            DataRow drMyCompany = MDIMain.GetDataTable("SELECT ID, Name, Street, HouseNumber, PostalCode, DistrictName, ContactPerson, Phone, Email, Cvr FROM Companies with (nolock) where [ID] = " + drSalesMan["Company"]).Rows[0];

            // CreateDocumentFromRecId returns null when the operator has no template with this
            // RecId, and the next line then throws.
            Document document = DocumentCommon.CreateDocumentFromRecId(4); // DeliveryNote
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)drMyCompany["ID"]);
            // The file name is the translated title plus the order id, e.g. order 1234 gives
            // "<translation> - 1234"; invalid characters are stripped later by DocumentFileHelper.
            document.FileName = Translations.Translation.GetTranslation("Delivery Note") + " - " + orderId;
            document.TempFileDelete = true;

            //set bookmarks
            List<Bookmark> bookmarks = new List<Bookmark>();
            document.Bookmarks = bookmarks;
            DocumentCommon.CreateBookmark("custcompanyname", drCompany["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("custstreet", drCompany.GetText("Street"), bookmarks);
            DocumentCommon.CreateBookmark("custhousenumber", drCompany.GetText("HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("custpostalcode", drCompany.GetText("PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("custdistrictname", drCompany.GetText("DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("custcontactperson", drCompany.GetText("ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("custphone", drCompany.GetText("Phone"), bookmarks);
            DocumentCommon.CreateBookmark("custemail", drCompany.GetText("Email"), bookmarks);
            DocumentCommon.CreateBookmark("custcvr", drCompany.GetText("Cvr"), bookmarks);
            // The month name comes from the current culture.
            DocumentCommon.CreateBookmark("currentdate", System.DateTime.Today.ToString("dd MMMM yyyy"), bookmarks);
            DocumentCommon.CreateBookmark("orderno", orderId.ToString(), bookmarks);
            DocumentCommon.CreateBookmark("description", drOrder.GetText("Description"), bookmarks);
            DocumentCommon.CreateBookmark("deliverynoteid", deliveryNote.Id.ToString(), bookmarks);
            DocumentCommon.CreateBookmark("deliveryname", drOrder.GetText("DeliveryCompany"), bookmarks);
            DocumentCommon.CreateBookmark("deliveryaddress", drOrder.GetText("DeliveryAddress"), bookmarks);
            DocumentCommon.CreateBookmark("deliverypostalcode", drOrder.GetText("DeliveryPostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("deliverydistrict", drOrder.GetText("DeliveryCounty"), bookmarks);
            DocumentCommon.CreateBookmark("deliverycountry", drOrder.GetText("DeliveryCountry"), bookmarks);
            DocumentCommon.CreateBookmark("mycompanyname", drMyCompany["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("mystreet", drMyCompany.GetText("Street"), bookmarks);
            DocumentCommon.CreateBookmark("myhousenumber", drMyCompany.GetText("HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("mypostalcode", drMyCompany.GetText("PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("mydistrictname", drMyCompany.GetText("DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("mycontactperson", drMyCompany.GetText("ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("myphone", drMyCompany.GetText("Phone"), bookmarks);
            DocumentCommon.CreateBookmark("myemail", drMyCompany.GetText("Email"), bookmarks);
            DocumentCommon.CreateBookmark("mycvr", drMyCompany.GetText("Cvr"), bookmarks);

            DocumentCommon.CreateBookmark("loginname", drSalesMan["Name"].ToString(), bookmarks);

            //Get all product ids from the delivery lines
            var OrderProductIds = deliveryNote.Lines.Select(l => l.OrderProductId).Distinct().ToArray();
            // Every product id used as a key below must come back from Products, or the EProducts
            // lookup for that line throws KeyNotFoundException.
            var EProducts = GetEconomicProductID(OrderProductIds);

            //Set table unique data and lines data
            BookmarkTable uniqueTable = new BookmarkTable { TableName = "UniqueTable" };
            BookmarkTable tbl = new BookmarkTable { TableName = "DeliveryNote" };
            var printedProductIds = new HashSet<int>();
            // Loop each delivery line and its details

            foreach (var deliveryLine in deliveryNote.Lines)
            {
                var row = new BookmarkRow();
                // Matches the order line detail by ProductID and uses only the first matching row,
                // so repeated lines of one product share its description and comment.
                DataRow line = dtOrderLineDetails.Rows.Cast<DataRow>().Where(x => x.Field<int>("ProductID") == deliveryLine.OrderProductId).FirstOrDefault();
                // Credit orders show the quantity negated as text, e.g. quantity 3 becomes "-3".
                row.Bookmarks.Add(new Bookmark { Name = "lineQuantity", Value = deliveryNoteType == DeliveryNoteType.CREDITORDER ? "-" + deliveryLine.Quantity : deliveryLine.Quantity.ToString() });
                row.Bookmarks.Add(new Bookmark { Name = "lineVarenr", Value = EProducts[deliveryLine.OrderProductId] });
                row.Bookmarks.Add(new Bookmark { Name = "lineDescription", Value = line.GetText("Description") });
                row.Bookmarks.Add(new Bookmark { Name = "lineComment", Value = line.GetText("Comment") });

                tbl.BookmarkRows.Add(row);

                // A product's unique ids are listed once, under its first line.
                if (!printedProductIds.Add(deliveryLine.OrderProductId))
                    continue;

                // index counts this product's unique ids so only the first row carries the product
                // name: three ids give rows ("Desc", id1), ("", id2), ("", id3).
                int index = 0;
                // Details are matched by product id alone, not by delivery line, so every unique
                // id of the product lands here whichever line it belongs to.
                deliveryNote.Details.Where(detail => detail.OrderProductId == deliveryLine.OrderProductId)
                    .ForEach(x =>
                    {
                        var unique = new BookmarkRow();
                        unique.Bookmarks.Add(new Bookmark { Name = "produktUName", Value = index != 0 ? "" : line.GetText("Description").Trim() });
                        unique.Bookmarks.Add(new Bookmark { Name = "uniqueId", Value = x.UniqueId });
                        uniqueTable.BookmarkRows.Add(unique);
                        index++;
                    });


            }

            //add empty line for unique table
            if (uniqueTable.BookmarkRows.Count == 0 || !uniqueTable.BookmarkRows.Any(x => x.Bookmarks.Any(y => y.Name == "produktUName" || y.Name == "uniqueId")))
            {
                var emptyUniqueRow = new BookmarkRow();
                emptyUniqueRow.Bookmarks.Add(new Bookmark { Name = "produktUName", Value = string.Empty });
                emptyUniqueRow.Bookmarks.Add(new Bookmark { Name = "uniqueId", Value = string.Empty });

                uniqueTable.BookmarkRows.Add(emptyUniqueRow);
            }

            // Both tables are added only after all lines are processed, and they reach
            // SaveDocument in this order.
            document.BookmarkTables.Add(tbl);
            document.BookmarkTables.Add(uniqueTable);

            // The result is the written path, or an empty string when the format is not supported.
            string resultFile = DocumentCommon.SaveDocument(document, extension);
            return resultFile;
        }

        /// <summary>
        /// Get Economic ProductIds from DB
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        private Dictionary<int, string> GetEconomicProductID(int[] productIds)
        {
            // The ids are joined into an IN list, e.g. {12, 40} gives "in ( 12,40 )".
            string queryGetEconomicProductIds = "select  ID,EconomicProductID from Products with (nolock) where ID in ( " + string.Join(",", productIds) + " )";
            // Column 0 must be an int ID and column 1 a string; a NULL EconomicProductID maps to
            // null, and ToDictionary throws if an ID comes back twice.
            return MDIMain.GetDataTable(queryGetEconomicProductIds).AsEnumerable().ToDictionary(row => row.Field<int>(0), row => row.Field<string>(1));

        }
    }
}
