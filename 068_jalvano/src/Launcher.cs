using System;

namespace jalvano
{
    /// <summary>
    /// The process entry: jalvano.exe &lt;wloperatorID&gt; &lt;identityURL&gt; &lt;UpdateURL&gt;. Hands the
    /// white-label operator, the identity address and the update address on to Program.Main.
    /// </summary>
    public static class Launcher
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 3 || !int.TryParse(args[0], out var wloperatorID))
            {
                Console.Error.WriteLine("usage: jalvano <wloperatorID> <identityURL> <UpdateURL>");
                return 1;
            }
            Program.Main(wloperatorID, args[1], args[2]);
            return 0;
        }
    }
}
