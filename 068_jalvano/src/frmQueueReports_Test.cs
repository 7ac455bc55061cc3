/*
 * Shows queue reports for one queue of the current company. OnLoad replaces the contents of the
 * ribbon's combo panel with a queue list, a report-type list and a service-level spinner.
 * StartProgram then loads the queues and selects the first entries. After that, changing either
 * list, a date refresh or a company change fetches a report through GetDataSource, which sends the
 * report's list position plus one as its number. The isCmbLoad flag routes list changes to the
 * full RefreshData until StartProgram first completes, and to the lighter AfterGridViewRefresh
 * afterwards, while isDate blocks OnRefresh during any load. Only the Hourly report gets a bottom
 * summary row.
 */
using Telerik.WinControls.UI;
using System;
using System.Windows.Forms;
using TranslationsWinForm;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using System.Linq;
using jalvoTra;


using System.Net;

namespace jalvano
{
    internal class frmQueueReports_Test : frmStatisticsBase
    {
        protected override void OnLoad(EventArgs e)
        {

            //Form Startup
            isDate = false;
            btnDateTime = this.RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;           
            btnDateTime.ToDateValue = DateTime.UtcNow;
            // The parent panel of the "Combo" item is emptied, which also removes that item. It
            // then receives the queue list, the report list, a label and the spinner, in that
            // order.
            var cmbpanel = (StackLayoutPanel)RadProgram.GetRadItem("Combo").Parent;
            cmbpanel.Children.Clear();
            rDrpQueues = new RadDropDownListElement();
            cmbpanel.Children.Add(rDrpQueues);
            rDrpQueueReports = new RadDropDownListElement();

            rDrpQueueReports.Items.Clear();
            // The order of these items fixes the report number that GetDataSource sends: Daily is
            // 1, Hourly is 2, and so on up to "Hour based pr. weekday" as 11.
            rDrpQueueReports.Items.Add("Daily");
            rDrpQueueReports.Items.Add("Hourly");
            rDrpQueueReports.Items.Add("WeekDay");
            rDrpQueueReports.Items.Add("Monthly");
            rDrpQueueReports.Items.Add("Incoming Numbers");
            rDrpQueueReports.Items.Add("Agent");
            rDrpQueueReports.Items.Add("Period");
            rDrpQueueReports.Items.Add("Unanswered Calls");
            rDrpQueueReports.Items.Add("Agent by Day");
            rDrpQueueReports.Items.Add("Unanswered Calls w/o filter");
            rDrpQueueReports.Items.Add("Hour based pr. weekday"); // add here in order to align with the report and numbers here
            cmbpanel.Children.Add(rDrpQueueReports);

            rDrpQueues.AutoSize = false;
            rDrpQueueReports.AutoSize = false;

            rDrpQueueReports.Size = new System.Drawing.Size(200, 20);
            rDrpQueues.Size = new System.Drawing.Size(200, 20);
            // Both lists share one handler, so changing either the queue or the report reloads the
            // grid.
            rDrpQueueReports.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            rDrpQueues.SelectedIndexChanged += ComboBox_SelectedIndexChanged;

            RadLabelElement rLblServiceLevel = new RadLabelElement() { Text = Translations.Translation.GetTranslation("Custom service level") };

            // Accepts whole numbers from 0 to 10000; GetDataSource converts the value to an int
            // and sends it as the service level.
            rSpinQueueServiceLevel = new RadSpinElement() { DecimalPlaces = 0, MinValue = 0, MaxValue = 10000 };

            cmbpanel.Children.Add(rLblServiceLevel);
            cmbpanel.Children.Add(rSpinQueueServiceLevel);

            System.Net.ServicePointManager.Expect100Continue = false;
            webservice = new vStatistics.Service1SoapClient();
            Role = !Helper.ValidateEmployeeFunction(EmployeeFunctions.AdminForIPManager) ? "User" : "Admin";
            // StartProgram runs while isDate is false, so the only loads in this phase are the
            // ones its list selections trigger.
            StartProgram();
            isDate = true;
            this.Grid.ViewCellFormatting += Grid_ViewCellFormatting;
            TranslateNow();
        }

        /// <summary>
        /// Reloads the queue list for the new company, holding isDate false so OnRefresh cannot
        /// start another load meanwhile. isCmbLoad is already false by then, so the resulting list
        /// changes go through AfterGridViewRefresh.
        /// </summary>
        public override void OnCompanyChanged()
        {
            //Refresh data             
            isDate = false;
            StartProgram();
            isDate = true;
        }
        public override void TranslateNow()
        {
            // Only the report list is translated; queue items keep the extensions and names
            // returned by the server.
            base.TranslateRadDropDownListElement(rDrpQueueReports);
        }

        public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
        {
            if (isDate)
            {
                //Check the isTrueDate values
                if (!IsTrueDate(btnDateTime.FromDateValue) ||
                    !IsTrueDate(btnDateTime.ToDateValue))
                    return;
                // Date refreshes use the lighter path, which keeps the current columns.
                AfterGridViewRefresh();
            }
        }


