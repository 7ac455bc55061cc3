// Stand-in for DevExpress's grid (DevExpress.XtraGrid): the grid control's view caption, footer and
// the detail grid that shows the list of an expanded master row.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private Label captionLabel;
        private Label footerLabel;
        private DataGridView detailGrid;
        private Splitter detailSplitter;
        private GridView detailView;
        private int expandedRow = -1;

        /// <summary>Raised when the control makes a view, e.g. the detail view of an expanded row.</summary>
        public event ViewOperationEventHandler ViewRegistered;

        /// <summary>Shows the caption and footer of the main view.</summary>
        internal void ShowViewTexts(GridView view)
        {
            if (view != MainView)
                return;
            if (view.OptionsView.ShowViewCaption)
            {
                if (captionLabel == null)
                {
                    captionLabel = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
                    Controls.Add(captionLabel);
                }
                captionLabel.Text = view.ViewCaption;
            }
            var footer = view.FooterText();
            if (footer != null)
            {
                if (footerLabel == null)
                {
                    footerLabel = new Label { Dock = DockStyle.Bottom, Height = 20 };
                    Controls.Add(footerLabel);
                }
                footerLabel.Text = footer;
            }
        }

        /// <summary>
        /// Opens the details of a master row: the first list property of its item (not an array)
        /// is shown in a detail view under the grid. Only one row is open at a time.
        /// </summary>
        internal void ExpandDetail(GridView master, int rowHandle)
        {
            var item = master.BoundGrid?.Rows[rowHandle].DataBoundItem;
            if (item == null)
                return;
            var relation = TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>()
                .FirstOrDefault(p => typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray);
            if (!(relation?.GetValue(item) is IList list))
                return;
            if (!master.CanExpand(rowHandle))
                return;

            HideDetail();
            var elementType = relation.PropertyType.IsGenericType ? relation.PropertyType.GetGenericArguments()[0] : list.Cast<object>().FirstOrDefault()?.GetType();
            detailView = new GridView { Name = master.Name + "_" + relation.Name, IsDetailView = true, GridControl = this };
            detailView.OptionsView.ShowGroupPanel = false;
            detailView.OptionsBehavior.Editable = master.OptionsBehavior.Editable;
            if (elementType != null)
            {
                int index = 0;
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(elementType))
                    detailView.Columns.Add(new GridColumn { Name = property.Name, Caption = property.DisplayName, FieldName = property.Name, Visible = true, VisibleIndex = index++ });
            }
            ViewCollection.Add(detailView);
            ViewRegistered?.Invoke(this, new ViewOperationEventArgs(detailView));

            if (detailGrid == null)
            {
                detailGrid = new DataGridView
                {
                    Dock = DockStyle.Bottom,
                    Height = Math.Max(120, Height / 3),
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    AutoGenerateColumns = false,
                    RowHeadersVisible = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect
                };
                detailSplitter = new Splitter { Dock = DockStyle.Bottom };
                Controls.Add(detailSplitter);
                Controls.Add(detailGrid);
            }
            detailView.Attach(detailGrid);
            detailGrid.DataSource = list;
            detailGrid.Visible = detailSplitter.Visible = true;
            expandedRow = rowHandle;
        }

        /// <summary>Closes the details when they belong to this row.</summary>
        internal void CollapseDetail(GridView master, int rowHandle)
        {
            if (master == MainView && rowHandle == expandedRow)
                HideDetail();
        }

        private void HideDetail()
        {
            if (detailView != null)
            {
                ViewCollection.Remove(detailView);
                detailView.Unhook();
                detailView = null;
            }
            if (detailGrid != null)
            {
                detailGrid.DataSource = null;
                detailGrid.Visible = detailSplitter.Visible = false;
            }
            expandedRow = -1;
        }
    }
}
