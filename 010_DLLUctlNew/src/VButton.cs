using System.Data;
using System.Windows.Forms;

namespace DLLUctlNew
{
    /// <summary>
    /// A button inside a Uctl block, holding the data row it edits.
    /// </summary>
    public class VButton : Button
    {
        public DataRow Row { get; set; }
    }
}
