using elbeLix;
using System.Windows.Forms;
using Telerik.Charting;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Supports serialization of custom object into text representation of Layout 
    /// </summary>
    public interface ISupportLayoutSerialize
    {
        /// <summary>
        /// Returns serialized object data
        /// </summary>
        string GetLayoutData();

        /// <summary>
        /// Retrieves layout data into object
        /// </summary>
        void SetLayoutData(string layoutData);
    }
}
