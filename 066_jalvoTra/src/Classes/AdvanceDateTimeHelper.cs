/*
 * Builds a date-range picker for a ribbon group and turns its chosen dates into query parameters.
 * CreateNewAdvanceDateTimeElement picks the picker mode and default dates from the program
 * settings. It wraps the Telerik element in a borderless button group and attaches that to
 * whichever ribbon group it is given. It returns the inner element, while
 * FillAdvanceDateTimeParameter reads the same inner element through its wrapper and appends the
 * dates to two parallel key and value lists.
 */
using elbeLix;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra.Classes
{
    public class AdvanceDateTimeHelper
    {
        /// <summary>
        /// Assigned to whichever ribbon group receives the wrapper, so that group can be found by
        /// this name.
        /// </summary>
        public const string NAME = "AdvanceDateTimeElementBtnGroup";

        public static void FillAdvanceDateTimeParameter(RadAdvanceDateTimeElement element,
    List<object> paramkeys, List<object> paramvalues)
        {
            if (element == null) return;

            var adv = element.AdvanceDateTimeElement;
            // Keys and values are appended in pairs so that each key keeps the same index as its
            // value; if either list is null, nothing is added.
            if (adv != null && paramkeys != null && paramvalues != null)
            {
                paramkeys.Add("@from_date");
                paramvalues.Add(adv.FromDateValue);

                // The to-date pair is optional, so the lists grow by either one or two pairs, and
                // the from-date always comes first.
                if (adv.ToDateValue.HasValue)
                {
                    paramkeys.Add("@to_date");
                    paramvalues.Add(adv.ToDateValue.Value);
                }
            }
        }

        public static AdvanceDateTimeElement CreateNewAdvanceDateTimeElement(
            RadRibbonBarGroup btngroup, MyjalvoTraSystem program,
            MyjalvoTraRibbon ribbon, bool hasDateTimeRange = false,
            RadRibbonBarButtonGroup barbuttongroup = null)
        {
            // A null DateControlType counts as 0; the value 2 turns on the time picker, and the
            // value 1 switches to month picking below.
            bool showTimePicker = ((program.DateControlType ?? 0) == 2);
            RadAdvanceDateTimeElement element = new RadAdvanceDateTimeElement(
                hasDateTimeRange, showTimePicker, program.DateControlAutoRefresh);

            element.AdvanceDateTimeElement.Tag = ribbon;

            if ((program.DateControlType ?? 0) == 1)
                element.AdvanceDateTimeElement.SetMonthPicker(program.ProgramParameter);

            element.AdvanceDateTimeElement.ShowTimePicker = showTimePicker;

            // Both bounds come from the same DefaultStartDateForm value; the second call passes
            // true and the time-picker flag to derive the to-date.
            if (program != null && program.DefaultStartDateForm.HasValue)
            {
                element.AdvanceDateTimeElement.FromDateValue = Helper.GetDateForm(program.DefaultStartDateForm.Value);
                element.AdvanceDateTimeElement.ToDateValue = Helper.GetDateForm(
                    program.DefaultStartDateForm.Value, true,
                    showTimePicker: element.AdvanceDateTimeElement.ShowTimePicker);
            }

            // The wrapper's Tag points back to the outer element, so code holding the group can
            // reach the picker.
            RadRibbonBarButtonGroup g = new RadRibbonBarButtonGroup();
            g.ShowBorder = false;
            g.Tag = element;
            g.Items.Add(element);

            // If btngroup is given, it wins over barbuttongroup; if both are null, the wrapper is
            // not attached anywhere.
            if (btngroup != null)
            {
                btngroup.Items.Add(g);
                btngroup.Name = NAME;
            }
            else if (barbuttongroup != null)
            {
                barbuttongroup.Items.Add(g);
                barbuttongroup.Name = NAME;
            }

            if (ribbon != null)
                element.AdvanceDateTimeElement.Name = ribbon.Name;

            // Returns the inner element, not the wrapper or the RadAdvanceDateTimeElement.
            return element.AdvanceDateTimeElement;
        }
    }
}
