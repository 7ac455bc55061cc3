using System.Collections.Generic;
using System.Windows.Forms;

namespace jalvoTra.EmployeeWizard
{
    public static class ControlCollectionExtensions
    {
        /// <summary>
        /// The controls of the collection and theirs, at every depth.
        /// </summary>
        public static IEnumerable<Control> GetControls(this Control.ControlCollection controls)
        {
            return Helper.GetControls(controls);
        }
    }
}
