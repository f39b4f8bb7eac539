/*
 * xUnit tests that drive the road-geometry dialogs of an analysis form: side bays, slope and
 * elevation, flat curves, reserved lanes with prohibited vehicles, and lane-change barriers. Each
 * test fills a dialog's grids through the Open helper, confirms, and checks the lists the form
 * stores and the messages shown. Tests of saved data then reopen the dialog and read the grid back
 * to prove the stored values are shown again. Tests of refused input check the message text and
 * show that the form's lists are the same objects (Assert.Same) or have the same contents
 * (Assert.Equal on copies) as before. Several tests first set Global.shortLanesChange to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

namespace PELVELIN.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Clicks the parent's button; the dialog it opens gets each fill in turn, each followed by
        /// its confirm, and is closed at the end (a refused confirm leaves it open). Returns the
        /// messages shown.
        /// </summary>
        static List<string> Open(FrmComplicatedAnalysis frm, string handler, string button, params Action<Form>[] fills)
        {
            // Exceptions from a fill or a confirm are held here so that d.Close below still runs;
            // they are rethrown once the dialog is done.
            Exception error = null;
            // Posted, not run in the timer's tick, so the tick can close the messages it shows.
            List<string> messages = Ui.Modal(() => Ui.Click(frm, handler, button), d => d.BeginInvoke((Action)(() =>
            {
                try
                {
                    foreach (Action<Form> fill in fills)
                    {
                        fill(d);
                        // A confirm that succeeds closes the dialog, so any later fills are
                        // skipped; a refused confirm leaves it visible for the next fill.
                        if (!d.Visible) break;
                        Ui.Call(d, "btnConfirm_Click", null, EventArgs.Empty);
                    }
                }
                catch (Exception ex) { error = ex; }
                d.Close();
            })));
            // Capture and Throw rethrows the original exception with its original stack trace, so
            // the test fails at the real cause.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return messages;
        }

        static DataGridView Grid(Form d, string name = "dgv") { return Ui.Get<DataGridView>(d, name); }

        /// <summary>
        /// Returns the row's cell values in column order, label column included.
        /// </summary>
        static object[] Row(DataGridView dgv, int i) { return dgv.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray(); }

        static void Set(DataGridView dgv, int row, params object[] cells)
        {
            // Writes from column 1, leaving column 0 (the row label) as it is; for example,
            // Set(dgv, 0, 0.5, 1.2) puts 0.5 in column 1 and 1.2 in column 2 of row 0.
            for (int i = 0; i < cells.Length; i++) dgv.Rows[row].Cells[i + 1].Value = cells[i];
        }

        // J7 side bays

        [Fact]
        public void SideBaysAreSavedAndShownAgain()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Reset so that the assertion below shows that saving side bays is what sets the
                // flag.
                Global.shortLanesChange = false;
                Assert.Empty(Open(frm, "selection1_Click", "btnSelection1Left", d =>
                {
                    // Columns are side, start, end, lane count and width, as the assertions on the
                    // saved DependentLane show.
                    Grid(d).Rows.Add("Inside", 0.1, 0.3, 1, 3.0);
                    Grid(d).Rows.Add("Outside", 0.5, 0.9, 2, 3.5);
                }));
                Assert.Equal(2, frm.shortLanesLeft.Count);
                DependentLane outside = frm.shortLanesLeft[1];
                Assert.Equal(DependentLanePosition.Inside, frm.shortLanesLeft[0].iSide);
                Assert.Equal(new object[] { DependentLanePosition.Outside, 0.5, 0.9, 2, 3.5 },
                    new object[] { outside.iSide, outside.startPoint, outside.endPoint, outside.laneNumbers, outside.laneWidth });
                Assert.True(Global.shortLanesChange);

                List<object[]> shown = null;
                Ui.Modal(() => Ui.Click(frm, "selection1_Click", "btnSelection1Left"), d =>
                {
                    // The placeholder new row is excluded, so only the two saved bays are read.
                    shown = Grid(d).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Row(Grid(d), r.Index)).ToList();
                    d.Close();
                });
                Assert.Equal(2, shown.Count);
                Assert.Equal(new object[] { "Inside", 0.1, 0.3, 1, 3.0 }, shown[0]);
                Assert.Equal("Outside", shown[1][0]);
            });
        }

        [Fact]
        public void SideBayButtonRefusesWhileThereIsAMotorLane()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // With a motor lane on this side, the side-bay button shows a message instead of
                // opening a dialog.
                Ui.Get<CheckBox>(frm, "chkMotorcycleLeft").Checked = true;
                bool opened = false;
                var messages = Ui.Modal(() => Ui.Click(frm, "selection1_Click", "btnSelection1Left"), d => { opened = true; d.Close(); });
                // opened stays false because the dialog action never ran.
                Assert.False(opened);
                Assert.Equal("No side bay while there's a exclusive motor lane.", Assert.Single(messages));
            });
        }

        [Fact]
        public void SideBayEndingBeforeItsStartOrPastTheLinkIsRefused()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // The list reference is kept so that Assert.Same proves that no refused confirm
                // replaced it.
                List<DependentLane> saved = frm.shortLanesLeft;
                // The first fill has end 0.3 before start 0.5; the second edits row 0 to run from
                // 0.5 to 1.2. Each confirm is refused, giving two messages, and Open then closes
                // the dialog unsaved.
                var messages = Open(frm, "selection1_Click", "btnSelection1Left",
                    d => Grid(d).Rows.Add("Inside", 0.5, 0.3, 1, 3.0),
                    d => Set(Grid(d), 0, 0.5, 1.2));
                Assert.Equal(2, messages.Count);
                Assert.All(messages, m => Assert.Contains("the end must be greater than the start", m));
                Assert.Same(saved, frm.shortLanesLeft);
                Assert.Empty(frm.shortLanesLeft);
            });
        }

        // J8 slope

        [Fact]
        public void SlopeSegmentsAreSavedAndShownAgain()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Assert.Empty(Open(frm, "selection4_Click", "btnSelection4Left", d =>
                {
                    // Slope mode is selected before the rows are added; each row is start, end and
                    // slope, so row 2 stores slope -1.5.
                    Ui.Get<RadioButton>(d, "rdoSlope").Checked = true;
                    Grid(d, "dgvSlope").Rows.Add(0.0, 0.4, 2.0);
                    Grid(d, "dgvSlope").Rows.Add(0.4, 1.0, -1.5);
                }));
                Assert.Equal(2, frm.slopeLeft.Count);
                Assert.Equal(-1.5, frm.slopeLeft[1].slope);
                // Saving in slope mode leaves the elevation list empty and records Slope as the
                // selection.
                Assert.Empty(frm.elevationLeft);
                Assert.Equal(SlopeSelection.Slope, frm.slopeSelection);

                bool slopeChecked = false, slopeVisible = false;
                int rows = 0;
                object[] second = null;
                Ui.Modal(() => Ui.Click(frm, "selection4_Click", "btnSelection4Left"), d =>
                {
                    slopeChecked = Ui.Get<RadioButton>(d, "rdoSlope").Checked;
                    slopeVisible = Grid(d, "dgvSlope").Visible;
                    rows = Grid(d, "dgvSlope").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
                    second = Row(Grid(d, "dgvSlope"), 1);
                    d.Close();
                });
                // Reopening restores the radio choice and shows the slope grid, not the elevation
                // grid.
                Assert.True(slopeChecked && slopeVisible);
                Assert.Equal(2, rows);
                Assert.Equal(new object[] { 0.4, 1.0, -1.5 }, second);
            });
        }

        [Fact]
        public void ElevationPointsOutOfOrderAreRefused()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                List<Elevation> elevations = frm.elevationLeft;
                List<Slope> slopes = frm.slopeLeft;
                var messages = Open(frm, "selection4_Click", "btnSelection4Left", d =>
                {
                    // The second point starts at 0.2, below the first at 0.5, so the confirm is
                    // refused with a message naming row 2.
                    Ui.Get<RadioButton>(d, "rdoElevation").Checked = true;
                    Grid(d, "dgvElevation").Rows.Add(0.5, 10.0);
                    Grid(d, "dgvElevation").Rows.Add(0.2, 12.0);
                });
                Assert.Contains("Row 2: the start must be greater", Assert.Single(messages));
                // Neither list on the form is replaced when the elevation input is refused.
                Assert.Same(elevations, frm.elevationLeft);
                Assert.Same(slopes, frm.slopeLeft);
                Assert.Empty(frm.elevationLeft);
            });
        }

        // J9 flat curves

        [Fact]
        public void FlatCurveIsSavedAndMirroredOntoTheOtherSide()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // With a left link of 2, the mirrored right curve is measured from the other end:
                // start 2 - 0.5 = 1.5, end 2 - 0.2 = 1.8, and Inside becomes Outside.
                Ui.Get<NumericUpDown>(frm, "nudAlenLeft").Value = 2M;
                Assert.Empty(Open(frm, "selection5_Click", "btnSelection5Left", d => Grid(d).Rows.Add("Inside", 0.2, 0.5, 300, 2)));
                FlatCurve left = Assert.Single(frm.flatCurveLeft), right = Assert.Single(frm.flatCurveRight);
                Assert.Equal(new object[] { DependentLanePosition.Inside, 0.2, 0.5, 300.0 },
                    new object[] { left.dependentLanePosition, left.start, left.end, left.curvatureRadius });
                Assert.Equal(new object[] { DependentLanePosition.Outside, 1.5, 1.8, 300.0 },
                    new object[] { right.dependentLanePosition, right.start, right.end, right.curvatureRadius });
            });
        }

        [Fact]
        public void FlatCurveWithoutRadiusIsRefused()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                List<FlatCurve> left = frm.flatCurveLeft, right = frm.flatCurveRight;
                // A radius of 0 is refused, and neither side's list is replaced.
                var messages = Open(frm, "selection5_Click", "btnSelection5Left", d => Grid(d).Rows.Add("Inside", 0.2, 0.5, 0, 2));
                Assert.Contains("the curvature radius must be above 0", Assert.Single(messages));
                Assert.Same(left, frm.flatCurveLeft);
                Assert.Same(right, frm.flatCurveRight);
            });
        }

        // J10 reserved lanes and prohibited vehicles

        static void TwoLanesAndABay(FrmComplicatedAnalysis frm)
        {
            Global.shortLanesChange = false;
            // Two fast lanes plus one inside bay give three grid rows, labelled Lane 1, Lane 2 and
            // Side Bay 1.
            Ui.Get<NumericUpDown>(frm, "nudNfastLeft").Value = 2M;
            frm.shortLanesLeft = new List<DependentLane> { new DependentLane(DependentLanePosition.Inside, 0.2, 0.6, 1, 3.0) };
        }

        [Fact]
        public void ReservedLaneIsSavedForEveryLaneAndBay()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                TwoLanesAndABay(frm);
                string[] labels1 = null, labels2 = null;
                object[] prohibitable = null;
                Assert.Empty(Open(frm, "selection3_Click", "btnSelection3Left", d =>
                {
                    labels1 = Grid(d, "dgv1").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                    labels2 = Grid(d, "dgv2").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                    // The control-way text Exclusive Lane is saved as ControlWay.A, and the
                    // vehicle Bus as carType1, with carType2 left as NA.
                    Grid(d, "dgv1").Rows[0].Cells[3].Value = "Exclusive Lane";
                    Grid(d, "dgv1").Rows[0].Cells[4].Value = "Bus";
                    // The item list of dgv2's vehicle column is read to show that Truck is offered
                    // for prohibition.
                    prohibitable = ((DataGridViewComboBoxColumn)Grid(d, "dgv2").Columns[3]).Items.Cast<object>().ToArray();
                    // Row 1 is Lane 2, so its prohibition is saved as the second entry of
                    // prohibitedVehiclesLeft.
                    Grid(d, "dgv2").Rows[1].Cells[3].Value = "Truck";
                }));
                Assert.Contains("Truck", prohibitable);
                Assert.Equal(CarType.Truck, frm.prohibitedVehiclesLeft[1].carType1);
                Assert.Equal(new[] { "Lane 1", "Lane 2", "Side Bay 1" }, labels1);
                Assert.Equal(labels1, labels2);
                // One reserved-lane entry and one prohibition entry are saved per grid row, bays
                // included.
                Assert.Equal(3, frm.reservedLaneLeft.Count);
                ReservedLane lane1 = frm.reservedLaneLeft[0];
                Assert.Equal(new object[] { LaneType.Lane1, ControlWay.A, CarType.Bus, CarType.NA },
                    new object[] { lane1.laneType, lane1.controlWay, lane1.carType1, lane1.carType2 });
                Assert.Equal(LaneType.Short1, frm.reservedLaneLeft[2].laneType);
                Assert.Equal(3, frm.prohibitedVehiclesLeft.Count);
            });
        }

        [Fact]
        public void RefusedReservedLaneConfirmsKeepTheSavedLists()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                TwoLanesAndABay(frm);
                // An untouched confirm stores the default lists; ToList copies them so that later
                // checks compare contents.
                Assert.Empty(Open(frm, "selection3_Click", "btnSelection3Left", d => { }));
                List<ReservedLane> lanes = frm.reservedLaneLeft.ToList();
                List<ProhibitedVehicles> prohibited = frm.prohibitedVehiclesLeft.ToList();
                object[] cleared = null;
                // Each of the three fills ends in a refused confirm. The first has start 0.8 above
                // end 0.2 in dgv2 row 0; the second corrects that and makes Lane 2 exclusive.
                var messages = Open(frm, "selection3_Click", "btnSelection3Left",
                    d => Set(Grid(d, "dgv2"), 0, 0.8, 0.2),
                    d =>
                    {
                        Set(Grid(d, "dgv2"), 0, 0.2, 0.8);
                        Grid(d, "dgv1").Rows[1].Cells[3].Value = "Exclusive Lane";
                    },
                    d =>
                    {
                        // Editing a lane's control way clears that lane's prohibitions.
                        DataGridView dgv1 = Grid(d, "dgv1"), dgv2 = Grid(d, "dgv2");
                        dgv2.Rows[0].Cells[3].Value = "Truck";
                        dgv2.Rows[1].Cells[3].Value = "Bus";
                        // dgv2's current cell is on row 1 and dgv1's on row 0; the result ("" for
                        // row 0, Bus kept for row 1) shows that the cleared row follows dgv1's
                        // current cell.
                        dgv2.CurrentCell = dgv2.Rows[1].Cells[3];
                        dgv1.CurrentCell = dgv1.Rows[0].Cells[3];
                        Ui.Call(d, "dgv1_EditingControlShowing", dgv1, new DataGridViewEditingControlShowingEventArgs(new ComboBox(), dgv1.DefaultCellStyle));
                        cleared = new[] { dgv2.Rows[0].Cells[3].Value, dgv2.Rows[1].Cells[3].Value };
                    });
                Assert.Equal(3, messages.Count);
                Assert.Equal(new object[] { "", "Bus" }, cleared);
                // After three refusals, the saved lists still equal the copies taken before.
                Assert.Equal(lanes, frm.reservedLaneLeft);
                Assert.Equal(prohibited, frm.prohibitedVehiclesLeft);

                Assert.Empty(Open(frm, "selection3_Click", "btnSelection3Left", d =>
                {
                    Grid(d, "dgv1").Rows[1].Cells[3].Value = "Exclusive Lane";
                    // A later valid confirm saves; the vehicle text Tour Bus is stored as
                    // CarType.Bus.
                    Grid(d, "dgv1").Rows[1].Cells[4].Value = "Tour Bus";
                }));
                Assert.Equal(CarType.Bus, frm.reservedLaneLeft[1].carType1);
            });
        }

        [Fact]
        public void MotorLaneStartsExclusiveForMotorcycles()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Global.shortLanesChange = false;
                Ui.Get<CheckBox>(frm, "chkMotorcycleLeft").Checked = true;
                object[] first = null;
                Assert.Empty(Open(frm, "selection3_Click", "btnSelection3Left", d => first = Row(Grid(d, "dgv1"), 0)));
                // Checking the motor lane puts a Motor Lane row first, preset to Exclusive Lane
                // for Motorcycle, and it is saved as MotorcycleShort with ControlWay.A.
                Assert.Equal(new object[] { "Motor Lane", "Exclusive Lane", "Motorcycle" }, new[] { first[0], first[3], first[4] });
                Assert.Equal(3, frm.reservedLaneLeft.Count);
                Assert.Equal(new object[] { LaneType.MotorcycleShort, ControlWay.A, CarType.Motorcycle },
                    new object[] { frm.reservedLaneLeft[0].laneType, frm.reservedLaneLeft[0].controlWay, frm.reservedLaneLeft[0].carType1 });
            });
        }

        [Fact]
        public void BarrierIsSavedAndShownAgain()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Global.shortLanesChange = false;
                Ui.Get<NumericUpDown>(frm, "nudNfastLeft").Value = 2M;
                int rows = 0;
                Assert.Empty(Open(frm, "selection6_Click", "btnSelection6Left", d =>
                {
                    rows = Grid(d).Rows.Count;
                    // Columns 1 to 3 are separation width, start and end, as the assertion on the
                    // saved ProhibitChange shows.
                    Set(Grid(d), 0, 0.5, 0.1, 0.4);
                }));
                // Two fast lanes give six barrier rows: row 0 is labelled Lane 1 and row 5 Lane 2.
                Assert.Equal(6, rows);
                Assert.Equal(6, frm.prohibitChangeLeft.Count);
                ProhibitChange barrier = frm.prohibitChangeLeft[0];
                Assert.Equal(new object[] { LaneType.Lane1, 0.5, 0.1, 0.4 },
                    new object[] { barrier.laneType, barrier.separationWidth, barrier.startPoint, barrier.endPoint });
                Assert.Equal(LaneType.Lane2, frm.prohibitChangeLeft[5].laneType);

                List<object[]> shown = null;
                Ui.Modal(() => Ui.Click(frm, "selection6_Click", "btnSelection6Left"), d =>
                {
                    shown = Enumerable.Range(0, Grid(d).Rows.Count).Select(i => Row(Grid(d), i)).ToList();
                    d.Close();
                });
                Assert.Equal(6, shown.Count);
                Assert.Equal(new object[] { "Lane 1", 0.5, 0.1, 0.4 }, shown[0]);
                // Rows left blank are still saved as entries and come back with null values.
                Assert.Equal(new object[] { "Lane 2", null, null, null }, shown[5]);
            });
        }

        [Fact]
        public void ZeroLengthOrOverlappingBarriersAreRefused()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Global.shortLanesChange = false;
                Ui.Get<NumericUpDown>(frm, "nudNfastLeft").Value = 2M;
                // The first barrier is on row 0 (Lane 1) and spans 0.1 to 0.4.
                Assert.Empty(Open(frm, "selection6_Click", "btnSelection6Left", d => Set(Grid(d), 0, 0.5, 0.1, 0.4)));
                List<ProhibitChange> saved = frm.prohibitChangeLeft.ToList();
                // Row 1 with start and end both 0.6 has zero length and is refused.
                var messages = Open(frm, "selection6_Click", "btnSelection6Left", d => Set(Grid(d), 1, 0.3, 0.6, 0.6));
                // Row 1 spanning 0.3 to 0.6 overlaps 0.1 to 0.4; the empty second fill confirms
                // again, so this gives two more refusals.
                messages.AddRange(Open(frm, "selection6_Click", "btnSelection6Left", d => Set(Grid(d), 1, 0.3, 0.3, 0.6), d => { }));
                Assert.Equal(3, messages.Count);
                // All three messages start with Lane 1, so row 1 is also a Lane 1 row.
                Assert.All(messages, m => Assert.StartsWith("Lane 1", m));
                Assert.Equal(saved, frm.prohibitChangeLeft);
            });
        }
    }
}
