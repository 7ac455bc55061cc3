/*
 * Runs a product-order wizard whose steps come from the OrderWizard rows for OrderWizardId, sorted
 * by OrderBy, and shows them one at a time on one reused RadWizard page. Each step is either a
 * product step, with an editable product grid seeded from the step's ProductID and prices from the
 * price client, or a text step that takes a free comment. currentPageIndex tracks the step: -1
 * before the first, then a row index, then the step count once finished. NextButton_Click and
 * BackButton_Click move it through SetCurrentPage. The answer table for each step is cached in
 * hPages by step index, so going back shows earlier answers.
 */
using ApiClients.SalePricesAPI.Interfaces;
using Autofac;
using CommonDTO;
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using TranslationsWinForm;
using Translations;
using WebOrderModel;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using SalesPricesSystem.Contracts.DTOs;
using Telerik.WinControls.UI.Data;

namespace jalvano
{
    public partial class rFrmOrderWizard : RadForm
    {
        /// <summary>
        /// Head id used to select the wizard steps and their default answers in the Load queries,
        /// so it must be set before the form loads.
        /// </summary>
        public int OrderWizardId;

        /// <summary>
        /// Step definitions, one row per step in OrderBy order; a row index here is the step number
        /// used by currentPageIndex and as the key into hPages.
        /// </summary>
        private DataTable wizardPages;
        private readonly IPriceClient priceClient;
        private RadStatusStrip radStatusStrip2;
        private RadLabelElement lblRowsCount;
        private RadLabelElement lblRows;
        private WizardCompletionPage wizardCompletionPage1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private WizardWelcomePage wizardWelcomePage1;
        private System.Windows.Forms.Panel panel2;
        private WizardPage wizardPage1;
        private RadGridView rgwWizard;
        private RadTextBox txtDescription;
        private System.Windows.Forms.PictureBox pictureBox1;
        private RadLabel radLabel2;
        private RadLabel radLabel1;
        private RadThemeManager radThemeManager1;
        public RadWizard radWizard1;
        private RadTextBox radTextBox1;
        private RadDropDownList rddlDefaultAnswers;
        private RadLabel rlDefaultAnswers;
        /// <summary>
        /// -1 before the first step, 0 to Rows.Count - 1 while on a step, and Rows.Count after Next
        /// on the last step.
        /// </summary>
        private int currentPageIndex = -1;
        public int ParentErpId = -1;
        /// <summary>
        /// Answer table for each visited step, keyed by step index; SetProductPage creates a table
        /// only when its key is missing, and going back from the first step clears the whole
        /// dictionary.
        /// </summary>
        public Dictionary<int, DataTable> hPages = new Dictionary<int, DataTable>();
        private DataSet ds = null;
        private bool isFinish = false;
        /// <summary>
        /// Starts empty and is replaced only when LoadSalesPrices succeeds, so price lookups before
        /// the response arrives, or after a failed call, find nothing.
        /// </summary>
        List<OrderProductPriceDTO> priceList = new List<OrderProductPriceDTO>();
        private System.ComponentModel.IContainer components = null;

        public rFrmOrderWizard()
        {
            InitializeComponent();
            radWizard1.HelpButton.Image = null;

            radWizard1.NextButton.Click += NextButton_Click;
            radWizard1.BackButton.Click += BackButton_Click;
            radWizard1.CancelButton.Click += CancelButton_Click;
            radWizard1.FinishButton.Click += FinishButton_Click;

            radWizard1.Next += radWizard1_Next;
            radWizard1.Previous += radWizard1_Previous;

            rgwWizard.UserAddedRow += rgwWizard_UserAddedRow;

            Load += rFrmOrderWizard_Load;
            Width = 1305;
            CenterToParent();

            // The price client comes from the shared Autofac container; LoadSalesPrices and
            // SetProductPage call it.
            priceClient = IOC.diContainer.Resolve<IPriceClient>();
        }

