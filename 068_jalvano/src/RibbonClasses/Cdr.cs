/*
 * Ribbon handler that does nothing on a command or a row change, since both overrides are empty.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    class Cdr : RibbonClass
    {
        public override void OnCommand(MyjalvoTraRibbon command)
        {
        }

        public override void OnSelectedRowChanged()
        {
        }
    }
}
