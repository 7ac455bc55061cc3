/*
 * Shows queue statistics reports for a chosen queue, report type, date range and custom service
 * level. When the view loads, it does the same layout and search setup as the other list forms and
 * then builds its ribbon controls. It takes the panel holding the item named Combo, replaces that
 * panel's children with a queue dropdown, a report-type dropdown and a service-level spinner, and
 * wires up the date range element. Queues come from the queue client for the current company, and
 * the report types offered depend on a per-company setting. Each change handler writes into the
 * view model and reloads data; loadingControls holds back reloads from report, spinner and date
 * changes during population, while queue changes always reload.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ApiClients.QueueAPI.Interfaces;
using Autofac;
using GarbeVia.Presentations;
using jalvoTra.RibbonClasses;
using elbeLix;
using QueueService.Contracts.DTOs;
using Statistics.ViewModels;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using WpfControls;
using WpfWinforms;
using QueueReportType = Statistics.Enums.QueueReportType;
using Task = System.Threading.Tasks.Task;

namespace jalvoTra
{
    public class QueueReportView : WpfForm<QueueReportViewModel>, ISupportLayoutSerialize
    {
        /// <summary>
        /// Resolved from the Autofac container in the constructor and used only to fetch the
        /// current company's queues.
        /// </summary>
        private readonly IQueueClient queueClient;
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private readonly string btnDateName = "from-to-datetime";
        private RadAdvanceDateTimeElement btnDateTime = null;
        private RadDropDownListElement rDrpQueueReports = null;
        private RadDropDownListElement rDrpQueues = null;
        public RadSpinElement rSpinQueueServiceLevel = null;
        /// <summary>
        /// Recomputed by LoadReportControl for the current company. When false, the four
        /// incoming-number and unanswered-call report types are left out of the report list.
        /// </summary>
        private bool showIncomingNumbers = true;
        /// <summary>
        /// Starts true so that handlers fired while the controls are first filled skip reloading.
        /// It is cleared at the end of LoadControls and after a company change, and the queue
        /// dropdown handler does not check it.
        /// </summary>
        private bool loadingControls = true;

        private System.ComponentModel.IContainer components = null;

        public QueueReportView(Autofac.IContainer container)
            : base(container)
        {
            queueClient = container.Resolve<IQueueClient>();
        }

        /// <summary>
        /// Control setup is awaited last, after the layout replay and the search refresh.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                var filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }


            await LoadControls();
        }

        /// <summary>
        /// The report list is reloaded before the queues, with reloads suppressed, because the report
        /// options depend on the current company's settings. Selecting the first queue then loads once,
        /// for the new company, as the base's reload does.
        /// </summary>
        public override async void OnCompanyChanged()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            loadingControls = true;
            try
            {
                LoadReportControl();
                await LoadQueueControl();
            }
            finally
            {
                // Cleared in finally so that a failed queue fetch does not leave later report,
                // spinner and date changes unable to reload.
                loadingControls = false;
            }
            base.OnCompanyChanged();
        }

        private async Task LoadControls()
        {
            loadingControls = true;
            // Both ends of the range start at now in UTC, and the change handler is attached only
            // after they are set.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            btnDateTime.AdvanceDateTimeElement.OnDateValueChanged += btnDateTime_ValueChanged;

            // The parent is cast to StackLayoutPanel, which throws if it is another panel type.
            // Clearing its children removes the Combo item itself, so the new controls take its
            // place.
            var parent = (StackLayoutPanel)RadProgram.GetRadItem("Combo").Parent;
            parent.Children.Clear();
            rDrpQueues = new RadDropDownListElement();
            parent.Children.Add(rDrpQueues);

            rDrpQueueReports = new RadDropDownListElement();
            parent.Children.Add(rDrpQueueReports);

            // AutoSize is turned off so the fixed 200 by 20 size applies to both dropdowns.
            rDrpQueues.AutoSize = rDrpQueueReports.AutoSize = false;
            rDrpQueueReports.Size = rDrpQueues.Size = new Size(200, 20);
            rDrpQueues.AutoSize = rDrpQueueReports.AutoSize = false;
            rDrpQueueReports.Size = rDrpQueues.Size = new Size(200, 20);

            // Handlers are attached before the lists are filled, so filling them raises selection
            // changes; loadingControls stops the report handler from reloading during that.
            rDrpQueues.SelectedIndexChanged += this.rDrpQueues_SelectedIndexChanged;
            rDrpQueueReports.SelectedIndexChanged += this.rDrpQueueReports_SelectedIndexChanged;


            var lblQueueServiceLevel = new RadLabelElement { Text = Translations.Translation.GetTranslation("Custom service level") };
            // Accepts whole numbers from 0 to 10000, and each change feeds CustomServiceLevel.
            rSpinQueueServiceLevel = new RadSpinElement { DecimalPlaces = 0, MinValue = 0, MaxValue = 10000 };
            rSpinQueueServiceLevel.ValueChanged += this.rSpinQueueServiceLevel_ValueChanged;
            parent.Children.Add(lblQueueServiceLevel);
            parent.Children.Add(rSpinQueueServiceLevel);

            // Queues are loaded before report types here. If selecting the first queue changes the
            // index, the queue handler loads data at once with whatever report type the view model
            // then holds. LoadReportControl afterwards selects Daily without a reload, because
            // loadingControls is still true.
            await LoadQueueControl();
            LoadReportControl();

            loadingControls = false;
        }

        /// <summary>
        /// Skips when nothing is selected, as after the list is cleared. The selected value is the
        /// queue's extension as a string, and data reloads regardless of loadingControls.
        /// </summary>
        private async void rDrpQueues_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (rDrpQueues.SelectedValue == null)
                return;
            this.ViewModel.SelectedQueue = rDrpQueues.SelectedValue.ToString();
            await ViewModel.LoadData();
        }

        private async void rDrpQueueReports_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Items carry boxed QueueReportType values, so the cast unboxes the value set in
            // LoadReportControl. An item without a value is ignored.
            if (!(sender is RadDropDownListElement thing))
                return;
            if (thing.SelectedItem == null ||
                thing.SelectedItem?.Value == null)
                return;
            ViewModel.ReportType = (QueueReportType)thing.SelectedItem.Value;
            if (!this.loadingControls)
                await ViewModel.LoadData();
        }

        private async void rSpinQueueServiceLevel_ValueChanged(object sender, EventArgs e)
        {
            // decimal.ToInt32 truncates toward zero; since the spinner has no decimal places its
            // value is already whole, so 20.0 becomes 20.
            ViewModel.CustomServiceLevel = decimal.ToInt32(rSpinQueueServiceLevel.Value);
            if (!this.loadingControls)
                await ViewModel.LoadData();
        }

        private async void btnDateTime_ValueChanged(object sender, bool channged)
        {
            ViewModel.FromDate = btnDateTime.FromDateValue;
            // An open-ended range is closed at the current UTC time.
            ViewModel.ToDate = btnDateTime.ToDateValue ?? DateTime.UtcNow;
            if (!this.loadingControls)
                await ViewModel.LoadData();
        }

        /// <summary>
        /// Clears the queue list and refills it from the queue client for the current company. On
        /// an unsuccessful response the list stays empty and ViewModel.Queues keeps its earlier
        /// value. Each item shows extension then name, so extension 200 named Sales gives the text
        /// "200 Sales" and the value "200".
        /// </summary>
        private async Task LoadQueueControl()
        {
            rDrpQueues.Items.Clear();

            var response = await queueClient.GetQueues(Helper.CurrentCompany, true);
            if (response.Success)
            {
                ViewModel.Queues = response.Data;
                foreach (var queue in response.Data)
                {
                    var extensionListItem = new RadListDataItem
                    {
                        Text = string.Format("{0} {1}", queue.Extension, queue.Name),
                        Value = queue.Extension.ToString()
                    };
                    rDrpQueues.Items.Add(extensionListItem);
                }
            }
            rDrpQueues.SelectedIndex = 0;
        }

        /// <summary>
        /// Always lists eight report types, plus four more when incoming numbers are shown, giving
        /// 8 or 12 entries. Daily is always first, so selecting index 0 chooses it. The setting is
        /// read for Helper.company.Id.
        /// </summary>
        private void LoadReportControl()
        {
            showIncomingNumbers = Helper.ShowIncomingNumbersInStatistics(Helper.company.Id);

            rDrpQueueReports.Items.Clear();
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Daily"), Value = QueueReportType.Daily });
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Hourly"), Value = QueueReportType.Hourly });
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("WeekDay"), Value = QueueReportType.WeekDay });
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Monthly"), Value = QueueReportType.Monthly });
            if (showIncomingNumbers)
            {
                rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Incoming Numbers"), Value = QueueReportType.Incoming_Numbers });
            }
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Agent"), Value = QueueReportType.Agent });
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Period"), Value = QueueReportType.Period });
            if (showIncomingNumbers)
            {
                rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Unanswered Calls"), Value = QueueReportType.Unanswered_Calls });
            }
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Agent by day"), Value = QueueReportType.Agent_by_Day });
            if (showIncomingNumbers)
            {
                rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Unanswered Calls w/o filter"), Value = QueueReportType.Unanswered_Calls_Without_filter });
            }
            rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Hour based pr. weekday"), Value = QueueReportType.Hour_based_pr_weekday });
            if (showIncomingNumbers)
            {
                rDrpQueueReports.Items.Add(new RadListDataItem { Text = Translations.Translation.GetTranslation("Incoming Numbers w/o grouping"), Value = QueueReportType.Incoming_Numbers_without_grouping });
            }
            rDrpQueueReports.AutoSize = false;

            rDrpQueueReports.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the view model's layout as text, or an empty string when there is no view model
        /// or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var layoutData = "";
            if (this.ViewModel != null)
            {
                var stream = this.ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new StreamReader(stream);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Before the view has loaded, only the last layout is kept and later replayed. Afterwards,
        /// non-blank text is handed to the view model as a UTF-8 stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream stream = new MemoryStream(byteArray);
                this.ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Disposes the designer components container when disposing, then disposes the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "QueueReportView";
        }
    }
}
