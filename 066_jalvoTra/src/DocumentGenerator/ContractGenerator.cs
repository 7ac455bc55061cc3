/*
 * Turns one order into a filled fiber contract. It loads the order, the order's company and an
 * employee row, then writes operator details, the customer address, fees and the chosen options
 * onto the passed document as a flat list of named bookmarks, and hands the document to
 * DocumentCommon.SaveDocument. The operator company is reached through the chosen employee's
 * Company column, whether that employee is the salesman or the logged-in user. The option strings
 * for period, equipment, bandwidth, IP address and service agreement are matched by prefix. Each
 * one expands into a group of checkbox bookmarks: the matched box gets "x" and the others a single
 * space. An order ID with no row returns an empty string and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace jalvoTra.DocumentGenerator
{
    /// <summary>
    /// Fills a fiber internet contract template. Customer name and addresses come from the Address
    /// argument, the customer CVR from the order's company, and every operator field from the
    /// company of the order's salesman, or of the logged-in user when the order has none.
    /// </summary>
    public class ContractGenerator
    {
        /// <summary>
        /// Returns "" when orderId matches no order; otherwise it returns whatever SaveDocument
        /// gives back for the chosen extension. The period, equipment, bandwith, ipaddress and
        /// serviceagreement strings are each tested with StartsWith, so each must hold text.
        /// ipcount only reaches the document when ipaddress picks the several-static-addresses
        /// branch.
        /// </summary>
        public string PrintInternal(DocumentHelper.Document document, int orderId, DocumentHelper.DocumentFormatExt extension, decimal oneTimeFee, decimal monthlyFee, string bandwith, string period,string equipment, string ipaddress, string ipcount, string serviceagreement, Address address, string backgroundlogoname)
        {
            var orders = MDIMain.GetDataTable("select * from Orders with (nolock) where [ID] =  " + orderId);
            // An unknown order stops here before any other query runs and before any property of
            // document is set.
            if (!(orders.Rows.Count > 0))
                return "";
            var orderlines = MDIMain.GetDataTable("select * from Orderlines with (nolock) where OrderID = " + orderId + " order by sort");

            var order = orders.Rows[0];
            // The Company column is cast straight to int, so a DBNull company on the order throws
            // InvalidCastException here. An ID with no Companies row makes Rows[0] on the next
            // lines throw IndexOutOfRangeException.
            int companyId = (int)order["Company"];
            var dtcompany = MDIMain.GetDataTable("select * from Companies with (nolock) where [ID] =  " + companyId);
            var company = dtcompany.Rows[0];
            DataRow employee = null;
            // A null Salesman skips the lookup. A salesman ID with no Employees row also leaves
            // employee null. Both cases reach the fallback below.
            if (!order.IsNull("Salesman"))
            {
                var dtemployee = MDIMain.GetDataTable("select * from Employees with (nolock) where [ID] =  " + (int)order["Salesman"]);
                if (dtemployee.Rows.Count > 0)
                {
                    employee = dtemployee.Rows[0];
                }
            }
            
            // Falls back to the logged-in user when the order has no salesman or the salesman row
            // is missing, as the order and delivery note prints do.
            if (employee == null)
            {
                employee = MDIMain.GetDataTable("select * from Employees with (nolock) where [ID] = @userId", "@userId", Helper.loginResult.UserLogin.ID).Rows[0];
            }
            // The operator is the company of the chosen employee, not the order's company. Every
            // Operator and Footer bookmark below therefore shows the seller's details, while the
            // order's company only supplies the customer CVR.
            var operatorCompany = MDIMain.GetDataTable("select * from Companies with (nolock) where [ID] =  " + employee["Company"]).Rows[0];

            // The logo is chosen from the operator company's ID together with the caller's
            // background logo name, so each operator company gets its own logo.
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)operatorCompany["ID"], backgroundlogoname);
            document.TempFileDelete = true;

            //Generate bookmarks
            var bookmarks = new List<DocumentHelper.Bookmark>();
            // The list is attached before it is filled. This works because every CreateBookmark
            // call below receives this same List instance by reference.
            document.Bookmarks = bookmarks;

            // The operator name is written under several bookmark names, one for each place in the
            // template that shows it. Adding a new place means adding a new bookmark name here.
            DocumentCommon.CreateBookmark("OperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            // The street and house number are joined with one space, and the postal code and
            // district name likewise. A blank part still leaves that space in the text.
            DocumentCommon.CreateBookmark("FooterOperatorAddress", Helper.GetText(operatorCompany, "Street") + " " + Helper.GetText(operatorCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorZipCity", Helper.GetText(operatorCompany, "PostalCode") + " " + Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCVR", Helper.GetText(operatorCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorPhoneFormatted", Helper.GetText(operatorCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorContactEmail", Helper.GetText(operatorCompany, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName2", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName3", Helper.GetText(operatorCompany, "Name"), bookmarks);

            DocumentCommon.CreateBookmark("OperatorAddress2", Helper.GetText(operatorCompany, "Street") + " " + Helper.GetText(operatorCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorZipCity2", Helper.GetText(operatorCompany, "PostalCode") + " " + Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorCVR2", Helper.GetText(operatorCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorPhoneFormatted", Helper.GetText(operatorCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("operatorEmail1", Helper.GetText(operatorCompany, "Email"), bookmarks);

            // Writes operatorshortname1 through operatorshortname24, 24 bookmarks in all, and
            // fills each with the full Name column, not a shortened form.
            for (int i = 1; i <= 24; i++)
            {
                DocumentCommon.CreateBookmark("operatorshortname" + i, Helper.GetText(operatorCompany, "Name"), bookmarks);
            }

            // The customer name and both address blocks come from the Address argument, not from
            // the database. CustomerAddress2 and CustomerZipCity2 use the first address.
            // CustomerAddress puts the delivery fields on one line, so street "Main St", postcode
            // "1000" and city "Town" become "Main St, 1000 Town".
            DocumentCommon.CreateBookmark("CustomerName", address.name, bookmarks);
            DocumentCommon.CreateBookmark("CustomerName2", address.name, bookmarks);

            DocumentCommon.CreateBookmark("CustomerAddress2", address.street + " " + address.housenumber, bookmarks);
            DocumentCommon.CreateBookmark("CustomerZipCity2", address.postcode + " " + address.cityname, bookmarks);
            DocumentCommon.CreateBookmark("CustomerAddress", address.deliverystreet + ", " + address.deliverypostcode + " " + address.deliverycityname, bookmarks);
            DocumentCommon.CreateBookmark("CustomerContactPhone", address.contactphone, bookmarks);
            DocumentCommon.CreateBookmark("CustomerContactPerson", address.contactperson, bookmarks);
            DocumentCommon.CreateBookmark("CustomerContactMailaddress", address.contactmailaddress, bookmarks);

            DocumentCommon.CreateBookmark("CustomerCVR2", Helper.GetText(company, "Cvr"), bookmarks);

            DocumentCommon.CreateBookmark("OrderID", Helper.GetText(order, "ID"), bookmarks);
            // N2 formats the fee with two decimals and the current culture's separators. For
            // example, 1234.5 prints as 1,234.50 under en-US.
            DocumentCommon.CreateBookmark("onetimefee", oneTimeFee.ToString("N2"), bookmarks);
            DocumentCommon.CreateBookmark("monthlyfee", monthlyFee.ToString("N2"), bookmarks);
            DocumentCommon.CreateBookmark("bandwith", bandwith, bookmarks);
            DocumentCommon.CreateBookmark("period", period, bookmarks);

            DocumentCommon.CreateBookmark("OperatorCity", Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            // Both date bookmarks take the moment of printing in the current culture's short
            // format, not any date stored on the order.
            DocumentCommon.CreateBookmark("DocumentDate", DateTime.Now.ToShortDateString(), bookmarks);
            DocumentCommon.CreateBookmark("DocumentDate2", DateTime.Now.ToShortDateString(), bookmarks);

            // Prefix matching lets the caller pass a label with trailing text, so a period of "36
            // months" marks Month36 with "x" and Month12 with a space. StartsWith here is
            // case-sensitive and culture-sensitive.
            if (period.StartsWith("12"))
            {
                DocumentCommon.CreateBookmark("Month12", "x", bookmarks);
                DocumentCommon.CreateBookmark("Month36", " ", bookmarks);
            }
            else if (period.StartsWith("36"))
            {
                DocumentCommon.CreateBookmark("Month12", " ", bookmarks);
                DocumentCommon.CreateBookmark("Month36", "x", bookmarks);
            }
            else
            {
                // Any other period leaves both boxes unmarked but still sets both bookmarks, as
                // every option group below does.
                DocumentCommon.CreateBookmark("Month12", " ", bookmarks);
                DocumentCommon.CreateBookmark("Month36", " ", bookmarks);
            }


            // Equipment has two boxes. A label starting with "Standard" marks StandardFiberbox, a
            // label starting with "Lejet" marks the other box, and anything else marks neither.
            if (equipment.StartsWith("Standard"))
            {
                DocumentCommon.CreateBookmark("StandardFiberbox", "x", bookmarks);
                DocumentCommon.CreateBookmark("LoanedCiscoCPE", " ", bookmarks);
            }
            else if (equipment.StartsWith("Lejet"))
            {
                DocumentCommon.CreateBookmark("StandardFiberbox", " ", bookmarks);
                DocumentCommon.CreateBookmark("LoanedCiscoCPE", "x", bookmarks);
            }
            else
            {
                DocumentCommon.CreateBookmark("StandardFiberbox", " ", bookmarks);

                DocumentCommon.CreateBookmark("LoanedCiscoCPE", " ", bookmarks);
            }

            // Exactly one of the six Mbit bookmarks gets "x" when a prefix matches. The test order
            // holds for these labels because "1000/1000" fails the "100/100" test: its fourth
            // character is "0", not "/". It therefore falls through to the 1000 branch.
            if (bandwith.StartsWith("25/25"))
            {
                DocumentCommon.CreateBookmark("Mbit25", "x", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }
            else if (bandwith.StartsWith("60/60"))
            {
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", "x", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }
            else if (bandwith.StartsWith("100/100"))
            {
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", "x", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }
            else if (bandwith.StartsWith("200/200"))
            {
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", "x", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }
            else if (bandwith.StartsWith("300/300"))
            {
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", "x", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }
            else if (bandwith.StartsWith("1000/1000"))
            {
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", "x", bookmarks);
            }
            else
            {
                // An unlisted speed leaves all six boxes blank. Adding a speed means adding a
                // branch here and a bookmark name to every branch.
                DocumentCommon.CreateBookmark("Mbit25", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit60", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit100", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit200", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit300", " ", bookmarks);
                DocumentCommon.CreateBookmark("Mbit1000", " ", bookmarks);
            }


            // Three boxes cover the IP choice. Only the "flere faste" branch copies ipcount into
            // IpCount; every other branch writes an empty string, so the count is never printed
            // next to a single address.
            if (ipaddress.StartsWith("1 dynamisk"))
            {
                DocumentCommon.CreateBookmark("dynamic1", "x", bookmarks);
                DocumentCommon.CreateBookmark("static1", " ", bookmarks);
                DocumentCommon.CreateBookmark("ipcount1", " ", bookmarks);
                DocumentCommon.CreateBookmark("IpCount", "", bookmarks);
            }
            else if (ipaddress.StartsWith("1 fast"))
            {
                DocumentCommon.CreateBookmark("dynamic1", " ", bookmarks);
                DocumentCommon.CreateBookmark("static1", "x", bookmarks);
                DocumentCommon.CreateBookmark("ipcount1", " ", bookmarks);
                DocumentCommon.CreateBookmark("IpCount", "", bookmarks);
            }
            else if (ipaddress.StartsWith("flere faste"))
            {
                DocumentCommon.CreateBookmark("dynamic1", " ", bookmarks);
                DocumentCommon.CreateBookmark("static1", " ", bookmarks);
                DocumentCommon.CreateBookmark("ipcount1", "x", bookmarks);
                // ipcount is already a string, so ToString returns the same text.
                DocumentCommon.CreateBookmark("IpCount", ipcount.ToString(), bookmarks);
            }
            else
            {
                DocumentCommon.CreateBookmark("dynamic1", " ", bookmarks);
                DocumentCommon.CreateBookmark("static1", " ", bookmarks);
                DocumentCommon.CreateBookmark("ipcount1", " ", bookmarks);
                DocumentCommon.CreateBookmark("IpCount", "", bookmarks);
            }

            // The service agreement follows the same three-box pattern. None of "Basis", "Bronze"
            // and "ProGold" begins another, so the order of the tests does not change the result.
            if (serviceagreement.StartsWith("Basis"))
            {
                DocumentCommon.CreateBookmark("Basis", "x", bookmarks);
                DocumentCommon.CreateBookmark("Bronze", " ", bookmarks);
                DocumentCommon.CreateBookmark("ProGold", " ", bookmarks);
            }
            else if (serviceagreement.StartsWith("Bronze"))
            {
                DocumentCommon.CreateBookmark("Basis", " ", bookmarks);
                DocumentCommon.CreateBookmark("Bronze", "x", bookmarks);
                DocumentCommon.CreateBookmark("ProGold", " ", bookmarks);
            }
            else if (serviceagreement.StartsWith("ProGold"))
            {
                DocumentCommon.CreateBookmark("Basis", " ", bookmarks);
                DocumentCommon.CreateBookmark("Bronze", " ", bookmarks);
                DocumentCommon.CreateBookmark("ProGold", "x", bookmarks);
            }
            else
            {
                DocumentCommon.CreateBookmark("Basis", " ", bookmarks);
                DocumentCommon.CreateBookmark("Bronze", " ", bookmarks);
                DocumentCommon.CreateBookmark("ProGold", " ", bookmarks);
            }


            // The TempFileDelete flag and logo path set above go with the document into
            // SaveDocument.
            return DocumentCommon.SaveDocument(document, extension);
        }
    }

    /// <summary>
    /// Holds the customer name, first address, contact details and delivery address that
    /// ContractGenerator prints. It does no validation, and a null part concatenates as empty text
    /// in the combined bookmarks.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Takes eleven strings in a fixed order, so swapping two of them still compiles. Contact
        /// phone comes before contact mail address, and the three delivery fields come last.
        /// </summary>
        public Address(string Name, string Street, string HouseNumber, string Postcode, string CityName, string ContactPerson, string ContactPhone,string ContactMailaddress, string DeliveryStreet, string DeliveryPostcode, string DeliveryCityName)
        {
            this.name = Name;
            this.street= Street;
            this.housenumber= HouseNumber;
            this.postcode= Postcode;
            this.cityname= CityName;
            this.contactperson= ContactPerson;
            this.contactphone= ContactPhone;
            this.contactmailaddress= ContactMailaddress;
            this.deliverystreet = DeliveryStreet;
            this.deliverypostcode = DeliveryPostcode;
            this.deliverycityname = DeliveryCityName;
        }
        public string name { get; set; }
        public string street { get; set; }
        public string housenumber { get; set; }
        public string postcode { get; set; }
        public string cityname { get; set; }
        public string contactperson { get; set; }
        public string contactphone { get; set; }
        public string contactmailaddress { get; set; }
        public string deliverystreet { get; set; }
        public string deliverypostcode { get; set; }
        public string deliverycityname { get; set; }
    }
}
