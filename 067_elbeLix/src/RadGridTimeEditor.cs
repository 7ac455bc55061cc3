/*
 * Adapts a time picker as a grid cell editor, exchanging TimeSpan values with the grid while the
 * picker holds a DateTime. BeginEdit hooks ValueChanged so picker changes reach OnValueChanged,
 * and EndEdit unhooks it, so the two calls must stay paired.
 */
using System;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace elbeLix {
	public class RadGridTimeEditor : BaseGridEditor {
		public override object Value {
			get {
				RadTimePickerElement el = (RadTimePickerElement)this.EditorElement;
				DateTime? date = el.Value as DateTime?;
				if (date.HasValue) {
					// Only hours, minutes and seconds survive; the date and milliseconds are
					// dropped, and an empty picker yields TimeSpan.MinValue.
					return new TimeSpan(date.Value.Hour, date.Value.Minute, date.Value.Second);
				}
				return TimeSpan.MinValue;
			}
			set {
				RadTimePickerElement el = (RadTimePickerElement)this.EditorElement;
				if (value != null && value != DBNull.Value &&
					value is TimeSpan) {
					TimeSpan time = (TimeSpan)value;
					// The time is put on today's date; TimeSpan.Hours is 0 to 23, so 1.02:30:00
					// shows as 02:30:00 and the day is lost.
					el.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
						time.Hours, time.Minutes, time.Seconds);
				} else {
					el.Value = null;
				}
			}
		}

		public override void BeginEdit() {
			base.BeginEdit();
			((RadTimePickerElement)this.EditorElement).ValueChanged += TimeEditor_ValueChanged;
			this.EditorElement.Focus();
		}

		public override bool EndEdit() {
			((RadTimePickerElement)this.EditorElement).ValueChanged -= TimeEditor_ValueChanged;
			return base.EndEdit();
		}

		protected override RadElement CreateEditorElement() {
			return new RadTimePickerElement() {
				Format = "HH:mm:ss"
			};
		}

		private void TimeEditor_ValueChanged(object sender, EventArgs e) {
			this.OnValueChanged();
		}
	}
}
