/*
 * Drives the ribbon of the order screen. It shows or hides commands for the selected order row,
 * sends each clicked command to its handler, and runs the order lifecycle (confirm, approve,
 * invoice, undo, delete) along with label, offer, fiber contract and delivery note output. The
 * constructor resolves two services from the container and loads the parcel providers, so later
 * row changes can toggle one "label <provider>" command per provider. OnSelectedRowChanged first
 * sets a hidden baseline and then enables commands by order state and employee function. OnCommand
 * lower-cases the command name and dispatches it. The isSameUserChanged flag is passed to the
 * other-user change check and copied onto the order form before form-driven actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Linq;
using static jalvoTra.DocumentGenerator.DocumentCommon;
using DocumentHelper;
using WebOrderModel;
using Autofac;
using ApiClients.CustomerServiceAPI;

namespace jalvano.RibbonClasses
{
  /// <summary>
  /// Ribbon handler for orders; it works on the base class's SelectedRow, RadProgram and buttons,
  /// so most handlers assume a row is selected.
  /// </summary>
  public class Orders : jalvoTra.RibbonClasses.RibbonClass
  {

    /// <summary>
    /// Used only to stamp the customer's data protection date after a confirmation prints
    /// successfully.
    /// </summary>
    private readonly ICustomerServiceClient customerService;
    /// <summary>
    /// Looks up contracts before confirm and delete, and marks a contract confirmed after a
    /// contract order is confirmed.
    /// </summary>
    private readonly CustomerContracts.Services.ICustomerContractsService customerContractsService;
    /// <summary>
    /// Starts false and is set true only when the Parcel Label split button is clicked; nothing
    /// here resets it. It feeds RFrmOrder.IsOrderChangedByOtherUser and is copied to the order form
    /// before delivery notes and scans.
    /// </summary>
    bool isSameUserChanged = false;
    public Orders()
    {
      // Services come from the shared container rather than from constructor parameters, so the
      // container must be configured before this ribbon is built.
      this.customerService = jalvoTra.IOC.diContainer.Resolve<ICustomerServiceClient>();
      this.customerContractsService = jalvoTra.IOC.diContainer.Resolve<CustomerContracts.Services.ICustomerContractsService>();
      // Field initializers run before the constructor body, so parcelProviders already exists when
      // it is cleared and filled here.
      SetAvailableParcelProviders ();
    }
    /// <summary>
    /// Provider names available to the current operator, as stored in the database.
    /// EnablePrintLabelButtons toggles only these.
    /// </summary>
    List<string> parcelProviders = new List<string>();
    /// <summary>
    /// Lower-cased name of the provider flagged IsDefaultProvider. It becomes null when no
    /// available provider has that flag.
    /// </summary>
    string defaultProvider = "";

    /// <summary>
    /// Runs on every row change. Every command below is first set to a baseline, so no state from
    /// the previous row carries over.
    /// </summary>
    public override void OnSelectedRowChanged()
    {
      var isContract = false;

      if (this.SelectedRow != null)
      {
        // A DBNull or unparsable IsContract leaves isContract false. With no row, every
        // row-dependent command keeps its hidden baseline.
        bool.TryParse(this.SelectedRow["IsContract"]?.ToString(), out isContract);
      }

      // Depends only on the user's functions, not on the row, so the offer PDF and offer list
      // commands show even with no row selected.
      bool createOfferButtonsVisibility = jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.CreateOffer);
     
      // Baseline: lifecycle and document commands are hidden, while offer, ScanEAN and
      // scanuniqueids are always shown.
      this.SetCommandVisibility("confirm", false);
      this.SetCommandVisibility("approve", false);
      this.SetCommandVisibility("undo", false);
      this.SetCommandVisibility("invoice", false);
      this.SetCommandVisibility("confirmation", false);
      this.SetCommandVisibility("delivery", false);
      this.SetCommandVisibility("offer", true);
      // Task re-creation is offered only for a confirmed order that is not a contract. The null
      // check comes first so IsNull is never called without a row.
      this.SetCommandVisibility("ReCreateTasks", this.SelectedRow != null && !this.SelectedRow.IsNull("OrderConfirmed") && !isContract);
      this.SetCommandVisibility("fibercontract", false);
      this.SetCommandVisibility("delete", false);
      this.SetCommandVisibility("CreateOfferPDF", createOfferButtonsVisibility);
      this.SetCommandVisibility("ShowOffers", createOfferButtonsVisibility);
      this.SetCommandVisibility("ScanEAN", true);
      this.SetCommandVisibility("scanuniqueids", true);
      // Label printing is allowed only for a confirmed, not yet invoiced order in a company that
      // is not closed.
      this.EnablePrintLabelButtons(this.SelectedRow != null && !jalvoTra.Helper.company.isClosed && !this.SelectedRow.IsNull("OrderConfirmed") && this.SelectedRow.IsNull("InvoiceDate"));

      // The toggle is synced to the current LegacyTelerikMode each time and then hidden. The key
      // check skips this when no such button was registered.
      if (this.buttons.ContainsKey("enablelegacyprinter"))
      {
        if (jalvoTra.DocumentGenerator.DocumentCommon.LegacyTelerikMode)
        {
          ((RadToggleButtonElement)this.buttons["enablelegacyprinter"]).ToggleState = 
              Telerik.WinControls.Enumerations.ToggleState.On;
        }
        else
        {
          ((RadToggleButtonElement)this.buttons["enablelegacyprinter"]).ToggleState =
            Telerik.WinControls.Enumerations.ToggleState.Off;
        }   
      }
      
      this.SetCommandVisibility("enablelegacyprinter", false);

      // Everything below needs a row and an open company. Otherwise only the baseline set above
      // applies.
      if (this.SelectedRow != null && !jalvoTra.Helper.company.isClosed)
      {
        this.SetCommandVisibility("confirmation", !this.SelectedRow.IsNull("OrderConfirmed"));
        this.SetCommandVisibility("delivery", !this.SelectedRow.IsNull("OrderConfirmed"));
        // Confirm needs a row that is already saved (not Added) and has no order date yet.
        this.SetCommandVisibility("confirm", this.SelectedRow.RowState != DataRowState.Added && this.SelectedRow.IsNull("orderdate"));
        this.SetCommandVisibility("fibercontract", !this.SelectedRow.IsNull("OrderConfirmed"));
        // The chain follows the lifecycle: no order date, then dated but unconfirmed, then
        // confirmed but not invoiced, then invoiced. An undated order only gets the confirm
        // command set above.
        if (this.SelectedRow.IsNull("orderdate"))
        {
          // Do nothing here
        }
        else if (this.SelectedRow.IsNull("OrderConfirmed"))
        {
          // Approve is shown to users holding either Printconfirmation or DebtMasterAdministrator.
          this.SetCommandVisibility("approve", jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Printconfirmation) ||
                                               jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.DebtMasterAdministrator));
          if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Printconfirmation))
          {
            // Undo before invoicing needs both Printconfirmation and Orders.
            this.SetCommandVisibility("undo", jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Orders));
          }
        }
        else if (this.SelectedRow.IsNull("Invoicedate"))
        {
          // Invoice shows for Printconfirmation or Invoice users once the order is confirmed and
          // not invoiced.
          if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Printconfirmation) ||
              jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Invoice))
          {
            this.SetCommandVisibility("invoice", true);            
          }

          if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Printconfirmation))
          {
            this.SetCommandVisibility("undo", jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.Orders));                     
          }   
        }
        else if (!this.SelectedRow.IsNull("Invoicedate"))
        {
          // This branch is reached only when Invoicedate is set, so undoing an invoice needs
          // UndoInvoice.
          this.SetCommandVisibility("undo", jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.UndoInvoice));
        }
        // Delete visibility depends only on DeleteInvoices, not on the order state. DeleteOrder
        // checks the state itself.
        this.SetCommandVisibility("delete", jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.DeleteInvoices));
        // UndoInvoice users get the invoice command for any confirmed, dated order. It turns red
        // when already invoiced, and ResetValue restores the themed color so the red does not stay
        // when an uninvoiced row is selected next.
        if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.UndoInvoice) &&
          !this.SelectedRow.IsNull("OrderConfirmed") && !this.SelectedRow.IsNull("Orderdate"))
        {
          this.SetCommandVisibility("invoice", true);
          if (!this.SelectedRow.IsNull("Invoicedate"))
            this.buttons["invoice"].ForeColor = System.Drawing.Color.Red;
          else
            this.buttons["invoice"].ResetValue(Telerik.WinControls.VisualElement.ForeColorProperty);
        }
      }
    }

    /// <summary>
    /// Only the "Parcel Label" split button is handled. It prints exactly one label with the
    /// default provider and skips the quantity dialog used by the "label &lt;provider&gt;"
    /// commands.
    /// </summary>
    public override void OnSplitButtonClicked(string dropdownbuttonname)
    {
      if (dropdownbuttonname == "Parcel Label")
      {
        // Set before printing so the other-user change check inside OnPrintBarcode already sees
        // it.
        this.isSameUserChanged = true;
        this.OnPrintBarcode(defaultProvider, false);
      }
    }

    /// <summary>
    /// Toggles only providers available to this operator. Commands for other providers keep the
    /// state set in SetAvailableParcelProviders.
    /// </summary>
    private void EnablePrintLabelButtons(bool enable)
    {
      foreach(string provider in parcelProviders) {
        this.SetCommandVisibility("label " + provider, enable);
      }
    }

    /// <summary>
    /// Builds the provider list once per ribbon instance. Available providers are hidden with a
    /// third argument of false and all other known providers with true, so each "label
    /// &lt;name&gt;" command is set up before the first row change.
    /// </summary>
    private void SetAvailableParcelProviders ()
    {
      parcelProviders.Clear();
      DataTable dt = jalvoTra.MDIMain.GetDataTable(@"   SELECT pp.ID, pp.Name, ppa.IsDefaultProvider 
                    FROM ParcelProvidersAvailable as ppa 
                    JOIN ParcelProviders as pp on ppa.ParcelProviderID = pp.ID 
                    WHERE WhitelabelID = @whitelabelid", "@whitelabelid", jalvoTra.Helper.loginResult.System.WLOperatorId.ToString());
      // Lazy query over dt. It is enumerated by the loop below, after defaultProvider has been
      // read from the same table.
      EnumerableRowCollection<string> availableProviders = dt.AsEnumerable().Select(x => x.Field<string>("Name"));
      // Lower-cased to match OnCommand, which lower-cases the whole command, so both print paths
      // pass the provider name in lower case.
      defaultProvider = dt.AsEnumerable().Where(x => x.Field<bool>("IsDefaultProvider")).Select(x => x.Field<string>("Name").ToLower()).FirstOrDefault();
      // Reads every provider without an operator filter, so the loop below can find those this
      // operator lacks.
      var allProviders = jalvoTra.MDIMain.GetDataTable("SELECT Name, ID FROM [PBXCommon].[dbo].ParcelProviders")
        .AsEnumerable().Select(x => x.Field<string>("Name")).ToList();

      foreach (string s in availableProviders)
      {
        parcelProviders.Add(s);
        this.SetCommandVisibility("label " + s, false, false);
      }

      foreach (string s in allProviders)
      {
        string providerName = "label " + s;
        // Compares the raw names case-sensitively against the names from the first query.
        if (!parcelProviders.Contains(s))
        {
          this.SetCommandVisibility(providerName, false, true);
        }
      }
    }

    /// <summary>
    /// Returning true makes the base class use CustomSearchFilter below.
    /// </summary>
    public override bool HasCustomSearch { get { return true; } }

    /// <summary>
    /// Matches orders of the given operator and company that have at least one order line whose
    /// Description contains the search text. Orders without lines drop out because the WHERE clause
    /// tests the line description. The alias l and the three parameters come from the query the
    /// caller builds.
    /// </summary>
    public override string CustomSearchFilter
    {
      get
      {
        return @"l.Id in ( select Orders.Id from Orders with (nolock) 

                        left join Orderlines with (nolock) on Orderlines.OrderId = Orders.Id
                        left join Companies c with (nolock) on c.Id = Orders.Company
                        where  c.WLOperatorID = @wloperator and c.Id = @Company and Orderlines.[Description] like '%' + @customsearchforlike + '%' 

                        )";
      }
    }
    /// <summary>
    /// Dispatches on the trimmed, lower-cased command, and the first matching branch wins.
    /// FindByOrderId is tested on the raw text, ignoring case.
    /// </summary>
    public override void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
    {
      string cmd = command.Command.ToLower().Trim();
      if (command.Command.Equals("FindByOrderId", StringComparison.InvariantCultureIgnoreCase))
      {
        // An empty or non-numeric answer fails the parse below, and nothing happens.
        string id = jalvoTra.frmInputBox.ShowInputForm(Translations.Translation.GetTranslation("Find Order By Id"), Translations.Translation.GetTranslation("Order Id"), "");
        int OrderId = 0;
        if (int.TryParse(id, out OrderId))
        {
          // Counts the order only when its company belongs to the logged-in operator. Ids from
          // other operators, or ids that do not exist, silently open nothing.
          int orderCount = Convert.ToInt32(jalvoTra.MDIMain.ExecuteScalar($"select count(*) from Orders o with (nolock) inner join companies c on c.Id = o.Company where o.Id = {OrderId} and c.WLOperatorID = {jalvoTra.Helper.loginResult.System.WLOperatorId.ToString()}"));
          if (orderCount > 0)
          {
            RFrmOrder newOrderForm = new RFrmOrder();
            newOrderForm.Program = this.RadProgram.program;
            newOrderForm.SelectedRowId = OrderId;
            jalvoTra.RadMain.Instance.OpenForm(this.RadProgram.program, newOrderForm);
          }

        }
      }
      else if (cmd == "wizard")
      {
        this.OnWizard();
      }
      else if (cmd == "recreatetasks")
      {

        this.OnReCreateTasks();
      }
      else if (cmd == "confirm" || cmd == "approve" || cmd == "undo" || cmd == "invoice")
      {
        // command.Name drives the prompts and the "confirm"/"invoice"/"undo" name checks. The raw
        // command.Command is what OnConfirm compares, case-sensitively, with "undo".
        this.OnConfirm(command.Name, command.Command, this.SelectedRow);
      }
      else if (cmd.Contains("label"))
      {
        // The provider is the second space-separated word, so "Label Ab Cd" becomes "ab". A
        // command with no space throws IndexOutOfRangeException.
        string providerName = cmd.Split(' ')[1];
        this.OnPrintBarcode(providerName, true);
      }
      else if (cmd == "offer")
      {
        this.OnPrintOffer();
      }
      else if (cmd == "fibercontract")
      {
        this.OnPrintFiberContract(jalvoTra.EnumERPDocument.FiberContract);
      }
      else if (cmd == "confirmation")
      {
        // Prints the confirmation directly, without the rollback handling used after approval.
        OrderModel order = CreateOrderModel((int)this.SelectedRow["Id"]);
        order.PrintConfirmation();
      }
      else if (cmd == "delivery")
      {
        this.OnPrintDeliveryNote();
      }
      else if (cmd == "reverse")
      {
        // Opens a new order form as a reverse of the selected order, which is passed both as the
        // credit reference and as the row to load. The finally block restores the cursor even if
        // opening throws.
        try
        {
          this.RadProgram.MdiChild.Cursor = Cursors.WaitCursor;

          RFrmOrder newform = new RFrmOrder();
          newform.IsReverseOrder = true;
          newform.CreditOrderReferenceID = (int)this.SelectedRow["Id"];
          newform.EnableWizard = false;
          newform.SelectedRowId = (int)this.SelectedRow["Id"];
          newform.Program = this.RadProgram.program;
          // Falls back to a standalone window when no main shell instance exists.
          if (jalvoTra.RadMain.Instance != null)
          {
            jalvoTra.RadMain.Instance.OpenForm(this.RadProgram.program, newform);
          }
          else
          {
            newform.Show();
          }
        }
        finally
        {
          this.RadProgram.MdiChild.Cursor = Cursors.Default;
        }
      }
      else if (cmd == "delete")
      {
        this.DeleteOrder();
      }
      else if (cmd == "enablelegacyprinter")
      {
        // The click has already flipped the toggle, so its new state becomes the global legacy
        // mode. OnSelectedRowChanged mirrors it back onto the button.
        jalvoTra.DocumentGenerator.DocumentCommon.LegacyTelerikMode = 
          ((RadToggleButtonElement)this.buttons["enablelegacyprinter"]).ToggleState == 
          Telerik.WinControls.Enumerations.ToggleState.On;
      }
      else if (cmd == "showoffers")
      {
        this.ShowOffers();
      }
      else if (cmd == "createofferpdf")
      {
        this.CreateOfferPDF();
      }
      else if (cmd == "scanean")
      {
        this.ScanEan();
      }
      else if (cmd == "scanuniqueids")
      {
        this.ScanUniqueIds();
      }

    }

    /// <summary>
    /// Every OrderModel here is built from an order id with the translated "Order" caption.
    /// </summary>
    private OrderModel CreateOrderModel(int id)
    {
      return new OrderModel(id, Translations.Translation.GetTranslation("Order"));
    }

    /// <summary>
    /// Deletes the order's tasks and regenerates them. Delivered orders are skipped, the prompt
    /// defaults to No, and contract orders return after the prompt without deleting anything.
    /// </summary>
    private void OnReCreateTasks()
    {
      if (this.SelectedRow != null)
      {
        if ((int)this.SelectedRow["OrderStatus"] != (int)OrderStatus.Delivered)
        {
          if (Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Do you want to reset tasks for ") + jalvoTra.Helper.GetCompanyName((int)this.SelectedRow["Company"]),
            this.RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
          {
            var isContract = (bool?)this.SelectedRow["IsContract"];
            if (isContract.HasValue && isContract.Value) return;

            // The delete runs before CreateTasks, so if generation yields no table the order is
            // left with no tasks.
            jalvoTra.MDIMain.ExecuteNonQuery("Delete ordertasks where OrderId = " + this.SelectedRow["Id"].ToString());
            this.CreateTasks();
          }
        }
      }
    }

    /// <summary>
    /// Returns false when there is no row, no grid, or the grid is not bound to a DataTable. When
    /// another user changed the order it shows the standard message and returns true.
    /// </summary>
    private bool IsOrderChangedByOtherUser()
    {
      if (this.SelectedRow != null && this.RadProgram.MdiChild.RadGrid != null)
      {
        DataTable sourceTable = this.RadProgram.MdiChild.RadGrid.DataSource as DataTable;
        if (sourceTable == null) return false;
        if (RFrmOrder.IsOrderChangedByOtherUser(this.SelectedRow, sourceTable, isSameUserChanged))
        {
          RFrmOrder.ShowOrderChangedByOtherUserMsg(this.RadProgram.MdiChild.Text);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Checks for concurrent edits, saves pending changes, requires porto on the order, warns if a
    /// label was already printed, asks for a count when multiLabel is true, and then prints.
    /// </summary>
    private void OnPrintBarcode(string provider, bool multiLabel)
    {
      try
      {
        if (IsOrderChangedByOtherUser())
        {
          return;
        }

        if (this.RadProgram.MdiChild.HasChanges)
        {
          this.RadProgram.MdiChild.OnSave();
        }
      }
      catch
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Can only print label from order detail tab."));
        return;
      }

      var order = CreateOrderModel((int)this.SelectedRow["Id"]);
      if (!order.IsPortoAvailable())
      {
        RadMessageBox.Show(Translations.Translation.GetTranslation("Please add Porto to the order"),
          Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        return;
      }

      string orderId = this.SelectedRow["Id"].ToString();
      // ExecuteScalar gives null when the order is missing or LabelPrinted is NULL, and both count
      // as not printed.
      object res = jalvoTra.MDIMain.ExecuteScalar("SELECT LabelPrinted FROM Orders WHERE ID = @id AND LabelPrinted is not null", "@id", orderId);
      bool labelPrinted = res != null && Convert.ToBoolean(res);

      if (labelPrinted)
      {
        DialogResult dialogresult = RadMessageBox.Show(Translations.Translation.GetTranslation("Label for this order has already been printed, are you sure you want to continue?"),
          Translations.Translation.GetTranslation("Label already printed"), MessageBoxButtons.YesNo);

        if (dialogresult == DialogResult.No) return;
      }

      // The quantity form's ShowDialog result is used as the label count. The split-button path
      // always prints one.
      int counter = multiLabel ? new jalvoTra.frmQuantitySelector("Parcel labels", "Please select how many parcel labels you would like to print.").ShowDialog() : 1;

      string wlopid = jalvoTra.Helper.loginResult.System.WLOperatorId.ToString();
      string userlogin = jalvoTra.Helper.loginResult.UserLogin.Login;
      // A new printer service is built on each call, bound to the operator, the login and the
      // chosen provider.
      PackageLabelPrinterService printer = new PackageLabelPrinterService(wlopid, userlogin, provider);
      printer.PrintPackageLabel(orderId, counter);
    }

    private void ShowSalesPersonEmptyMessage()
    {
      RadMessageBox.Show(Translations.Translation.GetTranslation("Sales person cannot be empty"),
                                Translations.Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
    }

    /// <summary>
    /// Order of steps: leasing warning, order type check, contract checks, a general yes/no prompt,
    /// saving pending edits, delivery note creation on confirm, then either undo or one status
    /// step, a model save, confirmation printing when the order is Approved, contract confirmation,
    /// and a refresh.
    /// </summary>
    public async void OnConfirm(string commandName, string command, DataRow selectedRow)
    {
      // Only invoicing a leasing order gets this extra warning, and its default button is No.
      if(commandName.ToLower() == "invoice" && jalvoTra.Helper.GetBool(selectedRow, "Leasing"))
      {
        DialogResult mesRes = Telerik.WinControls.RadMessageBox.Show(jalvoTra.RadMain.Instance, Translations.Translation.GetTranslation("This is a Leasing offer - are you sure you want to invoice this order?"),
              Translations.Translation.GetTranslation("Order"), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
        if (mesRes == DialogResult.No) return;
      }
      // Without an order type nothing runs, including the contract lookups below.
      if (selectedRow.IsNull("OrderTypeId"))
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Order type can not be empty!!"),
                                Translations.Translation.GetTranslation("Order"),
                                MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        return;
      }
     
      int orderId = (int)selectedRow["Id"];
      int companyId = (int)selectedRow["Company"];
      // A DBNull value in IsContract gives null here and counts as not a contract.
      var isContract = selectedRow["IsContract"] as bool?;
      if (isContract.HasValue && isContract.Value)
      {
        // A contract order must have a matching contract in the contracts service, or the command
        // stops here.
        var contract = await customerContractsService.GetContract(companyId, orderId);
        if (contract is null)
        {
          Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Contract not found, try again!"), Translations.Translation.GetTranslation("Order"),
            MessageBoxButtons.OK, RadMessageIcon.Exclamation);
          return;
        }

        // A zero operating expenditure only warns on confirm. Approve and invoice skip this
        // question.
        if (contract.OperatingExpenditure == decimal.Zero && commandName.ToLower() == "confirm")
        {
          var option = Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("You are about to confirm this contract with no operating expenditure. You want to continue?"), Translations.Translation.GetTranslation("Order"),
            MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
          if (option == DialogResult.No) return;
        }
      }

      // The prompt is the translated command name plus "?", with No as the default.
      if (Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation(commandName) + "?", Translations.Translation.GetTranslation("Order"), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      {
        if (this.RadProgram != null)
        {
          if (this.RadProgram.MdiChild.HasChanges)
          {
            this.OnSave(null);
          }
        }

        // The model is built after the pending save so it works on the saved order.
        OrderModel orderModel = CreateOrderModel(orderId);
        if (commandName.ToLower() == "confirm")
        {
          // When the active child is the order form, the form's location id is copied to the model
          // and the form saves itself and makes the delivery note. Otherwise the model makes it.
          if (this.RadProgram.MdiChild.Name == "RFrmOrder")
          {
            RFrmOrder order = this.RadProgram.MdiChild as RFrmOrder;
            if (order.loctaiondId != 0) orderModel.locationId = order.loctaiondId;
            order.OnSave();
            order.CreateNewDeliveryNote(true);
          }
          else
          {
            orderModel.CreateNewDeliveryNote();
          }
        }

        try
        {
          // Compared with the raw Command, not the lower-cased name.
          if (command == "undo")
          {
            bool deleteOrderTask = false;
            bool deleteFinancials = false;
            // Only an Approved order deletes financials and can delete tasks. For any other status
            // both flags stay false.
            if (orderModel.OrderStatus == OrderStatus.Approved)
            {
              // An approved order whose delivery notes were printed cannot be undone, and the
              // method returns before any change is made.
              if (orderModel.IsDeliveryNotePrinted)
              {
                Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("It's not allowed to undo an approved order that has printed delivery notes!"),
                                Translations.Translation.GetTranslation("Order"),
                                MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
              }
              deleteFinancials = true;
              if (Telerik.WinControls.RadMessageBox.Show("Do you want to remove the order tasks?", Translations.Translation.GetTranslation("Order"),
                MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
              {
                deleteOrderTask = true;
              }
            }
            
            // Delivery notes are removed before Undo resets the order status.
            var deleted = await orderModel.DeleteDeliveryNotes();
            orderModel.Undo(deleteOrderTask, deleteFinancials);
          }
          else
          {

            // Every forward step needs a salesman. Without one the method returns before any
            // change is saved.
            if (!orderModel.HasSalesMan)
            {
              this.ShowSalesPersonEmptyMessage();
              return;
            }

            // The current status picks the step, not the command name: None is confirmed,
            // Confirmed is approved, Approved is invoiced. A Confirmed order is therefore approved
            // whichever of confirm, approve or invoice was clicked.
            if (orderModel.OrderStatus == OrderStatus.None)
            {
              orderModel.ConfirmOrder();
            }
            else if (orderModel.OrderStatus == OrderStatus.Confirmed)
            {
              orderModel.ApproveOrder();
            }
            else if (orderModel.OrderStatus == OrderStatus.Approved)
            {
              // Cancelling the date dialog, or a failed InvoiceOrder, returns before Save, so
              // nothing is written. The date does stay set on both rows in memory.
              if (!this.SetInvoiceDate(orderModel, selectedRow)) return;

              if (!await orderModel.InvoiceOrder()) return;

              // The delivery event mail is sent only when the operator id equals 7.
              if (jalvoTra.Helper.loginResult.System.WLOperatorId == 7)
              {
                //Send delivery event mail
                try
                {
                  // Reads the invoice date just set by SetInvoiceDate and formats it as
                  // yyyy-MM-dd.
                  var delDate = Convert.ToDateTime(orderModel.Row["Invoicedate"]);
                  var evDate = delDate.ToString("yyyy-MM-dd");
                  var mailBody = "Event: DeliveryCompleted " + Environment.NewLine + "EventDate: " + evDate + Environment.NewLine + "OrderID: " + selectedRow["Id"].ToString();
                  
                  jalvoTra.Helper.ZalmenixData.SendQMail((int)selectedRow["Company"], "ipoffice.Orders", (int)SelectedRow["Id"],
                                                            String.Format("OrderDelivered ({0})", selectedRow["Id"].ToString()),
                                                            mailBody,
                                                            "sender@mail.example", "events@partner.example", "", "", jalvoTra.Helper.IsHtml(mailBody), null, null);
                }
                catch (Exception ex)
                {
                  // A mail failure is only logged and does not stop the invoice from being saved.
                  jalvoTra.Logger.Log.Error(ex, "Error sending email on OrderConfirm on Save for OrderID: {SelectedRowID}", selectedRow["Id"]);
                }
              }
            }
          }

          // Saves the result of whichever branch ran above.
          orderModel.Save();

          // After any step that leaves the model Approved, except undo, the confirmation is
          // printed, and a failure may roll the approval back.
          if (orderModel.OrderStatus == OrderStatus.Approved && commandName.ToLower() != "undo")
          {
            await PrintConfirmationWithRollback(orderModel);
          }

          // The contract is confirmed in the contracts service only after the order itself has
          // been saved.
          if (isContract.HasValue && isContract.Value && commandName.ToLower() == "confirm")
          {
            await this.customerContractsService.ConfirmContract(companyId, orderId);
          }

          RefreshOrClose();
        }
        catch (Exception ex)
        {
          // Any exception from the undo or status steps, the save, the printing or the contract
          // call is shown to the user, and the view is not refreshed.
          jalvoTra.Helper.ShowException(ex);
        }
      }
    }
    /// <summary>
    /// Prints the order confirmation. On success it tells the user and stamps the customer's data
    /// protection date in UTC. On failure it offers a rollback, and on an exception while printing it
    /// always rolls back.
    /// </summary>
    private async Task PrintConfirmationWithRollback(OrderModel orderModel)
    {
      try
      {
        OperationResult result = orderModel.PrintConfirmation();
        if (result.Success)
        {
          RadMessageBox.Show(Translations.Translation.GetTranslation("Confirmation is sent to Customer"),
                      Translations.Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Info);
          //Set data protection date on the Customer if the confirmation was printed successfully
          try
          {
            // The timestamp is UTC. A failure here is only shown and triggers no rollback, because
            // the confirmation was already sent.
            await this.customerService.SetDataProtectionDate(new ErpService.Contracts.DTO.DataProtectionDateDTO() { CompanyId = orderModel.Company, DataProtectionDate = DateTime.UtcNow });
          }
          catch (Exception ex)
          {
            jalvoTra.Helper.ShowException(ex);
          }
        }
        else
        {
          RadMessageBox.Show(Translations.Translation.GetTranslation(result.Msg),
                      Translations.Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Error);
          // A reported failure lets the user choose whether to roll back.
          HandleApprovedFailed(true);

        }
      }
      catch (Exception ex)
      {
        jalvoTra.Helper.ShowException(ex);
        // An exception while printing rolls back without asking.
        HandleApprovedFailed(false);
      }
    }

    /// <summary>
    /// With askuser false it rolls back at once. With askuser true it rolls back only on Yes. It
    /// reloads the order by the selected row's id, undoes with tasks and financials removed, and
    /// saves.
    /// </summary>
    private void HandleApprovedFailed(bool askuser)
    {
      if (!askuser ||
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Confirmation is not sent to customer, do you want to rollback ?"), this.RadProgram.MdiChild.Text,
          MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
      {
        this.CreateOrderModel((int)this.SelectedRow["Id"]).Undo(true, true).Save();
        RadMessageBox.Show(Translations.Translation.GetTranslation("Confirmation is rollbacked"), this.RadProgram.MdiChild.Text,
          MessageBoxButtons.OK, RadMessageIcon.Info);
      }
    }

    /// <summary>
    /// Opens a date dialog prefilled with the order's current Invoicedate. On OK it writes the
    /// chosen date to both the model row and the grid row so the grid shows it at once, and returns
    /// true. On cancel it returns false.
    /// </summary>
    private bool SetInvoiceDate(OrderModel orderModel, DataRow selectedRow)
    {
      var dt = jalvoTra.Helper.GetDate(orderModel.Row, "Invoicedate");
      var dateForm = new frmChangeDate(Translations.Translation.GetTranslation("Change Date"), Translations.Translation.GetTranslation("Invoice Date"), dt);
      if (dateForm.ShowDialog() == DialogResult.OK)
      {
        orderModel.Row["Invoicedate"] = dateForm.rdtpDate.Value; ;
        selectedRow["Invoicedate"] = dateForm.rdtpDate.Value;
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Contract orders get no generated tasks. Pending edits are saved first so generation reads
    /// the current order type.
    /// </summary>
    private void CreateTasks()
    {
      var isContract = (bool?)this.SelectedRow["IsContract"];
      if (isContract.HasValue && isContract.Value) return;

      if (this.RadProgram.MdiChild.HasChanges)
      {
        this.OnSave(null);
      }
      // Tasks come from the order id, company and order type. When generation returns null,
      // nothing is saved.
      DataTable recTasks = OrderModel.GenerateOrderTaskTable((int)SelectedRow["Id"], (int)SelectedRow["Company"], (int)SelectedRow["OrderTypeId"]);
      if (recTasks != null)
      {
        jalvoTra.MDIMain.SaveDataTable(recTasks);
      }

    }

    /// <summary>
    /// Collects fiber contract values in a dialog, saves them to ContractDetails, and fills the
    /// operator's stored document template for this document id into a docx that is then opened.
    /// </summary>
    private void OnPrintFiberContract(jalvoTra.EnumERPDocument fibercontractid)
    {
      try
      {
        // Unsaved rows (Added or Detached) have no stored id to attach details to, so the user is
        // told to save first.
        if (SelectedRow.RowState == DataRowState.Added || SelectedRow.RowState == DataRowState.Detached)
        {
          Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Please save the changes first"),
            Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }
        else
        {
          // Starting values when no saved details exist. The standard prices stay zero unless a
          // ContractPrices row is found.
          decimal oneTimeFee = 0;
          decimal monthlyFee = 3000;
          decimal oneTimeFeeStd = 0;
          decimal monthlyFeeStd = 0;
          string bandwith = String.Empty;
          string period = String.Empty;
          string equipment = String.Empty;
          string iptype = String.Empty;
          string ipcount = String.Empty;
          string serviceagreement = String.Empty;

          DataTable ContractDetails = jalvoTra.MDIMain.GetDataTable("SELECT ID, Company, WLOperatorID, ContractType, OrderID, OneTimeFee, MonthlyFee, Created, CreatedUser, LastEdit, LastEditUser FROM ContractDetails WHERE WLOperatorID = @WLOperatorID AND Company = @CompanyID AND OrderID = @OrderID AND ContractType = 'Fiber'", "@WLOperatorID", "@CompanyID", "@OrderID", jalvoTra.Helper.loginResult.System.WLOperatorId, SelectedRow["Company"], SelectedRow["Id"]);
          // Saved fees are used only when exactly one row exists. With two or more rows neither
          // this load nor the save below runs.
          if (ContractDetails.Rows.Count == 1) //We have previous save data
          {
            oneTimeFee = Convert.ToDecimal(ContractDetails.Rows[0]["OneTimeFee"]);
            monthlyFee = Convert.ToDecimal(ContractDetails.Rows[0]["MonthlyFee"]);
          }

          //Get ContractPrices for CVR (CompanyCVR)
          DataTable CompanyContractPrices = jalvoTra.MDIMain.GetDataTable("SELECT CVR FROM Companies WHERE WLOperatorID = @WLOperatorID AND ID = @CompanyID", "@WLOperatorID", "@CompanyID", jalvoTra.Helper.loginResult.System.WLOperatorId, SelectedRow["Company"]);
          // Standard prices are looked up by the company's CVR, and both lookups need exactly one
          // row.
          if (CompanyContractPrices.Rows.Count == 1)
          {
            string cvr = jalvoTra.Helper.GetText(CompanyContractPrices.Rows[0], "CVR");
            DataTable ContractPrices = jalvoTra.MDIMain.GetDataTable("SELECT CVR, OneTimeFee, MonthlyFee FROM ContractPrices WHERE CVR = @CVR", "@CVR", cvr);
            if (ContractPrices.Rows.Count == 1)
            {
              oneTimeFeeStd = Convert.ToDecimal(ContractPrices.Rows[0]["OneTimeFee"]);
              monthlyFeeStd = Convert.ToDecimal(ContractPrices.Rows[0]["MonthlyFee"]);
            }
          }

          // The dialog gets both the saved fees and the standard fees along with the row.
          frmContractDetailValues frmCDV = new frmContractDetailValues(oneTimeFee, monthlyFee, oneTimeFeeStd, monthlyFeeStd, SelectedRow, fibercontractid);

          if (frmCDV.ShowDialog() == DialogResult.OK)
          {
            oneTimeFee = frmCDV.rseOneTimeFee.Value;
            monthlyFee = frmCDV.rseMonthlyFee.Value;
            // Uses the same single-row rule as the load: one row is updated and no rows means a
            // new row is inserted.
            if (ContractDetails.Rows.Count == 1) //We have previous save data
            {
              ContractDetails.Rows[0]["OneTimeFee"] = oneTimeFee;
              ContractDetails.Rows[0]["MonthlyFee"] = monthlyFee;
              ContractDetails.Rows[0]["LastEdit"] = DateTime.Now;
              ContractDetails.Rows[0]["LastEditUser"] = jalvoTra.Helper.loginResult.UserLogin;

              jalvoTra.MDIMain.SaveDataTable(ContractDetails); //save details
            }
            else if (ContractDetails.Rows.Count == 0) //We have no previous save data
            {
              DataRow dr = ContractDetails.NewRow();

              dr["Company"] = SelectedRow["Company"];
              dr["WLOperatorID"] = jalvoTra.Helper.loginResult.System.WLOperatorId;
              dr["ContractType"] = "Fiber";
              dr["OrderID"] = SelectedRow["Id"];
              dr["OneTimeFee"] = oneTimeFee;
              dr["MonthlyFee"] = monthlyFee;
              dr["Created"] = DateTime.Now;
              dr["CreatedUser"] = jalvoTra.Helper.loginResult.UserLogin;
              dr["LastEdit"] = System.DBNull.Value;
              dr["LastEditUser"] = System.DBNull.Value;
              ContractDetails.Rows.Add(dr);

              jalvoTra.MDIMain.SaveDataTable(ContractDetails); //save details
            }

            //Set variables for contractdetails
            bandwith = frmCDV.rtxtBandwith.Text;
            period = frmCDV.rddlPeriod.Text;
            equipment = frmCDV.rddlEquipment.Text;
            iptype = frmCDV.Ipaddresstype;
            ipcount = frmCDV.rtxtIPCount.Text;
            serviceagreement = frmCDV.rddlServiceAgreement.Text;
          }
          else
          {
            // Cancelling returns before anything is saved or generated.
            return;
          }

          //Check if we have a document to attach
          string query = "SELECT attch.[FileName] FROM jalvoTraAttachedFiles attch WITH (NOLOCK) ";
          // Finds the attached file whose document record id equals the numeric value of
          // fibercontractid, within the current operator.
          query += "INNER JOIN jalvoTraDocuments doc WITH (NOLOCK) ON attch.ID = doc.Document_ERPAttachedFileID WHERE doc.WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " AND doc.RecId = " + ((int)fibercontractid).ToString();
          DataTable documenttable = jalvoTra.MDIMain.GetDataTable(query);
          if (documenttable == null)
          {
            return;
          }

          // Generation needs exactly one attached template. Otherwise the user is told to create
          // it.
          if (documenttable.Rows.Count == 1)
          {
            String pdfFilename = string.Empty;

            Document document = jalvoTra.DocumentGenerator.DocumentCommon.CreateDocumentFromRecId((int)fibercontractid);
            jalvoTra.DocumentGenerator.ContractGenerator cg = new jalvoTra.DocumentGenerator.ContractGenerator();
            jalvoTra.DocumentGenerator.Address address = new jalvoTra.DocumentGenerator.Address(frmCDV.rtxtName.Text, frmCDV.rtxtAddress.Text, frmCDV.rtxtHouseNo.Text, frmCDV.rtxtPostalCode.Text, frmCDV.rtxtCity.Text, frmCDV.rtxtContactname.Text, frmCDV.rtxtcontactphone.Text, frmCDV.rtxtcontactemail.Text, frmCDV.rtxtDeliveryAddress.Text, frmCDV.rtxtDeliveryPostalCode.Text, frmCDV.rtxtDeliveryCity.Text);
            // The dialog's address fields and the values collected above are merged into a docx.
            // The returned path is then opened with the shell's default program.
            string filename = cg.PrintInternal(document, (int)this.SelectedRow["Id"], DocumentFormatExt.docx, oneTimeFee, monthlyFee, bandwith, period, equipment, iptype, ipcount, serviceagreement, address, pdfFilename);

            System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo(filename);
            System.Diagnostics.Process.Start(si);
          }
          else
          {
            Telerik.WinControls.RadMessageBox.Show("No Document found! Please create in ERPDocuments.", "Missing data", MessageBoxButtons.OK, RadMessageIcon.Error);
          }

        }
      }
      catch (Exception ex)
      {
        jalvoTra.Helper.ShowException(ex);
      }
    }

    /// <summary>
    /// Offers are printed only for rows already saved, because the model is built from the stored
    /// id.
    /// </summary>
    private void OnPrintOffer()
    {
      if (SelectedRow.RowState == DataRowState.Added || SelectedRow.RowState == DataRowState.Detached)
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Please save the changes first"),
          Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
      }
      else
      {
        OrderModel model = CreateOrderModel((int)SelectedRow["Id"]);
        model.PrintOffer();
      }
    }

    /// <summary>
    /// Delivery notes are made through the open order form, with the flag copied first. When the
    /// active child is not an order form, the user only gets a hint.
    /// </summary>
    private void OnPrintDeliveryNote()
    {
      RFrmOrder frmOrder = this.RadProgram.MdiChild as RFrmOrder;
      if (frmOrder != null)
      {
        frmOrder.isSameUserChanged = isSameUserChanged;
        frmOrder.CreateDeliveryNote();
      }
      else
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Please press this button when the order form is visible!"),
          Translations.Translation.GetTranslation("Order"), MessageBoxButtons.OK, RadMessageIcon.Info);
      }
    }

    /// <summary>
    /// In the main program it starts a new record. Otherwise it starts the wizard on the order
    /// form.
    /// </summary>
    private void OnWizard()
    {
      if (this.RadProgram.MainProgram)
      {
        this.RadProgram.MdiChild.OnNew();
      }
      else
      {
        ((RFrmOrder)this.RadProgram.MdiChild).StartWizard(null);
      }
    }
    /// <summary>
    /// Holds the order and its lines loaded by the last DeleteOrder call.
    /// </summary>
    DataSet ds = null;
    /// <summary>
    /// Refuses the delete on a concurrent edit, on printed delivery notes, on an invoice, or on an
    /// attached contract. Only then does it ask, delete the order and its tasks, and refresh the
    /// windows.
    /// </summary>
    async void DeleteOrder()
    {
      if (IsOrderChangedByOtherUser()) return;

      int OrderID = (int)SelectedRow["Id"];
      int companyId = (int)SelectedRow["Company"];
      var isContract = (bool?)SelectedRow["IsContract"];
      if (this.RadProgram.MdiChild.HasChanges) this.RadProgram.MdiChild.OnSave();
      // Loads the order and its lines into tables named Orders and OrderLines, which the checks
      // below read.
      ds = jalvoTra.MDIMain.GetDataset("Orders,Id = @Id|OrderLines,OrderId = @Id", "@Id", SelectedRow["Id"]);
      // Any line with a DeliveryNotePrinted value counts as a stock movement and blocks the
      // delete.
      if (ds.Tables["OrderLines"].Rows.Count > 0) if (ds.Tables["OrderLines"].Select("NOT DeliveryNotePrinted IS NULL").Count() > 0)
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot delete an order that has stock movements!"),
          Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        return;
      }
      if (ds.Tables["Orders"].Select("NOT Invoicedate IS NULL").Count() > 0)
      {
        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot delete an order that has been invoiced!"),
          Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        return;
      }

      // A contract order blocks the delete only when the contracts service actually returns a
      // contract.
      if (isContract.HasValue && isContract.Value)
      {
        var contract = await customerContractsService.GetContract(companyId, OrderID);
        if (!(contract is null))
        {
          Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot delete an order that is attached to a contract!"),
            Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
          return;
        }
      }

      if (Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Do you want to delete the order and ordertasks?"),
        Translations.Translation.GetTranslation(this.RadProgram.MdiChild.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
      {
        // The stored procedure receives the company id and then the order id.
        jalvoTra.MDIMain.ExecuteNonQuery("EXEC [DeleteOrderAndOrderTasks] " + SelectedRow["Company"].ToString() + ", " + SelectedRow["Id"].ToString());
        // Refreshes every window of program id 40 with the RecordDeleted reason.
        jalvoTra.RadMain.Instance.RefreshAllWindowsByProgramId(40, jalvoTra.ipoRefreshReason.RecordDeleted);
      }
    }

    /// <summary>
    /// Opens the offer list for the selected order and company. OfferId 0 is passed, and nothing
    /// opens without a row.
    /// </summary>
    private void ShowOffers()
    {
      if (SelectedRow == null) return;
      int orderId = (int)SelectedRow["Id"];
      int companyId = (int)SelectedRow["Company"];
      var data = new OfferSystem.Models.OpenOfferData() { CompanyId = companyId, OrderId = orderId, OfferId = 0 };
      var dataSent = new Dictionary<string, object> { { jalvoTra.FormParameterNames.Data, data } };
      jalvoTra.RadMain.Instance.OpenWpfForm(typeof(OfferSystem.ViewModels.OfferListViewModel), dataSent);
    }

    private void CreateOfferPDF()
    {
      if (SelectedRow == null) return;

      int orderId = (int)SelectedRow["Id"];
      int companyId = (int)SelectedRow["Company"];
      // Uses the name from the loaded companies list, falling back to the current company's name
      // when the id is not in that list.
      var companyName = jalvoTra.Helper.companies.Where(x => x.Id == companyId)?.FirstOrDefault()?.name ?? jalvoTra.Helper.company.name;
      var data = new OfferSystem.Models.OpenOfferData() { CompanyId = companyId, CompanyName = companyName, OrderId = orderId, OfferId = 0 };
      var dataSent = new Dictionary<string, object> { { jalvoTra.FormParameterNames.Data, data } };
      jalvoTra.RadMain.Instance.OpenWpfForm(typeof(OfferSystem.ViewModels.OfferDetailViewModel), dataSent);
    }

    /// <summary>
    /// Copies the flag onto the order form before scanning by EAN. When the active child is not an
    /// order form, it starts the wizard instead.
    /// </summary>
    private void ScanEan()
    {
      RFrmOrder frmOrder = this.RadProgram.MdiChild as RFrmOrder;
      if (frmOrder != null)
      {
        frmOrder.isSameUserChanged = isSameUserChanged;
        frmOrder.ScanProductByEAN();
      }
      else
      {
        OnWizard();
      }
    }
    /// <summary>
    /// Works like ScanEan, but scans unique ids on the order form.
    /// </summary>
    private void ScanUniqueIds()
    {
      RFrmOrder frmOrder = this.RadProgram.MdiChild as RFrmOrder;
      if (frmOrder != null)
      {
        frmOrder.isSameUserChanged = isSameUserChanged;
        frmOrder.ScanUniqueIds();
      }
      else
      {
        OnWizard();
      }
    }
  }
}
