/*
 * Drives an analysis form through its controls and event handlers to check the defaults and the
 * side effects of each input. Tests find controls by name, change them, then assert on the
 * controls, the form's public lists and its setting. Several tests depend on linkage between
 * controls: the two link lengths mirror each other and set warm-up, the motorcycle checkbox clears
 * a side's layouts, and the second-direction checkbox shows or resets the right-side inputs.
 * Dialog tests fill the dialog and then confirm or close it by calling its own click handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using THCSCommon;
using Xunit;

namespace PELVELIN.Tests
{
    public class FormTests
    {
        static T C<T>(object owner, string name) { return Ui.Get<T>(owner, name); }

        /// <summary>
        /// A sample short lane used only to make a side's layout list non-empty.
        /// </summary>
        static DependentLane Bay() { return new DependentLane(DependentLanePosition.Inside, 0.1, 0.5, 1, 3.0); }

        [Fact]
        public void NewAnalysisStartsWithDefaultSettingGridsSpeedLimitsAndOneDirection()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Defaults are 4 runs, 2 periods, 600 warm-up and 3600 duration; the int literals
                // widen to double in the array.
                Assert.Equal(new[] { 4.0, 2, 600, 3600 }, new[] { frm.setting.nRun, frm.setting.nP, frm.setting.warm, frm.setting.dur });
                foreach (string grid in new[] { "dgvTrafficLeft", "dgvTrafficRight" })
                {
                    DataGridView dgv = C<DataGridView>(frm, grid);
                    Assert.Equal(2, dgv.Rows.Count);
                    // With the default 2 periods each grid has 2 rows: a warm-up row and one
                    // labeled 2.
                    Assert.Equal("Warm-up", dgv.Rows[0].Cells[0].Value);
                    Assert.Equal("2", Convert.ToString(dgv.Rows[1].Cells[0].Value));
                }
                foreach (string cbo in new[] { "cboSpeedLimitLeft", "cboSpeedLimitRight" })
                {
                    Assert.Equal(3, C<ComboBox>(frm, cbo).SelectedIndex);
                    // Index 3 selects the item 60 as the default speed limit.
                    Assert.Equal("60", C<ComboBox>(frm, cbo).SelectedItem);
                }
                Assert.False(C<CheckBox>(frm, "chkRightTurnOn").Checked);
                Assert.False(C<GroupBox>(frm, "grpRight").Enabled);
                Assert.False(C<System.Windows.Forms.DataVisualization.Charting.Chart>(frm, "chart1").Series[1].Enabled);
                // RightTurnOn is 2 while the second direction is off, and 1 once it is turned on.
                Assert.Equal(2, frm.RightTurnOn);
            });
        }

        [Fact]
        public void LinkLengthMirrorsBothWaysSetsWarmUpWithA600FloorAndWarnsWhenExtrasExist()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                NumericUpDown left = C<NumericUpDown>(frm, "nudAlenLeft"), right = C<NumericUpDown>(frm, "nudAlenRight");
                // With no extra layouts, setting left length to 10 shows no message, copies 10 to
                // the right, and gives warm-up 900 while duration stays 3600.
                Assert.Empty(Ui.Modal(() => left.Value = 10));
                Assert.Equal(10m, right.Value);
                Assert.Equal(900, frm.setting.warm);
                Assert.Equal(3600, frm.setting.dur);

                // Setting the right side mirrors back to the left, and the shorter length 2 lands
                // on the 600 warm-up floor.
                right.Value = 2;
                Assert.Equal(2m, left.Value);
                Assert.Equal(600, frm.setting.warm);

                // Once a side has a short lane, changing the length warns the user to check the
                // advanced setting.
                frm.shortLanesLeft.Add(Bay());
                List<string> messages = Ui.Modal(() => left.Value = 5);
                Assert.Contains("check the advance setting", Assert.Single(messages));
            });
        }

        [Fact]
        public void ExclusiveMotorcycleLaneSetsItsWidthAndTypeAndClearsTheSideLayouts()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                CheckBox chk = C<CheckBox>(frm, "chkMotorcycleLeft");
                NumericUpDown w2 = C<NumericUpDown>(frm, "nudW2Left");
                frm.shortLanesLeft.Add(Bay());
                frm.reservedLaneLeft.Add(new ReservedLane(LaneType.Lane1, 0, 1, ControlWay.A, CarType.Bus, CarType.NA, CarType.NA));

                // Checking enables nudW2Left at 2.5, empties the left short and reserved lane
                // lists filled above, and sets the type to 1.
                chk.Checked = true;
                Assert.True(w2.Enabled);
                Assert.Equal(2.5m, w2.Value);
                Assert.Empty(frm.shortLanesLeft);
                Assert.Empty(frm.reservedLaneLeft);
                Assert.Equal(1, frm.MotorcycleLeftType);

                // Unchecking zeroes and disables the width and sets the type to 2.
                chk.Checked = false;
                Assert.Equal(0m, w2.Value);
                Assert.False(w2.Enabled);
                Assert.Equal(2, frm.MotorcycleLeftType);
            });
        }

        [Fact]
        public void SecondDirectionShowsItsControlsAndTurningItOffResetsThem()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                CheckBox chk = C<CheckBox>(frm, "chkRightTurnOn");
                DataGridView dgvTrafficRight = C<DataGridView>(frm, "dgvTrafficRight");
                var chart = C<System.Windows.Forms.DataVisualization.Charting.Chart>(frm, "chart1");

                chk.Checked = true;
                Assert.True(C<GroupBox>(frm, "grpRight").Enabled);
                Assert.True(dgvTrafficRight.Visible);
                Assert.True(C<Label>(frm, "lblTrafficRight").Visible);
                Assert.True(C<GroupBox>(frm, "grpResultRight").Visible);
                Assert.True(chart.Series[1].Enabled);
                Assert.Equal(1, frm.RightTurnOn);

                // These values are changed while the direction is on so that turning it off can be
                // checked to reset each one.
                NumericUpDown nfast = C<NumericUpDown>(frm, "nudNfastRight");
                nfast.Value = 4;
                frm.shortLanesRight.Add(Bay());
                dgvTrafficRight.Rows[1].Cells[1].Value = "1500";
                frm.setting.nP = 3;

                chk.Checked = false;
                Assert.Equal(2m, nfast.Value);
                Assert.Empty(frm.shortLanesRight);
                // The rebuilt grid follows the current nP of 3 rather than the earlier 2, and its
                // cells are cleared.
                Assert.Equal(3, dgvTrafficRight.Rows.Count);
                Assert.Equal("Warm-up", dgvTrafficRight.Rows[0].Cells[0].Value);
                Assert.Null(dgvTrafficRight.Rows[1].Cells[1].Value);
                Assert.False(dgvTrafficRight.Visible);
                Assert.False(chart.Series[1].Enabled);
                Assert.Equal(2, frm.RightTurnOn);
            });
        }

        [Fact]
        public void SimulationSettingDialogSetsPeriodsRebuildsGridsAndStoresDetectors()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // In the dialog: set 3 periods, add one detector at 150.5, then confirm.
                List<string> messages = Ui.Modal(() => Ui.Click(frm, "btnSimulationSetting_Click", "btnSimulationSetting"), dialog =>
                {
                    Assert.IsType<SimulationSetting>(dialog);
                    C<NumericUpDown>(dialog, "nudP").Value = 3;
                    C<DataGridView>(dialog, "dgvDetectors").Rows.Add(150.5m);
                    Ui.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
                });
                Assert.Empty(messages);
                Assert.Equal(3, frm.setting.nP);
                // Confirming rebuilds both grids to nP rows, and the detector distance is stored
                // as a double.
                Assert.Equal(3, C<DataGridView>(frm, "dgvTrafficLeft").Rows.Count);
                Assert.Equal(3, C<DataGridView>(frm, "dgvTrafficRight").Rows.Count);
                Assert.Equal(150.5, Assert.Single(frm.detectors).distance);
            });
        }

        [Fact]
        public void RunListShowsOneRowPerRunWithItsFlows()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // The runs have different flow counts; the list grid has run number plus four flow
                // columns, so the shorter run leaves two empty cells.
                frm.AnalysisList.Add(new List<string> { "1200", "1200" });
                frm.AnalysisList.Add(new List<string> { "900", "900", "800", "800" });
                List<string[]> rows = null;
                Ui.Modal(() => Ui.Click(frm, "btnAnalysisList_Click", "btnAnalysisList"), dialog =>
                {
                    rows = C<DataGridView>(dialog, "dgvList").Rows.Cast<DataGridViewRow>()
                        .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
                    Ui.Call(dialog, "btnClose_Click", null, EventArgs.Empty);
                });
                Assert.Equal(2, rows.Count);
                // Empty cells read as "" because Convert.ToString turns a null value into an empty
                // string.
                Assert.Equal(new[] { "1", "1200", "1200", "", "" }, rows[0]);
                Assert.Equal(new[] { "2", "900", "900", "800", "800" }, rows[1]);
            });
        }

        [Fact]
        public void ActivationEnablesSimulationOnlyWithATrajectoryFileAndClosingDeletesTheChartImage()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                string data = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
                // Both file names come from the form's title inside the module data folder.
                string txt = Path.Combine(data, frm.Text + ".txt"), jpg = Path.Combine(data, frm.Text + ".jpg");
                ToolStripMenuItem mnu = C<ToolStripMenuItem>(main, "mnuSimulation");
                try
                {
                    File.WriteAllText(txt, "trajectory");
                    // Activation is fired by calling the handler directly; the simulation menu
                    // item follows whether the .txt file exists.
                    Ui.Call(frm, "FrmComplicatedAnalysis_Activated", frm, EventArgs.Empty);
                    Assert.True(mnu.Enabled);
                    File.Delete(txt);
                    Ui.Call(frm, "FrmComplicatedAnalysis_Activated", frm, EventArgs.Empty);
                    Assert.False(mnu.Enabled);

                    File.WriteAllText(jpg, "image");
                    // Closing the form must delete its .jpg.
                    frm.Close();
                    Assert.False(File.Exists(jpg));
                }
                finally { File.Delete(txt); File.Delete(jpg); }
            });
        }
    }
}
