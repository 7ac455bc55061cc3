// Stand-in for Telerik's WPF controls: process-wide switches for UI automation and touch support.
namespace Telerik.Windows.Automation.Peers
{
    public enum AutomationMode
    {
        Advanced,
        Basic,
        Disabled
    }

    public static class AutomationManager
    {
        public static AutomationMode AutomationMode { get; set; } = AutomationMode.Advanced;
    }
}

namespace Telerik.Windows.Input.Touch
{
    public static class TouchManager
    {
        public static bool IsTouchEnabled { get; set; } = true;
    }
}
