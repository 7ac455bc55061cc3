using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DLLUctlNew;
using NAudio.Wave;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using Xunit;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>The designer's sound files dropped on a block.</summary>
    public partial class PbxDesignerScreenTests
    {
        /// <summary>A file dropped as the user's drop reaches the designer's drop handler: with the pointer over the block.</summary>
        private static void Drop(frmIncoming form, PBXComponentNAS block, string file)
        {
            Cursor.Position = form.PointToScreen(new Point(block.Location.X + block.Width / 2, block.Location.Y + block.Height / 2));
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(VpbxStart).GetMethod("Event_PanelDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, drop });
            Pump();
        }

        /// <summary>
        /// A WAV dropped on a block is kept as MP3 (SoundConverter, LAME) and saved with the PBX;
        /// a text named .wav is refused as corrupted and nothing is kept of it.
        /// </summary>
        [Fact]
        public void A_wav_dropped_on_a_block_is_saved_as_mp3_and_a_text_named_wav_is_refused_as_corrupted()
        {
            const int company = 7118;
            Extension(company, 301, "Reception");
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var tone = Path.Combine(folder, "welcome.wav");
            using (var writer = new WaveFileWriter(tone, new WaveFormat(8000, 16, 1)))
                for (int i = 0; i < 8000; i++) writer.WriteSample((float)Math.Sin(2 * Math.PI * 440 * i / 8000) / 2);
            var notSound = Path.Combine(folder, "notes.wav");
            File.WriteAllText(notSound, "not a sound");
            using (var form = Open(company, dialog =>
            {
                if (!(dialog is frmParams editor)) return false;
                editor.Controls.Find("Name", true).Single().Text = "Welcome";
                ((RadButton)editor.Controls.Find("btnOK", true).Single()).PerformClick();
                return true;
            }))
            {
                AddExtensionFromRibbon(form); // 302, on the board (301 is linked from nothing: beside it)
                var block = Blocks(form, "SIPExtensions").Single(b => b.Extension == "302");
                Drop(form, block, tone);
                Drop(form, block, notSound);
                form.OnSave();
                Pump();
            }
            Directory.Delete(folder, true);

            Assert.Equal(new[] { "The file,which is uploaded,is corrupted.Please try another file." }, messages);
            var saved = Assert.Single(store.Query("SELECT * FROM Soundfiles WHERE Company = @Company", new object[] { "@Company", company }).Rows.Cast<DataRow>());
            Assert.Equal(new object[] { 302, "welcome.mp3" }, new[] { saved["Extension"], saved["FileName"] });
            var mp3 = (byte[])saved["FileContent"];
            Assert.True(mp3[0] == 0xFF && (mp3[1] & 0xE0) == 0xE0 || mp3.Take(3).SequenceEqual(new[] { (byte)'I', (byte)'D', (byte)'3' }), BitConverter.ToString(mp3, 0, 4));
        }
    }
}
