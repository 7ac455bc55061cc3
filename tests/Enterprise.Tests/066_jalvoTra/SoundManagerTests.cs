/*
 * Drives the sound file manager screen against the table store that the whole Shell collection
 * shares. Seed puts into the store an IVR, a music-on-hold component and one greeting file for the
 * company. Open sets the shell's current company, shows the form, and focuses the greeting as the
 * source and the music-on-hold row as the target. The tests then press the screen's buttons and
 * read its messages through the ScreenDriver, and HoldMusic reads back what the screen saved for
 * extension 2001. Because the store outlives a single test, seeding is guarded and each test opens
 * its own form.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using jalvoTra;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The sound file manager (frmSoundManager, a program opened by its form name): a company's
    /// PBX components and sound files come from the order service stand-in, the sound service
    /// (soundfilesUrl) is the REST stand-in.
    /// </summary>
    [Collection("Shell")]
    public class SoundManagerTests
    {
        /// <summary>
        /// Company number used for every seeded row and for Helper.company, so the screen and
        /// HoldMusic look at the same records.
        /// </summary>
        private const int Company = 7066;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public SoundManagerTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, Dictionary<string, object> values) => store.AddRow(table, values);

        /// <summary>Company 7066: IVR 300 with a Danish greeting (sub id 1), music on hold 2001 without files.</summary>
        private void Seed()
        {
            // Once a Moh table exists the seed has already run, and adding the rows again would
            // give duplicate components and files.
            if (store.Snapshot(new[] { "Moh" }).Tables.Count > 0) return;
            Add("IVR", new Dictionary<string, object> { ["ID"] = 0, ["Company"] = Company, ["Extension"] = 300, ["Name"] = "Welcome" });
            Add("Moh", new Dictionary<string, object> { ["ID"] = 0, ["Company"] = Company, ["Extension"] = 2001, ["Name"] = "Hold" });
            // In SoundFiles, Extension and SubID are strings, unlike the integer extensions of IVR
            // and Moh, which is why HoldMusic quotes '2001'.
            Add("SoundFiles", new Dictionary<string, object>
            {
                ["ID"] = 0, ["Company"] = Company, ["Extension"] = "300", ["Language"] = "da", ["SubID"] = "1", ["Path"] = "welcome.wav",
                ["FileContent"] = new byte[] { 1, 2, 3 }, ["ToBeDeleted"] = false, ["IsConverted"] = true,
            });
        }

        /// <summary>Opens the screen as FormLoader does for the company chosen in the shell, with the IVR greeting and the music-on-hold target focused.</summary>
        private frmSoundManager Open()
        {
            Seed();
            Helper.company = new elbeLix.Company(Company, "Sound Test") { isActive = true };
            Helper.companies = new List<elbeLix.Company> { Helper.company };
            var form = new frmSoundManager();
            form.Show();
            var source = ScreenDriver.Control<TreeList>(form, "LstSourceFiles");
            // Picks the IVR node whose PBXComponent has extension 300 and focuses its only child,
            // the greeting file; Single throws if seeding left more than one.
            source.FocusedNode = source.Nodes.Single(n => ((jalvoTra.SoundfileManager.PBXComponent)n.Tag).Extension == "300").Nodes.Single();
            var targets = ScreenDriver.Control<GridView>(form, "GwTargetComponents");
            // Scans the grid rows by their TypeName cell for the single music-on-hold target.
            targets.FocusedRowHandle = Enumerable.Range(0, targets.RowCount).Single(i => (string)targets.GetRowCellValue(i, "TypeName") == "Moh");
            return form;
        }

        private DataRow[] HoldMusic() => store.Snapshot(new[] { "SoundFiles" }).Tables[0].Select("Company = " + Company + " AND Extension = '2001'");

        [Fact]
        public void A_greeting_copied_to_music_on_hold_is_applied_through_the_sound_service_and_saved()
        {
            using (var driver = new ScreenDriver(shell))
            using (var form = Open())
            {
                ScreenDriver.Control<RadButton>(form, "BtnCopy").PerformClick();
                var operations = ScreenDriver.Control<CheckedListBoxControl>(form, "LstOperations");
                operations.CheckAll();
                ScreenDriver.Control<RadButton>(form, "BtnApply").PerformClick();
                // Apply reports back through messages; the driver pumps until two have arrived,
                // and the second one carries the copy result.
                driver.PumpUntil(() => driver.Messages.Count == 2);

                Assert.Contains("Copy : from 300 to 2001 operation success.", driver.Messages[1]);
                // Exactly one file exists for 2001: it kept the greeting's SubID, is not marked
                // for deletion, and the applied operation has left the list.
                var saved = Assert.Single(HoldMusic());
                Assert.Equal("1", saved["SubID"].ToString());
                Assert.Equal(false, saved["ToBeDeleted"]);
                Assert.Empty(operations.Items);
            }
        }

        [Fact]
        public void A_second_operation_on_the_same_target_file_is_refused_with_a_warning()
        {
            using (var driver = new ScreenDriver(shell))
            using (var form = Open())
            {
                var copy = ScreenDriver.Control<RadButton>(form, "BtnCopy");
                copy.PerformClick();
                // The second click targets the same file, so it is refused: the list keeps one
                // operation and the only message is the warning.
                copy.PerformClick();

                Assert.Single(ScreenDriver.Control<CheckedListBoxControl>(form, "LstOperations").Items);
                Assert.StartsWith("The target file already has an operation.", Assert.Single(driver.Messages));
            }
        }
    }
}
