using BackendService.WCF.Client.Impl;
using jalvoTra;
using jalvano.Leads.DTO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvano.Leads
{
    public class CampaignOverviewControl<T> : UserControl where T : ViewCampaignDTO
    {
        /// <summary>
        /// Column order applied after binding. It is built once in the constructor from the fixed
        /// name list, keeping only names that exist as public properties of T.
        /// </summary>
        private string[] finalOrder;
        /// <summary>
        /// Created on first use with the current access token and production URL, then reused for
        /// every later fetch and download.
        /// </summary>
        protected WCFRestClient CampaignService
        {
            get
            {
                if (campaignService == null)
                {
                    campaignService = campaignService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Campaigns/v1/");
                }
                return campaignService;
            }
        }
        WCFRestClient campaignService = null;

        private System.ComponentModel.IContainer components = null;

        public CampaignOverviewControl()
        {
            InitializeComponent();
            List<string> columnNames = new List<string>
            {
                "Name",
                "Created",
                "SentDate",
                "Status",
                "EmptyAttentionReplace",
                "OriginalFile",
                "CampaignLetterFile",
                "FinalFile"
            };
            // Example: if T has Name, Created, SentDate and Status but no OriginalFile, then
            // OriginalFile and every other name T lacks is dropped, and the remaining names keep
            // this relative order.
            List<string> removeList = columnNames
                .Where(x => !typeof(T).GetProperties().Select(y => y.Name).Contains(x))
                .ToList();

            foreach (var item in removeList)
            {
                columnNames.Remove(item);
            }
            finalOrder = columnNames.ToArray();


        }

        /// <summary>
        /// Toggles the picture box docked over the grid; LoadData also shows and hides it by
        /// itself.
        /// </summary>
        public void ShowLoadingImage()
        {
            loadingPictureBox.Visible = true;
        }

        public void HideLoadingImage()
        {
            loadingPictureBox.Visible = false;
        }

        /// <summary>
        /// Reads back the bound items in row order; a row whose item is not a T yields null.
        /// </summary>
        public IEnumerable<T> Campaigns => dataGridViewCampaigns.Rows.Select(x => x.DataBoundItem as T);


        /// <summary>
        /// A null argument makes the control fetch the list through GetCampaigns with no
        /// parameters. The loading image is hidden in finally even when the call throws, and the
        /// exception still reaches the caller.
        /// </summary>
        public async Task LoadData(List<T> campaigns = null)
        {
            try
            {
                loadingPictureBox.Visible = true;
                campaigns = campaigns
                    ?? await CampaignService.CallServiceListResult<T>("GetCampaigns", new List<ServiceParameter>());

                // The await may resume after the control has started closing, so binding is
                // skipped on a disposed grid.
                if (!dataGridViewCampaigns.IsDisposed && !dataGridViewCampaigns.Disposing)
                {
                    dataGridViewCampaigns.DataSource = new BindingSource { DataSource = campaigns };

                    // Walks from the last column down, so replacing the column at index i leaves
                    // the columns still to visit, at lower indices, untouched.
                    for (int i = this.dataGridViewCampaigns.Columns.Count - 1; i >= 0; --i)
                    {
                        var column = this.dataGridViewCampaigns.Columns[i];
                        var colName = column.Name;

                        if (colName.Contains("Link"))
                        {
                            // Any name containing Link, e.g. CampaignLetterFileLink, becomes a
                            // command column at the same position with the header
                            // CampaignLetterFile.
                            this.CreateCommandColoumn(dataGridViewCampaigns, colName, column.Index, colName.Replace("Link", ""));
                        }
                        else if(colName == "SentDate")
                        {

                            var sentDateColumn = new GridViewDateTimeColumn 
                            { 
                                FormatString = "{0:dd-MM-yyyy}",
                                Format = System.Windows.Forms.DateTimePickerFormat.Custom,
                                CustomFormat = "dd-MM-yyyy",
                            };
                            dataGridViewCampaigns.MasterTemplate.ReplaceColumnWithThis("SentDate", sentDateColumn);
                            // Editable only for types derived from ViewCampaignDTO; for the exact
                            // base type the date stays fixed.
                            sentDateColumn.ReadOnly = typeof(T) == typeof(ViewCampaignDTO);
                        }
                        else if (colName.EndsWith("FileName") || colName == "HasChanges" || colName.EndsWith("File") || colName.EndsWith("FileData") || colName == "ID")
                        {
                            // Columns ending in FileName, File or FileData, plus HasChanges and
                            // ID, are hidden but stay bound.
                            column.IsVisible = false;
                        }
                        else if (colName != "EmptyAttentionReplace")
                        {
                            // Every other remaining column is made read-only, so
                            // EmptyAttentionReplace stays editable.
                            column.ReadOnly = true;
                        }
                    }
                    // Runs after all replacements, so the new command and date columns are ordered
                    // by name as well.
                    dataGridViewCampaigns.MasterTemplate.ReorderColumns(finalOrder);
                }
            }
            finally
            {
                loadingPictureBox.Visible = false;
            }
        }

        private void CreateCommandColoumn(RadGridView grid, string name, int index, string header = null)
        {
            GridViewCommandColumn commandColumn = new GridViewCommandColumn
            {
                Name = name,
                HeaderText = header ?? name,
                UseDefaultText = true,
                TextAlignment = System.Drawing.ContentAlignment.MiddleCenter,
                AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.HeaderCells,
            };

            grid.Columns.RemoveAt(index);
            grid.Columns.Insert(index, commandColumn);
        }

        /// <summary>
        /// True only when colName names a link property that is non-null on this campaign. A
        /// CampaignDTO checks three links; any other T checks only the letter link.
        /// </summary>
        private bool FileUploaded(T campaign, string colName)
        {
            if (campaign is CampaignDTO)
            {
                var c = campaign as CampaignDTO;
                return colName == nameof(c.CampaignLetterFileLink) && c.CampaignLetterFileLink != null ||
                colName == nameof(c.FinalFileLink) && c.FinalFileLink != null ||
                colName == nameof(c.OriginalFileLink) && c.OriginalFileLink != null;
            }
            else
            {
                return colName == nameof(campaign.CampaignLetterFileLink) && campaign.CampaignLetterFileLink != null;
            }
        }

        /// <summary>
        /// Resolves the clicked column to a link and its file name. A CampaignDTO with an unknown
        /// column throws, while other types return the letter file whatever the column.
        /// </summary>
        private (string url, string fileName) GetFileDownloadData(string file, T campaign)
        {
            if (campaign is CampaignDTO)
            {
                var c = campaign as CampaignDTO;
                switch (file)
                {
                    case nameof(c.CampaignLetterFileLink):
                        return (c.CampaignLetterFileLink, c.CampaignLetterFileName);
                    case nameof(c.FinalFileLink):
                        return (c.FinalFileLink, c.FinalFileName);
                    case nameof(c.OriginalFileLink):
                        return (c.OriginalFileLink, c.OriginalFileName);
                    default:
                        throw new Exception("File type has not been added to campaign DTO yet. Please contact development");
                }
            }
            else
            {
                return (campaign.CampaignLetterFileLink, campaign.CampaignLetterFileName);
            }
        }

        /// <summary>
        /// Downloads the bytes, writes them to the temp folder under the campaign's file name and
        /// opens the file with its associated program.
        /// </summary>
        private async Task DownloadFile(string file, T campaign)
        {
            var (url, fileName) = GetFileDownloadData(file, campaign);
            var download = await CampaignService.DownloadFile(url);
            string tempPath = Path.GetFullPath(Path.GetTempPath());
            // Only the last path segment of the stored name is kept. The resolved path must sit
            // directly in the temp folder, otherwise InvalidDataException is thrown before
            // anything is written.
            string tempDir = Path.GetFullPath(Path.Combine(tempPath, Path.GetFileName(fileName ?? string.Empty)));
            if (!string.Equals(Path.GetDirectoryName(tempDir), tempPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("The file name of the campaign file is not valid.");
            }
            // Overwrites any earlier download with the same name.
            File.WriteAllBytes(tempDir, download.FileData);
            Process.Start(tempDir);


        }

        public event ContextMenuOpeningHandler ContextMenuOpening;
        public delegate void ContextMenuOpeningHandler(ContextMenuOpeningEventArgs e, T campaign);
        /// <summary>
        /// Raised only for data cells whose row is bound to a T; other menus open unchanged.
        /// </summary>
        private void dataGridViewCampaigns_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {

            if (e.ContextMenuProvider is GridDataCellElement uIElement &&
                    uIElement.RowElement.Data.DataBoundItem is T data)
            {

                ContextMenuOpening?.Invoke(e, data);
            }
        }

        /// <summary>
        /// The handler is async void, so download errors are caught here and shown to the user
        /// instead of escaping to the UI thread. Only enabled command cells bound to a T start a
        /// download.
        /// </summary>
        private async void dataGridViewCampaigns_CellClick(object sender, GridViewCellEventArgs arg)
        {
            if (sender is GridCommandCellElement command && 
                arg.Row.DataBoundItem is T c &&
                command.Enabled)
            {
                try
                {
                    await DownloadFile(command.ColumnInfo.Name, c);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void dataGridViewCampaigns_CellFormatting_1(object sender, CellFormattingEventArgs e)
        {
            if (sender is GridCommandCellElement cell && e.Row.DataBoundItem is T campaign)
            {
                string colName = cell.ColumnInfo.Name;

                bool uploaded = FileUploaded(campaign, colName);
                // Link columns without an uploaded file are disabled, which also keeps the click
                // handler from downloading.
                cell.Enabled = !(colName.Contains("Link") && !uploaded);

                // Example: FinalFileLink with a null link shows an empty, disabled button; with a
                // link set, it shows Download.
                cell.CommandButton.Text = uploaded ?
                    "Download" :
                    (colName == nameof(ViewCampaignDTO.SentDate) && campaign.SentDate.HasValue ? campaign.SentDate.Value.ToShortDateString() : string.Empty);
            }
        }

        private void dataGridViewCampaigns_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            // Flags the bound item so callers can pick out rows the user edited; rows not derived
            // from EditableDTO are ignored.
            if(e.Row.DataBoundItem is EditableDTO campaign)
            {
                campaign.HasChanges = true;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TableViewDefinition tableViewDefinition = new TableViewDefinition();
            dataGridViewCampaigns = new RadGridView();
            loadingPictureBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)dataGridViewCampaigns).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataGridViewCampaigns.MasterTemplate).BeginInit();
            dataGridViewCampaigns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)loadingPictureBox).BeginInit();
            SuspendLayout();
            // 
            // dataGridViewCampaigns
            // 
            dataGridViewCampaigns.Controls.Add(loadingPictureBox);
            dataGridViewCampaigns.Dock = DockStyle.Fill;
            dataGridViewCampaigns.Location = new System.Drawing.Point(0, 0);
            dataGridViewCampaigns.Margin = new Padding(10);
            dataGridViewCampaigns.MasterTemplate.AllowAddNewRow = false;
            dataGridViewCampaigns.MasterTemplate.AllowDeleteRow = false;
            dataGridViewCampaigns.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            dataGridViewCampaigns.MasterTemplate.EnableFiltering = true;
            dataGridViewCampaigns.MasterTemplate.EnableGrouping = false;
            dataGridViewCampaigns.MasterTemplate.MultiSelect = true;
            dataGridViewCampaigns.MasterTemplate.ViewDefinition = tableViewDefinition;
            dataGridViewCampaigns.Name = "dataGridViewCampaigns";
            dataGridViewCampaigns.Padding = new Padding(10);
            dataGridViewCampaigns.ShowGroupPanel = false;
            dataGridViewCampaigns.Size = new Size(212, 114);
            dataGridViewCampaigns.TabIndex = 185;
            dataGridViewCampaigns.Text = "radGridView1";
            dataGridViewCampaigns.CellFormatting += dataGridViewCampaigns_CellFormatting_1;
            dataGridViewCampaigns.CellClick += dataGridViewCampaigns_CellClick;
            dataGridViewCampaigns.ContextMenuOpening += dataGridViewCampaigns_ContextMenuOpening;
            dataGridViewCampaigns.CellValueChanged += dataGridViewCampaigns_CellValueChanged;
            // 
            // loadingPictureBox
            // 
            loadingPictureBox.BackColor = Color.White;
            loadingPictureBox.Dock = DockStyle.Fill;
            loadingPictureBox.Image = Properties.Resources.ezgif_com_crop;
            loadingPictureBox.Location = new System.Drawing.Point(10, 10);
            loadingPictureBox.Name = "loadingPictureBox";
            loadingPictureBox.Size = new System.Drawing.Size(192, 94);
            loadingPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            loadingPictureBox.TabIndex = 1;
            loadingPictureBox.TabStop = false;
            loadingPictureBox.Visible = false;
            // 
            // CampaignOverviewControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dataGridViewCampaigns);
            Name = "CampaignOverviewControl";
            Size = new System.Drawing.Size(212, 114);
            ((System.ComponentModel.ISupportInitialize)dataGridViewCampaigns.MasterTemplate).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataGridViewCampaigns).EndInit();
            dataGridViewCampaigns.ResumeLayout(false);
            dataGridViewCampaigns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)loadingPictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private RadGridView dataGridViewCampaigns;
        private PictureBox loadingPictureBox;
    }
}
