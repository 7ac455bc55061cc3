/*
 * Lets the user build a list of mobile numbers with their SIM cards, create them all as mobiles in
 * one batch, and optionally push the SYSAZA ones to their network operator. Each Enter in an input
 * field validates the entry, appends a SimRow to the grid and steps the mobile number and
 * extension forward. Saving validates every row against the number register and the SIM card
 * table, then creates mobiles from a per-operator template and stores one order link row per new
 * mobile. Any failure is written into that row's Error text, which turns the row red in the grid.
 * The extension set, the row list and the ESimCheck flag are shared state read by the add, create
 * and validate steps.
 */
using System;
using NumberCentral.Contracts.Enums;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs;
using Mobiles.Model;
using Mobiles.Presentation;
using IMobileService = Mobiles.Presentation.IMobileService;
using Newtonsoft.Json;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Translations;
using TranslationsWinForm;
using elbeLix;
using ApiClients.NumberCentralAPI;
using NumberCentral.Contracts.DTO;
using Telerik.WinControls;
using jalvoTra;
using jalvoTra.Classes;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using jalvoTra.Mobile.BusinessObjects;
using Autofac;
using NetworkOperator = Mobiles.Contracts.Enums.NetworkOperator;
using IMobileRepository = Mobiles.Model.IMobileRepository;

namespace jalvano {
    using CommonDTO;
    public partial class frmMultiSimCard : jalvoTra.mdiChild {
        /// <summary>
        /// Filled once on load from the database query plus the reserved list. It is not updated
        /// when rows are added: new rows stay distinct because currentExtension only ever
        /// increases.
        /// </summary>
        private HashSet<int> usedExtensions; // All the extensions we can't use.
        /// <summary>
        /// Holds the mobiles returned by the last successful create. GetMobileOrders and
        /// UpdateSYSAZA read it, and UpdateSYSAZA matches its entries to grid rows by MobileNumber.
        /// </summary>
        private List<MobileDTO> newMobiles = new List<MobileDTO>();
        /// <summary>
        /// Rows are added through this binding rather than straight into sims, so the grid is told
        /// about each new row.
        /// </summary>
        private BindingSource mobileListBinding;
        /// <summary>
        /// The grid's rows and the input for CreateMobiles. The validation and update steps write
        /// their messages into each row's Error property.
        /// </summary>
        private List<SimRow> sims = new List<SimRow>();
        /// <summary>
        /// One entry per NetworkOperator enum value, bound to the operator drop-down with Id as the
        /// selected value.
        /// </summary>
        private List<NetworkOperatorInfo> networkOperators = Enum.GetValues(typeof(NetworkOperator))
             .Cast<NetworkOperator>()
             .Select(n => new NetworkOperatorInfo(n))
             .ToList(); 
        private IMobileRepository MobileRepository = jalvoTra.IOC.diContainer.Resolve<IMobileRepository>();
        private IMobileService MobileService = jalvoTra.IOC.diContainer.Resolve<IMobileService>();
        private IMobileDialog MobileDialog = jalvoTra.IOC.diContainer.Resolve<IMobileDialog>();
        private ISimCardRepository CardRepository = jalvoTra.IOC.diContainer.Resolve<ISimCardRepository>();

        /// <summary>
        /// When true, no ICC is typed or checked, and free eSIM cards are fetched from the card
        /// repository at create time.
        /// </summary>
        private bool ESimCheck = false;
        private readonly INumberCentralClient numberClient = jalvoTra.IOC.diContainer.Resolve<INumberCentralClient>();

