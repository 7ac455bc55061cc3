using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// Date panel of a ribbon or a list: a From picker, a To picker when it is a range, and an
    /// apply button. Every change a user makes raises OnDateValueChanged with false; the button
    /// raises it with true, and so does every change when AutoRefresh is on. Values set from code
    /// raise nothing.
    /// </summary>
    public class AdvanceDateTimeElement : UserControl
    {
        private readonly RadLabel lblFrom;
        private readonly RadLabel lblTo;
        private readonly RadDateTimePicker dtFrom;
        private readonly RadDateTimePicker dtTo;
        private readonly RadButton btnApply;
        private readonly List<object> relatedItems = new List<object>();
        private bool showTimePicker;
        private bool isMonthPicker;
        private string monthFormat;
        private bool updating;

        public event Action<AdvanceDateTimeElement, bool> OnDateValueChanged;

        public AdvanceDateTimeElement(bool hasDateTimeRange)
        {
            IsDateTimeRange = hasDateTimeRange;
            this.SuspendLayout();

            lblFrom = new RadLabel { Name = "lblFrom", Location = new Point(2, 4), Size = new Size(40, 18) };
            lblFrom.Text = IRadMainProvider.Default.GetTrans(hasDateTimeRange ? "From" : "Date");
            dtFrom = new RadDateTimePicker { Name = "dtFrom", Location = new Point(44, 2), Size = new Size(158, 20) };
            dtFrom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dtFrom.MinDate = new DateTime(1900, 1, 1);

            lblTo = new RadLabel { Name = "lblTo", Location = new Point(2, 30), Size = new Size(40, 18) };
            lblTo.Text = IRadMainProvider.Default.GetTrans("To");
            dtTo = new RadDateTimePicker { Name = "dtTo", Location = new Point(44, 28), Size = new Size(158, 20) };
            dtTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dtTo.MinDate = new DateTime(1900, 1, 1);
            lblTo.Visible = hasDateTimeRange;
            dtTo.Visible = hasDateTimeRange;

            btnApply = new RadButton { Name = "btnApply", Size = new Size(158, 24) };
            btnApply.Location = new Point(44, hasDateTimeRange ? 54 : 28);
            btnApply.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btnApply.Text = IRadMainProvider.Default.GetTrans("Show");

            this.Controls.Add(lblFrom);
            this.Controls.Add(dtFrom);
            this.Controls.Add(lblTo);
            this.Controls.Add(dtTo);
            this.Controls.Add(btnApply);
            this.Size = new Size(206, 82);
            this.ResumeLayout(false);

            SetPickerFormat();
            updating = true;
            try
            {
                dtFrom.Value = DateTime.Today;
                if (hasDateTimeRange)
                    dtTo.Value = DateTime.Today;
                else
                    dtTo.SetToNullValue();
            }
            finally
            {
                updating = false;
            }

            dtFrom.ValueChanged += Picker_ValueChanged;
            dtTo.ValueChanged += Picker_ValueChanged;
            btnApply.Click += BtnApply_Click;
        }

        /// <summary>
        /// True when the panel has a To date as well as a From date.
        /// </summary>
        public bool IsDateTimeRange { get; private set; }

        /// <summary>
        /// When on, each change acts at once, as if the button were pressed.
        /// </summary>
        public bool AutoRefresh { get; set; }

        /// <summary>
        /// Objects the owner keeps with this panel, such as the query parameters it fills.
        /// </summary>
        public List<object> RelatedItems
        {
            get { return relatedItems; }
        }

        public void AddRelatedItem(object item)
        {
            relatedItems.Add(item);
        }

        /// <summary>
        /// Shows and keeps the time of day as well as the date.
        /// </summary>
        public bool ShowTimePicker
        {
            get { return showTimePicker; }
            set
            {
                showTimePicker = value;
                SetPickerFormat();
            }
        }

        public bool IsMonthPicker
        {
            get { return isMonthPicker; }
        }

        /// <summary>
        /// Makes the panel pick whole months: From becomes the first day of its month and To the
        /// last moment of its month. format, when given, is how the months are shown (default
        /// "MMMM yyyy").
        /// </summary>
        public void SetMonthPicker(string format)
        {
            isMonthPicker = true;
            monthFormat = string.IsNullOrWhiteSpace(format) ? "MMMM yyyy" : format;
            SetPickerFormat();
            FromDateValue = dtFrom.Value;
            if (dtTo.NullableValue.HasValue)
                ToDateValue = dtTo.NullableValue;
        }

        public DateTime FromDateValue
        {
            get { return dtFrom.Value; }
            set { SetPicker(dtFrom, NormalizeFrom(value)); }
        }

        /// <summary>
        /// Null when no end date is set; a panel that is not a range starts without one.
        /// </summary>
        public DateTime? ToDateValue
        {
            get { return dtTo.NullableValue; }
            set
            {
                if (value.HasValue)
                    SetPicker(dtTo, NormalizeTo(value.Value));
                else
                    SetPicker(dtTo, null);
            }
        }

        private DateTime NormalizeFrom(DateTime value)
        {
            if (isMonthPicker)
                return new DateTime(value.Year, value.Month, 1);
            return value;
        }

        private DateTime NormalizeTo(DateTime value)
        {
            if (isMonthPicker)
            {
                var last = new DateTime(value.Year, value.Month, 1).AddMonths(1);
                // Without a time part the last day is given; with one, its last second.
                return showTimePicker ? last.AddSeconds(-1) : last.AddDays(-1);
            }
            return value;
        }

        private void SetPicker(RadDateTimePicker picker, DateTime? value)
        {
            updating = true;
            try
            {
                picker.NullableValue = value;
            }
            finally
            {
                updating = false;
            }
        }

        private void SetPickerFormat()
        {
            string format;
            if (isMonthPicker)
                format = monthFormat;
            else if (showTimePicker)
                format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm";
            else
                format = null;

            foreach (var picker in new[] { dtFrom, dtTo })
            {
                if (format == null)
                {
                    picker.Format = DateTimePickerFormat.Short;
                }
                else
                {
                    picker.Format = DateTimePickerFormat.Custom;
                    picker.CustomFormat = format;
                }
            }
        }

        private void Picker_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            if (isMonthPicker)
            {
                var picker = (RadDateTimePicker)sender;
                if (picker.NullableValue.HasValue)
                    SetPicker(picker, picker == dtFrom ? NormalizeFrom(picker.Value) : NormalizeTo(picker.Value));
            }
            RaiseDateValueChanged(AutoRefresh);
        }

        private void BtnApply_Click(object sender, EventArgs e)
        {
            RaiseDateValueChanged(true);
        }

        private void RaiseDateValueChanged(bool isButtonPressed)
        {
            var handler = OnDateValueChanged;
            if (handler != null)
                handler(this, isButtonPressed);
        }
    }
}
