/*
 * Provides the queue statistics screen. OnLoad places a queue combo, a report-type combo and a
 * service-level spinner into the ribbon panel. It then calls StartProgram, which loads queue data
 * from the web service and fills both combos. Changing either combo fetches a report through
 * GetDataSource, which turns the combo position into the service's report number, and binds the
 * report's "CDR" table to the grid. The isDate flag makes OnRefresh ignore calls while data is
 * loading. Only the Hourly report gets a bottom summary row built from
 * CustomAverageTimeSummaryItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using elbeLix;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using jalvoTra;
using jalvano.vStatistics;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.Paint;
using Translations;

namespace jalvano
{
    class frmQueueReports : frmStatisticsBase
    {
        /// <summary>
        /// Built once by CreateGridViewSummaryItems, then reused each time the Hourly report is
        /// shown.
        /// </summary>
        private GridViewSummaryRowItem summaryRowItem = null;
        /// <summary>
        /// Stays true until the first StartProgram run ends. Combo changes during that first load
        /// go through RefreshData, which rebuilds and formats the columns. Later changes go through
        /// the lighter AfterGridViewRefresh.
        /// </summary>
        private bool isCmbLoad = true;
        /// <summary>
        /// Sorting on either of these columns, compared in lower case, is redirected to the hidden
        /// DateSort column.
        /// </summary>
        private readonly List<string> dateColumns = new List<string> { "date", "hour" };
        /// <summary>
        /// Set by FillDataInQueueReportsCombo. GetDataSource needs it to know which combo layout is
        /// showing.
        /// </summary>
        private bool showIncomingNbr = true;

        protected override void OnLoad(EventArgs e)
        {
            // OnRefresh does nothing while isDate is false, so the setup below cannot start a
            // report fetch. isDate is set back to true after StartProgram.
            isDate = false;
            btnDateTime = this.RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;

            //Костыль, так переделал, что он работал, т.к. не хотел ставить по-другому
            Telerik.WinControls.Layouts.StackLayoutPanel panel = (Telerik.WinControls.Layouts.StackLayoutPanel)this.RadProgram.GetRadItem("Combo").Parent;
            // The existing "Combo" item's panel is emptied and refilled with this form's own
            // controls.
            panel.Children.Clear();
            rDrpQueues = new RadDropDownListElement();
            panel.Children.Add(rDrpQueues);
            rDrpQueueReports = new RadDropDownListElement();
            panel.Children.Add(rDrpQueueReports);
            rDrpQueues.AutoSize = false;
            rDrpQueueReports.AutoSize = false;
            rDrpQueueReports.Size = new System.Drawing.Size(200, 20);
            rDrpQueues.Size = new System.Drawing.Size(200, 20);
            // Both combos share one handler, so a change to either one reloads the report.
            rDrpQueueReports.SelectedIndexChanged += new PositionChangedEventHandler(ComboBox_SelectedIndexChanged);
            rDrpQueues.SelectedIndexChanged += new PositionChangedEventHandler(ComboBox_SelectedIndexChanged);

            RadLabelElement labelQueueserviceLevel = new RadLabelElement { Text = Translation.GetTranslation("Custom service level") };
            rSpinQueueServiceLevel = new RadSpinElement { DecimalPlaces = 0, MinValue = 0, MaxValue = 10000 };
            panel.Children.Add(labelQueueserviceLevel);
            panel.Children.Add(rSpinQueueServiceLevel);
            // This is a process-wide ServicePointManager setting, so it affects every later HTTP
            // request, not only this web service client.
            ServicePointManager.Expect100Continue = false;
            webservice = new vStatistics.Service1SoapClient();

            //Role sjekkes
            Role = Helper.ValidateEmployeeFunction(EmployeeFunctions.AdminDashbord) ? "Admin" : "User";
            StartProgram();

            isDate = true;

            // TranslateNow and OnCompanyChanged do nothing until this flag is set, so TranslateNow
            // must run after it.
            IsRibbonButtonsCreated = true;
            Grid.ViewCellFormatting += Grid_ViewCellFormatting;
            Grid.EnableCustomSorting = true;
            Grid.CustomSorting += Grid_CustomSorting;

            TranslateNow();
        }

        private void Grid_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            SortDescriptor sortDsr =
                Grid.SortDescriptors
                .Where(x => dateColumns.Contains(x.PropertyName.ToLower()))
                .FirstOrDefault();

            if (sortDsr != null)
            {
                // DateSort holds an integer ordering key. For example, 5 − 3 = 2 puts Row1 after
                // Row2 when ascending, and -2 reverses that when descending.
                int res = (int)e.Row1.Cells["DateSort"].Value - (int)e.Row2.Cells["DateSort"].Value;
                if (sortDsr.Direction == ListSortDirection.Ascending)
                {
                    e.SortResult = res;
                }
                else
                {
                    e.SortResult = -res;
                }
            }
            else e.Handled = false;
        }

        public override void OnCompanyChanged()
        {
            if (IsRibbonButtonsCreated)
            {
                // The same isDate guard as in OnLoad: OnRefresh is ignored while the company's
                // data is reloaded.
                isDate = false;
                StartProgram();
                isDate = true;
            }
        }
        public override void TranslateNow()
        {
            if (IsRibbonButtonsCreated)
            {
                TranslateRadDropDownListElement(rDrpQueueReports);
            }
        }
        public override void OnRefresh(ipoRefreshReason reason)
        {
            if (isDate)
            {

                if (!IsTrueDate(btnDateTime.FromDateValue) || !IsTrueDate(btnDateTime.ToDateValue)) return;

                AfterGridViewRefresh();
            }
        }

        private void Grid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridSummaryCellElement)
            {               
                e.CellElement.TextAlignment = ContentAlignment.MiddleRight;
            }

            SetSummaryRowHeaderText(e.CellElement);
        }

        private void SetSummaryRowHeaderText(GridCellElement cellElement)
        {
            GridRowHeaderCellElement headerCell = cellElement as GridRowHeaderCellElement;

            // A row header cell whose row has no data item is treated as the summary row's header.
            // The table header cell is excluded.
            if (headerCell != null && !(cellElement is GridTableHeaderCellElement) && headerCell.RowInfo.DataBoundItem == null)
            {
                string title = GetSummaryRowHeaderText();

                // The header column is widened to fit the translated title.
                Grid.TableElement.RowHeaderColumnWidth = GetWidth(title);
                headerCell.Image = null;
                headerCell.Text = title;
            }
        }

        private string GetSummaryRowHeaderText()
        {
            // "Daily" when From and To fall on the same calendar day, otherwise "Overall".
            return Translation.GetTranslation(btnDateTime.ToDateValue.Value.Date.Subtract(btnDateTime.FromDateValue.Date).TotalDays == 0 ? "Daily" : "Overall");
        }

        private int GetWidth(string text)
        {
            // Six pixels are added to the measured text width as padding.
            return (int)RadGdiGraphics.MeasurementGraphics.MeasureString(text, Grid.TableElement.Font).Width + 6;
        }

        private void ClearSummaryRowsBottom()
        {
            Grid.SummaryRowsBottom.Clear();
        }

        /// <summary>
        /// Add Row and SummaryRowItems
        /// </summary>
        private void AddSummaryRowItem()
        {
            CreateGridViewSummaryItems();
            // The row is added only when none exists, so repeated Hourly loads do not stack
            // summary rows.
            if (Grid.SummaryRowsBottom.Count == 0)
            {
                Grid.SummaryRowsBottom.Add(summaryRowItem);
            }
        }

        private void CreateGridViewSummaryItems()
        {
            if (summaryRowItem == null) { summaryRowItem = new GridViewSummaryRowItem(); }
            // Each name must equal a grid column name. The average items pass Count only to
            // satisfy the constructor, because their Evaluate override computes the value.
            if (summaryRowItem.Count == 0)
            {
                foreach (string summaryName in new string[] { "Calls", "Answ. Calls", "Abandoned", "Transfers" })
                {
                    summaryRowItem.Add(CreateGridViewSummaryItem(summaryName, GridAggregateFunction.Sum));
                }

                foreach (string summaryName in new string[] { "Avg. Aban. Holdtime", "Avg. Calltime", "Avg. Holdtime", "Avg. Exit Holdtime" })
                {
                    summaryRowItem.Add(new CustomAverageTimeSummaryItem(summaryName, null, GridAggregateFunction.Count));
                }

                summaryRowItem.Add(CreateGridViewSummaryItem("Max. Holdtime", GridAggregateFunction.Max));
                summaryRowItem.Add(CreateGridViewSummaryItem("Service Level", GridAggregateFunction.Max, "{0:N2}"));
            }
        }


        private GridViewSummaryItem CreateGridViewSummaryItem(string columnName, GridAggregateFunction aggregate, string formatString = null)
        {
            if (formatString == null)
                return new GridViewSummaryItem { Name = columnName, Aggregate = aggregate };
            else
                return new GridViewSummaryItem(columnName, formatString, aggregate);
        }


        private void ComboBox_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // If no queue is selected, both paths do nothing.
            if(!isCmbLoad) AfterGridViewRefresh();
            else RefreshData();
        }

        private void StartProgram()
        {
            try
            {
                // dsIPManager supplies the "Queues" table. If the call fails, the error is shown
                // and the combos are left as they were.
                dsIPManager = webservice.getData2(Helper.company.Id, Role, Helper.loginResult.UserLogin.Name, passWeb, dataBase);
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
                return;
            }
            FillDataInQueueReportsCombo();
            

            FillDataInQueuesCombo();

            if (rDrpQueues.Items.Count > 0) rDrpQueues.SelectedIndex = 0;
            // Setting the indexes fires ComboBox_SelectedIndexChanged. While isCmbLoad is still
            // true, that loads the first report through RefreshData.
            rDrpQueueReports.SelectedIndex = 0;
            isCmbLoad = false;
        }
        /// <summary>
        /// GetDataSource depends on this order. The four entries added only when bShowIncomingNbr
        /// is true fill positions 5, 8, 10 and 12 of the full list.
        /// </summary>
        private void FillDataInQueueReportsCombo()
        {
            bool bShowIncomingNbr = Helper.ShowIncomingNumbersInStatistics(Helper.company.Id);
            showIncomingNbr = bShowIncomingNbr;
            rDrpQueueReports.Items.Clear();
            rDrpQueueReports.Items.Add("Daily");
            rDrpQueueReports.Items.Add("Hourly");
            rDrpQueueReports.Items.Add("WeekDay");
            rDrpQueueReports.Items.Add("Monthly");
            if (bShowIncomingNbr) rDrpQueueReports.Items.Add("Incoming Numbers");
            rDrpQueueReports.Items.Add("Agent");
            rDrpQueueReports.Items.Add("Period");
            if (bShowIncomingNbr) rDrpQueueReports.Items.Add("Unanswered Calls");
            rDrpQueueReports.Items.Add("Agent by Day");
            if (bShowIncomingNbr) rDrpQueueReports.Items.Add("Unanswered Calls w/o filter");
            rDrpQueueReports.Items.Add("Hour based pr. weekday");
            if (bShowIncomingNbr) rDrpQueueReports.Items.Add("Incoming Numbers w/o grouping");
        }

        private void FillDataInQueuesCombo()
        {
            rDrpQueues.Items.Clear();
            foreach (DataRow row in dsIPManager.Tables["Queues"].Rows)
            {
                RadListDataItem itm = new RadListDataItem
                {
                    Text = row["Extension"]?.ToString() + " " + row["Name"]?.ToString(),
                    Value = row["Extension"].ToString()
                };
                rDrpQueues.Items.Add(itm);
            }
        }

        private void RefreshData()
        {
            try
            {
                isDate = false;
                ShowWaitForm();

                // If To is earlier than From, From is moved to To. For example, From on the 10th
                // and To on the 5th becomes a single-day range on the 5th.
                if (btnDateTime.ToDateValue < btnDateTime.FromDateValue)
                {
                    btnDateTime.FromDateValue = btnDateTime.ToDateValue.Value;
                }

                if (rDrpQueues.SelectedItem != null)
                {
                    dsCDR = GetDataSource();
                    if (dsCDR.Tables["CDR"] != null)
                    {
                        // Columns are cleared so the grid regenerates them from the new table, and
                        // the formatting and hiding below then runs on the fresh set.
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

                        // Hide DateSort, Queue Extension and Queue Name
                        if (Grid.Columns.Contains("DateSort"))
                        {
                            Grid.Columns["DateSort"].IsVisible = false;
                        }
                        if (Grid.Columns.Contains("QueueExtension"))
                        {
                            Grid.Columns["QueueExtension"].IsVisible = false;
                        }
                        if (Grid.Columns.Contains("QueueName"))
                        {
                            Grid.Columns["QueueName"].IsVisible = false;
                        }

                        foreach (GridViewColumn col in Grid.Columns)
                        {
                            col.TextAlignment = ContentAlignment.MiddleRight;
                        }
                        Grid.AllowAutoSizeColumns = true;
                        BestFitColumns(Grid);
                    }
                }
            }
            finally
            {
                // Runs even if loading throws, so OnRefresh and the wait form are never left
                // disabled or showing.
                isDate = true;
                HideWaitForm();
            }
        }

        private void AfterGridViewRefresh(DataSet ds)
        {
            Grid.DataSource = ds.Tables["CDR"].DefaultView;

            TranslationsWinForm.FormTranslations.TranslateForm(this);

            // Index 1 is "Hourly" in both combo layouts, because the first four entries are fixed.
            if (rDrpQueueReports.SelectedIndex == 1)
            {
                AddSummaryRowItem();

                // These total and occurrence columns only feed the average summary items, so they
                // are hidden from the grid and its field chooser. Distinct removes the shared
                // "TotalCallOccur".
                string[] FieldsTotalToHide = AverageTime.AverageTimeList.SelectMany(at => new string[] { at.TotalFieldName, at.TotalOccurFieldName }).Distinct().ToArray();
                Helper.HideColumnsAndFieldChooser(Grid.MasterTemplate, FieldsTotalToHide);
            }
            else
            {
                ClearSummaryRowsBottom();
            }
        }

        /// <summary>
        /// Reloads data for the current selections without clearing or reformatting columns, and
        /// applies the same date correction and isDate/wait-form handling as RefreshData.
        /// </summary>
        private void AfterGridViewRefresh()
        {
            try
            {
                isDate = false;
                ShowWaitForm();
                if (rDrpQueues.SelectedItem != null)
                {
                    if (btnDateTime.ToDateValue < btnDateTime.FromDateValue)
                    {
                        btnDateTime.FromDateValue = btnDateTime.ToDateValue.Value;
                    }

                    AfterGridViewRefresh(GetDataSource());

                    BestFitColumns(Grid);
                }
            }
            finally
            {
                isDate = true;
                HideWaitForm();
            }
        }

        private DataSet GetDataSource()
        {
            int iReport = rDrpQueueReports.SelectedIndex + 1;
            // No selection (-1) becomes report 1.
            if (iReport == 0) iReport = 1;
            // Without the incoming number reports, entries after Monthly map to their full-list numbers.
            if (!showIncomingNbr && iReport >= 5) iReport = new[] { 6, 7, 9, 11 }[iReport - 5];
            // "Incoming Numbers w/o grouping" at full-list position 12 is sent as 13, so report
            // number 12 is never requested.
            if (iReport >= 12)
            {
                iReport++;
            }
            // The spinner allows 0 to 10000 with no decimals, and the value is passed as the
            // service-level percent.
            int percent = decimal.ToInt32(rSpinQueueServiceLevel.Value);
            return webservice.getQueueReport4(Helper.company.Id, btnDateTime.FromDateValue, btnDateTime.ToDateValue.Value, iReport, rDrpQueues.SelectedValue.ToString(), dataBase, percent);
        }

    }
}
