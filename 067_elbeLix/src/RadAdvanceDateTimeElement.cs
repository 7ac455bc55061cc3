/*
 * Hosts an AdvanceDateTimeElement control inside a RadHostItem so it can sit in a Telerik element
 * tree, and passes its from and to dates through. Its minimum size is fixed at construction and
 * then follows whatever size the layout offers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace elbeLix {
    public class RadAdvanceDateTimeElement : RadItem {
        private RadHostItem _hostItem = null;
        private AdvanceDateTimeElement _advanceDateTimeElement = null;

        public RadAdvanceDateTimeElement(bool hasDateTimeRange  , bool showTimePicker , bool  autoRefresh=false ) {
            // 235 pixels wide with the time picker and 206 without, both 82 high; the same minimum
            // is applied to the control, the host and this element.
            var panelWidth = showTimePicker ? 235 : 206;
            _advanceDateTimeElement = new AdvanceDateTimeElement(hasDateTimeRange);
            _advanceDateTimeElement.AutoRefresh = autoRefresh;
            _advanceDateTimeElement.MinimumSize = new Size(panelWidth, 82);
            _hostItem = new RadHostItem(_advanceDateTimeElement);
            _hostItem.MinSize = _advanceDateTimeElement.MinimumSize;
            this.Children.Add(_hostItem);
            this.MinSize = _advanceDateTimeElement.MinimumSize;
        }

        public AdvanceDateTimeElement AdvanceDateTimeElement
        {
            get { return _advanceDateTimeElement; }
        }

        protected override SizeF MeasureOverride(SizeF availableSize) {
            // Each measure pass overwrites both minimum sizes with the available size, so the
            // hosted control follows the layout, including below its initial minimum.
            _hostItem.MinSize = availableSize.ToSize();
            _advanceDateTimeElement.MinimumSize = availableSize.ToSize();
            return base.MeasureOverride(availableSize);
        }

        public DateTime FromDateValue {
            get { return _advanceDateTimeElement.FromDateValue; }
            set { _advanceDateTimeElement.FromDateValue = value; }
        }

        /// <summary>
        /// When the inner value is null, the getter returns the current UTC time, so reads never
        /// yield null; assigning null still stores null in the inner control.
        /// </summary>
        public DateTime? ToDateValue {
            get {
                if (!_advanceDateTimeElement.ToDateValue.HasValue) {
                    return DateTime.UtcNow;
                }
                return _advanceDateTimeElement.ToDateValue.Value;
            }
            set { _advanceDateTimeElement.ToDateValue = value; }
        }
    }
}