        /// <summary>
        /// Async void and not awaited by the Load handler, so the form keeps loading while the
        /// price list is fetched for the current operator, company and time.
        /// </summary>
        private async void LoadSalesPrices()
        {
            CommonDTO.ResponseDTO<List<OrderProductPriceDTO>> response = await priceClient.GetProductPrices(Helper.WLOperatorID, Helper.company.Id, DateTime.Now);

            // A failed response leaves priceList as it was, so product edits fall back to the
            // price in the Products table.
            if (!response.Success) return;

            priceList = response.Data;
        }

        /// <summary>
        /// Loads the step, product and default-answer tables into ds, which the later handlers look
        /// up by table name.
        /// </summary>
        private void rFrmOrderWizard_Load(object sender, EventArgs e)
        {
            LoadSalesPrices();

            RadMain.Instance.TopMost = false;
            ds = new DataSet();
            // The LEFT JOIN keeps steps with no property row; PropertyName is then null for them.
            wizardPages = MDIMain.GetDataTable(@"SELECT W.*, P.PropertyName FROM OrderWizard W (NOLOCK) 
                                                   LEFT JOIN PBXCommon.dbo.OrderWizardProperty P (NOLOCK) ON P.ID = W.OrderWizardPropertyID 
                                                   WHERE OrderWizardHeadsID = @OrderWizardId 
                                                   ORDER BY OrderBy ", "@OrderWizardId", OrderWizardId);
            ds.Tables.Add(wizardPages);

            DataTable dtWizardProduct = MDIMain.GetDataTable(@"SELECT * FROM Products (NOLOCK) 
                                                  WHERE WLOperatorID = @Operator AND ISNULL(Obsolete, 0) = 0"
                , "@Operator", Helper.loginResult.System.WLOperatorId);
            dtWizardProduct.TableName = "Products";
            ds.Tables.Add(dtWizardProduct);

            DataTable dtDefaultAnswers = MDIMain.GetDataTable(@"SELECT OrderWizardDefaultAnswers.* FROM OrderWizardDefaultAnswers (NOLOCK) 
                                                                JOIN OrderWizard (NOLOCK) ON OrderWizard.ID = OrderWizardDefaultAnswers.OrderWizardID 
                                                                WHERE OrderWizard.WLOperatorID = @wlOperatorID AND OrderWizard.OrderWizardHeadsID = @OrderWizardID"
                , "@wlOperatorID", "@OrderWizardID", Helper.loginResult.System.WLOperatorId, OrderWizardId);
            dtDefaultAnswers.TableName = "OrderWizardDefaultAnswers";
            // Inserts a blank answer with ID -1 at position 0; the filter set per step always
            // keeps ID -1, so the dropdown offers an empty choice next to that step's answers.
            DataRow dr = dtDefaultAnswers.NewRow();
            dr["ID"] = -1;
            dr["OrderWizardID"] = -1;
            dr["Answer"] = "";
            dtDefaultAnswers.Rows.InsertAt(dr, 0);
            ds.Tables.Add(dtDefaultAnswers);

            rddlDefaultAnswers.DataSource = ds.Tables["OrderWizardDefaultAnswers"];
            rddlDefaultAnswers.DisplayMember = "Answer";
            rddlDefaultAnswers.ValueMember = "ID";

            rgwWizard.EnableAlternatingRowColor = true;

            rgwWizard.CellEditorInitialized += gwOrder_CellEditorInitialized;

            rlDefaultAnswers.Text = Translations.Translation.GetTranslation("Default answers");

            FormTranslations.TranslateForm(this);

            // Shows progress as "0 / n" before the first step; SetPageTitle later turns it into
            // "step / n".
            radWizard1.HelpButton.Text = "0 / " + wizardPages.Rows.Count.ToString();
        }

        /// <summary>
        /// Cancels the wizard's own page change while on the step page past the first step, so Back
        /// then only moves between steps; from the completion page or the first step the page
        /// change goes ahead.
        /// </summary>
        void radWizard1_Previous(object sender, WizardCancelEventArgs e)
        {
            e.Cancel = currentPageIndex > 0 && radWizard1.SelectedPage != radWizard1.Pages[2];
        }

        /// <summary>
        /// Setting DialogResult on a form shown modally also closes it.
        /// </summary>
        private void FinishButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Keeps the wizard on the step page until the last step; Next from the welcome or
        /// completion page is never cancelled here.
        /// </summary>
        void radWizard1_Next(object sender, WizardCancelEventArgs e)
        {
            if (radWizard1.SelectedPage == radWizard1.Pages[1])
                e.Cancel = currentPageIndex < wizardPages.Rows.Count - 1;
        }

        /// <summary>
        /// Configures dropdown cell editors in the grid: list-only choice with SuggestAppend
        /// completion, since the second AutoCompleteMode assignment replaces the first.
        /// </summary>
        private void gwOrder_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            RadDropDownListEditor combo = e.ActiveEditor as RadDropDownListEditor;
            if (combo == null)
                return;

            RadDropDownListElement combo2 = combo.EditorElement as RadDropDownListEditorElement;
            combo2.DropDownStyle = RadDropDownStyle.DropDownList;
            combo2.AutoCompleteMode = AutoCompleteMode.Suggest;
            combo2.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            // Example: when the widest item measures 180 and there are more items than the
            // drop-down shows at once, DropDownWidth becomes 215.
            int extraWidth = 0;
            if (combo2.DefaultItemsCountInDropDown < combo2.Items.Count)
            {
                // A scrollbar will be shown, ensure there is enough space for it (scrollbar width is approx. 17'ish)
                extraWidth = 35;
            }

            // The width grows only when an item is wider than the current DropDownWidth, and the
            // extra 35 is added on top of that item's width.
            foreach (RadListDataItem item in combo2.Items)
            {
                string txt = item.Text;
                Size newWidth = System.Windows.Forms.TextRenderer.MeasureText(txt, combo2.Font);

                if (combo2.DropDownWidth < newWidth.Width)
                {
                    combo2.DropDownWidth = newWidth.Width + extraWidth;
                }
            }

            lblRowsCount.Text = (rgwWizard.Rows.Count).ToString() ?? "";
        }

