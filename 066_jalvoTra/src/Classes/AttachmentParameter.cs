/*
 * Holds one attachment's name, bytes and path, and checks a file on disk against a size limit in
 * megabytes. HowManyBytes scales the file length by 1024 up to the largest unit it can, stopping
 * at GB. Both the limit check and the caption of the error box reuse it.
 */
using System;
using System.IO;
using Telerik.WinControls;
using System.Windows.Forms;
using WebOrderModel;

namespace jalvoTra.Classes
{
    public class AttachmentParameter
    {
        public string FileName { get; set; }
        public byte[] FileContent { get; set; }
        public string FullPath { get; set; }

        /// <summary>
        /// Only sizes shown in MB or GB can exceed the limit, so a file under 1 MB always passes.
        /// For example, 1.5 GB becomes 1536 and is compared with maxMB.
        /// </summary>
        public static bool IsMaxFileSizeExceeding(int maxMB, string file)
        {
            var howmany = HowManyBytes(file);
            if (howmany.Item2 == "GB") return howmany.Item1 * 1024 > maxMB;
            return howmany.Item1 > maxMB && howmany.Item2 == "MB";
        }

        public static void ShowMsgFileSizeExceeding(string file, string bytes, IWin32Window parent = null)
        {
            // With no owner given, the box is parented to the main form.
            if (parent == null) parent = RadMain.Instance;

            var title = Translations.Translation.GetTranslation(GetCaption(file));
            var message = Translations.Translation.GetTranslation("Maximum attachment file size is") + " " + bytes;
            RadMessageBox.Show(parent, message, title, MessageBoxButtons.OK, RadMessageIcon.Error);
        }

        private static string GetCaption(string file)
        { 
            // Gives, for example, "report.pdf (2.5 MB)", which is then passed through translation
            // as the title.
            return $"{Path.GetFileName(file)} ({HowManyBytesString(file)})";
        }

        private static string HowManyBytesString(string filename)
        {
            var tuple = HowManyBytes(filename);
            return String.Format("{0:0.##} {1}", tuple.Item1, tuple.Item2);
        }

        private static Tuple<double, string> HowManyBytes(string filename)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = 0;
            // A missing file counts as 0 B, so it never exceeds the limit.
            if (File.Exists(filename)) len = new FileInfo(filename).Length;
            int order = 0;
            // For example, 3,145,728 bytes becomes 3072 KB and then 3 MB; sizes past GB stay in
            // GB, such as 2048 GB.
            while (len >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                len = len / 1024;
            }

            return new Tuple<double, string>(len, sizes[order]);
        }
    }
}
