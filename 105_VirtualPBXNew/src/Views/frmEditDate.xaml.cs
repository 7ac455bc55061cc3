/*
 * Shows caller-supplied rows of from and to date-times in a Telerik grid dialog for editing or
 * deleting, and closes with DialogResult true only when DatesControl accepts them. Window_Loaded
 * copies Rows into dt, which the grid binds to. A change in a date picker sets focus flags that
 * rgrd_CellEditEnded reads, and may adjust the row's other date. On OK, seconds are trimmed,
 * invalid rows are coloured and overlapping ranges are rejected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;


namespace VirtualPBXNew.Views
{
    /// <summary>
    /// Interaction logic for frmEditDate.xaml
    /// </summary>
    public partial class frmEditDate : Window
    {
        /// <summary>
        /// Source rows set by the caller; they are copied into dt on load, so grid edits change dt,
        /// not these rows. At least one row is needed, since its table gives dt its schema.
        /// </summary>
        public List<DataRow> Rows = new List<DataRow>();
        public DataTable dt = null;
        /// <summary>
        /// Captions set by the caller before the window loads; Window_Loaded applies them.
        /// </summary>
        public string TranslationDateTimeTo;
        public string TranslationDateTimeFrom;
        public string TranslationComment;
        public string TranslationOK;
        public string TranslationCancel;
        /// <summary>
        /// Row under the pointer when the context menu opened, or null when the click was outside
        /// any row.
        /// </summary>
        private GridViewRow ClickedRow
        {
            get
            {
                return CtxMenu.GetClickedElement<GridViewRow>();
            }
        }
        /// <summary>
        /// Set by RadDateTimePicker_SelectionChanged to mark which picker last changed, and read by
        /// rgrd_CellEditEnded.
        /// </summary>
        bool IsFromDateFocus;
        bool IsToDateFocus = false;
        RadDateTimePicker FocusedDateTimePicker;

        /// <summary>
        /// Value a from or to cell held before its last picker change; null when that cell was
        /// empty.
        /// </summary>
        DateTime? BeforeFromDate;
        DateTime? BeforeToDate;

        /// <summary>
        /// IsEnable true makes every column currently in the grid read-only and disables OK; false
        /// keeps columns editable and enables OK.
        /// </summary>
        public frmEditDate(bool IsEnable)
        {
            InitializeComponent();
            SetReadOnlyValue(IsEnable);
            btnOk.IsEnabled = !IsEnable;
        }

        /// <summary>
        /// Gives the DateTimeFrom and DateTimeTo columns the window's FromTimePicker and
        /// ToTimePicker edit templates.
        /// </summary>
        private void RadGridView_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            if (e.Column.UniqueName == "DateTimeFrom")
            {
                e.Column.CellEditTemplate = (DataTemplate)this.Resources["FromTimePicker"];
            }            
            if (e.Column.UniqueName == "DateTimeTo")
            {
                e.Column.CellEditTemplate = (DataTemplate)this.Resources["ToTimePicker"];
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Clone copies only the schema, so the imported rows below are the only data in dt.
            dt = Rows[0].Table.Clone();

            dt.Columns["Id"].AutoIncrement = true;
            dt.Columns["Id"].AutoIncrementSeed = 1;
            dt.Columns["Id"].AutoIncrementStep = 1;


            btnOk.Content = TranslationOK;
            btnCancel.Content = TranslationCancel;

            foreach (DataRow item in Rows)
            {
                dt.ImportRow(item);
            }
            rgrd.ItemsSource = dt.DefaultView;

            // All columns are hidden first, so only the three shown below stay visible whatever
            // the schema holds.
            foreach (GridViewColumn item in rgrd.Columns)
            {
                item.IsVisible = false;
            }

            rgrd.IsFilteringAllowed = false;

            ((GridViewBoundColumnBase)rgrd.Columns["DateTimeTo"]).DataFormatString = "dd. MMMM yyyy HH:mm";
            ((GridViewBoundColumnBase)rgrd.Columns["DateTimeFrom"]).DataFormatString = "dd. MMMM yyyy HH:mm";

            rgrd.Columns["DateTimeFrom"].IsVisible = true;
            rgrd.Columns["DateTimeTo"].IsVisible = true;
            rgrd.Columns["Comment"].IsVisible = true;


            rgrd.Columns["DateTimeFrom"].Header = TranslationDateTimeFrom;
            rgrd.Columns["DateTimeTo"].Header = TranslationDateTimeTo;
            rgrd.Columns["Comment"].Header = TranslationComment;

            rgrd.NewRowPosition = GridViewNewRowPosition.None;
            rgrd.CanUserDeleteRows = true;


            // Marks every imported row Unchanged, so later edits and deletions are tracked against
            // the loaded state.
            dt.AcceptChanges();
        }
        private void SetReadOnlyValue(bool IsReadOnly)
        {
            foreach (GridViewColumn item in rgrd.Columns)
            {
                item.IsReadOnly = IsReadOnly;
            }
        }
        /// <summary>
        /// CommitEdit pushes any open cell edit into dt so DatesControl checks it; a failed check
        /// leaves the dialog open.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            rgrd.CommitEdit();
            if (DatesControl(dt))
                this.DialogResult = true;

        }

        /// <summary>
        /// Two passes. The first walks the realized grid rows, trims seconds and paints a row
        /// orange-red when a date is missing or From is not before To. The second walks non-deleted
        /// data rows with both dates and stops at the first bad or overlapping range, showing one
        /// message box.
        /// </summary>
        private bool DatesControl(DataTable dt)
        {
            bool IsDateValid = true;

            // The list holds dt's own rows, so seconds trimmed in the first pass are seen in the
            // second.
            List<DataRow> rows = dt.Rows.OfType<DataRow>().ToList().Where(w => w.RowState != DataRowState.Deleted && !w.IsNull("DateTimeFrom") && !w.IsNull("DateTimeTo")).ToList();
            // With virtualization off and a forced layout, the grid creates a GridViewRow for
            // every item, so ChildrenOfType finds them all.
            rgrd.EnableRowVirtualization = false;
            rgrd.UpdateLayout();
            IEnumerable<GridViewRow> gridrows = rgrd.ChildrenOfType<GridViewRow>();

            int countnull = 0;
            foreach (GridViewRow row in gridrows)
            {
                // The first GridViewRow found is skipped; every later one is checked.
                if (countnull == 0)
                {
                    countnull++;
                    continue;
                }
                DataRow er = ((DataRowView)row.DataContext).Row;

                if (er["DateTimeTo"] != DBNull.Value && er["DateTimeFrom"] != DBNull.Value)
                {
                    // Seconds are dropped before comparing, so 10:00:30 and 10:00:10 both become
                    // 10:00 and compare equal.
                    er["DateTimeTo"] = RemoveSecondsFromDate((DateTime)er["DateTimeTo"]);

                    er["DateTimeFrom"] = RemoveSecondsFromDate((DateTime)er["DateTimeFrom"]);
                }


                if (er["DateTimeTo"] == DBNull.Value || er["DateTimeFrom"] == DBNull.Value)
                {
                    row.Background = new SolidColorBrush(Colors.OrangeRed);
                    IsDateValid = false;
                }

                else if ((DateTime)er["DateTimeFrom"] >= (DateTime)er["DateTimeTo"])
                {
                    row.Background = new SolidColorBrush(Colors.OrangeRed);
                    IsDateValid = false;
                }

                countnull++;
            }

            foreach (var dr in rows)
            {
                DateTime fromDate = dr.Field<DateTime>("DateTimeFrom");
                DateTime toDate = dr.Field<DateTime>("DateTimeTo");

                if (fromDate >= toDate)
                {
                    MessageBox.Show("Fromdate can not be bigger or equal than todate" + "\n\n" + "From: " + fromDate.ToString() + "\n" + "To: " + toDate.ToString(), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    IsDateValid = false;
                    break;
                }

                // A row starts inside another when that row's From is at or before this From and
                // this From is before its To; it ends inside another by the mirror test on To.
                // Touching ranges 10:00–12:00 and 12:00–14:00 pass both tests; 09:00–14:00 around
                // 10:00–12:00 is caught when the loop reaches the inner row.
                var overlappingfrom = rows.Where(p => p != dr && p.Field<DateTime>("DateTimeFrom") <= fromDate && fromDate < p.Field<DateTime>("DateTimeTo")).Select(p => new { fromdate = p["DateTimeFrom"], todate = p["DateTimeTo"] });
                var overlappingto = rows.Where(p => p != dr && p.Field<DateTime>("DateTimeFrom") < toDate && toDate <= p.Field<DateTime>("DateTimeTo")).Select(p => new { fromdate = p["DateTimeFrom"], todate = p["DateTimeTo"] });

                if (overlappingfrom.Any())
                {
                    IsDateValid = false;
                    MessageBox.Show("From: " + dr["DateTimeFrom"] + "\n\n" + "From: " + overlappingfrom.First().fromdate + "\n" + "To: " + overlappingfrom.First().todate, "Dates Overlap", MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;

                }
                if (overlappingto.Any())
                {
                    IsDateValid = false;
                    MessageBox.Show("To: " + dr["DateTimeTo"] + "\n\n" + "From: " + overlappingto.First().fromdate + "\n" + "To: " + overlappingto.First().todate, "Dates Overlap", MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                }

            }

            return IsDateValid;

        }


        /// <summary>
        /// Keeps year through minute and zeroes seconds and everything below; the result has
        /// DateTimeKind.Unspecified.
        /// </summary>
        private DateTime RemoveSecondsFromDate(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// For dtTo, a value picked from the open drop-down with a non-zero time is moved onto the
        /// row's From date: From on one day at 08:00 and a pick of another day at 17:30 gives
        /// From's day at 17:30. For dtFrom, To is set to From when To is empty or earlier, so To is
        /// not left before From.
        /// </summary>
        private void RadDateTimePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FocusedDateTimePicker = sender as RadDateTimePicker;
            IsFromDateFocus = false;
            IsToDateFocus = false;
            if (FocusedDateTimePicker.Name == "dtTo")
            {
                IsToDateFocus = true;
                if (e.AddedItems.Count > 0 && e.RemovedItems.Count <= 0 && FocusedDateTimePicker.IsDropDownOpen &&
                    FocusedDateTimePicker.SelectedTime != new TimeSpan())
                {
                    var newDate = e.AddedItems[0] as DateTime?;
                    var dataRowView = FocusedDateTimePicker.DataContext as DataRowView;
                    if (newDate != null)
                    {
                        var fromDate = dataRowView.Row["DateTimeFrom"] as DateTime?;
                        if (fromDate != null)
                        {
                            if (newDate.Value.Date != fromDate.Value.Date)
                            {
                                var newToDate = new DateTime(fromDate.Value.Year, fromDate.Value.Month, fromDate.Value.Day, newDate.Value.Hour, newDate.Value.Minute, 0);
                                FocusedDateTimePicker.SelectedValue = newToDate;
                            }
                        }

                    }

                }

            }
            else if (FocusedDateTimePicker.Name == "dtFrom")
            {
                IsFromDateFocus = true;
                DataRowView dataRowView = FocusedDateTimePicker.DataContext as DataRowView;
                if (dataRowView == null)
                {

                    return;
                }
                DateTime? FromDate = dataRowView.Row["DateTimeFrom"] as DateTime?;
                DateTime? ToDate = dataRowView.Row["DateTimeTo"] as DateTime?;
                if (FromDate != null && ToDate == null)
                {
                    dataRowView["DateTimeTo"] = FromDate.Value;
                }
                else if (FromDate != null && ToDate != null)
                {
                    if (FromDate.Value > ToDate.Value)
                    {
                        dataRowView["DateTimeTo"] = FromDate.Value;
                    }
                }

            }
            else
            {
                IsToDateFocus = false;
                IsFromDateFocus = false;
            }
        }

        /// <summary>
        /// Removes the selected item; rgrd_MouseRightButtonDown selects the right-clicked row, so
        /// this deletes that row.
        /// </summary>
        private void RadMenuItem_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as RadMenuItem;

            switch (item.Name)
            {

                case "DeleteRow":
                    rgrd.Items.Remove(rgrd.SelectedItem);
                    break;
            }
        }

        private void CtxMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {

            if (ClickedRow == null)
            {
                CtxMenu.Visibility = Visibility.Hidden;
            }
            else
            {
                CtxMenu.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Selects the row under a right-click when the hit element is a TextBlock or Border inside
        /// it.
        /// </summary>
        private void rgrd_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var clickedelement = e.OriginalSource as FrameworkElement;
            if (clickedelement is TextBlock || clickedelement is Border)
            {
                GridViewRow row = clickedelement.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// An edit ending with null is undone by restoring the old value. Otherwise, when the old
        /// value parses as a date and differs, it goes to BeforeFromDate or BeforeToDate according
        /// to the focus flags.
        /// </summary>
        private void rgrd_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            DateTime result = new DateTime();
            // A null OldData gives an empty string, which does not parse.
            var canCastToDateTime = DateTime.TryParse(Convert.ToString(e.OldData), out result);
            if (e.NewData == null)
            {
                e.Cell.Value = e.OldData;
                return;
            }

            if (IsFromDateFocus && canCastToDateTime && e.NewData != e.OldData)
            {
                BeforeFromDate = e.OldData == DBNull.Value || e.OldData == null ? null : (DateTime?)e.OldData;
            }
            if (IsToDateFocus && canCastToDateTime && e.NewData != e.OldData)
            {
                BeforeToDate = e.OldData == DBNull.Value || e.OldData == null ? null : (DateTime?)e.OldData;
            }


        }
    }
}
