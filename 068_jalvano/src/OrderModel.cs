/*
 * Wraps one order record, loaded by id into a DataSet, and drives it through its stages:
 * confirming, approving, invoicing and stepping back again. It also prints offers and
 * confirmations as mail attachments, keeps monthly financial lines and customer commissions in
 * step with the order lines, generates order tasks, and creates or deletes warehouse delivery
 * notes. The constructor loads the order row and the customer company row and resolves the service
 * clients. Order lines, products and the salesman row are loaded on first use and cached for the
 * life of the instance. Stage dates and added tables stay in memory until Save writes the DataSet,
 * while financials, commissions, order-task deletes and the company salesman update go to the
 * database at once.
 */
using ApiClients.EconomicAPI;
using ApiClients.WarehouseAPI;
using Autofac;
using CommonDTO;
using Warehouse.Contracts.DTO;
using jalvoTra;
using jalvoTra.Classes;
using jalvoTra.Emails;
using jalvano.OrderTasksGenerators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Translations;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WebOrderModel.WCFServiceClasses;
namespace jalvano
{
    /// <summary>
    /// One instance serves one order; every method reads and writes the single order row held in
    /// rowOrder, so a new instance is needed to see changes made elsewhere.
    /// </summary>
    class OrderModel
    {
        /// <summary>
        /// Cached salesman employee row used by the mail tag code; bSalesRowLoaded marks that the
        /// lookup has run, so SalesRow queries at most once per instance.
        /// </summary>
        DataRow _salesRow = null;
        bool bSalesRowLoaded = false;
        /// <summary>
        /// Filled by OrderLines on first access; from then on the table also belongs to ds, so Save
        /// writes changes to the lines together with the order.
        /// </summary>
        private DataTable _dtOrderLines;
        /// <summary>
        /// Products of the logged-in operator, loaded by Products on first use and kept for the
        /// life of the instance.
        /// </summary>
        private DataTable _dtProducts;
        private int Id = 0;
        /// <summary>
        /// Starts with just the Orders table for this order; OrderLines and ApproveOrder add
        /// further tables to it, and Save sends the whole set back.
        /// </summary>
        private readonly DataSet ds = null;
        private readonly DataRow rowOrder = null;
        string programtitle;
        readonly DataRow selectedCompanyRow;
        readonly IEconomicOrderClient orderClient;
        readonly IEconomicJobClient economicJobClient;
        readonly IWarehouseClient warehouseClient;
        readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Warehouse location for delivery notes; while it is 0, CreateNewDeliveryNote asks the
        /// user to pick one and stores the choice here, so later notes from the same instance reuse
        /// it.
        /// </summary>
        public int locationId;
        /// <summary>
        /// Takes the first row of the Orders query, so an id with no order fails here with an index
        /// error; the company row and the four clients are fetched once and shared by all later
        /// calls.
        /// </summary>
        public OrderModel(int Id, string programtitle)
        {
            this.programtitle = programtitle;
            this.Id = Id;
            ds = MDIMain.GetDataset("Orders,Id = @Id", "@Id", Id);
            rowOrder = ds.Tables["Orders"].Rows[0];
            selectedCompanyRow = Helper.GetCompany((int)rowOrder["Company"]);
            orderClient = IOC.diContainer.Resolve<IEconomicOrderClient>();
            economicJobClient = IOC.diContainer.Resolve<IEconomicJobClient>();
            dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
            warehouseClient = IOC.diContainer.Resolve<IWarehouseClient>();
        }
        /// <summary>
        /// Casts straight to int, so it needs a non-null Company value on the order row.
        /// </summary>
        public int Company
        {
            get
            {
                return (int)rowOrder["Company"];
            }
        }
        public DataRow Row
        {
            get { return rowOrder; }
        }
        /// <summary>
        /// Tests the stage dates from latest to earliest, so a later date wins. Example: Orderdate
        /// and OrderConfirmed set, Invoicedate empty, gives Approved. ApproveOrder sets
        /// OrderConfirmed and ConfirmOrder sets Orderdate; Undo clears them in the same order.
        /// </summary>
        public OrderStatus OrderStatus
        {
            get
            {
                if (rowOrder.IsNull("Invoicedate")==false)
                {
                    return OrderStatus.Invoiced;
                }
                else  if (rowOrder.IsNull("OrderConfirmed") == false)
                {
                    return OrderStatus.Approved;
                }
                else if (rowOrder.IsNull("Orderdate") == false)
                {
                    return OrderStatus.Confirmed;
                }
                return OrderStatus.None;
            }
        }
        private DataTable Products
        {
            get
            {
                if (_dtProducts == null)
                {
                    _dtProducts = MDIMain.GetDataTable(WebOrderModel.WCFServiceClasses.EnumSelectDB.system, "Select * from products with (nolock) where wloperatorId = @wlopid", "@wlopid", Helper.loginResult.System.WLOperatorId);
                }
                return _dtProducts;
            }
        }
        /// <summary>
        /// Loads the order's lines once, adds two computed total columns, then attaches the table
        /// to ds with a relation from Orders.ID to OrderID so the lines are saved with the order.
        /// </summary>
        private DataTable OrderLines
        {
            get
            {
                if (_dtOrderLines == null)
                {
                    _dtOrderLines = MDIMain.GetDataTable(EnumSelectDB.system, "Select * from  OrderLines with (nolock) Where OrderId = @Id", "@Id", Id);
                    if (!_dtOrderLines.Columns.Contains("PriceTotal"))
                    {
                        // Percentage flag treats Discount as percent, otherwise as an amount.
                        // Example: Quantity 2, Price 100, Discount 10 gives 200 - 200*10/100 = 180
                        // with the flag, and 200 - 10 = 190 without it; a null Discount counts as
                        // 0.
                        _dtOrderLines.Columns.Add("PriceTotal",
                            typeof(double),
                            "IIF(ISNULL(isPercentageDiscount,False),(Quantity * Price) -  ((Quantity * Price) * ISNULL(Discount,0)) / 100,(Quantity * Price) - ISNULL(Discount,0))");
                        // Same rule on MonthlyFee with MonthlyFeeDiscount. Example: Quantity 3,
                        // MonthlyFee 20, flat discount 5 gives 60 - 5 = 55.
                        _dtOrderLines.Columns.Add("MonthlyFeeTotal",
                            typeof(double),
                            "IIF(ISNULL(isPercentageMonthlyFeeDiscount,False),(Quantity * MonthlyFee) -  ((Quantity * MonthlyFee) * ISNULL(MonthlyFeeDiscount,0)) / 100,(Quantity * MonthlyFee) - ISNULL(MonthlyFeeDiscount,0))");
                    }
                    
                    // Runs only inside the null check above, so the table and its relation are
                    // added to ds once; a second add of the same table would throw.
                    ds.Tables.Add(_dtOrderLines);
                    ds.Relations.Add(ds.Tables["Orders"].Columns["ID"], _dtOrderLines.Columns["OrderID"]);
                }
                return _dtOrderLines;
            }
        }

        /// <summary>
        /// Returns the employee row of the order's Salesman; when the order has no salesman or that
        /// employee is missing, it falls back to the logged-in user's employee row, which must
        /// exist.
        /// </summary>
        private DataRow SalesRow
        {
            get
            {
                if (bSalesRowLoaded == false) {
                    _salesRow = null;
                    DataTable dtSalesMan = MDIMain.GetDataTable("select * from Employees with (nolock) where Id in (Select Salesman  from orders with (nolock) where Id = @Id )", "@Id", Id);
                    if (dtSalesMan.Rows.Count > 0) {
                        _salesRow = dtSalesMan.Rows[0];
                    }
                    if (_salesRow == null) {
                        _salesRow = MDIMain.GetDataTable("select * from Employees with (nolock) where [ID] =  @ID", "@ID", Helper.loginResult.UserLogin.ID).Rows[0];
                    }
                    bSalesRowLoaded = true;
                }
                return _salesRow;
            }
        }

