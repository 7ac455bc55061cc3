/*
 * Copies one company's configuration onto another. The companies chosen in the two combos each
 * load the same set of configuration tables filtered by company. The destination rows are deleted
 * and saved, then every source row is cloned into the destination tables under the destination
 * company id. Both selections and a confirmation are required, plus a second confirmation when the
 * destination already has rows in any table.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvano
{	public class frmCopyCompanies : mdiChild
	{
		private RadCompanyCombo radCompanySource;
		private RadLabel radLabel1;
		private RadLabel radLabel2;
		private RadCompanyCombo radCompanyDestination;
		private RadButton radButton1;
		/// <summary>
		/// Supplies the replacement numbers given to copied DDI rows.
		/// </summary>
		private Random rnd = new Random();
		private IContainer components = null;

		public frmCopyCompanies()
		{
			this.InitializeComponent();
		} 
		private void frmCopyCompanies_Load(object sender, EventArgs e)
		{
			Helper.LoadCompanyCombo(radCompanySource);
			radCompanySource.SetCompany(-1);
			Helper.LoadCompanyCombo(radCompanyDestination);
			radCompanyDestination.SetCompany(-1);

		}

		private void radButton1_Click(object sender, EventArgs e)
		{
			// Pipe-separated entries of table name and filter passed to MDIMain.GetDataset. Every
			// entry uses the same @company parameter, so one call loads all tables for one company
			// id, and the source and destination sets share table names.
			var basesql = "Ddi,Company=@company|moh,Company=@company|sipextensions,Company=@company|queues,Company=@company|dates,Company=@company|voicemails,Company=@company|calendars,Company=@company|switches,Company=@company|pagegroups,Company=@company|openinghours,Company=@company|urlcalls,Company=@company|saynumbers,Company=@company|readnumbers,Company=@company|decisions,Company=@company|setvariables,Company=@company|faxes,Company=@company|disa,Company=@company|callback,Company=@company|ringtones,Company=@company|meetme,Company=@company|ivr,Company=@company|getphone,Company=@company|queuecallback,Company=@company|icr,Company=@company|speeddials,Company=@company|agents,Company=@company|lcr,Company=@company";
			DataSet dss;
			DataSet dssDestination;
			if (radCompanySource.SelectedItem == null)
			{
				RadMessageBox.Show(Translations.Translation.GetTranslation("Source company is not selected"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
				return;
			}
			if (radCompanyDestination.SelectedItem == null)
			{
				RadMessageBox.Show(Translations.Translation.GetTranslation("Destination company is not selected"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
				return;
			}
			Company co = radCompanySource.SelectedItem as Company;
			Company coDestination = radCompanyDestination.SelectedItem as Company;
			dss = MDIMain.GetDataset(basesql, "@company", co.Id);
			dssDestination = MDIMain.GetDataset(basesql, "@company", coDestination.Id);
			var dr = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure ?"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question);
			if (dr == DialogResult.Yes)
			{
				// Check for an existing setup
				foreach (DataTable dt in dssDestination.Tables)
				{
					// One non-empty table is enough to ask, and the loop breaks after the user
					// agrees, so the question is asked at most once.
					if (dt.Rows.Count > 0)
					{
						if (RadMessageBox.Show("Destination company has already a setup. Are you sure to overwrite ?", this.Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
						{
							return;
						}
						break;
					}
				}
				// Delete destination
				foreach (DataTable dt in dssDestination.Tables)
				{
					// Delete marks loaded rows with RowState Deleted rather than dropping them,
					// and these deletions are saved before the copy starts.
					foreach (DataRow dr2 in dt.Rows)
						dr2.Delete();
				}
				// Save
				MDIMain.SaveDataSet(-1, dssDestination);

				foreach (DataTable dt in dss.Tables)
				{
					DataTable dtDestination = dssDestination.Tables[dt.TableName];
					// Clear drops the rows already saved as deleted, so only the copied rows
					// remain pending for the final save.
					dtDestination.Clear();
					foreach (DataRow dr2 in dt.Rows)
					{
						DataRow drDestination = dtDestination.NewRow();
						// The Id a new destination row receives is kept aside and written back
						// after ItemArray overwrites every column with the source row's values.
						// This way copied rows do not carry the source ids.
						int oldId = (int)drDestination["Id"];
						// Copy
						drDestination.ItemArray = dr2.ItemArray;
						// Change some
						drDestination["Company"] = coDestination.Id;
						drDestination["Id"] = oldId;
						// DDI rows get a random 8-digit number from 10000000 to 99999998, since
						// Next excludes its upper bound. SIP extension rows get a new 32-character
						// hex password made from a GUID with its dashes removed.
						if (dtDestination.TableName.ToLower().Equals("ddi"))
							drDestination["DDI"] = rnd.Next(10000000, 99999999).ToString();
						else if (dtDestination.TableName.ToLower().Equals("sipextensions"))
							drDestination["Password"] = Guid.NewGuid().ToString().Replace("-", "");
						// Add 
						dtDestination.Rows.Add(drDestination);

					}
				}
			}
			// Save
			MDIMain.SaveDataSet(-1, dssDestination);
			RadMessageBox.Show(Translations.Translation.GetTranslation("Finished"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCopyCompanies));
			this.radCompanySource = new RadCompanyCombo();
			this.radLabel1 = new RadLabel();
			this.radLabel2 = new RadLabel();
			this.radCompanyDestination = new RadCompanyCombo();
			this.radButton1 = new RadButton();
			((ISupportInitialize)this.radCompanySource).BeginInit();
			((ISupportInitialize)this.radLabel1).BeginInit();
			((ISupportInitialize)this.radLabel2).BeginInit();
			((ISupportInitialize)this.radCompanyDestination).BeginInit();
			((ISupportInitialize)this.radButton1).BeginInit();
			((ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			// 
			// radCompanySource
			// 
			this.radCompanySource.AllowResizeDropDown = true;
			this.radCompanySource.ControlSize = new Size(1, 1);
			this.radCompanySource.DropDownControl = null;
			this.radCompanySource.DropSize = new Size(310, 350);
			this.radCompanySource.Location = new Point(27, 55);
			this.radCompanySource.Name = "radCompanySource";
			this.radCompanySource.SelectedItem = null;
			this.radCompanySource.Size = new Size(239, 24);
			this.radCompanySource.TabIndex = 13;
			this.radCompanySource.Text = "radCompanyCombo1";
			// 
			// radLabel1
			// 
			this.radLabel1.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
			this.radLabel1.Location = new Point(26, 31);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.Size = new Size(42, 18);
			this.radLabel1.TabIndex = 14;
			this.radLabel1.Text = "Source";
			// 
			// radLabel2
			// 
			this.radLabel2.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
			this.radLabel2.Location = new Point(335, 31);
			this.radLabel2.Name = "radLabel2";
			this.radLabel2.Size = new Size(68, 18);
			this.radLabel2.TabIndex = 17;
			this.radLabel2.Text = "Destination";
			// 
			// radCompanyDestination
			// 
			this.radCompanyDestination.AllowResizeDropDown = true;
			this.radCompanyDestination.ControlSize = new Size(1, 1);
			this.radCompanyDestination.DropDownControl = null;
			this.radCompanyDestination.DropSize = new Size(310, 350);
			this.radCompanyDestination.Location = new Point(335, 55);
			this.radCompanyDestination.Name = "radCompanyDestination";
			this.radCompanyDestination.SelectedItem = null;
			this.radCompanyDestination.Size = new Size(250, 24);
			this.radCompanyDestination.TabIndex = 16;
			this.radCompanyDestination.Text = "radCompanyCombo2";
			// 
			// radButton1
			// 
			this.radButton1.Image = (Image)resources.GetObject("radButton1.Image");
			this.radButton1.ImageAlignment = ContentAlignment.MiddleCenter;
			this.radButton1.Location = new Point(276, 48);
			this.radButton1.Name = "radButton1";
			this.radButton1.Size = new Size(48, 41);
			this.radButton1.TabIndex = 18;
			this.radButton1.TextImageRelation = TextImageRelation.ImageAboveText;
			this.radButton1.Click += new EventHandler(this.radButton1_Click);
			// 
			// frmCopyCompanies
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(613, 204);
			this.Controls.Add(this.radButton1);
			this.Controls.Add(this.radLabel2);
			this.Controls.Add(this.radCompanyDestination);
			this.Controls.Add(this.radLabel1);
			this.Controls.Add(this.radCompanySource);
			this.Name = "frmCopyCompanies";
			this.RootElement.ApplyShapeToControl = true;
			this.Text = "frmCopyCompanies";
			this.ThemeName = "ControlDefault";
			this.Load += new EventHandler(this.frmCopyCompanies_Load);
			this.Controls.SetChildIndex(this.radCompanySource, 0);
			this.Controls.SetChildIndex(this.radLabel1, 0);
			this.Controls.SetChildIndex(this.radCompanyDestination, 0);
			this.Controls.SetChildIndex(this.radLabel2, 0);
			this.Controls.SetChildIndex(this.radButton1, 0);
			((ISupportInitialize)this.radCompanySource).EndInit();
			((ISupportInitialize)this.radLabel1).EndInit();
			((ISupportInitialize)this.radLabel2).EndInit();
			((ISupportInitialize)this.radCompanyDestination).EndInit();
			((ISupportInitialize)this.radButton1).EndInit();
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
