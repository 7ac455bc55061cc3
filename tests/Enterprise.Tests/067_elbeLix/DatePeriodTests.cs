/*
 * Exercises the date period controls. These are the two-picker panel that keeps From no later than
 * To, the month mode that widens a range to whole months, and the single-date mode. The last test
 * covers when the apply button and picked dates raise the change event.
 */
using System;
using elbeLix;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class DatePeriodTests
    {
        [Fact]
        public void DoubleDatesPanelKeepsFromNotLaterThanTo()
        {
            using (var panel = new DoubleDatesPanel())
            {
                panel.FromDateTimePicker.Value = new DateTime(2024, 3, 10);
                panel.ToDateTimePicker.Value = new DateTime(2024, 3, 20);

                // Moving To before From drags From back to the same day, so the range never ends
                // up inverted.
                panel.ToDateTimePicker.Value = new DateTime(2024, 3, 5);
                Assert.Equal(new DateTime(2024, 3, 5), panel.FromDateTimePicker.Value);

                // Moving From past To pushes To forward to match it.
                panel.FromDateTimePicker.Value = new DateTime(2024, 4, 1);
                Assert.Equal(new DateTime(2024, 4, 1), panel.ToDateTimePicker.Value);
            }
        }

        [Fact]
        public void MonthPickerWidensTheRangeToWholeMonths()
        {
            var element = new RadAdvanceDateTimeElement(true, false);
            // Passing null switches on month picking; values set after this are snapped to whole
            // months.
            element.AdvanceDateTimeElement.SetMonthPicker(null);

            element.FromDateValue = new DateTime(2024, 2, 15);
            // From is snapped to the first of its month, and a To earlier than From in the same
            // month still ends on that month's last day, a leap day here.
            element.ToDateValue = new DateTime(2024, 2, 10);

            Assert.Equal(new DateTime(2024, 2, 1), element.FromDateValue);
            Assert.Equal(new DateTime(2024, 2, 29), element.ToDateValue);
        }

        [Fact]
        public void SingleDateHasNoEndAndIsReadAsNowByTheRibbonElement()
        {
            var element = new RadAdvanceDateTimeElement(false, false);

            // With false as the first argument the inner element has no end date, and the ribbon
            // element reports the current UTC time instead, checked within a minute either way.
            Assert.False(element.AdvanceDateTimeElement.ToDateValue.HasValue);
            Assert.InRange(element.ToDateValue.Value, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void ApplyButtonActsAtOnceWhileAPickedDateWaitsUnlessAutoRefresh()
        {
            var element = new AdvanceDateTimeElement(true);
            var pressed = new System.Collections.Generic.List<bool>();
            element.OnDateValueChanged += (sender, isButtonPressed) => pressed.Add(isButtonPressed);
            var from = (Telerik.WinControls.UI.RadDateTimePicker)element.Controls.Find("dtFrom", false)[0];
            var apply = (Telerik.WinControls.UI.RadButton)element.Controls.Find("btnApply", false)[0];

            from.Value = new DateTime(2024, 1, 2);
            apply.PerformClick();
            element.AutoRefresh = true;
            from.Value = new DateTime(2024, 1, 3);

            // Without AutoRefresh the picked date raises the event with false and the button click
            // raises it with true; once AutoRefresh is on, a picked date raises it with true.
            Assert.Equal(new[] { false, true, true }, pressed);
        }
    }
}
