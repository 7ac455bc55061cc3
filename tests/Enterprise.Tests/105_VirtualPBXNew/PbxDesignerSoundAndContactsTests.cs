using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DLLUctlNew;
using NAudio.Wave;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>The designer's sound files dropped on a block, and the speed dials' Outlook import.</summary>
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
            Assert.Equal(new object[] { "302", "welcome.mp3" }, new[] { saved["Extension"].ToString(), saved["FileName"] }); // 066's sound tests keep the column as text
            var mp3 = (byte[])saved["FileContent"];
            Assert.True(mp3[0] == 0xFF && (mp3[1] & 0xE0) == 0xE0 || mp3.Take(3).SequenceEqual(new[] { (byte)'I', (byte)'D', (byte)'3' }), BitConverter.ToString(mp3, 0, 4));
        }

        /// <summary>
        /// The speed dials' Outlook import (clsOutlook.Loadcontacts) adds a row for each number of
        /// a contact, named by its kind, the numbers (the rows already there too) stripped of
        /// spaces, brackets and dashes, + as 00 and Denmark's 0045 dropped.
        /// </summary>
        [Fact]
        public void Outlook_contacts_imported_in_the_speed_dials_show_as_a_row_per_number()
        {
            const int company = 7119;
            Add("SpeedDials", new { ID = 0, Company = company, Extension = 4000, Name = "Head office", Number = "4511111111", Numbertype = "Number", LastEdit = DateTime.Now, LastEditUser = "anna" });
            Outlook.Application.LocalContacts.Add(new Outlook.ContactItem { FullName = "Ann Lee", MobileTelephoneNumber = "+45 20 30-40 50", BusinessTelephoneNumber = "(33) 12 34 56" });
            Outlook.Application.LocalContacts.Add(new Outlook.ContactItem { FullName = "Bo Berg", HomeTelephoneNumber = "+46 8 123 456" });
            List<string> rows = null;
            var imported = false;
            try
            {
                using (var form = Open(company, dialog =>
                {
                    if (dialog is RadMessageBoxForm box) box.DialogResult = DialogResult.No; // "Save"
                    else if (!(dialog is frmSpeedDials) || imported) return false;
                    else
                    {
                        imported = true;
                        dialog.BeginInvoke(new Action(() => // outside the timer's tick, as the user's click
                        {
                            ((RadButton)dialog.Controls.Find("btnImportOutlook", true).Single()).PerformClick();
                            rows = ((RadGridView)dialog.Controls.Find("dgv1", true).Single()).Rows.Select(r => r.Cells["Name"].Value + ": " + r.Cells["Number"].Value).ToList();
                            dialog.Close();
                        }));
                    }
                    return true;
                }))
                {
                    ((RadButtonElement)form.RadProgram.GetRadItem("Speed Dials")).PerformClick();
                    Pump();
                }
            }
            finally
            {
                Outlook.Application.LocalContacts.Clear();
            }

            Assert.Equal(new[] { "Head office: 4511111111", "Ann Lee - Mobil: 20304050", "Ann Lee - Firma: 33123456", "Bo Berg - Hjemme: 00468123456" }, rows);
        }
    }
}
