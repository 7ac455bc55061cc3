/*
 * Hides pivot field tree nodes whose text is in a list of translated field names registered for
 * the given program name. Program keys are translated when the object is constructed, so
 * programName must be passed as translated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace elbeLix
{
    public class RadPivotFieldHider
    {
        Dictionary<string, Lazy<IEnumerable<string>>> programs = new Dictionary<string, Lazy<IEnumerable<string>>>();
        /// <summary>
        /// Lazy delays building the query until the first lookup; the cached value is a deferred
        /// Select, so GetTrans runs again every time Contains enumerates it.
        /// </summary>
        Lazy<IEnumerable<string>> offersAndOrdersHiddenFields = new Lazy<IEnumerable<string>>(() =>
        {
            var fieldsToHide = new List<string>() { "Minute", "Hour", "Seconds" };
            return fieldsToHide.Select(x => IRadMainProvider.Default.GetTrans(x));
        });
        Lazy<IEnumerable<string>> analysisHiddenFields = new Lazy<IEnumerable<string>>(() =>
        {
            var fieldsToHide = new List<string>() {  "Week", "Day", "Hour", "Minute", "Seconds" };
            return fieldsToHide.Select(x => IRadMainProvider.Default.GetTrans(x));
        });

        public RadPivotFieldHider()
        {
            // Only this program is registered, mapped to the week, day, hour, minute and seconds
            // fields.
            programs.Add(IRadMainProvider.Default.GetTrans("Mobile Analysis"), analysisHiddenFields);
        }

        /// <summary>
        /// Unknown program names and non-matching node texts leave the node unchanged; this method
        /// never makes a node visible again.
        /// </summary>
        public void HideFieldNode(Telerik.WinControls.UI.RadTreeNode node, string programName)
        {
            Lazy<IEnumerable<string>> hiddenFields;
            if (programs.TryGetValue(programName, out hiddenFields))
            {
                if (hiddenFields.Value.Contains(node.Text))
                {
                    node.Visible = false;
                }
            }
        }        
    }
}