        /// <summary>
        /// Returns null for a null id and when no row of the cached, operator-filtered order types
        /// has that ID.
        /// </summary>
        private DataRow GetOrderType(int? id)
        {
            if (id == null)
            {
                return null;
            }
            else
            {
                return MDIMain.GetCachedDataTable("ordertypes", "select * from OrderTypes with (nolock) WHERE WLOperatorID = @wlo", "@wlo", Helper.WLOperatorID)
                              .AsEnumerable()
                              .Where(x => x.Field<int>("ID") == id)
                              .FirstOrDefault();
            }
        }
        /// <summary>
        /// Returns either a translated message string when no template is configured or a
        /// KeyValuePair of print job id and job name; callers tell the two apart with an is string
        /// test.
        /// </summary>
        private object GetPrintJobType(string orderType)
        {
            // A null Leasing value counts as no leasing.
            bool withLeasing = !rowOrder.IsNull("Leasing") && (bool)rowOrder["Leasing"];
            if (!rowOrder.IsNull("OrderTypeId"))
            {
                var orderTypeRow = GetOrderType(rowOrder.Field<int>("OrderTypeId"));
                int docID = 0;
                // Picks one of four document columns from the order type: offer or order, each
                // with or without leasing. Example: orderType "offer" on a leasing order reads
                // OfferLeasingDocumentID; a null column leaves docID at 0.
                if (orderType == "offer")
                {
                    if (withLeasing)
                    {
                        if (orderTypeRow.IsNull("OfferLeasingDocumentID") == false)
                        {
                            docID = (int)orderTypeRow["OfferLeasingDocumentID"];
                        }
                    }
                    else if (orderTypeRow.IsNull("OfferDocumentID") == false)
                    {
                        docID = (int)orderTypeRow["OfferDocumentID"];
                    }
                }
                else
                {
                    if (withLeasing)
                    {
                        if (orderTypeRow.IsNull("OrderLeasingDocumentID") == false)
                        {
                            docID = (int)orderTypeRow["OrderLeasingDocumentID"];
                        }
                    }
                    else if (orderTypeRow.IsNull("OrderDocumentID") == false)
                    {
                        docID = (int)orderTypeRow["OrderDocumentID"];
                    }
                }
                // docID 0 means the chosen column was empty; the message names the order type, the
                // requested kind and, for leasing, the leasing phrase.
                if (docID == 0)
                {
                    return Translation.GetTranslation("Template is not available for Order type:") + " " + Translation.GetTranslation(orderTypeRow["Name"].ToString()) + " " + Translation.GetTranslation(orderType) + (withLeasing ? " " + Translation.GetTranslation("with leasing") + " " : "");
                }
                else
                {
                    // Maps the configured document id to its RecId, which becomes the print job
                    // key; the scalar is cast to int, so the document row must exist.
                    var recid = (int)MDIMain.ExecuteScalar("SELECT RecId FROM jalvotraDocuments WITH (NOLOCK) WHERE Id = @Id", "@Id", docID);
                    return new KeyValuePair<int, string>(recid, orderType);
                }
            }
            else if (withLeasing)
                return new KeyValuePair<int, string>((int)EnumERPDocument.Offer_Leasing, "Offer");
            else if (rowOrder.IsNull("Orderdate"))
            {
                // Only reached without an order type and without leasing; here the requested kind
                // is ignored and the order's Orderdate decides between Offer and Order, while a
                // leasing order above always gets Offer_Leasing.
                return new KeyValuePair<int, string>((int)EnumERPDocument.Offer, "Offer");
            }
            else
            {
                return new KeyValuePair<int, string>((int)EnumERPDocument.Order, "Order");
            }
        }
        /// <summary>
        /// Generates the order document, fills mail fields from the OrderConfirmation template with
        /// salesman and customer data, and opens the send-mail form; returns success only when that
        /// form reports true.
        /// </summary>
        internal OperationResult PrintConfirmation()
        {
            // Passed to the document generator so an order in the Approved stage is generated as
            // such.
            bool approved = OrderStatus == OrderStatus.Approved;
            var keyvaluepair = GetPrintJobType("order");
            if (keyvaluepair is string)    // error message 
            {
                return new OperationResult(keyvaluepair.ToString(), false);
            }
            var doctype = (KeyValuePair<int, string>)keyvaluepair;
            // A blank path means no document was produced, which falls through to the failure
            // result at the end.
            var attachmentFile = Helper.GenerateErpDocFromTemplateAndShowPrintOptions(doctype.Key, doctype.Value, (int)rowOrder["Id"], approved);
            if (!string.IsNullOrWhiteSpace(attachmentFile))
            {
                // The mail texts come from the OrderConfirmation template whatever document type
                // was printed.
                var rowDoc = Helper.GetErpDocument(EnumERPDocument.OrderConfirmation, null);
                if (rowDoc == null)
                {
                    return new OperationResult("No print document found", false);
                }
                // Stays empty unless the template has a non-blank EmailBcc.
                string bcc = "";
                string emailFrom = Helper.GetText(rowDoc, "EmailFrom").ToLower();
                string emailTo = Helper.GetText(rowDoc, "EmailTo").ToLower();
                if (!string.IsNullOrWhiteSpace(Helper.GetText(rowDoc, "EmailBcc")))
                {
                    bcc = Helper.GetText(rowDoc, "EmailBcc").ToLower();
                }
                string subject = Helper.GetText(rowDoc, "EmailSubject");
                string body = Helper.GetText(rowDoc, "EmailBody");
                #region replace tags with row info
                #region Login info
                string loginRowName = Helper.GetText(SalesRow, "Name");
                string loginRowJobTitle = Helper.GetText(SalesRow, "JobTitle");
                string loginRowPhone = Helper.GetText(SalesRow, "Phone");
                // The salesman's EmailAddress, or their Login when that is blank; it fills both
                // the sender and the Bcc tag.
                var t = !string.IsNullOrWhiteSpace(Helper.GetText(SalesRow, "EmailAddress")) ? Helper.GetText(SalesRow, "EmailAddress") : Helper.GetText(SalesRow, "Login");
                string loginRowEmailAddress = t;
                #endregion
                // Addresses are lowercased; the recipient tag takes the customer company's Email,
                // sender and Bcc the salesman address.
                emailFrom = emailFrom.ReplaceTagsToContent("<%EmailFrom%>", t.ToLower());
                emailTo = emailTo.ReplaceTagsToContent("<%EmailTo%>", Helper.GetText(selectedCompanyRow, "Email").ToLower());
                bcc = bcc.ReplaceTagsToContent("<%EmailBcc%>", t.ToLower());
                subject = subject.ReplaceTagsToContent("<%Name%>", Helper.GetText(selectedCompanyRow, "Name"));
                body = body.ReplaceTagsToContent("<%Name%>", Helper.GetText(selectedCompanyRow, "Name"));
                body = body.ReplaceTagsToContent("<%Street%>", Helper.GetText(selectedCompanyRow, "Street"));
                body = body.ReplaceTagsToContent("<%HouseNumber%>", Helper.GetText(selectedCompanyRow, "HouseNumber"));
                body = body.ReplaceTagsToContent("<%DistrictName%>", Helper.GetText(selectedCompanyRow, "DistrictName"));
                body = body.ReplaceTagsToContent("<%PostalCode%>", Helper.GetText(selectedCompanyRow, "PostalCode"));
                body = body.ReplaceTagsToContent("<%ContactPerson%>", Helper.GetText(selectedCompanyRow, "ContactPerson"));
                // The salesman row goes to the form as RowLogin unless the signature is already
                // merged into the body below.
                var signatureRow = SalesRow;
                // When the template holds the StandardSignature tag, the tag is removed and the
                // body is rebuilt with the company signature for the salesman's company and
                // details; RowLogin is then cleared.
                if (body.ContainsTag("<%StandardSignature%>"))
                {
                    body = body.ReplaceTagsToContent("<%StandardSignature%>", "");
                    body = Helper.GetEmailWithSignature(SignatureType.Company, 0, body, Helper.GetInt(SalesRow, "Company"), loginRowName, loginRowJobTitle, loginRowPhone, loginRowEmailAddress);
                    signatureRow = null;
                }
                #endregion
                PrintJobParameters pjpPrintOffer = new PrintJobParameters();

                pjpPrintOffer.Title = Translation.GetTranslation("Print Confirmation");

                pjpPrintOffer.PrintJob = doctype.Key;
                pjpPrintOffer.ProgramName = "OrderConfirmation";
                pjpPrintOffer.FileType = EnumPrintFileType.WordDoc;
                pjpPrintOffer.RecordIds = new int[] { Helper.GetInt(rowOrder, "Id") };
                pjpPrintOffer.From = emailFrom;
                pjpPrintOffer.To = emailTo;
                pjpPrintOffer.Subject = subject;
                pjpPrintOffer.Body = body;
                pjpPrintOffer.BCC = bcc;
                pjpPrintOffer.AttachmentFilePaths = new List<string> { attachmentFile };
                pjpPrintOffer.Company = Helper.GetInt(rowOrder, "Company");
                pjpPrintOffer.SignaturType = SignatureType.Company;
                pjpPrintOffer.RowLogin = signatureRow;
                pjpPrintOffer.addSignatureToBody = false;
                pjpPrintOffer.addSignatureToHtmlBody = false;
                pjpPrintOffer.PrintSync = true;
                // A false result from the form, like a blank document path, ends in the same
                // failure message below.
                if (Helper.ShowSendMailForm(pjpPrintOffer))
                {
                    return new OperationResult(null, true);
                }
            }
            return new OperationResult("Order confirmation did not set", false);
        }