        /// <summary>
        /// Fills a product row after the product cell changes and turns blank Price or Count cells
        /// into 0.
        /// </summary>
        private async void rgwWizard_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            string colname = rgwWizard.Columns[e.ColumnIndex].FieldName;

            if (colname == "Product")
            {
                // productId stays 0 when the value is not a number; the Find call below parses the
                // same value again and needs a primary key on the Products table.
                int.TryParse(rgwWizard.CurrentRow.Cells["Product"].Value.ToString(), out int productId);
                DataRow rowProduct = ds.Tables["Products"].Rows.Find(int.Parse(rgwWizard.CurrentRow.Cells["Product"].Value.ToString()));

                e.Row.Cells["Description"].Value = rowProduct["Description"];

                int companyId = Helper.company.Id;

                // A sale price matched on the reference id wins and supplies Price and MonthlyFee;
                // without one, the row takes the price stored on the product.
                OrderProductPriceDTO price = priceList.Where(x => x.SalespriceReferenceTableReferenceID == productId).FirstOrDefault();

                if (price != null)
                {
                    e.Row.Cells["Price"].Value = price.Price;
                    e.Row.Cells["MonthlyFee"].Value = price.MonthlyFee;
                }
                else
                {
                    e.Row.Cells["Description"].Value = rowProduct["Description"];
                    e.Row.Cells["Price"].Value = rowProduct["Price"];
                }
            }
            else if (colname == "Price")
            {
                if (CellNullValueControl(e.Row.Cells["Price"].Value))
                {
                    e.Row.Cells["Price"].Value = 0;
                }
            }
            else if (colname == "Count")
            {
                if (CellNullValueControl(e.Row.Cells["Count"].Value))
                {
                    e.Row.Cells["Count"].Value = 0;
                }
            }
        }

