// Stand-in for DevExpress's grid (DevExpress.XtraGrid): a grid control shown through a
// System.Windows.Forms.DataGridView, with its main view deciding the columns and selection.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>Shows <see cref="DataSource"/> through its <see cref="MainView"/>.</summary>
    public partial class GridControl : UserControl, ISupportInitialize
    {
        private object dataSource;
        private BaseView mainView;

        internal DataGridView Grid { get; } = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoGenerateColumns = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        public GridControl()
        {
            Controls.Add(Grid);
        }

        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
                Rebind();
            }
        }

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Rebind();
            }
        }

        internal void Rebind()
        {
            mainView?.Attach(Grid);
            HideDetail();
            // Sorting happens only here, at bind time, and the grid gets a sorted array copy, so
            // later changes to the list stay unseen until the next rebind, unlike DevExpress,
            // which sorts inside the view.
            Grid.DataSource = mainView is Views.Grid.GridView gridView ? gridView.Sort(dataSource) : dataSource;
        }

        public void BeginInit() { }

        public void EndInit() => Rebind();
    }

    public class ViewCollection : List<BaseView>
    {
        public void AddRange(BaseView[] views) => base.AddRange(views);
    }
}