        /// <summary>
        /// The extension the next added row will get. It is advanced past used numbers after each
        /// add.
        /// </summary>
        private int currentExtension = 0;
        public frmMultiSimCard() {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: usedExtensions must be filled before LoadDefaultData, and the grid
        /// must be bound to sims before the PortDate and AbbType columns generated from SimRow are
        /// replaced.
        /// </summary>
        private void frmMultiSimCard_Load(object sender, EventArgs e)
        {
            // The default start date is today at 05:00.
            dTimeStartDate.Value = System.DateTime.Today.AddHours(5);
            dTimeStartDate.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
            // Get the extensions that is already in use (in current company).
            var used = MDIMain.GetDataTable("SELECT * FROM dbo.GetUsedExtensions(@comp)", "@comp", jalvoTra.Helper.CurrentCompany).AsEnumerable().Select(ext => ext.Field<int>("Extension")); // Converting from DataTable to Enumerable.
            // A HashSet gives constant-time lookups in the extension-advancing loops.
            usedExtensions = new HashSet<int>(used);
            // Add "ReservedExtensions" (numbers that are kept reserved and not given to mobiles).
            ExtensionNumberHelper.ReservedExtensions.ForEach(rex => usedExtensions.Add(rex));
            // Binding the list creates the grid columns from SimRow's properties, which
            // SetSubscriptionDropDown and ReplaceColumnWithThis below rely on.
            mobileListBinding = new BindingSource { DataSource = sims };
            rgMobile.DataSource = mobileListBinding;
            // This also swaps the grid's AbbType column for a combo box, so it must run after the
            // grid is bound.
            SetSubscriptionDropDown();
            SetOrderIDDropDown();
            /* GRIDVIEW */
            GridViewDateTimeColumn portdateCol =
                new GridViewDateTimeColumn() {CustomFormat = "dd-MM-yyyy"};

            jalvoTra.Helper.ReplaceColumnWithThis(rgMobile.MasterTemplate, "PortDate", portdateCol);
            mobileListBinding.DataSource = sims;

            //Add Network to combobox.
            this.rddlNetworkOperator.DataSource = networkOperators;
            this.rddlNetworkOperator.DisplayMember = "Name";
            this.rddlNetworkOperator.ValueMember = "Id";
            // Selecting SYSAZA as the default raises SelectedValueChanged, which decides whether
            // the eSIM box is shown.
            this.rddlNetworkOperator.SelectedValue = (int)NetworkOperator.SYSAZA;

            LoadDefaultData();
            SetColumnVisibility();
            // The form starts with no unsaved changes; adding a row is what sets HasChanges.
            HasChanges = false;
            this.rgMobile.Columns["OrderID"].ReadOnly = true;
            FormTranslations.TranslateForm(this);
        }

        private List<int> ReservedExtensions {
            get
            {
                List<int> list = new List<int>();
                //Reserved extensions
                list.Add(110); // Fire and rescue
                list.Add(112); // Emergency number
                list.Add(114); // No-speak number for hearing and speaking disabled
                list.Add(118); // Information
                list.Add(911); // Emergency phone number in USA
                list.Add(1810); // Vodafone - Athorization numbers
                list.Add(1811); // Vodafone - Athorization numbers
                list.Add(1812); // Vodafone - Athorization numbers
                list.Add(1813); // Vodafone - Athorization numbers
                list.Add(1853); // Vodafone - Athorization numbers
                list.Add(1881); // Vodafone - Athorization numbers
                list.Add(1888); // Vodafone - Athorization numbers
                return list;
            }
        }

        /// <summary>
        /// Fills the order drop-down with the IDs of orders for the current company and operator
        /// that have an order date, no invoice date, and an order type whose name contains "mobil".
        /// IDs are stored as text and parsed back with Int32.Parse when a row is added.
        /// </summary>
        private void SetOrderIDDropDown()
        {
            string query = @"
                             SELECT DISTINCT o.ID
             FROM Orders (NOLOCK) as o 
             JOIN OrderLines (NOLOCK) as ol on ol.OrderId = o.ID
             JOIN Products (NOLOCK) as p on ol.ProductID = p.ID
             JOIN ProductGroups (NOLOCK) as pg on p.ProductGroupID = pg.ID
             JOIN OrderTypes (NOLOCK) as ot on ot.ID = pg.OrderTypeID
            WHERE o.Orderdate is not null and o.InvoiceDate is null
              AND ot.WLOperatorID = @WLO
              AND o.Company = @Company
              AND ot.Name like '%mobil%'";

            int WLO = Helper.loginResult.System.WLOperatorId;
            int company = Helper.company.Id;

            DataTable orderDt = MDIMain.GetDataTable(query, "@WLO", "@Company", WLO, company);
            var orderIds = orderDt.AsEnumerable().Select(x => x.Field<int>("ID").ToString());
            dropDownOrderID.Items.AddRange(orderIds);
        }

        /// <summary>
        /// The OrderID column is read-only because each row's order comes from the drop-down at add
        /// time.
        /// </summary>
        private void SetColumnVisibility() {
            rgMobile.Columns["OrderID"].ReadOnly = true;
        }

        /// <summary>
        /// Finds the first extension to hand out: a start number, then the next free one from the
        /// database, then a step past anything in usedExtensions.
        /// </summary>
        private void LoadDefaultData() {
            // Get next free available mobile extension
            currentExtension = MDIMain.GetExtensionStartNo("Mobile", (Helper.company.Id), true);
            currentExtension = MDIMain.GetNextFreeExtension(Helper.company.Id, currentExtension, "XXXX");
            // The pre-increment means the value checked and kept is always at least one above what
            // GetNextFreeExtension returned. For example, with 5000 returned and 5001 used, the
            // loop tests 5001, then stops on 5002.
            while (usedExtensions.Contains(++currentExtension)) {
                // Past this bound the user is told, and the loop stops with currentExtension left
                // above the bound.
                if (currentExtension > 99999999) {
                    RadMessageBox.Show(Translation.GetTranslation("No extensions available to assign to this number. This really should not happen. Contact a system administrator."), this.Text,
                        MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    break;
                }
            }
        }

        /// <summary>
        /// Loads subscriptions for the current operator, sorted by isClosed, into the entry
        /// drop-down. The same table feeds a grid combo column, so each row shows the subscription
        /// name for its stored AbbType.
        /// </summary>
        private void SetSubscriptionDropDown() {
            
            string query = "SELECT AbbType, Name FROM PBXCommon.dbo.Subscriptions WHERE WLOperatorID = @wlo ORDER BY isClosed";

            DataTable dt = MDIMain.GetDataTable(query, "@wlo", Helper.loginResult.System.WLOperatorId);
            dropDownSubscription.DisplayMember = "Name";
            dropDownSubscription.ValueMember = "AbbType";
            dropDownSubscription.DataSource = dt;
            // The preselected AbbType value.
            dropDownSubscription.SelectedValue = 700;
            /* GRID VIEW */
            // Replace Combobox Column With the Value
            GridViewComboBoxColumn gridComboboxWithValue =
                new GridViewComboBoxColumn() {DataSource = dt, DisplayMember = "Name", ValueMember = "AbbType"};
            jalvoTra.Helper.ReplaceColumnWithThis(rgMobile.MasterTemplate, "AbbType", gridComboboxWithValue);
        }

        #region "Event Handlers"

        /// <summary>
        /// Empty text passes, so the field can be left blank. Any other text that will not parse as
        /// a long cancels leaving the field.
        /// </summary>
        private void txtMobile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string number = (sender as RadTextBox).Text;

            long n = 0;
            if (!long.TryParse(number, out n) && number != String.Empty)
            {
                RadMessageBox.Show(Translation.GetTranslation("Mobile number must made of only digits."), this.Text,
                       MessageBoxButtons.OK, RadMessageIcon.Info);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A shared KeyDown handler for every entry control. Only Enter acts. Checks run in this
        /// order: 8-character mobile, 20-character ICC unless eSIM, chosen order, chosen
        /// subscription, ICC present in SIMCards, ICC on the selected operator. The first failure
        /// shows a message and swallows the key.
        /// </summary>
        private void txtAddMobile_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            // Only the length is checked here; whether it is all digits is left to
            // txtMobile_Validating.
            if (txtMobile.Text == String.Empty || !(txtMobile.Text.Length == 8))
            {
                RadMessageBox.Show(Translation.GetTranslation("Please enter a valid mobile number."), this.Text,
                       MessageBoxButtons.OK, RadMessageIcon.Info);
                e.SuppressKeyPress = true;
            }
            else if (txtICC.Text == String.Empty && !ESimCheck || (!(txtICC.Text.Length == 20) && !ESimCheck))
            {
                RadMessageBox.Show(Translation.GetTranslation("Please enter a valid ICC number."), this.Text,
                   MessageBoxButtons.OK, RadMessageIcon.Info);
                e.SuppressKeyPress = true;
            }
            else if ((dropDownOrderID?.SelectedItem?.Text ?? string.Empty) == string.Empty)
            {
                RadMessageBox.Show(Translation.GetTranslation("Please enter a valid order number."), this.Text,
                   MessageBoxButtons.OK, RadMessageIcon.Info);
                e.SuppressKeyPress = true;
            }
            else if (dropDownSubscription?.SelectedValue == null)
            {
                RadMessageBox.Show(Translation.GetTranslation("Select a subscription."), this.Text,
                   MessageBoxButtons.OK, RadMessageIcon.Error);
                e.SuppressKeyPress = true;
            }
            else
            {
                // With eSIM on, the ICC box is empty, and the result of this lookup is ignored by
                // the branches below.
                var data = MDIMain.GetDataTable("select PIN1, PUK1, PIN2, PUK2 from SIMCards where ICC = @icc", "@icc", txtICC.Text);
                if (data.Rows.Count <= 0 && !ESimCheck)
                {
                    RadMessageBox.Show(Translation.GetTranslation("Please enter a valid ICC number."), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                    e.SuppressKeyPress = true;
                }
                else if (!ESimCheck && !ICCBelongsToNetworkOperator((NetworkOperator)(int)rddlNetworkOperator.SelectedValue, txtICC.Text))
                {
                    RadMessageBox.Show(Translation.GetTranslation("ICC belongs to another Network Operator") + ".", this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                    e.SuppressKeyPress = true;
                    return;
                }
                else
                {
                    // Builds the row from the current inputs. The extension is the one prepared in
                    // advance, and the company name is the same for every row.
                    var mobNum = new SimRow();
                    mobNum.AbbType = (int)dropDownSubscription.SelectedValue;
                    mobNum.Extension = currentExtension;
                    mobNum.Mobile = txtMobile.Text;

                    if (ESimCheck)
                    {
                        mobNum.ICC = string.Empty;
                    }
                    else
                    {
                        mobNum.ICC = txtICC.Text;
                    }
                    mobNum.InvoiceText = txtInvoice.Text;
                    mobNum.Name = jalvoTra.Helper.GetCompanyName(jalvoTra.Helper.CurrentCompany);
                    mobNum.PortDate = dTimeStartDate.Value;
                    // The order items are integer IDs rendered as text, so this parse succeeds for
                    // any selected item.
                    mobNum.OrderID = Int32.Parse(dropDownOrderID.SelectedItem.Text);
                    mobNum.NetworkOperator = (NetworkOperator)rddlNetworkOperator.SelectedValue;

                    mobileListBinding.Add(mobNum);
                    radMobileCount.Value++;
                    txtICC.Text = String.Empty;
                    // Steps the mobile number by one for consecutive entry, e.g. 12345678 becomes
                    // 12345679. The ICC box is cleared for the next card.
                    long phoneNumber = Int32.Parse(txtMobile.Text);
                    txtMobile.Text = (++phoneNumber).ToString();
                    // Moves to the next unused extension so the next row gets a different one. For
                    // example, after assigning 5002, with 5003 used, the next row gets 5004.
                    while (usedExtensions.Contains(++currentExtension)) {
                        if (currentExtension > 99999999) {
                            RadMessageBox.Show(Translation.GetTranslation("No extensions available to assign to this number. This really should not happen. Contact a system administrator."), this.Text,
                                MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            break;
                        }
                    }
                    HasChanges = true;
                    
                }
            }
        }

        /// <summary>
        /// Compares the operator's enum value with the ICC's MobileNetworkOperatorId. An ICC
        /// missing from SIMCards yields -1 and so never matches an operator with another value.
        /// </summary>
        private bool ICCBelongsToNetworkOperator(NetworkOperator networkOperator, string newICC)
        {
            int intValue = (int)networkOperator;
            int intSimCard = GetSimCardNetworkOperator(newICC);
            return intSimCard == intValue;
        }

        /// <summary>
        /// Returns the operator Id stored for the ICC in SIMCards, using the first matching row, or
        /// -1 with a logged warning when the ICC is not there.
        /// </summary>
        private int GetSimCardNetworkOperator(string icc)
        {
            string query = "SELECT [MobileNetworkOperatorId] FROM [SIMCards] WITH (NOLOCK) WHERE [ICC] = @icc";
            DataTable dt = MDIMain.GetDataTable(query, "@icc", icc);
            if (dt.Rows.Count > 0)
            {
                return Helper.GetInt(dt.Rows[0],"MobileNetworkOperatorId");
            }
            else
            {
                jalvoTra.Logger.Log.Warning("ICC {icc} not found in the SIMCards table. From GetSimCardNetworkOperator in frmPortingDetail", icc);
                return -1;
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            OnSave();
        }

        /// <summary>
        /// Saves, then reports. If any new mobile is on SYSAZA, it asks whether to update them. On
        /// Yes it runs UpdateSYSAZA and offers to close the form. It returns false when the save
        /// fails or the SYSAZA update reports errors, and true when the user answers No.
        /// </summary>
        public override bool OnSave()
        {

            var result = true;
            if (SaveData())
            {
                string responseMessage = Translation.GetTranslation("All mobiles were saved successfully.")+"\n";
                // Checks the created mobiles (newMobiles), not the grid rows.
                bool doUpdateSysaza = newMobiles.Where(x => x.NetworkOperator == NetworkOperator.SYSAZA).Any();
                if (doUpdateSysaza)
                {
                    responseMessage += Translation.GetTranslation("Would you like to update them to their network operator?")+ "\n";
                }

                // LorvaNo mobiles only get an extra line in the message; nothing here updates
                // them.
                if(newMobiles.Where(x=>x.NetworkOperator == NetworkOperator.LorvaNo).Any())
                {
                    responseMessage += "\n"+ Translation.GetTranslation("Mobiles with LorvaNo as network operator must be updated manually via")+" https://operator-portal.example/";
                }

                // Stays None when no mobile is on SYSAZA, so only the Yes/No dialog can lead to
                // UpdateSYSAZA.
                var dr = DialogResult.None;

                if (doUpdateSysaza)
                {
                    dr = RadMessageBox.Show(responseMessage, Translation.GetTranslation("Success"),
                        MessageBoxButtons.YesNo, RadMessageIcon.Question);
                }
                else
                {
                    RadMessageBox.Show(responseMessage, this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                if (dr == DialogResult.Yes)
                {
                    result = UpdateSYSAZA();
                    if (result)
                    {
                        var userResponse = RadMessageBox.Show(Translation.GetTranslation("SYSAZA phones has been updated.\n Would you like to close this form?"), Translation.GetTranslation("Success"),
                        MessageBoxButtons.YesNo, RadMessageIcon.Question);

                        if (userResponse == DialogResult.Yes)
                        {
                            this.Close();
                        }
                    }
                }


                return result;
            }
            else return false;
        }

        /// <summary>
        /// Builds one MobileNumbers_Orders row per created mobile, linking its Id and number to the
        /// order from its invoice data, with UTC timestamps and the logged-in user.
        /// </summary>
        private DataTable GetMobileOrders()
        {
            var mobileOrders = new List<MobileNumbers_Orders>();
            foreach (var mobile in newMobiles)
            {
                mobileOrders.Add(new MobileNumbers_Orders
                {
                    WLOperatorID = Helper.loginResult.System.WLOperatorId,
                    Company = mobile.Company,
                    MobileId = mobile.Id,
                    MobileNumber = mobile.MobileNumber,
                    OrderID = (int)mobile.Invoice.OrderId,
                    Deleted = false,
                    Created = DateTime.UtcNow,
                    CreatedUser = Helper.loginResult.UserLogin.Login,
                    LastEdit = DateTime.UtcNow,
                    LastEditUser = Helper.loginResult.UserLogin.Login

                });
            }

            // The WHERE 1 = 2 query returns no rows but gives the table's column schema, which
            // GetDataTable then fills.
            var mobileOrderTable = GetDataTable(mobileOrders, "SELECT * FROM MobileNumbers_Orders WHERE 1 = 2");
            return mobileOrderTable;
        }

        /// <summary>
        /// Runs every validation first and stops if any row fails. It then creates all mobiles in
        /// one call. On failure, error messages are mapped back onto grid rows by mobile number. On
        /// success, the created mobiles are stored and their order links saved. The grid is
        /// refreshed in every case so red rows appear.
        /// </summary>
        private bool SaveData()
        {
            ResponseDTO<List<MobileDTO>> respons = new ResponseDTO<List<MobileDTO>>();

            if (!ValidateSIMs())
            {
                return false;
            }

            try
            {
                // The async creation runs on a pool thread and is waited on here, so the form is
                // blocked until every mobile is created.
                respons = Task.Run(() => CreateMobiles()).Result;

                if (!respons.Success)
                {
                    var groupedError = new Dictionary<string, List<ErrorDTO>>();
                    if (respons.GroupedErrors != null)
                    {
                        groupedError = respons.GroupedErrors;
                    }
                    var errors = respons.Errors;
                    if (errors != null && errors.Any())
                    {

                        // Errors not tied to a number go under an empty key, so the error dialog
                        // lists them with the per-number groups.
                        groupedError.Add("", errors);
                    }


                    foreach (var mobile in sims)
                    {

                        // The group keys are mobile numbers; a row with several messages gets them
                        // joined by newlines.
                        if (groupedError.TryGetValue(mobile.Mobile, out List<ErrorDTO> mobileErrors))
                        {
                            if (mobileErrors.Count() > 0)
                            {
                                mobile.Error = string.Join("\n", mobileErrors.Select(x => x.Message).ToList());
                            }
                        }
                    }


                    jalvoTra.Logger.Log.Error("Creation of Mobiles failed: {groupErrors}", groupedError);
                    MobileDialog.ShowErrorsDialog(groupedError, Translation.GetTranslation("Creation of Mobiles failed"));

                }
                else
                {
                    newMobiles = respons.Data;
                    var mobileOrders = GetMobileOrders();
                    // The order links are written only after the mobiles exist, because each link
                    // needs the Id returned by the create call.
                    MDIMain.SaveDataTable(mobileOrders);
                }
            }
            catch (Exception ex)
            {
                jalvoTra.Logger.Log.Error(ex, "frmMultiSimCard - CreateMobiles");
                Helper.ShowException(ex);
            }
            finally
            {
                // HasChanges is cleared only on success, so a failed batch still counts as
                // unsaved.
                if (respons != null && respons.Success) HasChanges = false;

                RefreshGrid();
            }
            return respons.Success;
        }

        /// <summary>
        /// Turns each SimRow into a MobileDTO copied from its operator's template, then sends all
        /// of them to CreateMobiles in one call. In eSIM mode it first reserves exactly one free
        /// eSIM per row and aborts with an error if fewer come back.
        /// </summary>
        private async Task<ResponseDTO<List<MobileDTO>>> CreateMobiles() {

            var templates = new Dictionary<NetworkOperator, MobileDTO>();
            var mobs = new List<MobileDTO>();
            var eSimCards = new List<SimCardDTO>();

            if (ESimCheck)
            {
                List<string> exlude = null;
               // The eSIM request uses the operator selected in the drop-down now, not each row's
               // stored operator.
               var responds = await CardRepository.GetFreeSimCards(Helper.WLOperatorID, (NetworkOperator)rddlNetworkOperator.SelectedValue, SimCardType.ESim, sims.Count , exlude) ;
                 eSimCards = responds.Data;

                if (eSimCards.Count != sims.Count)
                {
                    return new ResponseDTO<List<MobileDTO>>(new List<ErrorDTO> { new ErrorDTO(ErrorCode.NoResultFound, "There is not enough eSims left") });
                }
            }

            foreach (var sim in sims)
            {
                MobileDTO template;

                // Templates are fetched once per operator and cached for the rest of the loop.
                if (!templates.ContainsKey(sim.NetworkOperator))
                {
                    template = await MobileRepository.GetMobileTemplate(Helper.CurrentCompany, sim.NetworkOperator);
                    templates.Add(sim.NetworkOperator, template);
                }
                else
                {
                    template = templates[sim.NetworkOperator];
                }

                // A JSON round trip gives each row its own copy of the template, so setting fields
                // below never changes the cached template or other rows. Reference loops are
                // serialized instead of causing an error.
                var json = JsonConvert.SerializeObject(template, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Serialize });
                MobileDTO mobile = JsonConvert.DeserializeObject<MobileDTO>(json);
                mobile.AbbType = sim.AbbType;
                mobile.MobileNumber = sim.Mobile;
                mobile.Extension = sim.Extension;
                mobile.Invoice.InvoiceText = sim.InvoiceText;
                mobile.Invoice.OrderId = sim.OrderID;
                mobile.Porting.DonorICC = "";
                mobile.Porting.PortDate = sim.PortDate;
                mobile.NetworkOperator = sim.NetworkOperator;
                // The template must contain a normal primary card; First throws and ends the batch
                // otherwise.
                var primaryCard = mobile.Cards.Where(c => c.RelatedTo == "PrimaryCard" && c.Type == CardType.Normal).First();
                primaryCard.ICC = sim.ICC;
                primaryCard.MSISDN = sim.Mobile;
                primaryCard.Activated = sim.PortDate;

                if (ESimCheck)
                {
                    // Takes the first remaining eSIM card, uses its ICC, and removes it from the
                    // list so each row gets a different card.
                    primaryCard.SimCard = eSimCards.FirstOrDefault();
                    var itemToRemove = eSimCards.Where(x => x.Id == primaryCard.SimCard.Id).FirstOrDefault();
                    primaryCard.ICC = itemToRemove.ICC;
                    eSimCards.Remove(itemToRemove);
                }

                mobs.Add(mobile);
            }
            return await MobileRepository.CreateMobiles(mobs, false);
        }

        /// <summary>
        /// Acts only while the selected operator's Id is 1; otherwise the click leaves ESimCheck
        /// unchanged. Turning eSIM on clears and locks the ICC box, because the card is picked at
        /// create time.
        /// </summary>
        private void radCheckBox1_CheckStateChanged(object sender, EventArgs e)
        {
            if ((int)rddlNetworkOperator.SelectedValue != 1)
            {
                return;
            }
            RadCheckBox radCheckBox = sender as RadCheckBox;
            ESimCheck = radCheckBox.Checked;
            if (ESimCheck)
            {
                this.txtICC.Text = string.Empty;
                this.txtICC.ReadOnly = true;
                this.txtICC.Enabled = false;
            }
            else
            {
                this.txtICC.ReadOnly = false;
                this.txtICC.Enabled = true;
            }
        }
        /// <summary>
        /// SelectedValue can come as an int or as a NetworkOperatorInfo, so both branches read the
        /// same Id. Leaving Id 1 hides the eSIM box and resets ESimCheck directly. This is needed
        /// because the CheckStateChanged raised by unchecking returns early once the operator is no
        /// longer 1.
        /// </summary>
        private void rddlNetworkOperator_SelectedValueChanged(object sender, EventArgs e)
        {
            var networkOperator = sender as iRadDropDownList;
            if (networkOperator.SelectedValue is int)
            {
                if ((int)networkOperator.SelectedValue == 1)
                {
                    this.radCheckBox1.Visible = true;
                }
                else
                {
                    this.radCheckBox1.Visible = false;
                    this.ESimCheck = false;
                    this.radCheckBox1.Checked = false;
                }
            }
            else
            {
                var selectedNetwork = (NetworkOperatorInfo)networkOperator.SelectedValue;
                if (selectedNetwork.Id == 1)
                {
                    this.radCheckBox1.Visible = true;
                }
                else
                {
                    this.radCheckBox1.Visible = false;
                    this.ESimCheck = false;
                    this.radCheckBox1.Checked = false;
                }
            }

        }

        #endregion

        #region "Helper Methods"

        /// <summary>
        /// Checks every row's number in the number register and writes a reason into the row's
        /// Error for any that cannot be used. It keeps going after a failure so every bad row is
        /// marked. Numbers that don't parse, or that the register doesn't know, are skipped as
        /// valid.
        /// </summary>
        private async Task<bool> ValidateNumbers() {

            var valid = true;
            foreach (var sim in sims)
            {
                if (!long.TryParse(sim.Mobile, out long msisdn))
                {
                    continue;
                }

                var numberInfo = await numberClient.GetNumberInfo(msisdn);
                if (numberInfo == null)
                {
                    continue;
                }
                switch (numberInfo.Number.NumberStatus)
                {
                    case NumberStatus.Free:
                        break;
                    case NumberStatus.InProvider:
                        valid = false;
                        // A number already in use is invalid; the message names the company using
                        // it and that company's ID.
                        sim.Error = "I brug hos " + numberInfo.ReserveCompany.Name + " : " + numberInfo.ReserveCompany.ID + ".\n";
                        break;
                    case NumberStatus.Blocked:
                        // A blocked number is accepted only when it is reserved by the current
                        // company and a current company is set.
                        if (numberInfo.ReserveCompany.ID != jalvoTra.Helper.CurrentCompany || jalvoTra.Helper.CurrentCompany == 0) {
                            valid = false;
                            sim.Error = "Reserveret hos " + numberInfo.ReserveCompany.Name + " : " + numberInfo.ReserveCompany.ID + ".\n";
                        }
                        break;
                    case NumberStatus.Exported:
                        valid = false;
                        sim.Error = "Nummeret er exporteret";
                        break;
                    case NumberStatus.Blacklisted:
                        valid = false;
                        sim.Error = "Nummeret er tilbageholdt";
                        break;
                    // Other statuses clear any earlier error on the row. The Free case leaves the
                    // old text as it is.
                    default:
                        sim.Error = String.Empty;
                        break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Both checks run before their results are combined, so the number and ICC errors both
        /// land on the rows. The grid is then refreshed to recolor them, and an empty list never
        /// counts as valid.
        /// </summary>
        private bool ValidateSIMs() {
            var validNumberRegister = AsyncHelper.RunSync(() => ValidateNumbers());
            var validICCs = false;
            if (ESimCheck)
            {
                validICCs = true;
            }
            else
            {
                validICCs = ValidateICCs();
            }
            rgMobile.MasterTemplate.Refresh();
            return validNumberRegister && validICCs && sims.Count > 0;
        }

        /// <summary>
        /// Appends rather than replaces, so an ICC message follows any message ValidateNumbers
        /// already set on the row.
        /// </summary>
        private bool ValidateICCs() {
            var valid = true;
            foreach (var sim in sims)
            {
                if (!ICCBelongsToNetworkOperator(sim.NetworkOperator, sim.ICC))
                {
                    valid = false;
                    sim.Error += Translation.GetTranslation("ICC belongs to another Network Operator");
                }
            }
            return valid;
        }

        /// <summary>
        /// Rows whose Error is null keep their formatting; a non-empty Error paints the row solid
        /// red, and an empty one resets the fill to transparent.
        /// </summary>
        private void rgMobile_RowFormatting(object sender, RowFormattingEventArgs e) {
            // change background color on row when row has error (Register marked this...)
            if (e.RowElement.Data.Cells["Error"].Value != null) {
                var rowMarker = (string)e.RowElement.Data.Cells["Error"].Value != String.Empty;
                e.RowElement.DrawFill = true;
                e.RowElement.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
                e.RowElement.BackColor = rowMarker ? Color.Red : Color.Transparent;
            }
        }

        /// <summary>
        /// Row formatting only runs again for invalidated rows, so every row is invalidated before
        /// the refresh to apply new Error colors.
        /// </summary>
        private void RefreshGrid() {
            // Update all the cell... Which is actully needed when you change the color of the cells. 
            foreach (GridViewRowInfo row in this.rgMobile.Rows) {
                row.InvalidateRow();
            }

            // after that we do a refresh
            this.rgMobile.Refresh();
        }

        /// <summary>
        /// Skips the OnSave dialogs and updates SYSAZA right after a successful save; the update's
        /// result is not used here.
        /// </summary>
        private void btnSaveAndUpdate_Click(object sender, EventArgs e) {
            if (SaveData()) {
                UpdateSYSAZA();
            }
        }

        /// <summary>
        /// Disables the form and updates each SYSAZA row's new mobile one at a time, stepping the
        /// progress bar per row. It continues after failures and records the first error message on
        /// the row. For example, with 3 SYSAZA rows and one failure, the bar reaches 3 of 3, one
        /// row turns red and it returns false.
        /// </summary>
        private bool UpdateSYSAZA() {
            this.Enabled = false;
            HasChanges = false;
            bool hasError = false;
            sysazaUpdateProgress.Value = 0;
            // The maximum equals the number of SYSAZA rows, so with Step = 1 the bar is full after
            // the last row.
            sysazaUpdateProgress.Maximum = sims.Where(s => s.NetworkOperator == NetworkOperator.SYSAZA).Count();

            foreach (var sim in sims.Where(s => s.NetworkOperator == NetworkOperator.SYSAZA))
            {
                // The row is matched to its created mobile by number; First throws if that number
                // was not created.
                var mobile = newMobiles.Where(m => m.MobileNumber == sim.Mobile).First();

                // Each update runs on a pool thread and is waited on, so rows are processed
                // strictly in order.
                ResponseDTO resp = Task.Run(() => MobileService.UpdateMobileNetworkOperator(mobile.Company, mobile)).Result;
                sysazaUpdateProgress.PerformStep();
                if (!resp.Success)
                {
                    sim.Error = resp.Errors.First().Message;
                    hasError = true;
                }
            }
            rgMobile.MasterTemplate.Refresh();

            if (hasError)
            {
                var importantText = Translation.GetTranslation("Something went wrong updating some numbers to SYSAZA. Please check the error message on the number.")
                    + Environment.NewLine + Translation.GetTranslation("All other numbers were updated.");
                RadMessageBox.Show(importantText, this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            this.Enabled = true;
            return !hasError;
        }

        /// <summary>
        /// Keeps the count box in step with the grid when the user deletes a row.
        /// </summary>
        private void rgMobile_UserDeletedRow(object sender, GridViewRowEventArgs e) {
            radMobileCount.Value--;
        }

        /// <summary>
        /// Makes an empty table with the schema returned by schemaQuery and adds one row per
        /// element, copying each property whose name matches a column. Properties with no matching
        /// column are ignored. Constraints are cleared so rows can be added without key checks.
        /// </summary>
        private DataTable GetDataTable<T>(IEnumerable<T> listElements, string schemaQuery) {
            DataTable dt = MDIMain.GetDataTable(schemaQuery);
            dt.Constraints.Clear();

            Type customType = typeof(T);
            var props = customType.GetProperties();

            foreach (var listElement in listElements) {
                DataRow row = dt.NewRow();
                foreach (PropertyInfo prop in props) {

                    var value = customType.GetProperty(prop.Name).GetValue(listElement);

                    // Check if the property exists in the table:
                    if (dt.Columns.Contains(prop.Name)) {
                        row[prop.Name] = value;
                    }
                }

                dt.Rows.Add(row);
            }
            return dt;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }
        #endregion
        /// <summary>
        /// Wired to the start date's ValueChanged, so picking a date sends focus to the ICC box for
        /// the next entry.
        /// </summary>
        private void dropDown_SelectedIndexChanged(object sender, EventArgs e) {
            this.txtICC.Focus();
        }
        /// <summary>
        /// One grid row per entered SIM; its properties become the grid's columns. Error drives the
        /// red row formatting, and OrderID is shown read-only.
        /// </summary>
        private class SimRow
        {
            public NetworkOperator NetworkOperator { get; set; }
            public string Mobile { get; set; }
            public string Name { get; set; }
            public string InvoiceText { get; set; }
            public int AbbType { get; set; }
            public string ICC { get; set; }
            public DateTime PortDate { get; set; }
            public int Extension { get; set; }
            public string Error { get; set; }
            public int OrderID { get; set; }
        }
    }
}
