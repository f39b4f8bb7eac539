/*
 * Drives the analysis form the way a user would: it fills the traffic grids, clicks Run through
 * its handler, and then reads back result text boxes, the chart, the list of runs and the
 * generated HTML report. Each test gets a fresh main window and analysis from Ui.WithAnalysis. The
 * report is read from the PELVELIN module data folder, so the tests check files the form writes.
 */
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using THCSCommon;
using Xunit;

namespace PELVELIN.Tests
{
    public class RunAndReportTests
    {
        /// <summary>
        /// Gives every row of the grid the same flow in column 1 and the same six-value mix,
        /// summing to 100, in columns 2 to 7, so each run's inputs are fully determined by the
        /// flow.
        /// </summary>
        static void FillTraffic(DataGridView dgv, string flow)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.Cells[1].Value = flow;
                string[] mix = { "80", "10", "2", "5", "2", "1" };
                for (int i = 0; i < mix.Length; i++) row.Cells[i + 2].Value = mix[i];
            }
        }

        static void Run(FrmComplicatedAnalysis frm)
        {
            // Ui.Modal returns the text of every message box shown during the click, so an empty
            // list means the run raised no validation or error message.
            Assert.Empty(Ui.Modal(() => Ui.Click(frm, "btnRun_Click", "btnRun")));
        }

        static double Number(FrmComplicatedAnalysis frm, string textBox)
        {
            // Result boxes hold formatted numbers; double.Parse uses the thread's current culture,
            // which this file never changes.
            return double.Parse(Ui.Get<TextBox>(frm, textBox).Text);
        }

        [Fact]
        public void RunFillsTheResultsTheChartAndTheListOfRuns()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                string image = Path.Combine(SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN), "PELVELIN.jpg");
                // Deleting the image first makes the final File.Exists check prove that this run
                // wrote the chart image.
                File.Delete(image);
                FillTraffic(Ui.Get<DataGridView>(frm, "dgvTrafficLeft"), "600");
                Run(frm);
                Assert.Equal("600", Ui.Get<TextBox>(frm, "txtQ15e").Text);
                Assert.Equal(2 * 1629, Number(frm, "txtQmax")); // 60 kph: v1 = 67, formula_2_cap gives 1629 a lane
                double speed = Number(frm, "txtV"), vc = Number(frm, "txtVc");
                Assert.True(Number(frm, "txtVf") >= speed);
                // Volume to capacity is flow over Qmax rounded to two places: 600 / 3258 = 0.184,
                // giving 0.18.
                Assert.Equal(System.Math.Round(600.0 / 3258, 2), vc);
                Assert.StartsWith("A", Ui.Get<TextBox>(frm, "txtLos").Text);

                // A second run at 2800 must raise the ratio and lower the speed compared with the
                // 600 run.
                FillTraffic(Ui.Get<DataGridView>(frm, "dgvTrafficLeft"), "2800");
                Run(frm);
                Assert.True(Number(frm, "txtVc") > vc, "vc");
                Assert.True(Number(frm, "txtV") < speed, "speed " + speed + " " + Number(frm, "txtV"));
                // Each run appends one entry to AnalysisList and one point to chart series 0, so
                // two runs give two of each.
                Assert.Equal(2, frm.AnalysisList.Count);
                // With the second direction off, an entry holds the left flow twice.
                Assert.Equal(new[] { "2800", "2800" }, frm.AnalysisList[1]);
                Assert.Equal(2, Ui.Get<Chart>(frm, "chart1").Series[0].Points.Count);
                Assert.True(File.Exists(image), image);
            });
        }

        [Fact]
        public void RunWithTheSecondDirectionFillsItsResults()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Ui.Get<CheckBox>(frm, "chkRightTurnOn").Checked = true;
                Ui.Get<NumericUpDown>(frm, "nudNfastRight").Value = 3;
                FillTraffic(Ui.Get<DataGridView>(frm, "dgvTrafficLeft"), "900");
                FillTraffic(Ui.Get<DataGridView>(frm, "dgvTrafficRight"), "1500");
                Run(frm);
                // With the second direction on, the entry holds the left flow twice and then the
                // right flow twice.
                Assert.Equal(new[] { "900", "900", "1500", "1500" }, frm.AnalysisList[0]);
                Assert.Equal("1500", Ui.Get<TextBox>(frm, "txtQ15eRight").Text);
                Assert.Equal(3 * 1599, Number(frm, "txtQmaxRight")); // 3 lanes: formula_3_cap at v1 = 67
                // 4797 is 3 × 1599; 1500 / 4797 = 0.313, giving 0.31.
                Assert.Equal(System.Math.Round(1500.0 / 4797, 2), Number(frm, "txtVcRight"));
                Assert.True(Number(frm, "txtVfRight") >= Number(frm, "txtVRight"));
                Assert.NotEqual("", Ui.Get<TextBox>(frm, "txtLosRight").Text);
                // The second direction plots into series 1, one point for this single run.
                Assert.Single(Ui.Get<Chart>(frm, "chart1").Series[1].Points);
            });
        }

        [Fact]
        public void ReportTabWritesEveryValueIntoTheReport()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Ui.Get<TextBox>(frm, "txtPeople").Text = "Lin";
                Ui.Get<NumericUpDown>(frm, "nudAlenLeft").Value = 2.5M;
                FillTraffic(Ui.Get<DataGridView>(frm, "dgvTrafficLeft"), "700");
                Run(frm);
                TabControl tabs = Ui.Get<TabControl>(frm, "tabs");
                // Selecting the report tab makes the form write PELVELIN.htm, which is read
                // straight after.
                tabs.SelectedTab = Ui.Get<TabPage>(frm, "tabReport");
                string report = File.ReadAllText(Path.Combine(SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN), "PELVELIN.htm"));
                Assert.Contains("id=\"txtPeople\">Lin<", report);
                Assert.Contains("id=\"aAlenLeft\">2.5 km<", report);
                // The speed limit is not set here, so this checks the form's 60 kph default.
                Assert.Contains("id=\"aSpeedLimitLeft\">60 kph<", report);
                Assert.Contains("id=\"avph1\">700<", report);
                Assert.Contains("id=\"aQ15e\">700 vph<", report);
                Assert.Contains("id=\"aLos\">" + Ui.Get<TextBox>(frm, "txtLos").Text + "<", report);
                Assert.Contains("PELVELIN.jpg", report);
                // The image placeholder must be replaced by the image file name.
                Assert.DoesNotContain("【ImgFile】", report);
            });
        }

        [Fact]
        public void ReportTemplateFollowsTheSecondDirectionAndTheLanguage()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // Calls BindHtml directly so each check regenerates the report from the form's
                // current state without switching tabs.
                string Report()
                {
                    frm.BindHtml();
                    return File.ReadAllText(Path.Combine(SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN), "PELVELIN.htm"));
                }
                // With the second direction off and the default UI culture, the Chinese template
                // marks direction two as not enabled.
                Assert.Contains("<h2>方向二（本次分析未啟用）</h2>", Report());
                Ui.Get<CheckBox>(frm, "chkRightTurnOn").Checked = true;
                Assert.Contains("<h2>幾何資料</h2>", Report());
                // Only this test thread's UI culture changes, and WithAnalysis runs each test on a
                // new thread.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                Assert.Contains("<h2>Geometry</h2>", Report());
                Ui.Get<CheckBox>(frm, "chkRightTurnOn").Checked = false;
                Assert.Contains("<h2>Geometry - Direction 1</h2>", Report());
            });
        }
    }
}