        /// <summary>
        /// Right-aligns summary cells and labels the header of the summary row. A row header cell
        /// with no data-bound item, other than the table header, is treated as the summary row: the
        /// header column is widened to fit the label and the cell's image is removed.
        /// </summary>
        void Grid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridSummaryCellElement)
            {
                e.CellElement.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            }

            GridRowHeaderCellElement headerCell = e.CellElement as GridRowHeaderCellElement;
            {
                if (headerCell != null &&
                    !(e.CellElement is GridTableHeaderCellElement) &&
                    headerCell.RowInfo.DataBoundItem == null)
                {
                    string text = GetSummaryRowHeaderText();

                    Grid.TableElement.RowHeaderColumnWidth = GetWidth(text);

                    headerCell.Image = null;
                    headerCell.Text = text;
                }
            }
        }

        string GetSummaryRowHeaderText()
        {
            // Returns "Daily" when From and To fall on the same calendar date (0 days apart,
            // whatever the times), otherwise "Overall". The word is translated before it is
            // returned.
            return Translations.Translation.GetTranslation((this.btnDateTime.ToDateValue.Value.Date.Subtract(this.btnDateTime.FromDateValue.Date).TotalDays == 0) ? "Daily" : "Overall");
        }

        int GetWidth(string text)
        {
            // Width in pixels of the text in the grid's font, plus 6 pixels of margin.
            return (int)Telerik.WinControls.Paint.RadGdiGraphics.MeasurementGraphics.MeasureString(text,
                                Grid.TableElement.Font).Width + 6;
        }

        void ClearSummaryRowsBottom()
        {
            // summaryRowItem itself keeps its items, so AddSummaryRowItem can add it back later
            // without rebuilding it.
            Grid.SummaryRowsBottom.Clear();
        }

        void AddSummaryRowItem()
        {
            this.CreateGridViewSummaryItems();
            
            // The row is added only when no bottom summary row exists, so repeated Hourly loads do
            // not stack duplicate rows.
            if (this.Grid.SummaryRowsBottom.Count == 0)
            {
                this.Grid.SummaryRowsBottom.Add(this.summaryRowItem);
            }
        }

        void CreateGridViewSummaryItems()
        {
            // The row item is created once and filled only while it is empty, so its items are
            // built a single time for the life of the form.
            if (this.summaryRowItem == null)
            {
                this.summaryRowItem = new GridViewSummaryRowItem();
            }
            if (this.summaryRowItem.Count == 0)
            {
                // These count columns are summed over all rows.
                string[] sumColumns = { "Calls",
                                      "Answ. Calls",
                                      "Abandoned",
                                      "Transfers" };
                foreach (string columnName in sumColumns)
                {
                    this.summaryRowItem.Add(this.CreateGridViewSummaryItem(columnName, GridAggregateFunction.Sum));
                }
                string[] averageTimeSumColumns = {"Avg. Aban. Holdtime",
                                              "Avg. Calltime",
                                              "Avg. Holdtime",
                                              "Avg. Exit Holdtime"};
                foreach (string columnName in averageTimeSumColumns)
                {
                    // The average-time columns use CustomAverageTimeSummaryItem with the First
                    // aggregate instead of a plain aggregate item.
                    this.summaryRowItem.Add(new CustomAverageTimeSummaryItem(columnName, null, GridAggregateFunction.First));
                }
                this.summaryRowItem.Add(this.CreateGridViewSummaryItem("Max. Holdtime", GridAggregateFunction.Max));
                // Max. Holdtime and Service Level show the highest value of all rows, and Service
                // Level uses two decimals.
                this.summaryRowItem.Add(this.CreateGridViewSummaryItem("Service Level", GridAggregateFunction.Max, "{0:N2}"));

            }
        }

        GridViewSummaryItem CreateGridViewSummaryItem(string columnName,
                                                      GridAggregateFunction aggregate,
                                                      string formatString = null)
        {
            // Without a format string the item keeps the default format; with one, the constructor
            // taking name, format and aggregate is used.
            if(formatString == null)
            {
                return new GridViewSummaryItem()
                {
                    Name = columnName,
                    Aggregate = aggregate,
                };
            }

            return new GridViewSummaryItem(columnName, formatString, aggregate);
        }

        GridViewSummaryRowItem summaryRowItem = null;

        void ComboBox_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // isCmbLoad stays true until the first StartProgram completes, so its selections go
            // through RefreshData, which builds and formats the columns. Every later change uses
            // AfterGridViewRefresh.
            if (!isCmbLoad)
                AfterGridViewRefresh();
            else
                RefreshData();
        }

        private void StartProgram()
        {
            try
            {
                dsIPManager = webservice.getData2(jalvoTra.Helper.company.Id, Role, jalvoTra.Helper.loginResult.UserLogin.Name, passWeb, dataBase);
            }
            catch (Exception ex)
            {
                // If getData2 fails, the error is shown and the lists and isCmbLoad keep their
                // state, so a later selection still uses RefreshData.
                jalvoTra.Helper.ShowException(ex);
                return;
            }
            FillDataInQueuesCombo();
            // Setting these indexes raises SelectedIndexChanged. The queue is selected first,
            // while the report list may still have no selection; GetDataSource maps that case to
            // report 1.
            if (rDrpQueues.Items.Count > 0) rDrpQueues.SelectedIndex = 0;
            rDrpQueueReports.SelectedIndex = 0;
            isCmbLoad = false;
        }

        void FillDataInQueuesCombo()
        {
            rDrpQueues.Items.Clear();
            foreach (System.Data.DataRow row in dsIPManager.Tables["Queues"].Rows)
            {
                // Each Queues row becomes an item that shows the extension and name and carries
                // the extension alone as its value. For example, extension 200 named Sales shows
                // "200 Sales" and sends "200".
                RadListDataItem item = new RadListDataItem()
                {
                    Text = row["Extension"]?.ToString() + " " + row["Name"]?.ToString(),
                    Value = row["Extension"].ToString()
                };
                rDrpQueues.Items.Add(item);
            }
        }

        bool isCmbLoad = true;

        private void RefreshData()
        {
            try
            {
                isDate = false;
                this.ShowWaitForm();

                //From date halko daha büyükse.
                if (btnDateTime.ToDateValue.Value < btnDateTime.FromDateValue)
                {
                    // A reversed range is repaired by moving From down to To before fetching.
                    btnDateTime.FromDateValue = btnDateTime.ToDateValue.Value;
                }

                if (rDrpQueues.SelectedItem != null)
                {
                    dsCDR = GetDataSource();

                    if (dsCDR.Tables["CDR"] != null)
                    {
                        // The columns are cleared so the grid generates them again from the
                        // returned table before the formats below are applied.
                        Grid.Columns.Clear();

                        AfterGridViewRefresh(dsCDR);

                        Grid.AllowAutoSizeColumns = true;
                        if (Grid.Columns.Contains("ExitEmpty"))
                        {
                            Grid.Columns["ExitEmpty"].FormatString = "{0:N0}";
                        }
                        if (Grid.Columns.Contains("Service Level"))
                        {
                            Grid.Columns["Service Level"].FormatString = "{0:N2}";
                        }
                        foreach (GridViewColumn column in Grid.Columns)
                        {
                            // Every column is right-aligned, text columns included.
                            column.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
                        }

                        Grid.AllowAutoSizeColumns = true;
                        BestFitColumns(this.Grid);
                    }
                }
            }
            finally
            {
                isDate = true;
                this.HideWaitForm();
            }
        }


        void AfterGridViewRefresh(System.Data.DataSet ds)
        {
            this.Grid.DataSource = ds.Tables["CDR"].DefaultView;
            TranslationsWinForm.FormTranslations.TranslateForm(this);

            // Index 1 is Hourly in list order. Only that report gets the summary row, and the
            // distinct total and occurrence fields behind every AverageTime entry are passed to
            // HideColumnsAndFieldChooser. Any other report drops the summary row.
            if (rDrpQueueReports.SelectedIndex == 1)
            {
                this.AddSummaryRowItem();
                var averageTimeFieldNames = AverageTime.AverageTimeList.SelectMany(at => new[]
                    {
                        at.TotalFieldName,
                        at.TotalOccurFieldName
                    }).Distinct().ToArray();
                jalvoTra.Helper.HideColumnsAndFieldChooser(this.Grid.MasterTemplate, averageTimeFieldNames);
            }
            else
            {
                this.ClearSummaryRowsBottom();
            }
        }

        /// <summary>
        /// Reloads with the current selections without clearing columns or reapplying column
        /// formats. It does nothing while no queue is selected.
        /// </summary>
        private void AfterGridViewRefresh()
        {
            try
            {
                isDate = false;
                this.ShowWaitForm();
                if (rDrpQueues.SelectedItem != null)
                {
                    if (btnDateTime.ToDateValue < btnDateTime.FromDateValue)
                    {
                        btnDateTime.FromDateValue = btnDateTime.ToDateValue.Value;
                    }
                    AfterGridViewRefresh(GetDataSource());
                    BestFitColumns(this.Grid);
                }
            }
            finally
            {
                isDate = true;
                this.HideWaitForm();
            }
        }

        System.Data.DataSet GetDataSource()
        {
            // Maps the list position to a report number: SelectedIndex 1 (Hourly) gives 2. With no
            // selection, -1 becomes 0 and is raised to 1, the Daily report.
            int index = rDrpQueueReports.SelectedIndex+1;
            if (index == 0) index = 1;

            int serviceLevel = decimal.ToInt32(rSpinQueueServiceLevel.Value);

            // The queue is identified by the selected item's value, which is the extension set in
            // FillDataInQueuesCombo.
            return webservice.getQueueReport_test(jalvoTra.Helper.company.Id,
                                                   btnDateTime.FromDateValue, 
                                                   btnDateTime.ToDateValue.Value,
                                                   index,
                                                   rDrpQueues.SelectedValue.ToString(), dataBase, serviceLevel);
            
        }
    }
}
