/*
 * Contract for opening a switch box's details, returning a bool.
 */
using SwitchBox.Presentation;

namespace SwitchBox.PbxHandler
{
    public interface ISwitchBoxPBXHandler
    {
        bool OpenSwitchBoxDetails(SwitchBoxModel switchBox);
    }
}
