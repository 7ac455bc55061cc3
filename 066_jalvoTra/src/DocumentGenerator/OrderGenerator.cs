/*
 * Builds an order document for one order ID by reading the order, its salesman, the selling
 * company, a per-company setup row, the customer and the order lines, and turning them into named
 * bookmarks and two bookmark tables. PrintInternal drives the whole flow and gets two helpers from
 * this class: one gives each product's hide-on-order flag and one tells whether any line has a
 * non-zero discount column. The first table lists one-off prices per line. The second lists
 * monthly fees and feeds the monthly and leasing totals, and the filled document is saved in the
 * requested format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DocumentHelper;

namespace jalvoTra.DocumentGenerator
{
    /// <summary>
    /// Holds no fields; each PrintInternal call reads everything it needs from the database again.
    /// </summary>
    public class OrderGenerator
    {
        /// <summary>
        /// Returns an empty string when no order has the given ID; otherwise returns whatever
        /// DocumentCommon.SaveDocument gives back for the filled document. recID picks the document
        /// template, and rectypename is only used to build the file name.
        /// </summary>
        public string PrintInternal(int recID, string rectypename, int orderId, DocumentHelper.DocumentFormatExt extension)
        {
            DataTable dtOrder = MDIMain.GetDataTable("SELECT o.* FROM Orders o with (nolock) WHERE o.[ID] = @orderId", "@orderId", orderId);

            // A missing order is the only case that returns early; later lookups index Rows[0]
            // directly.
            if (dtOrder.Rows.Count <= 0)
                return "";

            DataRow order = dtOrder.Rows[0];
            DataRow salesman = null;

            // The seller is the order's Salesman employee when that column is set and the employee
            // row exists; otherwise the logged-in user's employee row is used instead.
            if (!order.IsNull("Salesman"))
            {
                DataTable dtSalesman = MDIMain.GetDataTable("SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @salesmanId", "@salesmanId", Helper.GetInt(order,"Salesman"));
                if(dtSalesman.Rows.Count > 0)
                {
                    salesman = dtSalesman.Rows[0];
                }
            }
            if(salesman == null)
            {
                DataTable dtLogin = MDIMain.GetDataTable("SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @userId", "@userId", Helper.loginResult.UserLogin.ID);
                salesman = dtLogin.Rows[0];
            }
            // The selling company ("me") comes from the chosen employee's Company, not from the
            // order, so the same order can print with different sender details depending on who
            // prints it.
            int myCompanyId = Helper.GetInt(salesman, "Company");

            DataTable dtCompany = MDIMain.GetDataTable("SELECT c.* FROM Companies c with (nolock) WHERE c.[ID] = @companyId", "@companyId", myCompanyId);

            DataRow me = dtCompany.Rows[0];

            int myWlOperatorId = Helper.GetInt(me, "WLOperatorID");
            // The first lookup asks for a setup row tied to both this company and its
            // WLOperatorID.
            String sqlMyCompany = "SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] = @companyId AND s.WLOperatorID = @wloperatorId";
            DataTable dtMyCompany = MDIMain.GetDataTable(sqlMyCompany, "@companyId", "@wloperatorId", myCompanyId, myWlOperatorId);
            DataRow setup = null;

            if (dtMyCompany.Rows.Count > 0)
            {
                setup = dtMyCompany.Rows[0];
            }
            // With no company-specific row, the setup row for the same operator with a NULL
            // Company is used as the default.
            if(setup == null)
            {
                String sqlSetup = "SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] IS NULL AND s.WLOperatorID = @wloperatorId";
                DataTable dtSetup = MDIMain.GetDataTable(sqlSetup, "@wloperatorId", myWlOperatorId);
                setup = dtSetup.Rows[0];
            }

            decimal leasing36 = Helper.GetDecimal(setup, "Leasing36");

            // hasLeasing is passed to the one-off price formatting below; the monthly figures are
            // formatted without it.
            bool hasLeasing = Helper.GetBool(order, "Leasing");

            Document document = DocumentCommon.CreateDocumentFromRecId(recID);

            // The customer is the company named in the order's Company column, read from the same
            // Companies table as the seller.
            DataTable dtCustomer = MDIMain.GetDataTable("SELECT c.* FROM Companies c with (nolock) WHERE c.[ID] = @companyId", "@companyId", Helper.GetInt(order, "Company"));

            DataRow customer = dtCustomer.Rows[0];

            document.LogoFilePath = DocumentCommon.GetLogoPath((int)me["ID"]);
            document.FileName = DocumentCommon.GenerateFileName(rectypename, customer["Name"].ToString(), orderId);
            document.TempFileDelete = true;

            List<Bookmark> bookmarks = new List<Bookmark>();

            // The list is attached before it is filled, so each CreateBookmark call below adds
            // straight to the document's bookmarks.
            document.Bookmarks = bookmarks;

            DocumentCommon.CreateBookmark("custcompanyname", customer["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("custstreet", Helper.GetText(customer, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("custhousenumber", Helper.GetText(customer, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("custpostalcode", Helper.GetText(customer, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("custdistrictname", Helper.GetText(customer, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("custcontactperson", Helper.GetText(customer, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("custphone", Helper.GetText(customer, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("custemail", Helper.GetText(customer, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("custcvr", Helper.GetText(customer, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("OrderID", Helper.GetText(order, "ID"), bookmarks);
            DocumentCommon.CreateBookmark("description", Helper.GetText(order, "Description"), bookmarks);
            DocumentCommon.CreateBookmark("deliveryname", Helper.GetText(order,"DeliveryCompany"), bookmarks);
            DocumentCommon.CreateBookmark("deliveryaddress", Helper.GetText(order,"DeliveryAddress"), bookmarks);
            DocumentCommon.CreateBookmark("deliverypostalcode", Helper.GetText(order,"DeliveryPostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("deliverydistrict", Helper.GetText(order,"DeliveryCounty"), bookmarks);
            DocumentCommon.CreateBookmark("deliverycountry", Helper.GetText(order,"DeliveryCountry"), bookmarks);
            DocumentCommon.CreateBookmark("mycompanyname", me["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("mystreet", Helper.GetText(me, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("myhousenumber", Helper.GetText(me, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("mypostalcode", Helper.GetText(me, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("mydistrictname", Helper.GetText(me, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("mycontactperson", Helper.GetText(me, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("myphone", Helper.GetText(me, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("myemail", Helper.GetText(me, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("mycvr", Helper.GetText(me, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("loginname", salesman["Name"].ToString(), bookmarks);

            // Lines with their own Sort come first, then lines whose product group has a Sort,
            // then the rest; within each group they are ordered by the first non-null of line
            // Sort, group Sort and line ID, then by Description.
            DataTable dtLines = MDIMain.GetDataTable(@"SELECT * FROM OrderLines (NOLOCK) 
                                                                        JOIN Products (NOLOCK) ON Products.ID = OrderLines.ProductID 
                                                                        JOIN Productgroups (NOLOCK) ON Productgroups.ID = Products.ProductGroupID 
                                                                        JOIN PBXCommon.dbo.WLOperators WLO on Products.WLOperatorID = WLO.ID
                                                                        WHERE OrderID = @orderId 
                                                                        ORDER BY CASE WHEN NOT OrderLines.Sort IS NULL THEN 1 WHEN NOT Productgroups.Sort IS NULL THEN 2 ELSE 3 END, 
                                                                        COALESCE(OrderLines.Sort, Productgroups.Sort, OrderLines.ID), OrderLines.Description", "@orderId", orderId);
            // The hide-on-print list is read for the customer's WLOperatorID, whereas the setup
            // row above used the seller's.
            int operatorid = Helper.GetInt(customer,"WLOperatorID");
            List<KeyValuePair<int, bool>> ListOfIDs = GetListOfProductIdsWithHideOnOrderPrintFlag(operatorid);
            // These two flags are computed over all lines, including hidden ones, and decide
            // whether flat discounts and the discount column headers are shown.
            bool DiscountRows = HasOrderlineWithDiscount(dtLines, "Discount");
            bool MonthlyFeeDiscountRows = HasOrderlineWithDiscount(dtLines, "MonthlyFeeDiscount");
            // One line with showZeroCostOrderLines set to true is enough to keep zero-total
            // monthly rows for the whole order.
            bool showZeroCostRows = dtLines.AsEnumerable().Where(o => !o.IsNull("showZeroCostOrderLines") && (bool)o["showZeroCostOrderLines"] == true).Any();

            BookmarkTable bookmarkTable1 = new BookmarkTable();
            bookmarkTable1.TableName = "Orders1";

            // totalProducts first sums one-off line totals; after the first table it is copied and
            // then reused for the monthly total.
            decimal totalProducts = 0;
            decimal applyMonthlyDiscountTotalProducts = 0;

            foreach (DataRow orderline in dtLines.Rows)
            {
                // List.Find returns a default pair (key 0, value false) when the product is
                // absent, so products not in the list, such as obsolete ones or ones from another
                // operator, are printed.
                bool hideOnPrint = ListOfIDs.Find(x => x.Key == Helper.GetInt(orderline, "ProductID")).Value;
                if (hideOnPrint) continue;
                decimal discount = 0;
                if (!orderline.IsNull("Discount"))
                {
                    discount = (decimal)orderline["Discount"];
                }
                bool isPercentageDiscount = false;
                if (!orderline.IsNull("isPercentageDiscount")) 
                {
                    isPercentageDiscount = (bool)orderline["isPercentageDiscount"];
                }
                BookmarkRow thisRow = new BookmarkRow();
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineQuantity", Value = Helper.GetText(orderline, "Quantity") });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineDescription", Value = Helper.GetText(orderline, "Description") });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "linePrice", Value = Helper.FormatDecimal(orderline["Price"], hasLeasing) });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineComment", Value = Helper.GetText(orderline, "Comment") });

                // Line total is Price times Quantity before discount; for example Price 100 and
                // Quantity 3 give 300.
                decimal productTotal = ((decimal)orderline["Price"] * Convert.ToDecimal(orderline["Quantity"]));
                // A percentage discount of 10 turns 300 into 300 - 30 = 270 and prints as a
                // percentage; otherwise the discount is a flat amount, so 25 turns 300 into 275.
                if (isPercentageDiscount)
                {
                    productTotal = productTotal - ((productTotal * discount) / 100);
                    thisRow.Bookmarks.Add(new Bookmark() { Name = "lineDiscount", Value = Helper.FormatPercentage(discount, hasLeasing) });
                }
                else
                {
                    // The flat discount cell is left empty when no line on the order has a
                    // non-zero Discount, matching the empty column header set at the end.
                    thisRow.Bookmarks.Add(new Bookmark() { Name = "lineDiscount", Value = DiscountRows ? Helper.FormatDecimal(discount, hasLeasing) : string.Empty });
                    productTotal -= discount;
                }
                totalProducts += productTotal;
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineProductTotal", Value = Helper.FormatDecimal(productTotal, hasLeasing) });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineProductName", Value = Helper.GetText(orderline, "Name") });

                bookmarkTable1.BookmarkRows.Add(thisRow);
            }
            // When every line is hidden or there are none, the table still gets one row carrying
            // every column bookmark with null values.
            if (bookmarkTable1.BookmarkRows.Count == 0)
            {
                BookmarkRow thisEmptyRow = new BookmarkRow();
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineQuantity", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineDescription", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "linePrice", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineComment", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineDiscount", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineProductTotal", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineProductName", Value = null });

                bookmarkTable1.BookmarkRows.Add(thisEmptyRow);
            }

            document.BookmarkTables.Add(bookmarkTable1);

            // The one-off total is written now, before totalProducts is reset for the monthly
            // loop.
            DocumentCommon.CreateBookmark("totalproducts", Helper.FormatDecimal(totalProducts, hasLeasing), bookmarks);
            // This saved one-off total is the base for the leasing figures below.
            applyMonthlyDiscountTotalProducts = totalProducts;
            BookmarkTable bookmarkTable2 = new BookmarkTable();
            bookmarkTable2.TableName = "Orders2";

            totalProducts = 0;
            decimal totalMonthlyDiscount = 0;

            foreach (DataRow orderline in dtLines.Rows)
            {
                bool hideOnPrint = ListOfIDs.Find(x => x.Key == Helper.GetInt(orderline, "ProductID")).Value;
                if (hideOnPrint) continue;
                // The monthly pass walks the same lines and applies the same hide rule, but reads
                // MonthlyFee and MonthlyFeeDiscount instead of Price and Discount.
                decimal monthlyDiscount = 0;
                if (!orderline.IsNull("MonthlyFeeDiscount"))
                {
                    monthlyDiscount = Convert.ToDecimal(orderline["MonthlyFeeDiscount"]);
                }
                
                BookmarkRow thisRow = new BookmarkRow();
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyQuantity", Value = Helper.GetText(orderline, "Quantity") });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyDescription", Value = Helper.GetText(orderline, "Description") });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFee", Value = Helper.FormatDecimal(orderline["MonthlyFee"]) });
                bool isPercentageMonthlyFeeDiscount = false;
                if (!orderline.IsNull("isPercentageMonthlyFeeDiscount")) 
                {
                    isPercentageMonthlyFeeDiscount = (bool)orderline["isPercentageMonthlyFeeDiscount"];
                }
                // Monthly total is MonthlyFee times Quantity, then reduced by the monthly discount
                // as a percentage or a flat amount, in the same way as the one-off lines.
                decimal monthlyTotal = ((decimal)orderline["MonthlyFee"] * Convert.ToDecimal(orderline["Quantity"]));
                if (isPercentageMonthlyFeeDiscount)
                {
                    monthlyTotal = monthlyTotal - ((monthlyTotal * monthlyDiscount) / 100);
                    thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFeeDiscount", Value = Helper.FormatPercentage(monthlyDiscount) });
                }
                else
                {
                    thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFeeDiscount", Value = MonthlyFeeDiscountRows ? Helper.FormatDecimal(monthlyDiscount) : string.Empty });
                    monthlyTotal -= monthlyDiscount;
                }
                // A row whose monthly total is exactly zero is dropped unless the order allows
                // zero-cost rows; dropped rows add nothing to either monthly sum.
                if(monthlyTotal == decimal.Zero && !showZeroCostRows)
                    continue;
                // The raw MonthlyFeeDiscount value is summed here whether it was a percentage or
                // an amount; only whether the sum is above zero is used later.
                totalMonthlyDiscount += monthlyDiscount;
                totalProducts += monthlyTotal;
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyComment", Value = Helper.GetText(orderline, "Comment") });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFeeTotal", Value = Helper.FormatDecimal(monthlyTotal) });
                thisRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyProductName", Value = Helper.GetText(orderline, "Name") });

                bookmarkTable2.BookmarkRows.Add(thisRow);
            }

            // The same one-placeholder-row rule as for the first table applies when no monthly row
            // was kept.
            if (bookmarkTable2.BookmarkRows.Count == 0)
            {
                BookmarkRow thisEmptyRow = new BookmarkRow();
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyQuantity", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyDescription", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFee", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFeeDiscount", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyFeeTotal", Value = null });
                thisEmptyRow.Bookmarks.Add(new Bookmark() { Name = "lineMonthlyProductName", Value = null });

                bookmarkTable2.BookmarkRows.Add(thisEmptyRow);
            }
            document.BookmarkTables.Add(bookmarkTable2);

            // The RabatHeader bookmark is only created when a kept monthly row had a positive
            // discount; otherwise it is not added at all.
            if (totalMonthlyDiscount > 0)
            {
                DocumentCommon.CreateBookmark("RabatHeader", "Rabat", bookmarks);
            }

            // A null LeasingDuration gives an empty string from ToString, so no leasing bookmarks
            // are created for it.
            if (!string.IsNullOrWhiteSpace(order["LeasingDuration"].ToString()))
            {
                // Leasing price is the one-off total times Leasing36 percent, divided by the
                // duration and scaled to 36; with a total of 1000, Leasing36 of 3 and a duration
                // of 24 it is 30 / 24 * 36 = 45.
                decimal leasingprice = (applyMonthlyDiscountTotalProducts * (leasing36 / 100)) / Convert.ToInt16(order["LeasingDuration"]) * 36;
                // price4All repeats the leasing price and adds the monthly total, so with 45 above
                // and a monthly total of 200 it is 245.
                decimal price4All = (applyMonthlyDiscountTotalProducts * (leasing36 / 100)) / Convert.ToInt16(order["LeasingDuration"]) * 36 + totalProducts;
                DocumentCommon.CreateBookmark("price4All", Helper.FormatDecimal(price4All), bookmarks);
                DocumentCommon.CreateBookmark("leasingprice", leasingprice.ToString("N2"), bookmarks);
                DocumentCommon.CreateBookmark("period", order["LeasingDuration"].ToString(), bookmarks);
            }

            // Both bookmarks carry the same monthly total, as do the two Leasing36 bookmarks
            // below, so the template can show each value in two places.
            DocumentCommon.CreateBookmark("totalmonthly", Helper.FormatDecimal(totalProducts), bookmarks);
            DocumentCommon.CreateBookmark("totalmonthly_3", Helper.FormatDecimal(totalProducts), bookmarks);

            DocumentCommon.CreateBookmark("leasing36", leasing36.ToString("N2"), bookmarks);
            DocumentCommon.CreateBookmark("leasing36_2", leasing36.ToString("N2"), bookmarks);
            // The header text is only set when some line has a non-zero discount of that kind;
            // otherwise an empty string is written.
            DocumentCommon.CreateBookmark("columnDiscountText", DiscountRows ? "Rabat" : string.Empty, bookmarks);
            DocumentCommon.CreateBookmark("columnMonthlyDiscountText", MonthlyFeeDiscountRows ? "Rabat" : string.Empty, bookmarks);

            return DocumentCommon.SaveDocument(document, extension);
        }

        /// <summary>
        /// Returns one pair per product ID with its product group's HideProductsOnOrders flag,
        /// limited to products of the given operator that are not marked obsolete.
        /// </summary>
        private List<KeyValuePair<int, bool>> GetListOfProductIdsWithHideOnOrderPrintFlag(int operatorid)
        {
            var ls = new List<KeyValuePair<int, bool>>();
            var sql = @"SELECT Products.Id, Productgroups.HideProductsOnOrders 
                                     FROM Productgroups WITH (nolock)
                               INNER JOIN Products WITH (nolock) ON Products.ProductGroupId = Productgroups.Id
                                    WHERE (Products.Obsolete IS NULL OR Products.Obsolete = 0) AND Products.WLOperatorId = @operatorid";
            var dt = MDIMain.GetDataTable(sql, "@operatorid", operatorid);

            foreach(var row in dt.AsEnumerable())
            {
                // Helper.GetBool reads the group flag for each row; the pair is keyed by the
                // product ID.
                var id = row.Field<int>("ID");
                var val = Helper.GetBool(row, "HideProductsOnOrders");

                KeyValuePair<int, bool > new_val = new KeyValuePair<int, bool>(id, val);
                ls.Add(new_val);
            }
           
            return ls;
        }
        private bool HasOrderlineWithDiscount(DataTable orderLines, String discountColumnName)
        {
            // Lines where the column is null or zero do not count, so the result is false for an
            // empty table or one with no discounts; the column value is cast to decimal.
            return orderLines.AsEnumerable().Where(o => !o.IsNull(discountColumnName) && (decimal)o[discountColumnName] != decimal.Zero).Any();
        }
    }
}
