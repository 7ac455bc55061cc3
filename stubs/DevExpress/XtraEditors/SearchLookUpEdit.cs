// Stand-in for DevExpress.XtraEditors.SearchLookUpEdit (DevExpress WinForms): a System.Windows.Forms
// ComboBox over Properties.DataSource that completes typed text, with EditValue being the ValueMember
// of the chosen row.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors
{
    public class SearchLookUpEdit : ComboBox
    {
        private object editValue;
        private bool applying;

        public SearchLookUpEdit()
        {
            Properties = new RepositoryItemSearchLookUpEdit(this);
            DropDownStyle = ComboBoxStyle.DropDown;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        public RepositoryItemSearchLookUpEdit Properties { get; }

        public event EventHandler EditValueChanged;

        /// <summary>The chosen row's ValueMember value (or the text given before rows are bound).</summary>
        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                ShowValue();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Binds the rows and shows the current value.</summary>
        internal void ApplyProperties()
        {
            applying = true;
            try
            {
                DataSource = null;
                DisplayMember = Properties.DisplayMember ?? string.Empty;
                ValueMember = Properties.ValueMember ?? string.Empty;
                DataSource = Properties.DataSource;
            }
            finally
            {
                applying = false;
            }
            ShowValue();
        }

        private void ShowValue()
        {
            applying = true;
            try
            {
                if (DataSource != null && !string.IsNullOrEmpty(ValueMember) && editValue != null)
                {
                    SelectedValue = editValue;
                    if (SelectedIndex < 0)
                        Text = Convert.ToString(editValue);
                }
                else
                    Text = Convert.ToString(editValue);
            }
            catch (ArgumentException)
            {
                Text = Convert.ToString(editValue);
            }
            finally
            {
                applying = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!applying && SelectedIndex >= 0 && DataSource != null)
                EditValue = string.IsNullOrEmpty(ValueMember) ? SelectedItem : SelectedValue;
        }
    }

    /// <summary>The settings of a SearchLookUpEdit: its rows and which members are shown and stored.</summary>
    public class RepositoryItemSearchLookUpEdit : ISupportInitialize
    {
        private readonly SearchLookUpEdit owner;
        private object dataSource;
        private string displayMember;
        private string valueMember;

        internal RepositoryItemSearchLookUpEdit(SearchLookUpEdit owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This stub never reads Buttons, so no editor buttons appear; DevExpress draws them beside
        /// the text.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>The view of the drop-down's rows (its columns name what is searched).</summary>
        public GridView View { get; set; }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; owner.ApplyProperties(); }
        }

        public string DisplayMember
        {
            get => displayMember;
            set { displayMember = value; owner.ApplyProperties(); }
        }

        public string ValueMember
        {
            get => valueMember;
            set { valueMember = value; owner.ApplyProperties(); }
        }

        /// <summary>
        /// These are empty in this stub, so each DataSource, DisplayMember or ValueMember setter
        /// rebinds at once; in DevExpress they defer property updates until EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }
    }
}
