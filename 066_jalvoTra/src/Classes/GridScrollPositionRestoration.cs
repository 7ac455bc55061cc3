/*
 * Saves a grid's vertical scroll value, current row ID and expanded group rows before a reload and
 * puts them back afterwards, through one shared Instance. SavePosition stores the grid reference
 * and the state. RestorePosition works on that stored grid and then clears the row ID and the
 * group list. CanSavePosition requires the stored ID to be 0, so once a save has captured an ID,
 * further saves are skipped until RestorePosition runs. Save and restore are therefore expected in
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace jalvoTra.Classes
{
    internal class GridScrollPositionRestoration
    {
        private int _vScrollBarValue = 0;
        private int _lastHighLightId = 0;
        private List<GridViewRowInfo> _gridExpandRows = null;
        /// <summary>
        /// The grid is overwritten on every SavePosition, even when the snapshot itself is skipped.
        /// </summary>
        private RadGridView _dtgGridView = null;

        private GridScrollPositionRestoration()
        {}

        /// <summary>
        /// Created once by the static constructor. The setter is public, so callers can replace the
        /// shared object.
        /// </summary>
        public static GridScrollPositionRestoration Instance {get; set;}

        static GridScrollPositionRestoration()
        {
            Instance = new GridScrollPositionRestoration();
        }

        public void SavePosition(RadGridView dtgGridView)
        {
            _dtgGridView = dtgGridView;
            
            if (CanSavePosition)
            {
                try
                {
                    _vScrollBarValue = _dtgGridView.TableElement.VScrollBar.Value;
                    // The rows are kept by reference. On restore only their Group keys are used to
                    // find the matching groups in the reloaded grid.
                    _gridExpandRows = ExportTo.GetChildRows(_dtgGridView, true).ToList();

                    if (_dtgGridView.CurrentRow != null && _dtgGridView.CurrentRow.IsVisible &&
                        _dtgGridView.CurrentRow.DataBoundItem is DataRowView)
                    {
                        DataRow dr = (_dtgGridView.CurrentRow.DataBoundItem as DataRowView).Row;

                        // Fields of a deleted DataRow cannot be read, and a null ID cannot be
                        // converted to int. Either way the ID stays 0, which means no row is
                        // selected on restore.
                        if (dr.RowState != DataRowState.Deleted && !dr.IsNull("ID"))
                        {
                            _lastHighLightId = dr.Field<int>("ID");
                        }
                    }
                }
                catch (Exception) 
                {
                    // Any failure leaves the ID at 0, so the next SavePosition can try again;
                    // values assigned before the failure stay.
                    _lastHighLightId = 0;
                }
            }
        }

        public void RestorePosition()
        {
            if (CanRestorePosition)
            {
                if (_gridExpandRows != null && _gridExpandRows.Count > 0)
                {
                    RestoreGroupStatus();
                }

                // The row is found by its ID cell after the reload. DBNull cells are skipped
                // before Convert.ToInt32.
                GridViewRowInfo activateRow = _dtgGridView.Rows
                    .Where(r => !(r.Cells["ID"].Value is DBNull) && Convert.ToInt32(r.Cells["ID"].Value) == _lastHighLightId).FirstOrDefault();

                if (activateRow != null)
                {
                    activateRow.IsCurrent = true;
                }
                RestoreVScrollBarValue();
            }
            // This reset runs even when the grid is no longer usable, so the next SavePosition is
            // never blocked by a stale ID.
            _lastHighLightId = 0;
            _gridExpandRows = null;
        }

        private void RestoreVScrollBarValue()
        {
            // The value is applied only when it is positive and within the scrollbar's current
            // range; 0 is already the top.
            if (_vScrollBarValue > 0 && _vScrollBarValue <= _dtgGridView.TableElement.VScrollBar.Maximum
                    && _vScrollBarValue >= _dtgGridView.TableElement.VScrollBar.Minimum)
            {
                _dtgGridView.TableElement.VScrollBar.Value = _vScrollBarValue;
            }
        }

        /// <summary>
        /// Collapses every expanded group, then expands each group whose Key equals a saved row's
        /// group key.
        /// </summary>
        private void RestoreGroupStatus()
        {
            IEnumerable<GridViewRowInfo> allRows = ExportTo.GetChildRows(_dtgGridView, false);

            foreach (GridViewRowInfo row in allRows)
            {
                if (row.Group != null && row.Group.IsExpanded)
                {
                    row.Group.Collapse();
                }
            }

            foreach (GridViewRowInfo row in _gridExpandRows)
            {
                if (row.Group != null)
                {
                    GridViewRowInfo expandRow = allRows.Where(r => r.Group != null && Equals(r.Group.Key, row.Group.Key)).FirstOrDefault();

                    if (expandRow != null)
                    {
                        expandRow.Group.Expand();
                    }
                }
            }
        }

        private bool CanSavePosition
        {
            get { return _lastHighLightId == 0 && CanRestorePosition; }
        }

        private bool CanRestorePosition
        {
            // Restoring needs a valid control with a data source and an "ID" column.
            get { return Helper.IsControlValid(_dtgGridView) && _dtgGridView.DataSource != null && _dtgGridView.Columns.Contains("ID"); }
        }
    }
}
