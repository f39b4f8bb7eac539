/*
 * Exercises saving and reopening analyses as .pel archives, checking the zip contents, the form
 * title, the messages shown and the entries appended to the error log. Each test instance creates
 * its own temporary folder in the constructor and deletes it in Dispose, and xUnit builds a new
 * instance per test, so every test gets a fresh folder. Failure tests count the error log's lines
 * before acting and search only the lines added afterward, so older entries cannot satisfy an
 * assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using THCSCommon;
using Xunit;

namespace PELVELIN.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// A GUID in N format (32 hex digits, no hyphens) keeps parallel or leftover runs from
        /// sharing a folder name.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "pelvelin-tests-" + Guid.NewGuid().ToString("N"));

        public FileTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The recursive delete removes every archive and subfolder a test wrote; it throws if the
        /// folder is already gone, so no test may delete dir itself.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        static T C<T>(object owner, string name) { return Ui.Get<T>(owner, name); }

        /// <summary>
        /// Returns the log's lines, or an empty array when the log doesn't exist yet, so a baseline
        /// count of zero still works before the first logged error.
        /// </summary>
        static string[] ErrLog()
        {
            string log = Path.Combine(SysFuns.userAppPath, "ErrLog.txt");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        [Fact]
        public void SaveWritesAZipHoldingOneDmxReportsItAndRetitlesTheAnalysis()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                C<TextBox>(frm, "txtPeople").Text = "Wang";
                C<NumericUpDown>(frm, "nudNfastLeft").Value = 3;
                string path = Path.Combine(dir, "case.pel");

                List<string> messages = Ui.Modal(() => frm.SavePELVELINFiles(path));

                // The archive must hold exactly one entry, named after the .pel file with the
                // extension swapped: case.pel gives case.dmx.
                using (ZipFile zip = ZipFile.Read(path))
                    Assert.Equal("case.dmx", Assert.Single(zip.Entries).FileName);
                Assert.Contains("has been saved", Assert.Single(messages));
                // A successful save retitles the form with the full saved path.
                Assert.Equal(path, frm.Text);
                // Neither the entry nor the archive may be left in the module data folder after
                // saving.
                string data = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
                Assert.False(File.Exists(Path.Combine(data, "case.dmx")));
                Assert.False(File.Exists(Path.Combine(data, "case.pel")));
            });
        }

        [Fact]
        public void SaveIntoAMissingFolderReportsFailureLogsItAndKeepsTheTitle()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Baseline line count; only lines written after it are searched at the end.
                int logged = ErrLog().Length;
                // The folder named missing is never created under dir, so writing the archive
                // there fails.
                List<string> messages = Ui.Modal(() => frm.SavePELVELINFiles(Path.Combine(dir, "missing", "case.pel")));
                Assert.Contains("could not be saved", Assert.Single(messages));
                // The title stays at its default because a failed save must not retitle the form.
                Assert.Equal("PELVELIN", frm.Text);
                // At least one new log line must name SavePELVELINFiles, tying the entry to this
                // failure.
                Assert.Contains(ErrLog().Skip(logged), line => line.Contains("SavePELVELINFiles"));
            });
        }

        [Fact]
        public void OpeningASavedAnalysisRestoresEveryInput()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Each text box gets a value built from its own name, so a value restored into the
                // wrong box fails the comparison.
                string[] boxes = { "txtPeople", "txtCompany", "txtBoss", "txtPeriod", "txtProject", "txtPath", "txtStoE", "txtAnalysisYear" };
                foreach (string box in boxes) C<TextBox>(frm, box).Text = box + "-value";
                C<DateTimePicker>(frm, "dtpDate").Value = new DateTime(2021, 5, 6);
                C<CheckBox>(frm, "chkRightTurnOn").Checked = true;
                C<CheckBox>(frm, "chkMotorcycleRight").Checked = true;
                var numbers = new Dictionary<string, decimal>
                {
                    { "nudAlenLeft", 10m }, { "nudNfastLeft", 3m }, { "nudWidLeft", 3.25m }, { "nudShrLeft", 2m }, { "nudShlLeft", 1.5m },
                    { "nudNfastRight", 4m }, { "nudWidRight", 3.75m }, { "nudW2Right", 2m }, { "nudShrRight", 1m }, { "nudShlRight", 0.5m },
                };
                foreach (var n in numbers) C<NumericUpDown>(frm, n.Key).Value = n.Value;
                C<ComboBox>(frm, "cboSpeedLimitLeft").SelectedIndex = 5;
                C<ComboBox>(frm, "cboSpeedLimitRight").SelectedIndex = 6;
                // nRun and warm are set directly on the setting; nP keeps its default and is
                // expected back as 2 in the final check.
                frm.setting.nRun = 6;
                frm.setting.warm = 1200;
                // Each list holds one element with distinct values, so Assert.Single plus one
                // field check below detects both lost and swapped entries.
                frm.detectors = new List<Detectors> { new Detectors(250.5) };
                frm.shortLanesLeft = new List<DependentLane> { new DependentLane(DependentLanePosition.Inside, 0.1, 0.5, 1, 3.0) };
                frm.shortLanesRight = new List<DependentLane> { new DependentLane(DependentLanePosition.Outside, 0.2, 0.6, 2, 3.1) };
                frm.elevationLeft = new List<Elevation> { new Elevation(0.3, 12.5) };
                frm.slopeRight = new List<Slope> { new Slope(0.4, 0.9, 3.5) };
                frm.flatCurveLeft = new List<FlatCurve> { new FlatCurve(DependentLanePosition.Inside, 1, 2, 300, 0.06) };
                frm.flatCurveRight = new List<FlatCurve> { new FlatCurve(DependentLanePosition.Outside, 2, 3, 400, 0.08) };
                frm.reservedLaneLeft = new List<ReservedLane> { new ReservedLane(LaneType.Lane2, 1, 4, ControlWay.B, CarType.Bus, CarType.Truck, CarType.NA) };
                frm.reservedLaneRight = new List<ReservedLane> { new ReservedLane(LaneType.Short1, 2, 5, ControlWay.C, CarType.SmallCar, CarType.NA, CarType.NA) };
                frm.prohibitedVehiclesLeft = new List<ProhibitedVehicles> { new ProhibitedVehicles(LaneType.Lane3, 1, 6, CarType.Trailer, CarType.NA, CarType.NA) };
                frm.prohibitedVehiclesRight = new List<ProhibitedVehicles> { new ProhibitedVehicles(LaneType.MotorcycleShort, 2, 7, CarType.SemiTrailer, CarType.NA, CarType.NA) };
                frm.prohibitChangeLeft = new List<ProhibitChange> { new ProhibitChange(LaneType.Lane1, 0.5, 3, 8) };
                frm.prohibitChangeRight = new List<ProhibitChange> { new ProhibitChange(LaneType.Lane4, 0.7, 4, 9) };
                // The right grid takes the rows in reverse order (right row r gets cells[1 - r]),
                // so a save that copies one direction onto the other fails; column 0 is never
                // written.
                string[][] cells = { new[] { "1200", "60", "20", "5", "10", "3", "2" }, new[] { "1500", "55", "25", "4", "11", "3", "2" } };
                foreach (string grid in new[] { "dgvTrafficLeft", "dgvTrafficRight" })
                    for (int r = 0; r < 2; r++)
                        for (int c = 0; c < 7; c++) C<DataGridView>(frm, grid).Rows[r].Cells[c + 1].Value = grid == "dgvTrafficLeft" ? cells[r][c] : cells[1 - r][c];
                string path = Path.Combine(dir, "full.pel");

                FrmComplicatedAnalysis opened = null;
                // Save and open run in the same callback; opened is assigned inside it and read
                // only after it returns.
                List<string> messages = Ui.Modal(() => { frm.SavePELVELINFiles(path); opened = main.OpenAnalysis(path); });

                Assert.Contains("has been saved", Assert.Single(messages));
                Assert.Equal(path, opened.Text);
                foreach (string box in boxes) Assert.Equal(box + "-value", C<TextBox>(opened, box).Text);
                Assert.Equal(new DateTime(2021, 5, 6), C<DateTimePicker>(opened, "dtpDate").Value.Date);
                // Passing the key as the message names which control mismatched.
                foreach (var n in numbers) Assert.True(n.Value == C<NumericUpDown>(opened, n.Key).Value, n.Key);
                // nudAlenRight was never set; expecting 10 relies on the two link lengths
                // mirroring each other.
                Assert.Equal(10m, C<NumericUpDown>(opened, "nudAlenRight").Value);
                Assert.True(C<CheckBox>(opened, "chkRightTurnOn").Checked);
                Assert.True(C<CheckBox>(opened, "chkMotorcycleRight").Checked);
                // The left motorcycle box was never checked and must come back unchecked.
                Assert.False(C<CheckBox>(opened, "chkMotorcycleLeft").Checked);
                // The checked boxes are expected to map to 1 in MotorcycleRightType and
                // RightTurnOn.
                Assert.Equal(1, opened.MotorcycleRightType);
                Assert.Equal(1, opened.RightTurnOn);
                Assert.Equal(5, C<ComboBox>(opened, "cboSpeedLimitLeft").SelectedIndex);
                Assert.Equal(6, C<ComboBox>(opened, "cboSpeedLimitRight").SelectedIndex);
                Assert.Equal(250.5, Assert.Single(opened.detectors).distance);
                Assert.Equal(0.5, Assert.Single(opened.shortLanesLeft).endPoint);
                Assert.Equal(DependentLanePosition.Outside, Assert.Single(opened.shortLanesRight).iSide);
                Assert.Equal(12.5, Assert.Single(opened.elevationLeft).elevation);
                // slopeLeft and elevationRight were never filled, so they must reopen empty rather
                // than null or copied from the other side.
                Assert.Empty(opened.slopeLeft);
                Assert.Equal(3.5, Assert.Single(opened.slopeRight).slope);
                Assert.Empty(opened.elevationRight);
                Assert.Equal(300, Assert.Single(opened.flatCurveLeft).curvatureRadius);
                Assert.Equal(0.08, Assert.Single(opened.flatCurveRight).superelevationRate);
                Assert.Equal(ControlWay.B, Assert.Single(opened.reservedLaneLeft).controlWay);
                Assert.Equal(CarType.SmallCar, Assert.Single(opened.reservedLaneRight).carType1);
                Assert.Equal(LaneType.Lane3, Assert.Single(opened.prohibitedVehiclesLeft).laneType);
                Assert.Equal(CarType.SemiTrailer, Assert.Single(opened.prohibitedVehiclesRight).carType1);
                Assert.Equal(0.5, Assert.Single(opened.prohibitChangeLeft).separationWidth);
                Assert.Equal(9, Assert.Single(opened.prohibitChangeRight).endPoint);
                foreach (string grid in new[] { "dgvTrafficLeft", "dgvTrafficRight" })
                {
                    DataGridView dgv = C<DataGridView>(opened, grid);
                    // Two rows, matching the default nP of 2 that was kept.
                    Assert.Equal(2, dgv.Rows.Count);
                    for (int r = 0; r < 2; r++)
                        for (int c = 0; c < 7; c++)
                            Assert.Equal(grid == "dgvTrafficLeft" ? cells[r][c] : cells[1 - r][c], Convert.ToString(dgv.Rows[r].Cells[c + 1].Value));
                }
                // The int literals widen to double so all three fit one array: 6 runs, the default
                // 2 periods, 1200 warm-up.
                Assert.Equal(new[] { 6.0, 2, 1200 }, new[] { opened.setting.nRun, opened.setting.nP, opened.setting.warm });
            });
        }

        [Fact]
        public void OpeningAFileThatIsNotAnAnalysisReportsTheFormatAndLogsTheError()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Two bad inputs: a plain text file that is not a zip at all, and a valid zip
                // whose single .dmx entry holds only an empty root element.
                string notZip = Path.Combine(dir, "x.pel"), badDmx = Path.Combine(dir, "y.pel");
                File.WriteAllText(notZip, "this is not an analysis");
                using (ZipFile zip = new ZipFile()) { zip.AddEntry("y.dmx", "<THCS_PELVELIN />"); zip.Save(badDmx); }

                int logged = ErrLog().Length;
                List<string> messages = Ui.Modal(() => main.OpenAnalysis(notZip));
                Assert.Contains("not in the right format", Assert.Single(messages));
                Assert.Contains(ErrLog().Skip(logged), line => line.Contains("ReadPELVELINFiles"));

                // Re-baseline so the second check ignores the lines logged by the first.
                logged = ErrLog().Length;
                messages = Ui.Modal(() => main.OpenAnalysis(badDmx));
                Assert.Contains("not in the right format", Assert.Single(messages));
                // The bad entry gets past the archive read and fails in ReadXmlFile, yet shows the
                // same format message as the plain file.
                Assert.Contains(ErrLog().Skip(logged), line => line.Contains("ReadXmlFile"));
            });
        }
    }
}
