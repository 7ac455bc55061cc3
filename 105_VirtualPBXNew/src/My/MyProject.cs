using Microsoft.VisualBasic.Devices;

namespace VirtualPBXNew.My
{
    /// <summary>
    /// The Visual Basic "My" entry point the forms use for the machine's audio and file system.
    /// </summary>
    internal static class MyProject
    {
        private static Computer computer;

        internal static Computer Computer => computer ??= new Computer();
    }
}
