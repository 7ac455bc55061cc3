// Stand-in for DevExpress.XtraBars.BarManager (DevExpress WinForms): the bar manager a popup is shown through.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public class BarManager : Component
    {
        public BarManager() { }

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }
    }
}
