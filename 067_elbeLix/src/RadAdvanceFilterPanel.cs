/*
 * Builds a drop-down search form with one text box per filter column and a Search button, and
 * exposes the typed text keyed by column name. RadAdvanceSearchPanel lays the controls out in a
 * group box and raises its internal event when the button is clicked or Enter is pressed in any
 * box. RadAdvanceSearchButtonElement hosts that panel in its drop-down, relays the event to its
 * own subscribers and then closes the drop-down. The constructors set untranslated texts;
 * ApplyTranslation must be called afterwards to translate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WinControls.UI;
using Telerik.WinControls;

namespace elbeLix
{
    public class RadAdvanceSearchPanel : RadPanel
    {
        RadButton btnAdvanceSearch = null;
        RadGroupBox gboxSearchCriteria = null;
        /// <summary>
        /// Recomputed from the group box on every access and filtered to text boxes, so the Search
        /// button is excluded.
        /// </summary>
        List<RadTextBox> RadTextBoxFilterColumns { get { return gboxSearchCriteria.Controls.OfType<RadTextBox>().ToList(); } }

        internal event Action OnAdvanceSearchButtonClicked = null;
        /// <summary>
        /// Keys are the column names given to the constructor, so duplicate names make ToDictionary
        /// throw; values are trimmed and are empty where nothing was typed.
        /// </summary>
        public Dictionary<string, string> AdvanceSearchParameters {
            get
            {
                return
                RadTextBoxFilterColumns.ToDictionary(txtFilterColumn => txtFilterColumn.Name, txtFilterColumn => txtFilterColumn.Text.Trim());
            }
        }
        /// <summary>
        /// The group box must exist before the boxes and the button are added to it. With three
        /// columns the boxes sit at y 30, 70 and 110, filterHeight is 150, the button sits at y 140
        /// and the panel is 170 high.
        /// </summary>
        public RadAdvanceSearchPanel(string[] filterColumns) 
        {
            CreateGroupBox();
            var filterHeight = CreateFilterColumnsAsTextBox(filterColumns);
            CreateAdvanceSearchButton(filterHeight);
            this.Size = new System.Drawing.Size(250, filterHeight+20);
            gboxSearchCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
        }
        
        internal void ApplyTranslation()
        {
            gboxSearchCriteria.Text = IRadMainProvider.Default.GetTrans("Search criteria");
            btnAdvanceSearch.Text = IRadMainProvider.Default.GetTrans("Search");
            RadTextBoxFilterColumns.ForEach(txtFilterColumn =>
            {
                // Replaces the "Column..." placeholder set at creation with the translation of the
                // bare column name.
                txtFilterColumn.NullText = IRadMainProvider.Default.GetTrans(txtFilterColumn.Name);
            });
        }

        private void CreateGroupBox()
        {
            gboxSearchCriteria = new RadGroupBox();
            gboxSearchCriteria.GroupBoxStyle = RadGroupBoxStyle.Office;
            gboxSearchCriteria.Text = "Search criteria";
            this.Controls.Add(gboxSearchCriteria);
        }

        private void CreateAdvanceSearchButton(int filterColumnsHeight)
        {
            btnAdvanceSearch = new RadButton();
            btnAdvanceSearch.Text = "Search";
            btnAdvanceSearch.Click += btnAdvanceSearch_Click;
            // Placed 10 pixels above the height returned for the text boxes, at a fixed x of 124.
            btnAdvanceSearch.Location = new System.Drawing.Point(124, filterColumnsHeight-10);
            gboxSearchCriteria.Controls.Add(btnAdvanceSearch);
        }

        private int CreateFilterColumnsAsTextBox(string[] filterColumns)
        {
            // Returns the y position below the last box: 30 plus 40 per column, so zero columns
            // returns 30.
            int txtFilterColumnVeryPosition = 30;
            foreach (var filterColumn in filterColumns)
            {
                RadTextBox txtFilterColumn = new RadTextBox();
                txtFilterColumn.Name = filterColumn;
                txtFilterColumn.NullText = filterColumn + "...";
                txtFilterColumn.Size = new System.Drawing.Size(220, 20);
                txtFilterColumn.Location = new System.Drawing.Point(14, txtFilterColumnVeryPosition);
                txtFilterColumn.KeyDown += txtFilterColumn_KeyDown;
                gboxSearchCriteria.Controls.Add(txtFilterColumn);
                txtFilterColumnVeryPosition += 40;
            }
            return txtFilterColumnVeryPosition;
        }

        private void OnAdvanceSearch()
        {
            if (OnAdvanceSearchButtonClicked != null)
            {
                OnAdvanceSearchButtonClicked.Invoke();
            }
        }

        void btnAdvanceSearch_Click(object sender, EventArgs e)
        {
            OnAdvanceSearch();
        }

        void txtFilterColumn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                OnAdvanceSearch();
            }
        }
    }

    public class RadAdvanceSearchButtonElement : RadDropDownButtonElement
    {
        private RadAdvanceSearchPanel advanceSearchPanel = null;
        public event Action OnAdvanceSearchButtonClicked;

        public Dictionary<string, string> AdvanceSearchParameters
        {
            get{
                return advanceSearchPanel.AdvanceSearchParameters;
            }
        }

        public RadAdvanceSearchButtonElement(string[] filterColumns)
        {
            advanceSearchPanel = new RadAdvanceSearchPanel(filterColumns);
            advanceSearchPanel.OnAdvanceSearchButtonClicked += AdvanceSearchPanel_OnAdvanceSearchButtonClicked;          
            RadHostItem hostItem = new RadHostItem(advanceSearchPanel);
            // The host is 25 pixels narrower than the panel and the same height.
            hostItem.MinSize = new System.Drawing.Size(advanceSearchPanel.Size.Width-25, advanceSearchPanel.Size.Height);
            this.Items.Add(hostItem);
        }
        
        public void ApplyTranslation()
        {
            // The button text is the translation of the element's Name, so Name must be set before
            // this call.
            this.Text = IRadMainProvider.Default.GetTrans(this.Name);
            advanceSearchPanel.ApplyTranslation();
        }

        private void AdvanceSearchPanel_OnAdvanceSearchButtonClicked()
        {
            if(OnAdvanceSearchButtonClicked != null)
            {
                OnAdvanceSearchButtonClicked() ;
            }

            // Closes the drop-down after the subscribers have run, including when there are none.
            HideDropDown();
        }
    }

}