        /// <summary>
        /// Deletes straight in the database, not through ds, so it takes effect even if Save is
        /// never called.
        /// </summary>
        internal void DeleteOrderTasks()
        {
            MDIMain.ExecuteNonQuery("DELETE FROM OrderTasks WHERE OrderId = @OrderId", "@OrderId", Id);
        }

        /// <summary>
        /// Undoes CreateFinancials: for each line of a product flagged CreateFinancials it finds
        /// this company's financial row whose text is the line Description plus " - ordre " and the
        /// order id, then lowers its Count or deletes it.
        /// </summary>
        internal void DeleteFinancials()
        {
            // Delete financial lines
            string sql = @" SELECT f.Id FinanceId, o.ProductId, o.Description, o.MonthlyFee, p.MonthlyCost, o.Quantity, o.MonthlyFeeDiscount, o.isPercentageMonthlyFeeDiscount, f.Company, o.OrderID FROM OrderLines o WITH (NOLOCK)
                                        INNER JOIN Products   p WITH (NOLOCK) ON p.Id = o.productId AND p.CreateFinancials = 1
                                        LEFT  JOIN Financials f WITH (NOLOCK) ON f.ProductId = p.Id AND f.Company = @Company and o.Description + ' - ordre '+ CAST(o.OrderID as varchar(50))=f.text
                                        WHERE o.OrderId = @OrderId";
            DataTable dt = MDIMain.GetDataTable(sql, "@OrderId", "@Company", this.Id, this.Company);
            DataTable dtFinancial = null;
            foreach (DataRow row in dt.Rows)
            {
                // Lines with no matching financial row are left alone.
                if (!row.IsNull("FinanceId"))
                {
                    string sql2 = @" SELECT f.Id FinanceId, o.ProductId, o.Description, o.MonthlyFee, p.MonthlyCost, o.Quantity, o.MonthlyFeeDiscount, o.isPercentageMonthlyFeeDiscount 
                                                    FROM OrderLines o WITH (NOLOCK)
                                                    INNER JOIN Orders oh on o.OrderID=oh.id AND oh.company = @Company
                                                    INNER JOIN Products   p WITH (NOLOCK) ON p.Id = o.productId AND p.CreateFinancials = 1
                                                    INNER JOIN Financials f WITH (NOLOCK) ON f.ProductId = p.Id AND f.Company = @Company
                                                    WHERE f.ID=@FinanceID AND f.fee=@MonthlyFee AND f.text=@Description AND oh.ID = @OrderId";
                    // Confirms that the financial row still has the line's MonthlyFee and text for
                    // this company's order; if the fee was changed since, the row is not touched.
                    DataTable temp = MDIMain.GetDataTable(sql2, "@FinanceID", "@MonthlyFee", "@Description", "@Company", "@OrderID", row["FinanceID"], row["MonthlyFee"], row["Description"]?.ToString() + " - ordre " + row["OrderID"]?.ToString(), row["Company"], this.Id);
                    if (temp.Rows.Count>0)
                    {
                        string sqlFinancial = "SELECT * FROM Financials (NOLOCK) WHERE ID=@FinanceID";
                        dtFinancial = MDIMain.GetDataTable(sqlFinancial, "@FinanceID", row["FinanceID"]);
                        // Example: Count 5 and Quantity 2 leaves Count 3; Count 2 and Quantity 2
                        // (or less) deletes the row at once.
                        if (Helper.GetInt(dtFinancial.Rows[0], "Count") > Helper.GetDecimal(row, "Quantity"))
                            dtFinancial.Rows[0]["Count"] = Helper.GetInt(dtFinancial.Rows[0], "Count") - Helper.GetDecimal(row, "Quantity");
                        else
                            MDIMain.ExecuteNonQuery("DELETE FROM Financials WHERE ID = @FinanceID", "@FinanceID", row["FinanceID"]);
                    }
                }
                // Writes the Count change loaded above; deletes were already executed directly.
                if (dtFinancial != null)
                {
                    MDIMain.SaveDataTable(dtFinancial);
                }
            }
        }

        /// <summary>
        /// Optional deletes run first and are written at once; then only the latest filled stage
        /// date is cleared, stepping back one status. Example: Invoiced becomes Approved, None
        /// stays None. The date change waits for Save; returns the same instance.
        /// </summary>
        internal OrderModel Undo(bool deleteOrderTasks, bool bDelFinancials)
        {
            if (deleteOrderTasks) DeleteOrderTasks();
            if (bDelFinancials) DeleteFinancials();
            if (!rowOrder.IsNull("Invoicedate"))
            {
                rowOrder["Invoicedate"] = DBNull.Value;
            }
            else if (!rowOrder.IsNull("OrderConfirmed"))
            {
                rowOrder["OrderConfirmed"] = DBNull.Value;
            }
            else if (!rowOrder.IsNull("Orderdate"))
            {
                rowOrder["Orderdate"] = DBNull.Value;
            }
            return this;
        }

        /// <summary>
        /// Writes ds, including order lines or order task tables that were added to it.
        /// </summary>
        internal void Save()
        {
            MDIMain.SaveDataSet(-1, ds);
        }
        /// <summary>
        /// True when at least one order line has a DeliveryNotePrinted value; loads the lines if
        /// needed.
        /// </summary>
        public bool IsDeliveryNotePrinted
        {
            get { return OrderLines.Select("not DeliveryNotePrinted is null").Count() > 0; }
        }
        public bool HasSalesMan
        {
            get { return rowOrder.IsNull("Salesman") == false; }
        }
        /// <summary>
        /// Moves the in-memory status to Confirmed; nothing is written until Save.
        /// </summary>
        internal void ConfirmOrder()
        {
            rowOrder["Orderdate"] = DateTime.Now;
        }

