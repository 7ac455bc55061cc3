// Stand-in for the Windows runtime's Windows.Storage.UserDataPaths: the paths of the signed-in user's
// known folders; the real one is part of Windows' runtime, which these machines lack.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Windows.Storage
{
    public sealed class UserDataPaths
    {
        private static readonly Guid DownloadsFolderId = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        private UserDataPaths() { }

        /// <summary>The known folders of the current user.</summary>
        public static UserDataPaths GetDefault() => new UserDataPaths();

        /// <summary>
        /// The user's Downloads folder: the shell's known folder on Windows, "Downloads" in the
        /// home folder elsewhere.
        /// </summary>
        public string Downloads
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    IntPtr path = IntPtr.Zero;
                    try
                    {
                        if (SHGetKnownFolderPath(DownloadsFolderId, 0, IntPtr.Zero, out path) == 0)
                            return Marshal.PtrToStringUni(path);
                    }
                    finally
                    {
                        if (path != IntPtr.Zero) Marshal.FreeCoTaskMem(path);
                    }
                }
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(home, "Downloads");
            }
        }

        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);
    }
}
