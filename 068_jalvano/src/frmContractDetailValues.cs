/*
 * A dialog for editing an order's one-time and monthly fees together with its contract details.
 * The constructor loads the fees, fills the lists according to the document type, and copies the
 * customer and delivery address from the database into read-only group boxes. It also keeps the
 * price-list fees so the update button can restore them. On OK, the customer address, the delivery
 * address (service orders only) and the bandwidth must be filled before DialogResult is set to OK,
 * which closes the modal dialog. Public fields and controls let the opener read the values the
 * user entered.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using jalvano.Properties;
using TranslationsWinForm;
using Translations;
using System.Collections.Generic;

namespace jalvano
{
    public class frmContractDetailValues : RadForm
    {
        /// <summary>
        /// Fees from the price list. When both are zero, no price was found: the tooltip says so
        /// and the update button does nothing.
        /// </summary>
        private decimal oneTimeFeeFromPriceList = new decimal(0);
        private decimal monthlyFeeFromPriceList = new decimal(0);
        /// <summary>
        /// The order row. Its Company column selects the customer row, and its delivery columns
        /// fill the delivery address box.
        /// </summary>
        private DataRow currentOrder;
        private EnumERPDocument documenttype;

        /// <summary>
        /// InitializeComponent must run first because every control used below is created there.
        /// </summary>
        public frmContractDetailValues(decimal oneTimeFee, decimal monthlyFee, decimal oneTimeFeeFromPriceList, decimal monthlyFeeFromPriceList,
                                                                    DataRow currentOrder, EnumERPDocument documentType)
        {

            this.InitializeComponent();
            // Assigned before fillcomboboxes, whose period list depends on the document type.
            documenttype = documentType;
            rseOneTimeFee.Value = oneTimeFee;
            rseMonthlyFee.Value = monthlyFee;
            fillcomboboxes(documenttype);
            // Stored before setAddress runs, because setAddress reads this field rather than the
            // parameter.
            this.currentOrder = currentOrder;
            setAddress();
            
            this.oneTimeFeeFromPriceList = oneTimeFeeFromPriceList;
            this.monthlyFeeFromPriceList = monthlyFeeFromPriceList;
            // Replaces the tooltip text set in InitializeComponent, according to whether any
            // price-list fee is nonzero.
            if (oneTimeFeeFromPriceList == 0 && monthlyFeeFromPriceList == 0)
            {
                toolTip1.SetToolTip(rbUpdateFromPriceList, "No price found in pricelist!");
            }
            else
            {
                toolTip1.SetToolTip(rbUpdateFromPriceList, "Retrieve values from pricelist!");
            }

        }

        /// <summary>
        /// Runs after the constructor, so the translated texts and hidden controls apply once the
        /// values are already loaded. The equipment, IP-address and service-agreement controls are
        /// filled but are never shown.
        /// </summary>
        private void frmContractDetailValues_Load(object sender, EventArgs e)
        {
            FormTranslations.TranslateForm(this);
            rlequipment.Visible = false;
            rddlEquipment.Visible = false;
            rlIpaddress.Visible = false;
            rrbtnDynamicIP.Visible = false;
            rrbtnStaticIP.Visible = false;
            rrbtnMoreStaticIPs.Visible = false;
            rlIpcount.Visible = false;
            rtxtIPCount.Visible = false;
            rlserviceagreement.Visible = false;
            rddlServiceAgreement.Visible = false;
        }

        /// <summary>
        /// The checks run in order, and only the first failure is reported. A failure leaves
        /// DialogResult unset, so the dialog stays open for another try.
        /// </summary>
        private void rbOK_Click(object sender, EventArgs e)
        {
            if (!IsAddressFilled())
            {
                RadMessageBox.Show(Translation.GetTranslation("The supplied address is missing information!"), Translation.GetTranslation("Address validation"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            else if ( !IsDeliveryAddressFilled() && documenttype == EnumERPDocument.ServiceOrder)
            {
                RadMessageBox.Show(Translation.GetTranslation("The supplied delivery address is missing information!"), Translation.GetTranslation("Address validation"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            else if (string.IsNullOrWhiteSpace(rtxtBandwith.Text))
            {
                // The message is built from the bandwidth label's own text, so it follows whatever
                // text that label currently shows.
                RadMessageBox.Show(Translation.GetTranslation("Missing ") + rlSelectBandwith.Text, Translation.GetTranslation("Data validation"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }

        }

        /// <summary>
        /// Copies both stored fees whenever at least one of them is nonzero. For example, one-time
        /// 0 and monthly 199 set the spinners to 0 and 199, overwriting a one-time fee typed by the
        /// user.
        /// </summary>
        private void rbUpdateFromPriceList_Click(object sender, EventArgs e)
        {
            if (oneTimeFeeFromPriceList != 0 || monthlyFeeFromPriceList != 0)
            {
                rseOneTimeFee.Value = oneTimeFeeFromPriceList;
                rseMonthlyFee.Value = monthlyFeeFromPriceList;
            }
        }

        /// <summary>
        /// Reads the customer by the order's Company id and fills the name, street, house number,
        /// postal code, city and contact fields. The delivery fields come straight from the order
        /// row. Rows[0] assumes the query returns a row, and an empty result throws.
        /// </summary>
        private void setAddress()
        { 
            DataTable orderTable =   MDIMain.GetDataTable("SELECT * FROM Companies (NOLOCK) WHERE [ID] =  " + Helper.GetInt(currentOrder, "Company").ToString());
            
            DataRow costumer = orderTable.Rows[0];
            rtxtName.Text = Helper.GetText(costumer, "Name");
            rtxtAddress.Text = Helper.GetText(costumer, "Street");
            rtxtHouseNo.Text = Helper.GetText(costumer, "HouseNumber");
            rtxtPostalCode.Text = Helper.GetText(costumer, "PostalCode");
            rtxtCity.Text = Helper.GetText(costumer, "DistrictName");
            rtxtContactname.Text = Helper.GetText(costumer, "ContactPerson");
            rtxtcontactphone.Text = Helper.GetText(costumer, "Phone");
            rtxtcontactemail.Text = Helper.GetText(costumer, "Email");
            rtxtDeliveryAddress.Text = Helper.GetText(currentOrder, "DeliveryAddress");
            rtxtDeliveryPostalCode.Text = Helper.GetText(currentOrder, "DeliveryPostalCode");
            rtxtDeliveryCity.Text = Helper.GetText(currentOrder, "DeliveryCounty");
            // Disabling both group boxes stops the user from editing the address, so the OK checks
            // test the loaded data.
            rgbAddress.Enabled = false;
            rgbDeliveryAddress.Enabled = false;
        }

        /// <summary>
        /// Name, street, postal code and city are required. House number and contact details are
        /// not checked, and whitespace-only text counts as empty.
        /// </summary>
        private bool IsAddressFilled()
        {
            if (string.IsNullOrWhiteSpace(rtxtName.Text) ||
                string.IsNullOrWhiteSpace(rtxtAddress.Text) ||
                string.IsNullOrWhiteSpace(rtxtPostalCode.Text) ||
                string.IsNullOrWhiteSpace(rtxtCity.Text))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Street, postal code and city of the delivery address must each hold non-whitespace text.
        /// It is called only for service orders.
        /// </summary>
        private bool IsDeliveryAddressFilled()
        {
            if (string.IsNullOrWhiteSpace(rtxtDeliveryAddress.Text) ||
                 string.IsNullOrWhiteSpace(rtxtDeliveryPostalCode.Text) ||
                 string.IsNullOrWhiteSpace(rtxtDeliveryCity.Text))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// For a service order, the period list starts with a zero-month entry followed by this
        /// operator's leasing periods in ascending order. For any other document type the list
        /// stays empty.
        /// </summary>
        private void fillcomboboxes(EnumERPDocument docid)
        {
            
            List<string> periodoptions = new List<string>();
            if (docid == EnumERPDocument.ServiceOrder)
            {
                periodoptions.Add("0 Måneder");
                DataTable LeasingDuration;
                LeasingDuration = MDIMain.GetDataTable("SELECT ID, Period FROM LeasingDuration (NOLOCK) WHERE WLOperatorID = " + Helper.loginResult.System.WLOperatorId.ToString() + " ORDER BY Period");
                foreach (DataRow row in LeasingDuration.AsEnumerable())
                {
                    periodoptions.Add(Helper.GetText(row, "Period") + " Måneder");
                }
            }
            rddlPeriod.DataSource = periodoptions;

            // Index 3 is the fourth entry, the third leasing period. For example, periods 12, 24,
            // 36 and 48 give the list 0, 12, 24, 36, 48, and "36 Måneder" is preselected. With
            // three or fewer entries, the control's default selection stays.
            if (docid == EnumERPDocument.ServiceOrder && periodoptions.Count > 3)
            {
                rddlPeriod.SelectedIndex = 3;
            }

            List<string> equipment = new List<string>();
            rddlEquipment.DataSource = equipment;

            List<string> serviceAgreement = new List<string>();
            serviceAgreement.Add("Basis");
            serviceAgreement.Add("Bronze");
            serviceAgreement.Add("Pro Guld");
            rddlServiceAgreement.DataSource = serviceAgreement;

            // Append mode completes typed text from these entries but still accepts any other
            // text. rbOK only checks that the box is not blank.
            AutoCompleteStringCollection bwoptions = new AutoCompleteStringCollection();
            bwoptions.Add("25/25");
            bwoptions.Add("60/60");
            bwoptions.Add("100/100");
            bwoptions.Add("200/200");
            bwoptions.Add("300/300");
            bwoptions.Add("1000/1000");

            rtxtBandwith.AutoCompleteCustomSource = bwoptions;
            rtxtBandwith.AutoCompleteMode = AutoCompleteMode.Append;
            rtxtBandwith.AutoCompleteSource = AutoCompleteSource.CustomSource;
        }

        /// <summary>
        /// Public so the opener can read the chosen IP option. It stays empty until one of the
        /// three radio buttons is switched on.
        /// </summary>
        public string Ipaddresstype = string.Empty;
        /// <summary>
        /// Only the switch to On is handled. The single-address options lock the count box at "0".
        /// </summary>
        private void rrbtnDynamicIP_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {

            if (rrbtnDynamicIP.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                Ipaddresstype = "1 dynamisk";
                rtxtIPCount.Clear();
                rtxtIPCount.Enabled = false;
                rtxtIPCount.Text = "0";
            }


        }

        private void rrbtnStaticIP_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {

            if (rrbtnStaticIP.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                Ipaddresstype = "1 fast";
                rtxtIPCount.Clear();
                rtxtIPCount.Enabled = false;
                rtxtIPCount.Text = "0";
            }

        }

        /// <summary>
        /// Unlocks and focuses the count box without changing its text, so it keeps the designer's
        /// "2" or the "0" left by another option.
        /// </summary>
        private void rrbtnMoreStaticIPs_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {

            if (rrbtnMoreStaticIPs.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                Ipaddresstype = "flere faste";
                rtxtIPCount.Enabled = true;
                rtxtIPCount.Focus();
            }

        }


        /// <summary>
        /// Holds the tooltip component, so Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        // <summary>
        // Clean up any resources being used.
        // </summary>
        // <param name="disposing">bool - </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // <summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private RadLabel rlOneTimeFee;
        /// <summary>
        /// The fee spinners, text boxes and drop-downs are public, so code outside the form can
        /// read the entered values after the dialog closes.
        /// </summary>
        private RadButton rbOK;
        private RadLabel rlMonthlyFee;
        private RadButton rbCancel;
        public RadSpinEditor rseOneTimeFee;
        public RadSpinEditor rseMonthlyFee;
        private RadButton rbUpdateFromPriceList;
        private ToolTip toolTip1;
        private RadLabel rlSelectBandwith;
        private RadLabel rlPeriod;
        private RadGroupBox rgbAddress;
        private RadLabel rlCity;
        public RadTextBox rtxtCity;
        private RadLabel rlPostalCode;
        public RadTextBox rtxtPostalCode;
        private RadLabel rlStreet;
        public RadTextBox rtxtAddress;
        private RadLabel rlName;
        public RadTextBox rtxtName;
        public RadTextBox rtxtBandwith;
        public elbeLix.iRadDropDownList rddlPeriod;
        public RadTextBox rtxtHouseNo;
        private RadLabel rlcontactemail;
        public RadTextBox rtxtcontactemail;
        private RadLabel rlcontactphone;
        public RadTextBox rtxtcontactphone;
        private RadLabel rlcontactname;
        public RadTextBox rtxtContactname;
        public elbeLix.iRadDropDownList rddlEquipment;
        private RadLabel rlequipment;
        private RadLabel rlIpaddress;
        public RadTextBox rtxtIPCount;
        private RadLabel rlIpcount;
        public elbeLix.iRadDropDownList rddlServiceAgreement;
        private RadLabel rlserviceagreement;
        private RadRadioButton rrbtnDynamicIP;
        private RadRadioButton rrbtnStaticIP;
        private RadRadioButton rrbtnMoreStaticIPs;
        private RadGroupBox rgbDeliveryAddress;
        private RadLabel rlDeliveryCity;
        public RadTextBox rtxtDeliveryCity;
        private RadLabel rlDeliveryPostalCode;
        public RadTextBox rtxtDeliveryPostalCode;
        private RadLabel rlDeliveryStreet;
        public RadTextBox rtxtDeliveryAddress;

        /// <summary>
        /// Controls are created, then configured between BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout so that layout runs once at the end. rbOK is the
        /// AcceptButton, so pressing Enter runs the OK validation. rbCancel is the CancelButton and
        /// carries DialogResult Cancel, so Escape or clicking it closes the dialog without
        /// validation.
        /// </summary>
        private void InitializeComponent()
        {


            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmContractDetailValues));
            this.rlOneTimeFee = new RadLabel();
            this.rbOK = new RadButton();
            this.rseOneTimeFee = new RadSpinEditor();
            this.rlMonthlyFee = new RadLabel();
            this.rseMonthlyFee = new RadSpinEditor();
            this.rbCancel = new RadButton();
            this.rbUpdateFromPriceList = new RadButton();
            this.toolTip1 = new ToolTip(this.components);
            this.rlSelectBandwith = new RadLabel();
            this.rlPeriod = new RadLabel();
            this.rddlPeriod = new elbeLix.iRadDropDownList();
            this.rgbAddress = new RadGroupBox();
            this.rgbDeliveryAddress = new RadGroupBox();
            this.rlDeliveryCity = new RadLabel();
            this.rtxtDeliveryCity = new RadTextBox();
            this.rlDeliveryPostalCode = new RadLabel();
            this.rtxtDeliveryPostalCode = new RadTextBox();
            this.rlDeliveryStreet = new RadLabel();
            this.rtxtDeliveryAddress = new RadTextBox();
            this.rlcontactemail = new RadLabel();
            this.rtxtcontactemail = new RadTextBox();
            this.rlcontactphone = new RadLabel();
            this.rtxtcontactphone = new RadTextBox();
            this.rlcontactname = new RadLabel();
            this.rtxtContactname = new RadTextBox();
            this.rlCity = new RadLabel();
            this.rtxtCity = new RadTextBox();
            this.rlPostalCode = new RadLabel();
            this.rtxtPostalCode = new RadTextBox();
            this.rlStreet = new RadLabel();
            this.rtxtAddress = new RadTextBox();
            this.rlName = new RadLabel();
            this.rtxtName = new RadTextBox();
            this.rtxtHouseNo = new RadTextBox();
            this.rtxtBandwith = new RadTextBox();
            this.rddlEquipment = new elbeLix.iRadDropDownList();
            this.rlequipment = new RadLabel();
            this.rlIpaddress = new RadLabel();
            this.rtxtIPCount = new RadTextBox();
            this.rlIpcount = new RadLabel();
            this.rddlServiceAgreement = new elbeLix.iRadDropDownList();
            this.rlserviceagreement = new RadLabel();
            this.rrbtnDynamicIP = new RadRadioButton();
            this.rrbtnStaticIP = new RadRadioButton();
            this.rrbtnMoreStaticIPs = new RadRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.rlOneTimeFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rseOneTimeFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlMonthlyFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rseMonthlyFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbUpdateFromPriceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlSelectBandwith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgbAddress)).BeginInit();
            this.rgbAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgbDeliveryAddress)).BeginInit();
            this.rgbDeliveryAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactemail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtcontactemail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactphone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtcontactphone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtContactname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtHouseNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtBandwith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlEquipment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlequipment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlIpaddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIPCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlIpcount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlServiceAgreement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlserviceagreement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnDynamicIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnStaticIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnMoreStaticIPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // rlOneTimeFee
            // 
            this.rlOneTimeFee.Location = new System.Drawing.Point(9, 12);
            this.rlOneTimeFee.Name = "rlOneTimeFee";
            this.rlOneTimeFee.Size = new System.Drawing.Size(70, 18);
            this.rlOneTimeFee.TabIndex = 0;
            this.rlOneTimeFee.Text = "Onetime Fee";
            // 
            // rbOK
            // 
            this.rbOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbOK.Location = new System.Drawing.Point(226, 474);
            this.rbOK.Name = "rbOK";
            this.rbOK.Size = new System.Drawing.Size(62, 24);
            this.rbOK.TabIndex = 23;
            this.rbOK.Text = "&OK";
            this.rbOK.Click += new System.EventHandler(this.rbOK_Click);
            // 
            // rseOneTimeFee
            // 
            this.rseOneTimeFee.DecimalPlaces = 2;
            this.rseOneTimeFee.Location = new System.Drawing.Point(12, 36);
            this.rseOneTimeFee.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.rseOneTimeFee.Name = "rseOneTimeFee";
            this.rseOneTimeFee.Size = new System.Drawing.Size(115, 20);
            this.rseOneTimeFee.TabIndex = 1;
            this.rseOneTimeFee.TabStop = false;
            // 
            // rlMonthlyFee
            // 
            this.rlMonthlyFee.Location = new System.Drawing.Point(144, 12);
            this.rlMonthlyFee.Name = "rlMonthlyFee";
            this.rlMonthlyFee.Size = new System.Drawing.Size(68, 18);
            this.rlMonthlyFee.TabIndex = 1;
            this.rlMonthlyFee.Text = "Monthly Fee";
            // 
            // rseMonthlyFee
            // 
            this.rseMonthlyFee.DecimalPlaces = 2;
            this.rseMonthlyFee.Location = new System.Drawing.Point(147, 36);
            this.rseMonthlyFee.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.rseMonthlyFee.Name = "rseMonthlyFee";
            this.rseMonthlyFee.Size = new System.Drawing.Size(115, 20);
            this.rseMonthlyFee.TabIndex = 2;
            this.rseMonthlyFee.TabStop = false;
            // 
            // rbCancel
            // 
            this.rbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.rbCancel.Location = new System.Drawing.Point(294, 474);
            this.rbCancel.Name = "rbCancel";
            this.rbCancel.Size = new System.Drawing.Size(62, 24);
            this.rbCancel.TabIndex = 24;
            this.rbCancel.Text = "&Cancel";
            // 
            // rbUpdateFromPriceList
            // 
            this.rbUpdateFromPriceList.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.rbUpdateFromPriceList.Image = global::jalvano.Properties.Resources.settings;
            this.rbUpdateFromPriceList.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbUpdateFromPriceList.Location = new System.Drawing.Point(268, 24);
            this.rbUpdateFromPriceList.Name = "rbUpdateFromPriceList";
            this.rbUpdateFromPriceList.Size = new System.Drawing.Size(38, 32);
            this.rbUpdateFromPriceList.TabIndex = 3;
            this.rbUpdateFromPriceList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.rbUpdateFromPriceList, "Retrieve values from pricelist");
            this.rbUpdateFromPriceList.Click += new System.EventHandler(this.rbUpdateFromPriceList_Click);
            // 
            // rlSelectBandwith
            // 
            this.rlSelectBandwith.Location = new System.Drawing.Point(9, 62);
            this.rlSelectBandwith.Name = "rlSelectBandwith";
            this.rlSelectBandwith.Size = new System.Drawing.Size(95, 18);
            this.rlSelectBandwith.TabIndex = 5;
            this.rlSelectBandwith.Text = "Bandwith (Mbit/s)";
            // 
            // rlPeriod
            // 
            this.rlPeriod.Location = new System.Drawing.Point(9, 112);
            this.rlPeriod.Name = "rlPeriod";
            this.rlPeriod.Size = new System.Drawing.Size(87, 18);
            this.rlPeriod.TabIndex = 6;
            this.rlPeriod.Text = "Period (Months)";
            // 
            // rddlPeriod
            // 
            this.rddlPeriod.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlPeriod.Location = new System.Drawing.Point(12, 136);
            this.rddlPeriod.Name = "rddlPeriod";
            this.rddlPeriod.SelectNextOnDoubleClick = true;
            this.rddlPeriod.Size = new System.Drawing.Size(115, 20);
            this.rddlPeriod.TabIndex = 5;
            // 
            // rgbAddress
            // 
            this.rgbAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rgbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgbAddress.Controls.Add(this.rlcontactemail);
            this.rgbAddress.Controls.Add(this.rtxtName);
            this.rgbAddress.Controls.Add(this.rtxtcontactemail);
            this.rgbAddress.Controls.Add(this.rtxtHouseNo);
            this.rgbAddress.Controls.Add(this.rlcontactphone);
            this.rgbAddress.Controls.Add(this.rlName);
            this.rgbAddress.Controls.Add(this.rtxtcontactphone);
            this.rgbAddress.Controls.Add(this.rtxtAddress);
            this.rgbAddress.Controls.Add(this.rlcontactname);
            this.rgbAddress.Controls.Add(this.rlStreet);
            this.rgbAddress.Controls.Add(this.rtxtContactname);
            this.rgbAddress.Controls.Add(this.rtxtPostalCode);
            this.rgbAddress.Controls.Add(this.rlCity);
            this.rgbAddress.Controls.Add(this.rlPostalCode);
            this.rgbAddress.Controls.Add(this.rtxtCity);
            this.rgbAddress.HeaderText = "Address";
            this.rgbAddress.Location = new System.Drawing.Point(147, 62);
            this.rgbAddress.Name = "rgbAddress";
            this.rgbAddress.Size = new System.Drawing.Size(217, 287);
            this.rgbAddress.TabIndex = 6;
            this.rgbAddress.Text = "Address";
            // 
            // rgbDeliveryAddress
            // 
            this.rgbDeliveryAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rgbDeliveryAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgbDeliveryAddress.Controls.Add(this.rlDeliveryCity);
            this.rgbDeliveryAddress.Controls.Add(this.rtxtDeliveryCity);
            this.rgbDeliveryAddress.Controls.Add(this.rlDeliveryPostalCode);
            this.rgbDeliveryAddress.Controls.Add(this.rtxtDeliveryPostalCode);
            this.rgbDeliveryAddress.Controls.Add(this.rlDeliveryStreet);
            this.rgbDeliveryAddress.Controls.Add(this.rtxtDeliveryAddress);
            this.rgbDeliveryAddress.HeaderText = "Delivery Address";
            this.rgbDeliveryAddress.Location = new System.Drawing.Point(147, 355);
            this.rgbDeliveryAddress.Name = "rgbDeliveryAddress";
            this.rgbDeliveryAddress.Size = new System.Drawing.Size(217, 113);
            this.rgbDeliveryAddress.TabIndex = 23;
            this.rgbDeliveryAddress.Text = "Delivery Address";
            // 
            // rlDeliveryCity
            // 
            this.rlDeliveryCity.Location = new System.Drawing.Point(86, 62);
            this.rlDeliveryCity.Name = "rlDeliveryCity";
            this.rlDeliveryCity.Size = new System.Drawing.Size(25, 18);
            this.rlDeliveryCity.TabIndex = 22;
            this.rlDeliveryCity.Text = "City";
            // 
            // rtxtDeliveryCity
            // 
            this.rtxtDeliveryCity.Location = new System.Drawing.Point(88, 81);
            this.rtxtDeliveryCity.Name = "rtxtDeliveryCity";
            this.rtxtDeliveryCity.Size = new System.Drawing.Size(117, 20);
            this.rtxtDeliveryCity.TabIndex = 26;
            // 
            // rlDeliveryPostalCode
            // 
            this.rlDeliveryPostalCode.Location = new System.Drawing.Point(5, 62);
            this.rlDeliveryPostalCode.Name = "rlDeliveryPostalCode";
            this.rlDeliveryPostalCode.Size = new System.Drawing.Size(63, 18);
            this.rlDeliveryPostalCode.TabIndex = 21;
            this.rlDeliveryPostalCode.Text = "PostalCode";
            // 
            // rtxtDeliveryPostalCode
            // 
            this.rtxtDeliveryPostalCode.Location = new System.Drawing.Point(10, 81);
            this.rtxtDeliveryPostalCode.Name = "rtxtDeliveryPostalCode";
            this.rtxtDeliveryPostalCode.Size = new System.Drawing.Size(72, 20);
            this.rtxtDeliveryPostalCode.TabIndex = 25;
            // 
            // rlDeliveryStreet
            // 
            this.rlDeliveryStreet.Location = new System.Drawing.Point(5, 18);
            this.rlDeliveryStreet.Name = "rlDeliveryStreet";
            this.rlDeliveryStreet.Size = new System.Drawing.Size(46, 18);
            this.rlDeliveryStreet.TabIndex = 20;
            this.rlDeliveryStreet.Text = "Address";
            // 
            // rtxtDeliveryAddress
            // 
            this.rtxtDeliveryAddress.Location = new System.Drawing.Point(10, 37);
            this.rtxtDeliveryAddress.Name = "rtxtDeliveryAddress";
            this.rtxtDeliveryAddress.Size = new System.Drawing.Size(195, 20);
            this.rtxtDeliveryAddress.TabIndex = 23;
            // 
            // rlcontactemail
            // 
            this.rlcontactemail.Location = new System.Drawing.Point(10, 238);
            this.rlcontactemail.Name = "rlcontactemail";
            this.rlcontactemail.Size = new System.Drawing.Size(33, 18);
            this.rlcontactemail.TabIndex = 20;
            this.rlcontactemail.Text = "Email";
            // 
            // rtxtcontactemail
            // 
            this.rtxtcontactemail.Location = new System.Drawing.Point(15, 259);
            this.rtxtcontactemail.Name = "rtxtcontactemail";
            this.rtxtcontactemail.Size = new System.Drawing.Size(190, 20);
            this.rtxtcontactemail.TabIndex = 22;
            // 
            // rlcontactphone
            // 
            this.rlcontactphone.Location = new System.Drawing.Point(10, 194);
            this.rlcontactphone.Name = "rlcontactphone";
            this.rlcontactphone.Size = new System.Drawing.Size(38, 18);
            this.rlcontactphone.TabIndex = 19;
            this.rlcontactphone.Text = "Phone";
            // 
            // rtxtcontactphone
            // 
            this.rtxtcontactphone.Location = new System.Drawing.Point(15, 215);
            this.rtxtcontactphone.Name = "rtxtcontactphone";
            this.rtxtcontactphone.Size = new System.Drawing.Size(190, 20);
            this.rtxtcontactphone.TabIndex = 21;
            // 
            // rlcontactname
            // 
            this.rlcontactname.Location = new System.Drawing.Point(10, 150);
            this.rlcontactname.Name = "rlcontactname";
            this.rlcontactname.Size = new System.Drawing.Size(45, 18);
            this.rlcontactname.TabIndex = 16;
            this.rlcontactname.Text = "Contact";
            // 
            // rtxtContactname
            // 
            this.rtxtContactname.Location = new System.Drawing.Point(15, 171);
            this.rtxtContactname.Name = "rtxtContactname";
            this.rtxtContactname.Size = new System.Drawing.Size(190, 20);
            this.rtxtContactname.TabIndex = 20;
            // 
            // rlCity
            // 
            this.rlCity.Location = new System.Drawing.Point(86, 106);
            this.rlCity.Name = "rlCity";
            this.rlCity.Size = new System.Drawing.Size(25, 18);
            this.rlCity.TabIndex = 15;
            this.rlCity.Text = "City";
            // 
            // rtxtCity
            // 
            this.rtxtCity.Location = new System.Drawing.Point(88, 127);
            this.rtxtCity.Name = "rtxtCity";
            this.rtxtCity.Size = new System.Drawing.Size(117, 20);
            this.rtxtCity.TabIndex = 19;
            // 
            // rlPostalCode
            // 
            this.rlPostalCode.Location = new System.Drawing.Point(10, 106);
            this.rlPostalCode.Name = "rlPostalCode";
            this.rlPostalCode.Size = new System.Drawing.Size(63, 18);
            this.rlPostalCode.TabIndex = 14;
            this.rlPostalCode.Text = "PostalCode";
            // 
            // rtxtPostalCode
            // 
            this.rtxtPostalCode.Location = new System.Drawing.Point(15, 127);
            this.rtxtPostalCode.Name = "rtxtPostalCode";
            this.rtxtPostalCode.Size = new System.Drawing.Size(67, 20);
            this.rtxtPostalCode.TabIndex = 18;
            // 
            // rlStreet
            // 
            this.rlStreet.Location = new System.Drawing.Point(10, 62);
            this.rlStreet.Name = "rlStreet";
            this.rlStreet.Size = new System.Drawing.Size(46, 18);
            this.rlStreet.TabIndex = 13;
            this.rlStreet.Text = "Address";
            // 
            // rtxtAddress
            // 
            this.rtxtAddress.Location = new System.Drawing.Point(15, 83);
            this.rtxtAddress.Name = "rtxtAddress";
            this.rtxtAddress.Size = new System.Drawing.Size(146, 20);
            this.rtxtAddress.TabIndex = 16;
            // 
            // rlName
            // 
            this.rlName.Location = new System.Drawing.Point(10, 18);
            this.rlName.Name = "rlName";
            this.rlName.Size = new System.Drawing.Size(36, 18);
            this.rlName.TabIndex = 10;
            this.rlName.Text = "Name";
            // 
            // rtxtName
            // 
            this.rtxtName.Location = new System.Drawing.Point(15, 39);
            this.rtxtName.Name = "rtxtName";
            this.rtxtName.Size = new System.Drawing.Size(190, 20);
            this.rtxtName.TabIndex = 15;
            // 
            // rtxtHouseNo
            // 
            this.rtxtHouseNo.Location = new System.Drawing.Point(167, 83);
            this.rtxtHouseNo.Name = "rtxtHouseNo";
            this.rtxtHouseNo.Size = new System.Drawing.Size(38, 20);
            this.rtxtHouseNo.TabIndex = 17;
            // 
            // rtxtBandwith
            // 
            this.rtxtBandwith.Location = new System.Drawing.Point(12, 86);
            this.rtxtBandwith.Name = "rtxtBandwith";
            this.rtxtBandwith.Size = new System.Drawing.Size(115, 20);
            this.rtxtBandwith.TabIndex = 4;
            this.rtxtBandwith.Text = "100/100";
            // 
            // rddlEquipment
            // 
            this.rddlEquipment.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlEquipment.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "0 måneder"
            });
            this.rddlEquipment.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "12 måneder"
            });
            this.rddlEquipment.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "24 måneder"
            });
            this.rddlEquipment.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "36 måneder"
            });
            this.rddlEquipment.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "48 måneder"
            });
            this.rddlEquipment.Location = new System.Drawing.Point(12, 186);
            this.rddlEquipment.Name = "rddlEquipment";
            this.rddlEquipment.SelectNextOnDoubleClick = true;
            this.rddlEquipment.Size = new System.Drawing.Size(115, 20);
            this.rddlEquipment.TabIndex = 6;
            // 
            // rlequipment
            // 
            this.rlequipment.Location = new System.Drawing.Point(9, 162);
            this.rlequipment.Name = "rlequipment";
            this.rlequipment.Size = new System.Drawing.Size(60, 18);
            this.rlequipment.TabIndex = 19;
            this.rlequipment.Text = "Equipment";
            // 
            // rlIpaddress
            // 
            this.rlIpaddress.Location = new System.Drawing.Point(9, 212);
            this.rlIpaddress.Name = "rlIpaddress";
            this.rlIpaddress.Size = new System.Drawing.Size(60, 18);
            this.rlIpaddress.TabIndex = 21;
            this.rlIpaddress.Text = "IP-Address";
            // 
            // rtxtIPCount
            // 
            this.rtxtIPCount.Location = new System.Drawing.Point(95, 283);
            this.rtxtIPCount.Name = "rtxtIPCount";
            this.rtxtIPCount.Size = new System.Drawing.Size(21, 20);
            this.rtxtIPCount.TabIndex = 10;
            this.rtxtIPCount.Text = "2";
            this.rtxtIPCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rlIpcount
            // 
            this.rlIpcount.Location = new System.Drawing.Point(117, 284);
            this.rlIpcount.Name = "rlIpcount";
            this.rlIpcount.Size = new System.Drawing.Size(23, 18);
            this.rlIpcount.TabIndex = 23;
            this.rlIpcount.Text = "IP\'s";
            // 
            // rddlServiceAgreement
            // 
            this.rddlServiceAgreement.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlServiceAgreement.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "0 måneder"
            });
            this.rddlServiceAgreement.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "12 måneder"
            });
            this.rddlServiceAgreement.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "24 måneder"
            });
            this.rddlServiceAgreement.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "36 måneder"
            });
            this.rddlServiceAgreement.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
            {
                Text = "48 måneder"
            });
            this.rddlServiceAgreement.Location = new System.Drawing.Point(12, 329);
            this.rddlServiceAgreement.Name = "rddlServiceAgreement";
            this.rddlServiceAgreement.SelectNextOnDoubleClick = true;
            this.rddlServiceAgreement.Size = new System.Drawing.Size(115, 20);
            this.rddlServiceAgreement.TabIndex = 11;
            // 
            // rlserviceagreement
            // 
            this.rlserviceagreement.Location = new System.Drawing.Point(9, 309);
            this.rlserviceagreement.Name = "rlserviceagreement";
            this.rlserviceagreement.Size = new System.Drawing.Size(72, 18);
            this.rlserviceagreement.TabIndex = 23;
            this.rlserviceagreement.Text = "Service aftale";
            // 
            // rrbtnDynamicIP
            // 
            this.rrbtnDynamicIP.Location = new System.Drawing.Point(13, 236);
            this.rrbtnDynamicIP.Name = "rrbtnDynamicIP";
            this.rrbtnDynamicIP.Size = new System.Drawing.Size(71, 18);
            this.rrbtnDynamicIP.TabIndex = 7;
            this.rrbtnDynamicIP.TabStop = false;
            this.rrbtnDynamicIP.Text = "1 dynamic";
            this.rrbtnDynamicIP.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rrbtnDynamicIP_ToggleStateChanged);
            // 
            // rrbtnStaticIP
            // 
            this.rrbtnStaticIP.Location = new System.Drawing.Point(13, 260);
            this.rrbtnStaticIP.Name = "rrbtnStaticIP";
            this.rrbtnStaticIP.Size = new System.Drawing.Size(56, 18);
            this.rrbtnStaticIP.TabIndex = 8;
            this.rrbtnStaticIP.TabStop = false;
            this.rrbtnStaticIP.Text = "1 static";
            this.rrbtnStaticIP.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rrbtnStaticIP_ToggleStateChanged);
            // 
            // rrbtnMoreStaticIPs
            // 
            this.rrbtnMoreStaticIPs.Location = new System.Drawing.Point(13, 284);
            this.rrbtnMoreStaticIPs.Name = "rrbtnMoreStaticIPs";
            this.rrbtnMoreStaticIPs.Size = new System.Drawing.Size(76, 18);
            this.rrbtnMoreStaticIPs.TabIndex = 9;
            this.rrbtnMoreStaticIPs.TabStop = false;
            this.rrbtnMoreStaticIPs.Text = "More static";
            this.rrbtnMoreStaticIPs.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rrbtnMoreStaticIPs_ToggleStateChanged);
            // 
            // frmContractDetailValues
            // 
            this.AcceptButton = this.rbOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.rbCancel;
            this.ClientSize = new System.Drawing.Size(368, 510);
            this.Controls.Add(this.rgbDeliveryAddress);
            this.Controls.Add(this.rrbtnMoreStaticIPs);
            this.Controls.Add(this.rrbtnStaticIP);
            this.Controls.Add(this.rrbtnDynamicIP);
            this.Controls.Add(this.rddlServiceAgreement);
            this.Controls.Add(this.rtxtIPCount);
            this.Controls.Add(this.rlserviceagreement);
            this.Controls.Add(this.rlIpcount);
            this.Controls.Add(this.rlIpaddress);
            this.Controls.Add(this.rddlEquipment);
            this.Controls.Add(this.rlequipment);
            this.Controls.Add(this.rtxtBandwith);
            this.Controls.Add(this.rgbAddress);
            this.Controls.Add(this.rddlPeriod);
            this.Controls.Add(this.rlPeriod);
            this.Controls.Add(this.rlSelectBandwith);
            this.Controls.Add(this.rseMonthlyFee);
            this.Controls.Add(this.rseOneTimeFee);
            this.Controls.Add(this.rbUpdateFromPriceList);
            this.Controls.Add(this.rbCancel);
            this.Controls.Add(this.rlMonthlyFee);
            this.Controls.Add(this.rbOK);
            this.Controls.Add(this.rlOneTimeFee);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContractDetailValues";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detaljer";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmContractDetailValues_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rlOneTimeFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rseOneTimeFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlMonthlyFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rseMonthlyFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbUpdateFromPriceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlSelectBandwith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgbAddress)).EndInit();
            this.rgbAddress.ResumeLayout(false);
            this.rgbAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgbDeliveryAddress)).EndInit();
            this.rgbDeliveryAddress.ResumeLayout(false);
            this.rgbDeliveryAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDeliveryStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDeliveryAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactemail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtcontactemail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactphone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtcontactphone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlcontactname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtContactname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtHouseNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtBandwith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlEquipment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlequipment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlIpaddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIPCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlIpcount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlServiceAgreement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlserviceagreement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnDynamicIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnStaticIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rrbtnMoreStaticIPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
