/*
 * Captures the whole scrollable call-flow panel as one image and saves it through a file dialog.
 * TakeScreenShot steps the panel's scroll bars across the content one viewport at a time and draws
 * each tile into a single large bitmap. SaveScreenShot then shrinks that bitmap if needed and
 * writes it to the path the user picks. The rest holds shared static patterns and constants for
 * the partial class, plus a few thin service wrappers and a queue-member confirmation prompt.
 */
using elbeLix;
using SwitchBox.Presentation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : jalvoTra.mdiChild
    {
        public enum ActionType
        {
            CompanyChange,
            Refresh
        }

        private Bitmap TakeScreenShot(AutoScrollPanel panel)
        {
            Bitmap @return = default;
            try
            {
                // Tile counts round up so partial viewports are still captured, e.g. treeMaxTop
                // 1500 with a 600-pixel-high panel gives ceil(2.5) = 3 rows.
                double verticalScreens = Math.Ceiling(treeMaxTop / (double)panel.Height);
                double horizontalScreens = Math.Ceiling(treeMaxLeft / (double)panel.Width);
                // The canvas is sized to the content extents plus a margin of 200 wide and 250
                // high, so tiles drawn at the far edge are not clipped.
                var image = new Bitmap(treeMaxLeft + 200, treeMaxTop + 250);
                // Both the maximum and the value must be negative for the reset to happen
                // (non-short-circuit &). Zeroing them keeps the later Value assignments in range.
                if (VScrl.Maximum < 0 & VScrl.Value < 0)
                {
                    VScrl.Maximum = 0;
                    VScrl.Value = 0;
                }

                if (HScrl.Maximum < 0 & HScrl.Value < 0)
                {
                    HScrl.Maximum = 0;
                    HScrl.Value = 0;
                }

                int i;
                var loopTo = (int)Math.Round(verticalScreens - 1d);
                for (i = 0; i <= loopTo; i++)
                {
                    int j;
                    var loopTo1 = (int)Math.Round(horizontalScreens - 1d);
                    for (j = 0; j <= loopTo1; j++)
                    {
                        int hValue = j * panel.Width;
                        int vValue = i * panel.Height;
                        // The vertical offset is clamped to the scroll maximum. Horizontally the
                        // maximum is instead raised by 250 and the offset follows it, so the last
                        // column can still scroll further right.
                        if (vValue > VScrl.Maximum)
                        {
                            vValue = VScrl.Maximum;
                        }

                        if (hValue > HScrl.Maximum)
                        {
                            HScrl.Maximum += 250;
                            hValue = HScrl.Maximum;
                        }

                        // The first row and first column always start at offset 0, whatever the
                        // clamping above produced.
                        VScrl.Value = i == 0 ? 0 : vValue;
                        HScrl.Value = j == 0 ? 0 : hValue;
                        // Runs after every scroll change and before the tile is drawn, so each
                        // tile is drawn with the scroll values set just above.
                        HandleScrollBars(null, null);
                        // Each tile lands in the canvas at its own scroll offset, so adjacent
                        // tiles line up into one continuous picture.
                        panel.DrawToBitmap(image, new Rectangle(hValue, vValue, panel.Width, panel.Height));
                    }
                }

                // Scrolling returns to the top-left once capture ends, so the user sees the panel
                // as before.
                VScrl.Value = 0;
                HScrl.Value = 0;
                HandleScrollBars(null, null);
                @return = image;
            }
            catch (Exception ex)
            {
                // On any failure the user is warned, the error is logged, and null is returned
                // instead of a partial image.
                RadMessageBox.Show(Tr("There was a problem taking screenshot.Please contact with your supporters"),
                                   Tr("Warning"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                jalvoTra.Logger.Log.Error(ex, "Error happened while taking screenshot");
            }

            return @return;
        }

        private string SaveScreenShot(Bitmap image)
        {
            try
            {
                if (image is null)
                {
                    RadMessageBox.Show(Tr("There was a problem saving screenshot.Please contact with you supporters."),
                                       Tr("Warning"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return null;
                }

                SaveFileDialog1.Title = "Save screenshot of incoming calls";
                // Dimensions above 65535 in either direction are scaled down proportionally before
                // saving.
                if (image.Height > UInt16.MaxValue | image.Width > UInt16.MaxValue)
                {
                    image = (Bitmap)ResizeImage(image, UInt16.MaxValue, UInt16.MaxValue);
                }

                SaveFileDialog1.Filter = "JPEG Image (.jpeg)|*.jpeg";
                // The suggested name combines the active company with a minute-resolution
                // timestamp.
                SaveFileDialog1.FileName = ActiveCompany.ToString() + "_Incoming Calls_" +
                                           DateTime.Now.ToString("yyyyMMddHHmm");
                // Returns the chosen path only when the dialog is confirmed. Cancel, a null image
                // and exceptions all return null.
                if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    image.Save(SaveFileDialog1.FileName);
                    return SaveFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(Tr("There was a problem saving the screenshot."),
                                   Tr("Warning"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                jalvoTra.Logger.Log.Error(ex,
                                             "There was a problem saving the screenshot: {exceptionMessage}",
                                             ex.Message);
            }

            return null;
        }

        public void DrawControl(Control control, Bitmap bitmap)
        {
            // put the main control id the bitmap
            control.DrawToBitmap(bitmap, control.Bounds);

            // Draw all of its children
            foreach (Control c in control.Controls)
                DrawControl(c, bitmap);
        }

        private Image ResizeImage(Image img, int maxWidth, int maxHeight)
        {
            // Returns the same instance untouched only when both sides are strictly below the
            // limits. An image exactly at a limit gets a same-size copy.
            if (img.Height < maxHeight && img.Width < maxWidth)
                return img;

            // To preserve the aspect ratio
            double widthRatio = (double)img.Width / (double)maxWidth;
            double heightRatio = (double)img.Height / (double)maxHeight;
            // The larger ratio decides the scale so both sides fit, e.g. 100000x30000 into
            // 65535x65535 gives ratio 1.526, producing 65535x19660.
            double ratio = Math.Max(widthRatio, heightRatio);
            int newWidth = (int)Math.Round(Math.Floor(img.Width / ratio));
            int newHeight = (int)Math.Round(Math.Floor(img.Height / ratio));
            Bitmap newImage = new(newWidth, newHeight, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.Clear(Color.Transparent);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            }

            return newImage;
        }

        /// <summary>
        /// Adapts the event-handler signature to the parameterless overload.
        /// </summary>
        private void Event_PanelsMouseEnter(object sender, EventArgs e) => Event_PanelsMouseEnter();

        private static readonly object lockObj = new();
        /// <summary>
        /// Captures the digits between "SIP/" and the trailing "_number".
        /// </summary>
        private static readonly Regex sipRegex = new(@"SIP\/(\d+)_\d+", RegexOptions.Compiled);
        private static readonly Regex mobileRegex = new(@"Local\/(\d+)\@phones_\d+", RegexOptions.Compiled);

        /// <summary>
        /// Splits an interface string into an id group and a companyID group, e.g. "SIP/1001_42"
        /// yields id 1001 and companyID 42. Optional prefixes, @ suffixes and a trailing hex tail
        /// are tolerated.
        /// </summary>
        private static readonly Regex qIFaceRegex = new(@"^(?:[a-zA-Z]+\/)?(?:SIP\/|Local\/)?(?<id>[+*#\d]+|phones)(?:@transfer)?(?:@phones)?(?:@ToOriginate)?_(?<companyID>[\d]+)(?:-[0-9a-f;]+)?$",
                                                        RegexOptions.Compiled);

        /// <summary>
        /// Three-letter lowercase day names in a set. Lookups use the default case-sensitive
        /// comparer.
        /// </summary>
        private static readonly HashSet<string> weekdays = new(new[] { "mon", "tue", "wed", "thu", "fri", "sat", "sun" });
        private static readonly string[] ComponentsCannotBeDeletedFromPBX = new[] { "SIPExtensions", "Faxes" };
        private static readonly string[] OtherLegNames = new[] { "Other", "Alt andet" };
        private static readonly string[] IgnoreToSaveComps = new[] { "External", "Voicemail", "SwitchBox" };

        /// <summary>
        /// The three sentences are joined with Environment.NewLine so they display on separate
        /// lines.
        /// </summary>
        internal static readonly string ExtValidateMessage =
            @"This extension number is set to an emergency or public service number." +
            Environment.NewLine +
            @"The customer will in some cases not be able to call those numbers if you save the changes." +
            Environment.NewLine +
            @"Are you sure?";

        /// <summary>
        /// Produces "PBX_Log_" followed by the date as yyyy-MM-dd. Because it is static readonly,
        /// the date is fixed when the type is first initialized and is not refreshed later.
        /// </summary>
        private static readonly string fileName = string.Format("{1}_{0:yyyy-MM-dd}.txt", DateTime.Now, "PBX_Log");
        /// <summary>
        /// The state is passed by ref so the caller sees the answer. canAdded becomes true only
        /// when the user clicks Yes.
        /// </summary>
        private void ConfirmQueueMemberAdd(ref QueueMemberAddState state)
        {
            var result = RadMessageBox.Show(
                Tr("You should only add SIP extension, full mobile number or external number to a queue.") +
                Environment.NewLine +
                Tr("Please consider changing the call flow so the component is not a queue member.") +
                Environment.NewLine +
                Tr("Do it only if there is no other way to achieve your call flow, continue?"),
                Tr("WARNING"), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
            state.canAdded = result == DialogResult.Yes;
        }
        /// <summary>
        /// Fetches the switch boxes for whichever company is active at the time of the call.
        /// </summary>
        private async Task<List<SwitchBoxModel>> GetSwitchBoxesAsync()
        {
            return await switchBoxService.GetSwitchBoxes(ActiveCompany);
        }

        /// <summary>
        /// Mutable struct that only carries the confirmation result back through the ref parameter.
        /// </summary>
        private struct QueueMemberAddState
        {
            public bool canAdded;
        }

        /// <summary>
        /// Hands back the service's task without awaiting it, so failures surface to whoever awaits
        /// the result.
        /// </summary>
        private Task<bool> SaveSwitchBox(SwitchBoxModel s) => switchBoxService.Save(s);
    }
}