        /// <summary>
        /// True for null and for any value whose text is empty.
        /// </summary>
        private bool CellNullValueControl(object mCell)
        {
            return mCell == null || string.IsNullOrEmpty(mCell.ToString());
        }

        /// <summary>
        /// Asks for confirmation first; answering No leaves the wizard open and unchanged.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure?"), Translations.Translation.GetTranslation(Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.No) return;

            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Resets the default-answer dropdown, the question colour and the comment box position
        /// before the step changes.
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e)
        {
            rlDefaultAnswers.Visible = false;
            rddlDefaultAnswers.Visible = false;
            rddlDefaultAnswers.SelectedValue = null;
            radTextBox1.TextBoxElement.TextBoxItem.ForeColor = Color.Black;
            txtDescription.Location = new System.Drawing.Point(1, 1);

            // After finishing, currentPageIndex equals Rows.Count, so subtracting one returns to
            // the last step; a backward move skips the mandatory check in SetCurrentPage.
            if (isFinish)
            {
                SetCurrentPage(currentPageIndex - 1, currentPageIndex);
                isFinish = false;
                lblRowsCount.Text = (rgwWizard.Rows.Count).ToString() ?? "";
            }
            else if (currentPageIndex > 0)
                SetCurrentPage(currentPageIndex - 1, currentPageIndex);
            else
            {
                // Back from the first step returns to the welcome page and drops every cached
                // answer, so the next pass starts from fresh tables.
                currentPageIndex = -1;
                hPages.Clear();
                lblRowsCount.Text = "0";
            }
        }

        /// <summary>
        /// Advances one step, or on the last step marks the wizard finished after saving the open
        /// comment and ending any grid edit.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            rlDefaultAnswers.Visible = false;
            rddlDefaultAnswers.Visible = false;
            rddlDefaultAnswers.SelectedValue = null;
            radTextBox1.TextBoxElement.TextBoxItem.ForeColor = Color.Black;
            txtDescription.Location = new System.Drawing.Point(1, 1);
            // With no step rows the first Next goes straight to the finished state.
            if (currentPageIndex < wizardPages.Rows.Count - 1)
            {
                SetCurrentPage(currentPageIndex + 1, currentPageIndex);
            }
            else
            {
                isFinish = true;
                CommitTextBox();
                rgwWizard.EndEdit();
                // Moves the index past the last row so a later Back lands on the last step.
                currentPageIndex = wizardPages.Rows.Count;
                radWizard1.HelpButton.Text = "Finish!";
            }

            lblRowsCount.Text = (rgwWizard.Rows.Count).ToString() ?? "";
        }

        /// <summary>
        /// Writes the comment box into row 0 of the current step's table, but only while the box is
        /// shown, which is the case on text steps.
        /// </summary>
        private void CommitTextBox()
        {
            if (txtDescription.Visible && hPages.ContainsKey(currentPageIndex) &&
                hPages[currentPageIndex].Rows.Count > 0 && hPages[currentPageIndex].Rows[0].Table.Columns.Contains("Comment"))
            {
                hPages[currentPageIndex].Rows[0]["Comment"] = txtDescription.Text;
            }
        }

        /// <summary>
        /// Moves from step prevpageno to step pageno: runs the mandatory check, saves the comment
        /// of the step being left, then fills the page for the new step.
        /// </summary>
        private void SetCurrentPage(int pageno, int prevpageno)
        {
            var row = wizardPages.Rows[pageno];

            // The mandatory check runs only on forward moves from a real step. Backward moves and
            // the move back from the finished state skip it. An unanswered mandatory step keeps
            // the wizard on that step with the warning in its title.
            if (prevpageno > -1 && pageno > prevpageno)
            {
                if (wizardPages.Columns.Contains("IsMandatory") && !string.IsNullOrWhiteSpace(wizardPages.Rows[prevpageno]["IsMandatory"].ToString()))
                {
                    if (Convert.ToBoolean(wizardPages.Rows[prevpageno]["IsMandatory"]))
                    {
                        rgwWizard.AllowDeleteRow = false;


                        if ((txtDescription.Visible && txtDescription.Text.Trim() == "") ||
                            (rgwWizard.Visible && rgwWizard.Columns.Count > 0 && rgwWizard.Rows.Count() == 0))
                        {
                            SetDefaultAnswersVisibility(wizardPages.Rows[prevpageno]);

                            radTextBox1.TextBoxElement.TextBoxItem.ForeColor = Color.Red;
                            radWizard1.SelectedPage.Title = wizardPages.Rows[prevpageno]["Name"].ToString()
                                                            + " (" + Translations.Translation.GetTranslation("* This step is required") + ")";
                            return;
                        }
                    }
                }
            }

            // The comment must be saved before currentPageIndex changes, because CommitTextBox
            // writes to the table of the current index.
            CommitTextBox();
            currentPageIndex = pageno;
            // Limits the dropdown to the blank answer and this step's answers, matching rows on
            // the step's ID.
            rddlDefaultAnswers.FilterExpression = "ID = -1 OR OrderWizardID = " + row["ID"]?.ToString();
            SetProductPage(pageno);

            SetDefaultAnswersVisibility(row);

            FormTranslations.TranslateForm(this);
        }

        /// <summary>
        /// Shows the default-answer dropdown and moves the comment box down to make room for it,
        /// only on a text step that has at least one real answer besides the blank row.
        /// </summary>
        private void SetDefaultAnswersVisibility(DataRow row)
        {
            // The count includes the blank ID -1 row, hence more than one.
            if (txtDescription.Visible && ds.Tables["OrderWizardDefaultAnswers"].Select("ID = -1 OR OrderWizardID = " + row["ID"]?.ToString()).Count() > 1)
            {
                rlDefaultAnswers.Visible = true;
                rddlDefaultAnswers.Visible = true;
                txtDescription.Location = new System.Drawing.Point(1, 47);
            }
        }

        /// <summary>
        /// Example: for step index 2 of 5 the help button shows "3 / 5"; the question text turns
        /// red when the step is mandatory.
        /// </summary>
        private void SetPageTitle(DataRow row, int pageno)
        {
            radWizard1.SelectedPage.Title = row["Name"].ToString();
            radWizard1.HelpButton.Text = (pageno + 1).ToString() + " / " + wizardPages.Rows.Count.ToString();
            radTextBox1.TextBoxElement.TextBoxItem.ForeColor = Helper.GetBool(row, "IsMandatory") ? Color.Red : Color.Black;
        }

        /// <summary>
        /// Async void: on a product step the grid is bound only after the price call returns, so
        /// SetCurrentPage may finish before the grid shows.
        /// </summary>
        private async void SetProductPage(int pageno)
        {
            if (wizardPages.Rows.Count > 0)
            {
                var page = wizardPages.Rows[pageno];

                radTextBox1.Text = page["Question"].ToString();
                SetPageTitle(page, pageno);

                // Builds the step's answer table on the first visit only; later visits reuse the
                // cached table with whatever the user entered.
                if (!hPages.ContainsKey(pageno))
                {
                    var dt = new DataTable("Products");
                    dt.Columns.Add("Product", typeof(int));
                    dt.Columns.Add("Description", typeof(string));
                    dt.Columns.Add("Price", typeof(decimal));
                    dt.Columns.Add("Quantity", typeof(int)).DefaultValue = 1;
                    dt.Columns.Add("Comment", typeof(string));
                    dt.Columns.Add("Discount", typeof(decimal));
                    dt.Columns.Add("IsPercentageDiscount", typeof(bool));
                    dt.Columns.Add("MonthlyFee", typeof(decimal));
                    dt.Columns.Add("MonthlyFeeDiscount", typeof(decimal));
                    dt.Columns.Add("IsPercentageMonthlyFeeDiscount", typeof(bool));
                    dt.Columns.Add("IsDiscountPerQuantity", typeof(bool)).DefaultValue = false;
                    // A product step gets one seed row: the step's product at its sale price, with
                    // the step's Number as the quantity.
                    if (!page.IsNull("ProductID"))
                    {
                        CommonDTO.ResponseDTO<OrderProductPriceDTO> priceResponse = await priceClient.GetProductPrice(Helper.WLOperatorID, Helper.company.Id, int.Parse(page["ProductID"].ToString()), DateTime.Now);

                        DataRow rowProduct = ds.Tables["Products"].Rows.Find(page["ProductID"]);
                        string des = "";
                        if (rowProduct != null)
                            des = rowProduct["Description"].ToString();

                        // On a successful price call, missing discounts and fees become 0 and
                        // missing flags become false.
                        if (priceResponse.Success)
                        {                            
                            dt.Rows.Add(page["ProductID"], des,
                                priceResponse.Data.Price, page["Number"], "", 
                                priceResponse.Data.Discount ?? 0, 
                                priceResponse.Data.IsPercentageDiscount ?? false,
                                priceResponse.Data.MonthlyFee ?? 0,
                                priceResponse.Data.MonthlyFeeDiscount ?? 0,
                                (priceResponse.Data.IsPercentageMonthlyFeeDiscount ?? false),
                                Convert.ToBoolean(page["IsDiscountPerQuantity"])
                            );
                        }
                        else
                        {
                            // Without a sale price the row carries this description and a price of
                            // 9999999, and takes its discounts from the step row.
                            dt.Rows.Add(page["ProductID"], "Product not in a sale price",
                               9999999, page["Number"], "",
                               page["Discount"],
                               page["IsPercentageDiscount"],
                               DBNull.Value,
                               (page["MonthlyFeeDiscount"]),
                               (page["IsPercentageMonthlyFeeDiscount"]),
                               Convert.ToBoolean(page["IsDiscountPerQuantity"]));
                        }
                    }
                    else
                    {
                        // A text step gets one row whose Description is the step name; its Comment
                        // is filled later by CommitTextBox.
                        DataRow line = dt.Rows.Add();
                        line["Description"] = page["Name"].ToString();
                    }
                    hPages[pageno] = dt;
                }

                if (!page.IsNull("ProductID"))
                {
                    rgwWizard.Visible = true;
                    txtDescription.Visible = false;
                    // Clearing the data source and columns before rebinding lets the grid build
                    // its columns for the cached table.
                    rgwWizard.DataSource = null;
                    rgwWizard.Columns.Clear();
                    rgwWizard.DataSource = hPages[pageno];
                    // The product column lists only products of the step's product group that are
                    // sold by the user's company or by no company.
                    var comboColumn = Helper.MakeCombo(rgwWizard, ds.Tables["Products"], "Product", "Id", "Name", "ProductGroupID = " + page["ProductGroupID"] + " AND (SoldByCompany = " + Helper.loginResult.UserLogin.Company + " OR SoldByCompany IS NULL)");
                    comboColumn.MinWidth = 150;
                    Helper.AutoResizeGrid(rgwWizard.MasterTemplate);
                    SetColumnProperties(ref rgwWizard, ParentErpId);

                    // Minimum widths go by column position, so they hold only while the column
                    // order stays as bound.
                    if(rgwWizard.Columns.Count > 4)
                    {
                        rgwWizard.Columns[2].MinWidth = 70;
                        rgwWizard.Columns[3].MinWidth = 50;
                        rgwWizard.Columns[4].MinWidth = 200;
                    }


                    rgwWizard.ReadOnly = false;

                    rgwWizard.Focus();
                }
                else
                {
                    // Text step: the grid is emptied and the comment box shows the comment saved
                    // for this step, if any.
                    rgwWizard.DataSource = null;
                    rgwWizard.Columns.Clear();
                    rgwWizard.ReadOnly = false;
                    txtDescription.Visible = true;
                    txtDescription.Focus();
                    txtDescription.Text = Helper.GetText(hPages[pageno].Rows[0], "Comment");
                }

                if (rgwWizard.Columns.Any(x => x.Name == "IsDiscountPerQuantity"))
                {
                    rgwWizard.Columns["IsDiscountPerQuantity"].IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Linear scan that compares each choice's ID, as text, with the given product id.
        /// </summary>
        private bool IsProductInComboChoices(DataView comboChoices, string wizardPageDefaultProduct)
        {
            for (int i = 0; i < comboChoices.Count; i++)
            {
                if (comboChoices[i]["ID"].ToString() == wizardPageDefaultProduct)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies column formattings stored in the login result for erpId, with OperatorId 0 or
        /// the current operator; rows are applied in list order, so a later row for the same column
        /// and setting wins.
        /// </summary>
        protected virtual void SetColumnProperties(ref RadGridView grid, int erpId)
        {
            if (grid == null || grid.Columns.Count == 0)
                return;

            var formattings = Helper.loginResult.ColumnFormattings
                .Where(x => x.jalvoTraID == erpId)
                .Where(x => x.OperatorId == 0 || x.OperatorId == Helper.WLOperatorID)
                .ToList();
            foreach (MyjalvoTraColumnFormatting f in formattings)
            {
                // Formattings for columns the grid lacks are skipped, and unknown formatting ids
                // change nothing.
                if (grid.Columns[f.ColumnName] == null)
                    continue;
                switch (f.FormattingID)
                {
                    case (int)Formatting.Width:
                        grid.Columns[f.ColumnName].Width = int.Parse(f.ColumnValue);
                        break;
                    case (int)Formatting.Visible:
                        grid.Columns[f.ColumnName].IsVisible = bool.Parse(f.ColumnValue);
                        break;
                    case (int)Formatting.Wrap:
                        grid.Columns[f.ColumnName].WrapText = bool.Parse(f.ColumnValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the chosen default answer into the comment box while it is shown.
        /// </summary>
        private void rddlDefaultAnswers_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (txtDescription.Visible)
            {
                if (rddlDefaultAnswers.SelectedItem != null)
                {
                    txtDescription.Text = rddlDefaultAnswers.SelectedItem.Text;
                }
            }
        }

        private void rgwWizard_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Any change to the comment, typed or copied, clears the dropdown selection.
        /// </summary>
        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            rddlDefaultAnswers.SelectedValue = null;
        }

        /// <summary>
        /// On a mandatory step the first grid row cannot be deleted and other rows can; on other
        /// steps deleting is allowed.
        /// </summary>
        private void rgwWizard_SelectionChanged(object sender, EventArgs e)
        {
            if (currentPageIndex > -1)
            {
                // Nothing changes when the IsMandatory column is missing or the step's value is
                // blank.
                if (wizardPages.Columns.Contains("IsMandatory") && !string.IsNullOrWhiteSpace(wizardPages.Rows[currentPageIndex]["IsMandatory"].ToString()))
                {
                    if (Convert.ToBoolean(wizardPages.Rows[currentPageIndex]["IsMandatory"]))
                    {
                        if (rgwWizard.CurrentRow.Index == 0)
                            rgwWizard.AllowDeleteRow = false;
                        else
                            rgwWizard.AllowDeleteRow = true;
                    }
                    else
                        rgwWizard.AllowDeleteRow = true;
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