        /// <summary>
        /// Needs all delivery notes printed, then marks the row, creates and saves any leasing
        /// financial line, and invoices; on a false result or exception the leasing line is removed
        /// again and false is returned.
        /// </summary>
        public async Task<bool> InvoiceOrder()
        {
            var orderId = (int)rowOrder["ID"];

            if (!CheckAllDeliveryNotesPrinted(orderId))
            {
                return false;
            }

            // Set in memory before invoicing and left on the row even when invoicing fails; Save
            // decides whether it is stored.
            rowOrder["OrderStatus"] = 4;
            //Create leasing before inovice to be sure its on the invoice
            DataTable dtLeasing = null;
            // The leasing line is written before the invoice call so the invoice can include it.
            if (Helper.GetBool(rowOrder, "Leasing"))
            {
                dtLeasing = CreateLeasingFinancials();
            }
            try
            {
                // Exceptions from invoicing are shown to the user and then handled as a failed
                // invoice.
                if (await CreateInEconomics()) return true;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            // Without an invoice the saved leasing line is removed again, so a retry adds it once.
            if (dtLeasing != null) { foreach (DataRow r in dtLeasing.Rows) r.Delete(); MDIMain.SaveDataTable(dtLeasing); }
            return false;
        }
        /// <summary>
        /// Runs in order: stage date, commissions, company salesman, financials, then order tasks.
        /// SalesMan and OrderTypeId are cast directly, so both must be set. Commissions, salesman
        /// and financials are written at once, the date and tasks only by Save.
        /// </summary>
        public void ApproveOrder()
        {

            rowOrder["OrderConfirmed"] = DateTime.Now;
            SetupComission();
            SetupCompanySalesMan();
            CreateFinancials();
            int OrderTypeId = (int)rowOrder["OrderTypeId"];
            // A null IsContract counts as not a contract, so tasks are generated; only true skips
            // them.
            bool? isContract = rowOrder["IsContract"] as bool?;
            if (isContract != null && isContract.Value)
            {
            }
            else
            {
                // The generated table joins ds so Save stores the new tasks; null means tasks
                // already existed or none were generated.
                DataTable generatedPB = GenerateOrderTaskTable(Id, Company, OrderTypeId);
                if (generatedPB != null)
                    ds.Tables.Add(generatedPB);
            }
        }

        /// <summary>
        /// True means nothing blocks the order, not that an invoice was made: it returns true when
        /// the operator has no invoicing support or the company's invoicing is off, and false for a
        /// missing company or service errors.
        /// </summary>
        public async Task<bool> CreateInEconomics()
        {
            DataTable dtWLOperators = MDIMain.GetDataTable(
                        "SELECT * FROM PBXCommon.dbo.WLOperators (NOLOCK) WHERE ID = @wlo", "@wlo", Helper.loginResult.System.WLOperatorId);
            if (!Helper.isWLSupportsEconomics)
            {
                return true;
            }
            //Hent data fra ordre
            int orderId = (int)rowOrder["Id"];
            int companyID = rowOrder.IsNull("Company") ? 0 : rowOrder.Field<int>("Company");
            //Hvis ordren mangler en virksomhed, er der ikke blevet lavet noget ordre, og fakturering skal tilsvarende ikke kunne finde sted
            if (companyID == 0)
            {
                RadMessageBox.Show(Translation.GetTranslation("No company set for order. Please make sure the order has been saved correctly before sending an invoice"), Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }

            //Hent Economics system ID for virksomheden og se om den er aktiveret
            var companyEconomicSystem = 
                            MDIMain.GetDataTable($@"SELECT InvoiceEnabled 
                    FROM PBXCommon.dbo.EconomicSystems as e
                    JOIN PBXData.dbo.Companies as c on e.ID = c.EconomicSystemID
                   WHERE c.ID = @company", "@company", companyID);
            // No economic system row, or an InvoiceEnabled that is explicitly false, shows an info
            // box and returns true; a null InvoiceEnabled counts as enabled.
            if (!(companyEconomicSystem != null && companyEconomicSystem.Rows.Count >= 1) || (!companyEconomicSystem.Rows[0].IsNull("InvoiceEnabled") && companyEconomicSystem.Rows[0].Field<bool>("InvoiceEnabled") == false))
            {
                RadMessageBox.Show(Translation.GetTranslation("Economic invoicing has been disabled for this company. No invoice has been sent to their economic system!"), Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Info);
                return true;
            }
            else
            {
                // The service creates the invoice for this operator, company and order.
                CommonDTO.ResponseDTO res = await economicJobClient.CreateOrderInvoice(Helper.WLOperatorID, companyID, orderId);
                if (!res.Success)
                {
                    // Errors without a property name are filed under the order id, then grouped by
                    // name for the dialog. Example: two unnamed errors on order 1234 show as two
                    // entries under key "1234".
                    res.Errors.Where(x => x.PropertyName == null).ToList().ForEach(x => x.PropertyName = orderId.ToString());
                    Dictionary<string, List<Error>> groupedErrors = res.Errors.GroupBy(x => x.PropertyName).ToDictionary(x => x.Key, x => x.Select(p => new Error(p.Code.ToString(), p.Message)).ToList());
                    dialogHandler.ShowErrors(groupedErrors, Translation.GetTranslation("Create Order Invoice"));
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Like PrintConfirmation for the offer document, but problems are shown in message boxes,
        /// nothing is returned, and the mail template is looked up by the print job key itself.
        /// </summary>
        internal void PrintOffer()
        {
            //Hent order information
            var keyvaluepair = GetPrintJobType("offer");
            if (keyvaluepair is string)    // error message 
            {
                RadMessageBox.Show(keyvaluepair.ToString(), programtitle, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            var doctype = (KeyValuePair<int, string>)keyvaluepair;
            var attachmentFile = Helper.GenerateErpDocFromTemplateAndShowPrintOptions(doctype.Key, doctype.Value, (int)rowOrder["Id"], false);
            if (!string.IsNullOrWhiteSpace(attachmentFile))
            {
                // The print job key is cast back to EnumERPDocument to pick the mail template.
                var rowDoc = Helper.GetErpDocument((EnumERPDocument)doctype.Key, null);
                if (rowDoc == null)
                {
                    RadMessageBox.Show("No print document found", programtitle, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }

                string bcc = "";
                string emailFrom = Helper.GetText(rowDoc, "EmailFrom").ToLower();
                string emailTo = Helper.GetText(rowDoc, "EmailTo").ToLower();
                if (!string.IsNullOrWhiteSpace(Helper.GetText(rowDoc, "EmailBcc")))
                {
                    bcc = Helper.GetText(rowDoc, "EmailBcc").ToLower();
                }
                string subject = Helper.GetText(rowDoc, "EmailSubject");
                string body = Helper.GetText(rowDoc, "EmailBody");
                #region replace tags with row info
                #region sales info
                string salesCompany = Helper.GetCompanyName(Helper.GetInt(SalesRow, "Company"));
                string salesRowName = Helper.GetText(SalesRow, "Name");
                string salesRowJobTitle = Helper.GetText(SalesRow, "JobTitle");
                string salesRowPhone = Helper.GetText(SalesRow, "Phone");
                var t = !string.IsNullOrWhiteSpace(Helper.GetText(SalesRow, "EmailAddress")) ? Helper.GetText(SalesRow, "EmailAddress") : Helper.GetText(SalesRow, "Login");
                string salesRowEmailAddress =  t;
                #endregion
                // toAddress should be the companyinvoice email address not the salesman 
                emailTo = emailTo.ReplaceTagsToContent("<%SalesPersonEmail%>", Helper.GetText(SalesRow, "Login").ToLower());
                // The SalesPersonEmail tag in the recipient field uses the salesman's Login, while
                // the same tag in the body uses the EmailAddress-or-Login value, so the two can
                // differ.
                emailTo = emailTo.ReplaceTagsToContent("<%CompanyEmail%>", Helper.GetText(selectedCompanyRow, "Email").ToLower());
                subject = subject.ReplaceTagsToContent("<%CompanyName%>", Helper.GetText(selectedCompanyRow, "Name"));
                // The salesman's company name comes from the Company id on the salesman row.
                subject = subject.ReplaceTagsToContent("<%SalesPersonCompany%>", salesCompany);
                body = body.ReplaceTagsToContent("<%ContactPerson%>", Helper.GetText(selectedCompanyRow, "ContactPerson"));
                body = body.ReplaceTagsToContent("<%SalesPersonCompany%>", salesCompany);
                body = body.ReplaceTagsToContent("<%SalesPersonName%>", salesRowName);
                body = body.ReplaceTagsToContent("<%SalesPersonPhone%>", salesRowPhone);
                body = body.ReplaceTagsToContent("<%SalesPersonEmail%>", t.ToLower());
                // As in PrintConfirmation, a StandardSignature tag is replaced by the company
                // signature built from the salesman data.
                if (body.ContainsTag("<%StandardSignature%>"))
                {
                    body = body.ReplaceTagsToContent("<%StandardSignature%>", "");
                    body = Helper.GetEmailWithSignature(SignatureType.Company, 0, body, Helper.GetInt(SalesRow, "Company"), salesRowName, salesRowJobTitle, salesRowPhone, salesRowEmailAddress);
                }
                #endregion
                PrintJobParameters pjpPrintOffer = new PrintJobParameters();

                pjpPrintOffer.Title = Translation.GetTranslation("Print Offer");

                pjpPrintOffer.PrintJob = doctype.Key;
                pjpPrintOffer.ProgramName = "Offer";
                pjpPrintOffer.FileType = EnumPrintFileType.WordDoc;
                pjpPrintOffer.RecordIds = new int[] { Helper.GetInt(rowOrder, "Id") };
                pjpPrintOffer.From = emailFrom;
                pjpPrintOffer.To = emailTo;
                pjpPrintOffer.Subject = subject;
                pjpPrintOffer.Body = body;
                pjpPrintOffer.BCC = bcc;
                pjpPrintOffer.AttachmentFilePaths = new List<string> { attachmentFile };
                pjpPrintOffer.Company = Helper.GetInt(rowOrder, "Company");
                pjpPrintOffer.SignaturType = SignatureType.Company;
                // No salesman row is passed here, unlike PrintConfirmation.
                pjpPrintOffer.RowLogin = null;
                pjpPrintOffer.addSignatureToBody = false;
                pjpPrintOffer.addSignatureToHtmlBody = false;
                Helper.ShowSendMailForm(pjpPrintOffer);
            }
        }
        /// <summary>
        /// True when an order line uses the product of the operator's product group named Porto;
        /// false when the group or its product is missing.
        /// </summary>
        public bool IsPortoAvailable()
        {
            DataTable dtPortoGroup = MDIMain.GetDataTable(
                        "SELECT * FROM Productgroups WHERE Name = 'Porto' AND WLOperatorID = @wlo", "@wlo", Helper.loginResult.System.WLOperatorId);
            if (dtPortoGroup == null || dtPortoGroup.Rows.Count == 0)
                return false;
            // Only the first product of the group is checked; the group id is placed into the
            // filter text of Products.
            DataRow rowPortoProduct = Products.Select("ProductGroupID = " + dtPortoGroup.Rows[0]["ID"]?.ToString()).FirstOrDefault();
            if (rowPortoProduct == null)
                return false;
            int portProductID = (int)rowPortoProduct["Id"];
            foreach (DataRow row in OrderLines.Rows)
            {
                if (row.IsNull("ProductId") == false && (int)row["ProductId"] == portProductID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first commission group of the employee as group id, commission company id
        /// and the given flag, or null when the employee has none.
        /// </summary>
        private Tuple<int,int?,bool> GetEmployeeCommissionGroup(int employeeId, bool isSalesman)
        {
            DataTable dtCommissionGroups = MDIMain.GetDataTable(
                        "SELECT ProductCommisionGroupID, CommissionCompanyID FROM Employee_CommissionGroups WHERE EmployeeID = @EmployeeID", "@EmployeeID", employeeId);

            return dtCommissionGroups.AsEnumerable()
                                     .Select(p => Tuple.Create<int, int?, bool>(
                                             (int)p["ProductCommisionGroupID"],
                                             (int?)p["CommissionCompanyID"],
                                             isSalesman)).FirstOrDefault();
        }
        /// <summary>
        /// Works only when the order has no tasks yet. Lines are limited to products whose group
        /// has ProductGroupTasks for the operator, the generator returns new task rows, and each is
        /// stamped with the order and company before being added.
        /// </summary>
        public static DataTable GenerateOrderTaskTable(int Id, int Company, int OrderTypeId)
        {
            DataTable dtOrderTasks = MDIMain.GetDataset("OrderTasks,OrderId = @Id", "@Id", Id).Tables[0];
            if (dtOrderTasks.Rows.Count == 0)
            {
                string sqlArticle = "select * from OrderLines with(nolock) where orderId = @Id";
                sqlArticle += " and ProductId in (Select Id from Products with(nolock)  Where ProductGroupID in";
                sqlArticle += " (Select ProductGroupId from ProductGroupTasks with(nolock) Where WlOperatorId = @wlo))";
                DataTable dtOrderLines = MDIMain.GetDataTable(sqlArticle, "@Id", "@wlo", Id, Helper.loginResult.System.WLOperatorId);
                OrderTasksGenerator classOrderTaskGenerator =
                    new OrderTasksGenerator(
                        new jalvano.OrderTasksGenerators.OrderTasksParameters(dtOrderLines,OrderTypeId,null));
                var nextOrderTasks = classOrderTaskGenerator.GetNextOrderTasks(false, dtOrderLines, dtOrderTasks, -1);
                if (nextOrderTasks != null)
                {
                    foreach (DataRow next in nextOrderTasks)
                    {
                        next["OrderId"] = Id;
                        next["Company"] = Company;
                        dtOrderTasks.Rows.Add(next);
                    }
                    // A DataTable can belong to one DataSet only, so it is detached from the set
                    // GetDataset built, which lets the caller add it to ds.
                    dtOrderTasks.DataSet.Tables.Remove(dtOrderTasks);
                    return dtOrderTasks;
                }
            }
            // Null when tasks already exist or the generator returns none.
            return null;
        }
        /// <summary>
        /// Sets the customer's SalespersonID to the order's salesman only where none is set yet,
        /// written at once; an existing salesperson is never replaced.
        /// </summary>
        private void SetupCompanySalesMan()
        {
            int salesMan = (int)rowOrder["SalesMan"];

            // Setup company Salesman
            int updated = MDIMain.ExecuteNonQuery("update companies set SalespersonID = @salesman where Id = @company and SalespersonID  is null", "@salesman", "@company", salesMan, this.Company);
        }
        /// <summary>
        /// Loads this customer's commissions and the salesman's commission groups, then finds the
        /// template commissions of the salesman's commission company and offers to copy them onto
        /// the customer.
        /// </summary>
        private DataSet SetupComission()
        {
            int salesMan = (int)rowOrder["SalesMan"];
            var dataSet = MDIMain.GetDataset(
                "Commisions,Company=@company" +
                "|Employee_CommissionGroups,EmployeeID=@EmployeeID" +
                "|ProductCommisionDiscount" +
                "|Productgroups"
                , "@company", "@EmployeeID", this.Company, salesMan);
            if (dataSet.Tables["Employee_CommissionGroups"].Rows.Count > 0)
            {
                DataSet dsMyCommissions = null;

                // Only the first commission group row of the salesman is used.
                var myRow = dataSet.Tables["Employee_CommissionGroups"].Rows[0];

                // With an InvoiceCompany on the order, template rows for that invoice company are
                // preferred; when there are none, rows with no OrderInvoiceCompanyId are used.
                if (!rowOrder.IsNull("InvoiceCompany"))
                    dsMyCommissions = MDIMain.GetDataset(
                    "Commisions,Company=@company and OrderInvoiceCompanyId=@OrderInvoiceCompanyId", "@company",
                    "@OrderInvoiceCompanyId", myRow["CommissionCompanyID"],rowOrder["InvoiceCompany"]);

                if (dsMyCommissions == null || dsMyCommissions.Tables["Commisions"].Rows.Count == 0)
                {
                    dsMyCommissions = MDIMain.GetDataset(
                    "Commisions,Company=@company and OrderInvoiceCompanyId is null", "@company",
                    myRow["CommissionCompanyID"]);
                }

                // Nothing is changed when no template rows were found.
                if (dsMyCommissions.Tables["Commisions"].Rows.Count > 0)
                {
                    SetupCommission(selectedCompanyRow, dataSet, dsMyCommissions.Tables["Commisions"]);
                }
            }
            return dataSet;
        }
        /// <summary>
        /// Leaves matching commissions alone: equal row counts and every template row found by the
        /// five compared columns means no prompt. Otherwise it asks the user and, on Yes, replaces
        /// the customer's rows with copies of the template rows.
        /// </summary>
        private void SetupCommission(DataRow companyrow, DataSet dsCustomerCommissions, DataTable MyCommissisons)
        {
            DataTable dtCustomerCommissions = dsCustomerCommissions.Tables["Commisions"];
            string[] columns = new string[] { "CommisionCDR", "CommisionService", "CommisionMobile", "CommisionTracker", "InvoiceCompanyID" };
            if (dtCustomerCommissions.Rows.Count != MyCommissisons.Rows.Count || !IsContainRows(dtCustomerCommissions, MyCommissisons, columns))
            {
                bool bCopyCommisions = false;
                if (dtCustomerCommissions.Rows.Count > 0)
                {
                    // Yields the customer's id when an existing commission row belongs to this
                    // customer company, or 0 when none does, and only then is the replace prompt
                    // shown.
                    int company = dtCustomerCommissions.AsEnumerable()
                                             .Where(r => r.Field<int>("Company") == Helper.GetInt(companyrow, "Id"))
                                             .Select(r => r.Field<int>("Company")).FirstOrDefault();
                    if (company > 0)
                    {
                        // Both prompts default to No; only an explicit Yes copies anything.
                        if (RadMessageBox.Show("Vil du ændre provisionskunde?" + Environment.NewLine + "Er du i tvivl, tryk NEJ", Translation.GetTranslation("Kommissions tjek"), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            bCopyCommisions = true;
                        }
                    }
                }
                else if (dtCustomerCommissions.Rows.Count == 0)
                {
                    if (RadMessageBox.Show("Vil du oprette kommision?", "Kommissions tjek", MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        bCopyCommisions = true;
                    }

                }
                if (bCopyCommisions)
                {
                    // Existing rows are marked deleted, then each template row is copied with
                    // Company and Text taken from the customer row.
                    foreach (DataRow delrow in dtCustomerCommissions.Rows)
                    {
                        delrow.Delete();
                    }
                    foreach (DataRow myrow in MyCommissisons.Rows.Cast<DataRow>().ToArray())
                    {
                        DataRow newrow = dtCustomerCommissions.NewRow();
                        newrow["Company"] = companyrow["Id"];
                        newrow["Text"] = companyrow["Name"];
                        CopyRowValues(newrow, myrow, columns);
                        dtCustomerCommissions.Rows.Add(newrow);
                    }
                    // The saved table replaces the old one in the DataSet so the set holds the
                    // stored state.
                    var dtUpdated = MDIMain.SaveDataTable(dtCustomerCommissions);
                    dsCustomerCommissions.Tables.Remove(dtCustomerCommissions);
                    dsCustomerCommissions.Tables.Add(dtUpdated);
                }
            }
        }
        private void CopyRowValues(DataRow rownew, DataRow row, string[] columns)
        {
            foreach (string coloumn in columns)
            {
                rownew[coloumn] = row[coloumn];
            }
        }
        /// <summary>
        /// True when every template row has a match in dtCommission. Example: two template rows,
        /// one differing from every customer row in CommisionMobile, gives false and leads to the
        /// prompt.
        /// </summary>
        private bool IsContainRows(DataTable dtCommission, DataTable MyCommissisons, string[] columns)
        {
            foreach (DataRow myrow in MyCommissisons.Rows.Cast<DataRow>().ToArray())
            {
                if (!ContainsRow(dtCommission, myrow, columns))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares with Equals on the boxed values, so DBNull matches DBNull and values of
        /// different types, such as an int and a long 5, do not match.
        /// </summary>
        private bool ContainsRow(DataTable dtCustomerCommissions, DataRow rowsearch, string[] columns)
        {
            foreach (DataRow dr in dtCustomerCommissions.Rows)
            {
                bool bFoundRow = true;
                foreach (string coloumn in columns)
                {
                    if (!dr[coloumn].Equals(rowsearch[coloumn]))
                    {
                        bFoundRow = false;
                        break;
                    }
                }
                if (bFoundRow) return true;
            }
            return false;
        }

        /// <summary>
        /// Lists the distinct commission company ids linked to the order's salesman or co-salesman
        /// for this operator, at most 100.
        /// </summary>
        private DataTable GetCommsissionCompnay()
        {
            string sql = @"SELECT TOP(100) D.CommissionCompanyID FROM orders AS  A WITH (nolock)
                                                        JOIN Companies AS B (nolock) ON B.ID=A.Company 
                                                        JOIN Employee_CommissionGroups AS C (nolock)  ON C.EmployeeID=A.Salesman OR C.EmployeeID=A.CoSalesman
                                                        JOIN _Login_CommissionGroups AS D  (nolock) ON D.CommissionCompanyID=C.CommissionCompanyID OR D.CommissionCompanyID=C.CommissionCompanyID
                                                        WHERE A.ID=@OrderId
                                                        AND D.WLOperatorID=@wlo
                                                        GROUP BY D.CommissionCompanyID";
            var dataTable = MDIMain.GetDataTable(sql, "@OrderId", "@wlo", (int)rowOrder["Id"], Helper.loginResult.System.WLOperatorId);
            return dataTable;

        }
        /// <summary>
        /// Collects one login commission row per commission company of the order and writes them
        /// into dtCommisionTempCom by position.
        /// </summary>
        private void BaseLoginCommision(DataTable dtCommisionTempCom)
        {
            DataTable dtBaseLoginCommision = AddnewRow(0);
            DataTable tempoldCommissison = GetCommsissionCompnay();
            // Makes sure the target has an Int32 ProductCommisionGroupID column before rows are
            // written.
            CheckHasColoumn(dtCommisionTempCom, "ProductCommisionGroupID");
            GetBaseLoginCommision(tempoldCommissison, dtBaseLoginCommision);
            if (dtBaseLoginCommision.Rows.Count > 0)
            {
                CommisionNew(dtCommisionTempCom, dtBaseLoginCommision);
            }
        }

        private static void CheckHasColoumn(DataTable dtCommisionTempCom, string colName)
        {
            if (!dtCommisionTempCom.Columns.Contains(colName))
            {
                DataColumn colNew = new DataColumn(colName, typeof(Int32));
                dtCommisionTempCom.Columns.Add(colNew);
            }
        }

        /// <summary>
        /// For each commission company id reruns the join limited to it and takes its first row, so
        /// each id must give at least one row; values are written as text and converted by the
        /// column types.
        /// </summary>
        private void GetBaseLoginCommision(DataTable tempold,DataTable tempMainFind)
        {
            foreach (DataRow dr in tempold.Rows)
            {
                string sqlData = @"SELECT D.CommissionCompanyID , D.ProductCommisionGroupID ,D.Company FROM orders AS  A WITH (nolock)
                                                            JOIN Companies AS  B (nolock) ON B.ID=A.Company
                                                            JOIN Employee_CommissionGroups AS C  (nolock) ON C.EmployeeID=A.Salesman OR C.EmployeeID=A.CoSalesman
                                                            JOIN _Login_CommissionGroups AS D (nolock) ON D.CommissionCompanyID=C.CommissionCompanyID OR D.CommissionCompanyID=C.CommissionCompanyID
                                                            WHERE A.ID=@OrderId
                                                            AND D.CommissionCompanyID=@CommissionCompanyID
                                                            AND D.WLOperatorID=@wlo";
                DataTable dataTable = MDIMain.GetDataTable(sqlData, "@OrderId", "@CommissionCompanyID", "@wlo", (int)rowOrder["Id"], Helper.GetText(dr, "CommissionCompanyID"), Helper.loginResult.System.WLOperatorId);
                DataRow rownew = tempMainFind.NewRow();
                rownew["ProductCommisionGroupID"] = Helper.GetText(dataTable.Rows[0], "ProductCommisionGroupID");
                rownew["CommissionCompanyID"] = Helper.GetText(dataTable.Rows[0], "CommissionCompanyID");
                rownew["Company"] = Helper.GetText(dataTable.Rows[0], "Company");
                tempMainFind.Rows.Add(rownew);
            }
        }

        /// <summary>
        /// Overwrites by index when the target has at least as many rows as the source, otherwise
        /// appends. Example: target 1 row, source 2: i=0 appends, target has 2 rows, so i=1
        /// overwrites the appended row with source row 1.
        /// </summary>
        private static void CommisionNew(DataTable dtCommisionTempCom, DataTable tempMainFind)
        {
            for (int i = 0; i < tempMainFind.Rows.Count; i++)
            {
                if (dtCommisionTempCom.Rows.Count >= tempMainFind.Rows.Count)
                {
                    HasRowsame(dtCommisionTempCom, tempMainFind, i);
                }
                else
                {
                    HasRowNew(dtCommisionTempCom, tempMainFind, i);
                }
            }
        }

        /// <summary>
        /// Appends a row, moving CommissionCompanyID into the InvoiceCompanyID column.
        /// </summary>
        private static void HasRowNew(DataTable dtCommisionTempCom, DataTable tempMainFind, int i)
        {
            DataRow rowcom = dtCommisionTempCom.NewRow();
            DataRow rowfind = tempMainFind.Rows[i];
            rowcom["ProductCommisionGroupID"] = Helper.GetText(rowfind, "ProductCommisionGroupID");
            rowcom["InvoiceCompanyID"] = Helper.GetText(rowfind, "CommissionCompanyID");
            rowcom["Company"] = Helper.GetText(rowfind, "Company");
            dtCommisionTempCom.Rows.Add(rowcom);
        }
        /// <summary>
        /// Overwrites the target row at the same index with the same three values as HasRowNew.
        /// </summary>
        private static void HasRowsame(DataTable dtCommisionTempCom, DataTable tempMainFind, int i)
        {
            DataRow rowcom = dtCommisionTempCom.Rows[i];
            DataRow rowfind = tempMainFind.Rows[i];
            rowcom["ProductCommisionGroupID"] = Helper.GetText(rowfind, "ProductCommisionGroupID");
            rowcom["InvoiceCompanyID"] = Helper.GetText(rowfind, "CommissionCompanyID");
            rowcom["Company"] = Helper.GetText(rowfind, "Company");
        }

        /// <summary>
        /// Status 0 runs the join query whose result columns CommissionCompanyID,
        /// ProductCommisionGroupID and Company match what GetBaseLoginCommision fills; other status
        /// values run empty query text.
        /// </summary>
        private DataTable AddnewRow(int status)
        {
            string sql = "";
            switch (status)
            {
                case 0:
                    sql = string.Format(@" SELECT D.CommissionCompanyID , D.ProductCommisionGroupID ,D.Company FROM orders AS  A WITH (nolock)
                                                        JOIN Companies AS B (nolock) ON B.ID=A.Company
                                                        JOIN Employee_CommissionGroups AS C (nolock) ON C.EmployeeID=A.Salesman OR C.EmployeeID=A.CoSalesman
                                                        JOIN _Login_CommissionGroups AS D (nolock) ON D.CommissionCompanyID=C.CommissionCompanyID OR D.CommissionCompanyID=C.CommissionCompanyID
                                                        WHERE A.ID='{0}'
                                                        AND D.CommissionCompanyID='{1}'
                                                        AND D.WLOperatorID='{2}'", 1, 1, 1);
                    break;
                case 1:
                    sql = string.Format(@"");
                    break;
                default:
                    break;
            }
            DataTable dataTable = MDIMain.GetDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// For each line of a product flagged CreateFinancials it looks for this company's
        /// financial row with the line's text. No row makes a new line; a row with the same fee
        /// gets the quantity added to Count; a row with another fee makes a new line. Each change
        /// is saved per line, then CreateDefaultData runs once.
        /// </summary>
        internal void CreateFinancials()
        {
            // Test if financial line exists and update values        
            string sql = @" SELECT f.Id FinanceId, o.ProductId, o.Description, o.MonthlyFee, p.MonthlyCost, o.Quantity, o.MonthlyFeeDiscount, o.isPercentageMonthlyFeeDiscount, f.Company, o.OrderID FROM OrderLines o WITH (NOLOCK)
                            INNER JOIN Products   p WITH (NOLOCK) ON p.Id = o.productId AND p.CreateFinancials = 1
                            LEFT  JOIN Financials f WITH (NOLOCK) ON f.ProductId = p.Id AND f.Company = @Company AND o.Description + ' - ordre '+ CAST(o.OrderID as varchar(50)) = f.text
                            WHERE o.OrderId = @OrderId";
            DataTable dt = MDIMain.GetDataTable(sql, "@OrderId", "@Company", this.Id, this.Company);
            DataTable dtFinancial = null;
            foreach (DataRow row in dt.Rows)
            {
                // Reset per line so only the table built for this line is saved.
                dtFinancial = null;
                if (row.IsNull("FinanceId"))
                {
                    dtFinancial = CreateFinancialLine(row, dtFinancial);
                }
                else
                {
                    string sql2 = @" SELECT f.Id FinanceId, o.ProductId, p.Description, o.MonthlyFee, p.MonthlyCost, o.Quantity, o.MonthlyFeeDiscount, o.isPercentageMonthlyFeeDiscount FROM OrderLines o WITH (NOLOCK)
                                                    INNER JOIN Products   p WITH (NOLOCK) ON p.Id = o.productId AND p.CreateFinancials = 1
                                                    INNER JOIN Financials f WITH (NOLOCK) ON f.ProductId = p.Id AND f.Company = @Company
                                                    WHERE f.ID=@FinanceID AND f.fee=@MonthlyFee AND f.text=@Description AND  o.OrderId = @OrderId";
                    // The text is the line Description plus " - ordre " and the order id. Example:
                    // "Router" on order 1234 gives "Router - ordre 1234".
                    DataTable temp = MDIMain.GetDataTable(sql2, "@FinanceID", "@MonthlyFee", "@Description", "@Company", "@OrderId", row["FinanceID"], row["MonthlyFee"], row["Description"]?.ToString() + " - ordre " + row["OrderID"]?.ToString(), row["Company"], row["OrderID"]);
                    if (temp.Rows.Count > 0)
                    {
                        string sqlFinancial = "SELECT * FROM Financials (NOLOCK) WHERE ID=@FinanceID";
                        dtFinancial = MDIMain.GetDataTable(sqlFinancial, "@FinanceID", row["FinanceID"]);
                        if (dtFinancial.Rows.Count > 0)
                            dtFinancial.Rows[0]["Count"] = Helper.GetInt(dtFinancial.Rows[0], "Count") + Helper.GetDecimal(row, "Quantity");
                    }
                    else
                    {
                        dtFinancial = CreateFinancialLine(row, dtFinancial);
                    }
                }
                if (dtFinancial != null)
                {
                    MDIMain.SaveDataTable(dtFinancial);
                }
            }
            // Called once after all lines with the company and the logged-in user's login.
            MDIMain.ExecuteStored("CreateDefaultData", "@Company", "@LastEditUser", this.Company, Helper.loginResult.UserLogin.Login);
        }
        /// <summary>
        /// Builds one financial row from an order line, creating an empty Financials-shaped table
        /// when none is given; Company and InvoiceCompanyID are both the order's company.
        /// </summary>
        private DataTable CreateFinancialLine(DataRow row, DataTable dtFinancial)
        {
            if (dtFinancial == null)
                dtFinancial = MDIMain.GetDataTable("SELECT TOP 0 * FROM Financials (NOLOCK)");
            DataRow rowFinancial = dtFinancial.NewRow();
            rowFinancial["ProductId"] = row["ProductId"];
            rowFinancial["Company"] = this.Company;
            rowFinancial["Text"] = row["Description"]?.ToString() + " - ordre " + row["OrderID"]?.ToString();
            rowFinancial["Fee"] = row["MonthlyFee"];
            rowFinancial["Count"] = row["Quantity"];
            rowFinancial["InvoiceCompanyID"] = this.Company;
            rowFinancial["Cost"] = row["MonthlyCost"];
            // A percentage discount is kept as is; an amount is converted to a percent of quantity
            // times fee. Example: Quantity 2, MonthlyFee 50, discount 30 gives 30 / 100 * 100 =
            // 30.
            if (Helper.GetBool(row, "isPercentageMonthlyFeeDiscount"))
            {
                rowFinancial["DiscountPct"] = Helper.GetDecimal(row, "MonthlyFeeDiscount");
            }
            else
            {
                decimal discount = Helper.GetDecimal(row, "MonthlyFeeDiscount");
                decimal fee = Helper.GetDecimal(row, "MonthlyFee");
                decimal quantity = Helper.GetDecimal(row, "Quantity");
                // A fee of 0 or below stores 0 percent.
                if (fee > 0)
                {
                    rowFinancial["DiscountPct"] = discount / (quantity * fee) * 100;
                }
                else
                {
                    rowFinancial["DiscountPct"] = 0;
                }
            }
            dtFinancial.Rows.Add(rowFinancial);
            return dtFinancial;
        }
        /// <summary>
        /// For a leasing order with a LeasingDuration, builds and saves one financial row with
        /// Count 1, no discount and the computed monthly leasing fee; returns the saved table, or
        /// null without leasing.
        /// </summary>
        private DataTable CreateLeasingFinancials()
        {
            DataTable dtFinancial = null;
            if (Helper.GetBool(rowOrder, "Leasing") && !string.IsNullOrWhiteSpace(Helper.GetText(rowOrder, "LeasingDuration")))
            {
                DataTable dtWLOperators = MDIMain.GetDataTable(
                        "SELECT FinancialText FROM PBXCommon.dbo.WLOperators WHERE ID = @wlo", "@wlo", Helper.loginResult.System.WLOperatorId);
                if (dtFinancial == null)
                    dtFinancial = MDIMain.GetDataTable("SELECT TOP 0 * FROM Financials (NOLOCK)");
                DataRow rowFinancial = dtFinancial.NewRow();
                rowFinancial["Company"] = this.Company;
                rowFinancial["Count"] = 1;
                rowFinancial["InvoiceCompanyID"] = this.Company;
                rowFinancial["DiscountPct"] = 0;
                if (!string.IsNullOrWhiteSpace(Helper.GetText(dtWLOperators.Rows[0], "FinancialText")))
                {
                    // Text is set only when the operator has a FinancialText, with the ordernumber
                    // tag replaced by the order id; otherwise Text stays unset.
                    rowFinancial["Text"] = Helper.GetText(dtWLOperators.Rows[0], "FinancialText").Replace("<%ordernumber%>", rowOrder["ID"].ToString());
                }
                // The double fee is stored as its string form and converted by the Fee column.
                rowFinancial["Fee"] = CalculateLeasingPrice(rowOrder).ToString();
                dtFinancial.Rows.Add(rowFinancial);
            }
            // The leasing line is saved at once so the invoice created next includes it.
            return dtFinancial != null ? MDIMain.SaveDataTable(dtFinancial) : null;
        }

        /// <summary>
        /// Sums the line totals with the same discount rule as PriceTotal, then applies the
        /// Leasing36 rate of the salesman's company, scaled by duration.
        /// </summary>
        private double CalculateLeasingPrice(DataRow orderRow)
        {
            int leasingDuration = Helper.GetInt(orderRow, "LeasingDuration");

            //Calculate total orderprice in focused currency
            double totalPrice = 0.0;

            foreach (DataRow row in OrderLines.Rows)
            {
                // Calulate price discount
                #region variables
                decimal Quantity = 0;
                double Price = 0;
                double Discount = 0;
                #endregion
                Quantity = Helper.GetDecimal(row, "Quantity");
                Price = Convert.ToDouble(Helper.GetText(row, "Price"));

                if (!string.IsNullOrWhiteSpace(Helper.GetText(row, "Discount")))
                {
                    Discount = Convert.ToDouble(Helper.GetText(row, "Discount"));
                }

                if (Helper.GetBool(row, "isPercentageDiscount"))
                {
                    // Example: Quantity 2, Price 100, Discount 10 percent adds 180; as an amount
                    // it adds 190.
                    totalPrice += (double)(double)Quantity * Price - (double)(double)Quantity * Price * Discount / 100.0;
                }
                else
                {
                    totalPrice += (double)(double)Quantity * Price - Discount;
                }
            }

            //si) Hent afgiftssats fra virksomheden der sælger ordren. Hvis ikke sælgeren findes, tages den bruger, der er logget ind.
            DataRow salesman = null;
            // The rate comes from the salesman's company, or from the logged-in user's when the
            // order has no salesman or the employee is missing.
            if (!orderRow.IsNull("Salesman"))
            {
                DataTable dtSalesMan = MDIMain.GetDataTable(
                    "SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @salesmanId", "@salesmanId", Helper.GetInt(orderRow, "Salesman"));
                if (dtSalesMan.Rows.Count > 0)
                {
                    salesman = dtSalesMan.Rows[0];
                }
            }
            if (salesman == null)
            {
                DataTable dtUser = MDIMain.GetDataTable(
                    "SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @userId", "@userId", Helper.loginResult.UserLogin.ID);
                salesman = dtUser.Rows[0];
            }
            int companyId = Helper.GetInt(salesman, "Company");

            //Hent virksomhedsdata
            DataTable dtCompany = MDIMain.GetDataTable(
                "SELECT c.* FROM Companies c with (nolock) WHERE c.[ID] = @companyId", "@companyId", companyId);
            DataRow companyData = dtCompany.Rows[0];
            int WLOperatorID = Helper.GetInt(companyData, "WLOperatorID");
            //// hent afgifts sats fra den givne virksomhed
            string sql = "SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] = @companyId AND s.WLOperatorID = @wloperatorId";
            DataTable dtGetCopmany = MDIMain.GetDataTable(
                sql, "@companyId", "@wloperatorId", companyId, WLOperatorID);
            DataRow rowsetup = null;
            if (dtGetCopmany.Rows.Count > 0)
            {
                rowsetup = dtGetCopmany.Rows[0];
            }
            // Without a setup row for that company, the operator's default row with no Company is
            // used, which must exist.
            if (rowsetup == null)
            {
                string sqlLeasing = "SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] IS NULL AND s.WLOperatorID = @wloperatorId";
                DataTable dtGetLeasing = MDIMain.GetDataTable(sqlLeasing, "@wloperatorId", WLOperatorID);
                rowsetup = dtGetLeasing.Rows[0];
            }
            decimal leasingAmount = Helper.GetDecimal(rowsetup, "Leasing36");

            //d) Beregnet pris i dkk
            double monthlyFee = totalPrice * (((double)leasingAmount / 100.0) / (double)leasingDuration * 36.0);

            return monthlyFee;

        }

        /// <summary>
        /// Asks a database function for the order; when it returns false a message is shown and
        /// false is returned.
        /// </summary>
        public bool CheckAllDeliveryNotesPrinted(int orderId)
        {
            //checks if all deliverynotes connected to this orderid have been printed.
            var result = (bool)MDIMain.ExecuteScalar("SELECT dbo.AreAllDeliveryNotesPrinted(@OrderId);", "@OrderId", orderId);
            
            if (!result)
            {
                string message = Translation.GetTranslation("Can't invoice the order since all deliverynotes have not been printed.");
                RadMessageBox.Show(message, Translation.GetTranslation("Orders"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }

            return result;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; it returns silently when the order is
        /// not flagged for delivery notes or a warehouse call fails.
        /// </summary>
        public async void CreateNewDeliveryNote()
        {
            if (rowOrder["ShouldCreateDeliveryNote"] == DBNull.Value || Convert.ToBoolean(rowOrder["ShouldCreateDeliveryNote"]) == false) return;

            DeliveryNoteDTO deliveryNoteDTO = new();
            deliveryNoteDTO.OrderId = int.Parse(rowOrder["Id"].ToString());
            deliveryNoteDTO.WLOperatorId = Helper.WLOperatorID;
            deliveryNoteDTO.GeneratedTalderexOrder = true;

            // Prompts for a location only while none is stored; the dialog's choice is kept in
            // locationId.
            if (locationId == 0)
            {
                var locations = await warehouseClient.GetLocations(Helper.WLOperatorID);
                if (!locations.Success) return;
                frmSelectlocation frm = new frmSelectlocation(locations.Data, locationId);
                frm.ShowDialog();
                locationId = frm.locationId;
            }
            deliveryNoteDTO.LocationId = locationId;

            deliveryNoteDTO.Details = new List<DeliveryDetailDTO>();
            deliveryNoteDTO.Lines = new List<DeliveryLineDTO>();

            // Only order lines whose ProductID is in the operator's non-unique product list become
            // delivery lines.
            var nonUniqueProductsResponse = await warehouseClient.GetAllNoUniqueProducts(Helper.WLOperatorID);
            if (!nonUniqueProductsResponse.Success) return;
            var productsWithOrderId = OrderLines.AsEnumerable()
                .Join(
                    nonUniqueProductsResponse.Data,
                    orderLine => orderLine.Field<int>("ProductID"),
                    product => product.Id,
                    (orderLine, _) => orderLine 
                );

            foreach (var orderLine in productsWithOrderId)
            {
                DeliveryLineDTO deliveryLine = new()
                {
                    ProductID = orderLine.Field<int>("ProductID"),
                    OrderProductId = orderLine.Field<int>("ProductID"),
                    OrderLineId = orderLine.Field<int>("ID"),
                    Quantity = (int)decimal.Parse(orderLine.Field<decimal>("Quantity").ToString())
                };
                deliveryNoteDTO.Lines.Add(deliveryLine);
            }
            await warehouseClient.CreateDeliveryNote(Helper.WLOperatorID, deliveryNoteDTO);
        }

        /// <summary>
        /// Asks the warehouse service to delete every delivery note of this order; on failure all
        /// error messages are shown one per line and false is returned.
        /// </summary>
        public async Task<bool> DeleteDeliveryNotes()
        {
            var response = await warehouseClient.DeleteDelivertNotes(Helper.WLOperatorID, Id);

            if (!response.Success)
            {
                string errorMessage = "";
                foreach (var e in response.Errors)
                {
                    errorMessage += e.Message + Environment.NewLine;
                }
                RadMessageBox.Show(errorMessage, Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }
    }
}
