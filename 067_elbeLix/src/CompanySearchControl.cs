/*
 * Provides a company picker popup: a search text box on top of a hosted WPF company list, which
 * filters the full company list as the user types. Typing in the box cancels any pending search
 * and starts a new one through TextSearchThread, and an empty search shows the whole list.
 * Keyboard handlers on both parts move focus between box and list, so letters typed in the list go
 * back into the box. Choosing an item with Return or a mouse click passes it to the
 * IPopupControlHost in customcombo. F5, when EnableF5 is set, reloads the companies and reports
 * which ones are new.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalmeNixApplication;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Windows;
using WebOrderModel;
using System.Windows.Input;
#endregion

namespace elbeLix {
	public class CompanySearchControl : UserControl , IPopupControlVisiblity
    {
		/// <summary>
		/// Receives the chosen company and supplies the current selection; most uses check it for
		/// null, and DisposeMe clears it.
		/// </summary>
		public IPopupControlHost customcombo ;



		public bool ShowClearButton = false;

		///  <summary>
		///  Required designer variable.
		///  </summary>
		private System.ComponentModel.IContainer components = null;

		private SearchTextBox textBox1;
        /// <summary>
        /// Hosts the WPF companySearchList inside this WinForms control, below the text box.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private WPF.CompanySearchList companySearchList;
		///  <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		///  </summary>
		private void InitializeComponent()
		{
            this.elementHost1 = new  System.Windows.Forms.Integration.ElementHost();
            this.companySearchList = new WPF.CompanySearchList();
			this.textBox1 = new SearchTextBox();
			this.SuspendLayout();
			// 
            // elementHost1
            // 
            this.elementHost1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.elementHost1.Location = new System.Drawing.Point(1, 26);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(440, 277);
            this.elementHost1.TabIndex = 1;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = companySearchList;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.textBox1.IconColorBase = System.Drawing.Color.FromArgb(34, 69, 114);
            this.textBox1.IconColorHighlight = System.Drawing.Color.FromArgb(54, 137, 193);
            this.textBox1.Location = new System.Drawing.Point(1, 1);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(443, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            this.textBox1.KeyDown += this.TextBox1_KeyDown;
			// 
			// CompanySearchControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.elementHost1);
			this.Controls.Add(this.textBox1);
			this.MinimumSize = new System.Drawing.Size(170, 150);
			this.Name = "CompanySearchControl";
			this.Size = new System.Drawing.Size(444, 309);
			this.ResumeLayout(false);
			this.PerformLayout();
        }

        ///  <summary>
        /// Clean up any resources being used.
        ///  </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Full unfiltered list; filtering reads from it, while SetFilteredCompanies only changes
        /// what the WPF list shows.
        /// </summary>
        List<Company> companies = new List<Company>();
		public List<Company> Companies
		{
			get
			{
				return companies;
			}
			// Stores the list and pushes it to the WPF list, so the display shows it unfiltered.
			set {
				companies = value; 
				companySearchList.Companies=value;
			}
		}

		/// <summary>
		/// The search still running, kept so the next Filtercombo can cancel it before its results
		/// apply.
		/// </summary>
		internal TextSearchItem last_searchitem =null;

		public CompanySearchControl()
		{
			InitializeComponent();
            this.companySearchList.CompanyListBox.MouseUp += new MouseButtonEventHandler(CompanyListBox_MouseUp);
            this.companySearchList.CompanyListBox.KeyDown += CompanyListBox_KeyDown;
            this.companySearchList.CompanyListBox.PreviewKeyDown += CompanyListBox_PreviewKeyDown;
            
		}

        /// <summary>
        /// Up on the first row hands focus back to the text box; Return chooses the selected row;
        /// F5 refreshes when enabled.
        /// </summary>
        private void CompanyListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                if (this.companySearchList.CompanyListBox.SelectedIndex==0)
                    textBox1.Focus();
            }
             else if (e.Key==System.Windows.Input.Key.Return)
            {
                if (this.companySearchList.CompanyListBox.SelectedIndex >=0)
                    SelectCurrentItem(this.companySearchList.CompanyListBox.SelectedIndex);
            }
             else if (EnableF5 && e.Key==  System.Windows.Input.Key.F5)
            {
                OnRefreshCompanyList();
            }
        }

        private void CompanyListBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var vkey = KeyInterop.VirtualKeyFromKey(e.Key);
            // Virtual keys 96 to 105 are the numeric keypad digits and are mapped to the
            // characters '0' to '9'; for example, keypad 7 gives 103 - 96 + 48 = 55, which is '7'.
            // Other key codes up to 105 are cast as they are, so letter keys give upper-case letters;
            // higher codes such as the function keys give no character.
            char c = (char)((vkey >= 96 && vkey <= 105) ? vkey - 96 + 48 : (vkey > 105 ? 0 : vkey));
            // Ctrl+A selects all search text in the box instead of all list rows.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Control && e.Key == System.Windows.Input.Key.A)
            {
                e.Handled = true;
                textBox1.SelectAll();
                textBox1.Focus();
            }
            else if (e.Key == System.Windows.Input.Key.Back)
            {
                textBox1.Focus();
            }
            else if ((e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Control))
            {
                return;
            }
            else if (Char.IsLetterOrDigit(c))
            {
                e.Handled = true;
                textBox1.Focus();
                textBox1.Paste(c.ToString());
            }
            else if (e.Key == System.Windows.Input.Key.Down )
                if (this.companySearchList.CompanyListBox.SelectedIndex == this.companySearchList.CompanyListBox.Items.Count - 1)
                {
                    e.Handled = true;
                }
        }

        private void CompanyListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var index = companySearchList.CompanyListBox.SelectedIndex;
            // The range check skips clicks that leave no row selected (index -1).
            if (index >= 0 && index < companySearchList.CompanyListBox.Items.Count)
            {
                SelectCurrentItem(index);
            }
        }

        public string ValueMember { get; set; }
		public string DisplayMember { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether enable F5
		/// </summary>
		public bool EnableF5 { get; set; }

		/// <summary>
		/// Text only when F5 refresh is enabled; otherwise null.
		/// </summary>
		public string StatusText
		{
			get
			{
				if (EnableF5)
				{
					return IRadMainProvider.Default.GetTrans("Press Ctrl + F1 and find company by number");
				}

				return null;
			}
		}

		/// <summary>
		/// Detaches the three handlers attached in the constructor and drops the list references
		/// before disposing.
		/// </summary>
		public void DisposeMe()
		{
			customcombo = null;
			this.companySearchList.CompanyListBox.MouseUp -= new MouseButtonEventHandler(CompanyListBox_MouseUp);
			this.companySearchList.CompanyListBox.KeyDown -= CompanyListBox_KeyDown;
			this.companySearchList.CompanyListBox.PreviewKeyDown -= CompanyListBox_PreviewKeyDown;
            this.companySearchList.CompanyListBox.ItemsSource = null;
			companies = null;
			Dispose();
		}

		/// <summary>
		/// Changes only the displayed rows; the full list in companies stays the same.
		/// </summary>
		internal void SetFilteredCompanies(List<Company> companiesnew)
		{
            this.companySearchList.Companies = companiesnew;
        }

		internal void SelectFirst()
        {
            if (this.companySearchList.CompanyListBox.Items.Count > 0)
            {
                this.companySearchList.CompanyListBox.SelectedItem = this.companySearchList.CompanyListBox.Items[0];
                this.companySearchList.CompanyListBox.ScrollIntoView(this.companySearchList.CompanyListBox.SelectedItem);

            }
        }

		/// <summary>
		/// Down moves focus into the list at the host's current item; Ctrl+Backspace deletes the
		/// last word.
		/// </summary>
		private void TextBox1_KeyDown(object sender,  System.Windows.Forms.KeyEventArgs e) {
            
			if ( e.KeyCode == System.Windows.Forms.Keys.Down)
			{
                this.companySearchList.CompanyListBox.Focus();
                this.companySearchList.CompanyListBox.SelectedItem = this.customcombo.SelectedItem;
                this.companySearchList.CompanyListBox.ScrollIntoView(this.companySearchList.CompanyListBox.SelectedItem);

            }
			else if ( e.KeyCode == System.Windows.Forms.Keys.Return)
			{
                if (this.companySearchList.CompanyListBox.SelectedIndex >= 0)
                    SelectCurrentItem(this.companySearchList.CompanyListBox.SelectedIndex);
            }
			else if (EnableF5 && e.KeyCode == System.Windows.Forms.Keys.F5)
			{
				OnRefreshCompanyList();
			}else if(e.Control && e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                RemoveLastWord();
            }
		}
        /// <summary>
        /// Drops the text after the last space, e.g. "acme steel co" gives "acme steel", and "acme
        /// " gives "acme". Text with no space becomes empty.
        /// </summary>
        private void RemoveLastWord()
        {
            var lst = textBox1.Text.Split(' ').ToList();
            lst.RemoveAt(lst.Count - 1);
            string s = string.Join(" ", lst);
            textBox1.Text = s;
        }

        private void OnRefreshCompanyList() {

            try
            {
				// The list from before the refresh, compared with companies afterwards by
				// ReportNewCompanies.
				var comps = companies;
                IRadMainProvider.Default.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                IRadMainProvider.Default.RefreshCompanyList();
                if (customcombo != null) customcombo.OnCompanyRefreshed(companies);

				ReportNewCompanies(comps);

				// With search text, the new list is filtered again; without it, the host's
				// selection is shown.
				if (!string.IsNullOrWhiteSpace(textBox1.Text))
					Filtercombo();
				else if (customcombo != null)
				{
					this.companySearchList.CompanyListBox.SelectedItem = customcombo.SelectedItem;
					this.companySearchList.CompanyListBox.ScrollIntoView(this.companySearchList.CompanyListBox.SelectedItem);
				}
            }
            finally
            {
                // Restores the cursor even when the refresh throws.
                IRadMainProvider.Default.MainForm.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

		/// <summary>
		/// A company is new when its Id is missing from the old list, e.g. old Ids {1, 2} and new
		/// Ids {1, 2, 5} report only company 5. A notification is shown either way.
		/// </summary>
		private void ReportNewCompanies(List<Company> listbefore)
		{
			var dictbefore = new Dictionary<int, Company>();
			foreach (var item in listbefore)
			{
				dictbefore[item.Id] = item;
			}

			var newcomps = new List<Company>();
			foreach (var item in companies)
			{
				if (!dictbefore.ContainsKey(item.Id))
				{
					newcomps.Add(item);
				}
			}

			if (newcomps.Count > 0)
			{
				IRadMainProvider.Default.ShowDesktopNotification(IRadMainProvider.Default.GetTrans("New companies are found"), string.Join(Environment.NewLine, (from s in newcomps select s.ToString()).ToArray()));
			}
			else
			{
				IRadMainProvider.Default.ShowDesktopNotification(IRadMainProvider.Default.GetTrans("No new company is found"), "");
			}
		}

		private void Filtercombo()
		{
			if (last_searchitem != null)
			{
                last_searchitem.Cancel();
                last_searchitem = null;
			}

			// Normalises the query: trims it, lowercases it, and removes the backspace, escape,
			// delete and \x16 control characters.
			string searchtext = textBox1.Text.Trim().ToLower().Replace("\x8", string.Empty).Replace("\x16", string.Empty).Replace("\x1B", string.Empty).Replace("\x7F", string.Empty);
			if (String.IsNullOrEmpty(searchtext))
			{
				// Clears each company's FormattedDisplayString before showing the full list
				// unfiltered.
				companies.ForEach(x =>
				{
					x.FormattedDisplayString = null;
				});

				SetFilteredCompanies(companies);
			}
			else
			{




				// The search item carries the query, the full list, this control and the display
				// member.
				var param = new TextSearchItem()
				{
					SearchText = searchtext,
					searchcontrol = this,
					companies = companies,
					Displaymember = DisplayMember
				};
				last_searchitem = param;
				TextSearchThread.SearchText(param);


			}
		}



		private void TextBox1_TextChanged(object sender, EventArgs e) {
			// If control characters were typed, they are stripped and the caret goes to the end;
			// filtering is left to a later change whose text is free of them.
			if (this.textBox1.Text.Contains("\x8") || this.textBox1.Text.Contains("\x16") || this.textBox1.Text.Contains("\x1B") || this.textBox1.Text.Contains("\x7F"))
			{
				this.textBox1.Text = this.textBox1.Text.Replace("\x8", string.Empty).Replace("\x16", string.Empty).Replace("\x1B", string.Empty).Replace("\x7F", string.Empty);
				textBox1.SelectionStart = this.textBox1.Text.Length;
			}
			else
			{
                textBox1.Focus();
                Filtercombo();
			}
		}

        /// <summary>
        /// Does nothing when there is no host.
        /// </summary>
        private void SelectCurrentItem(int index)
        {
            if (customcombo != null)
            {
                customcombo.SetSelectedItem(this.companySearchList.CompanyListBox.Items[index]);
            }
        }


        /// <summary>
        /// An empty str selects the current text, so typing replaces it. Otherwise str is put
        /// before the text with the caret at the end. The list then shows the host's selected
        /// company.
        /// </summary>
        public void OnYouVisible(string str) {
			if (string.IsNullOrEmpty(str)) {
				textBox1.SelectAll();
			}
			else {
				textBox1.Text = str + textBox1.Text; ;
				textBox1.SelectionStart = this.textBox1.Text.Length;
			}
			if (customcombo != null && customcombo.SelectedItem != null) {
				this.companySearchList.CompanyListBox.SelectedItem = customcombo.SelectedItem ;
                this.companySearchList.CompanyListBox.ScrollIntoView(this.companySearchList.CompanyListBox.SelectedItem);
            }
		}

		public void ClearText() {
			textBox1.Text = string.Empty;
		}
	}
}
