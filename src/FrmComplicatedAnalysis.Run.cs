/*
 * Drives one simulator run from the analysis form. SetTrafficGridViews shapes both traffic grids.
 * btnRun_Click then writes their rows to htss.txt in the user app path and puts the last period's
 * flow and the fast-lane capacity of each direction into text boxes. It sets N and
 * ReportingSituation and calls Change_RunEXE with one or two flows, depending on the
 * second-direction check box. A result that is not empty and has no "Error" entry is appended to
 * AnalysisList, plotted on the chart and saved as a JPEG named after the form's title.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using THCSCommon;

namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : Form
    {
        /// <summary>
        /// Compared with "zh-TW" to choose between Chinese and English text; read once, when the
        /// form object is created.
        /// </summary>
        public string userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        private int intPercent = 100;
        /// <summary>
        /// Defaults: 4 runs, 2 periods, a 600 s warm-up and a 3600 s duration.
        /// </summary>
        public Setting setting = new Setting(4, 2, 600, 3600);
        public List<Detectors> detectors = new List<Detectors>();
        /// <summary>
        /// Selection1 replaces this list with a new one on confirm instead of editing it in place,
        /// so anything still holding the old list keeps the old bays.
        /// </summary>
        public List<DependentLane> shortLanesLeft = new List<DependentLane>();
        public List<DependentLane> shortLanesRight = new List<DependentLane>();
        public List<Elevation> elevationLeft = new List<Elevation>();
        public List<Elevation> elevationRight = new List<Elevation>();
        public List<Slope> slopeLeft = new List<Slope>();
        public List<Slope> slopeRight = new List<Slope>();
        public List<FlatCurve> flatCurveLeft = new List<FlatCurve>();
        public List<FlatCurve> flatCurveRight = new List<FlatCurve>();
        public List<ReservedLane> reservedLaneLeft = new List<ReservedLane>();
        public List<ReservedLane> reservedLaneRight = new List<ReservedLane>();
        public List<ProhibitedVehicles> prohibitedVehiclesLeft = new List<ProhibitedVehicles>();
        public List<ProhibitedVehicles> prohibitedVehiclesRight = new List<ProhibitedVehicles>();
        public List<ProhibitChange> prohibitChangeLeft = new List<ProhibitChange>();
        public List<ProhibitChange> prohibitChangeRight = new List<ProhibitChange>();
        /// <summary>Exclusive motorcycle lane and second direction: 1 on, 2 off.</summary>
        public int MotorcycleLeftType = 2, MotorcycleRightType = 2, RightTurnOn = 2;
        public SlopeSelection slopeSelection = SlopeSelection.Elevation;
        /// <summary>RunEXE reads the speeds only when N is 51.</summary>
        private int N;
        /// <summary>The number of periods in the simulator's report.</summary>
        private int ReportingSituation;
        /// <summary>One entry per run: input and output flow of each direction.</summary>
        public List<List<string>> AnalysisList = new List<List<string>>();

        public FrmComplicatedAnalysis()
        {
            InitializeComponent();
        }

        /// <summary>Rebuilds both traffic grids with setting.nP rows: the warm-up, then 2, 3, ...</summary>
        public void SetTrafficGridViews()
        {
            foreach (DataGridView dgv in new[] { dgvTrafficLeft, dgvTrafficRight })
            {
                // Clearing first means any flows already typed are dropped whenever the grids are
                // rebuilt.
                dgv.Rows.Clear();
                for (int i = 0; i < setting.nP; i++)
                {
                    dgv.Rows.Add();
                    // Row 0 is labelled as the warm-up and row i shows i + 1, so with nP = 3 the
                    // first column reads warm-up, 2, 3; the (object) cast lets the conditional mix
                    // a string and an int.
                    dgv.Rows[i].Cells[0].Value = i == 0 ? (userUICulture == "zh-TW" ? "熱機時段!" : "Warm-up") : (object)(i + 1);
                }
            }
        }

        /// <summary>
        /// Runs the simulator on the traffic grids: writes htss.txt, fills the capacity and flow
        /// that RunEXE divides by, runs it and records the result in AnalysisList and the chart.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            // The header line and the record codes 610 and 611 are written exactly as given; 611
            // rows follow only when the second direction is checked.
            StringBuilder htss = new StringBuilder("5555 30\r\n");
            AppendFlowRecords(htss, "610", dgvTrafficLeft);
            if (chkRightTurnOn.Checked) AppendFlowRecords(htss, "611", dgvTrafficRight);
            // Overwrites any earlier htss.txt, so the file matches the current grids before the
            // simulator is called.
            File.WriteAllText(SysFuns.userAppPath + "\\htss.txt", htss.ToString());

            // Only the first flow column of the grid's last row is used; for example, flows of
            // 1200 and 1500 in rows 1 and 2 give "1500", and an empty cell gives "0".
            string q15e = FlowOfLastPeriod(dgvTrafficLeft);
            txtQ15e.Text = q15e;
            txtQmax.Text = Capacity(cboSpeedLimitLeft, nudNfastLeft).ToString();
            // Both values are set just before the call; ReportingSituation takes the current
            // period count truncated to int.
            N = 51;
            ReportingSituation = (int)setting.nP;
            List<string> result;
            if (chkRightTurnOn.Checked)
            {
                txtQ15eRight.Text = FlowOfLastPeriod(dgvTrafficRight);
                txtQmaxRight.Text = Capacity(cboSpeedLimitRight, nudNfastRight).ToString();
                result = Change_RunEXE(q15e, txtQ15eRight.Text);
            }
            else
            {
                result = Change_RunEXE(q15e);
            }

            // Any "Error" entry stops here, before anything is recorded, so AnalysisList and the
            // chart only gain results that passed this check.
            if (result.Count == 0 || result.Contains("Error"))
            {
                MessageBox.Show(userUICulture == "zh-TW" ? "模擬執行失敗，請確認輸入資料與模擬程式。" : "The simulation run failed. Please check the input and the simulator.");
                return;
            }
            AnalysisList.Add(result);
            // double.Parse uses the current culture, so result[0] and result[1] must be formatted
            // for it or an exception is thrown.
            chart1.Series[0].Points.AddXY(double.Parse(result[0]), double.Parse(result[1]));
            // Only a two-direction result has more than three entries, so the second series gets a
            // point only in that case.
            if (result.Count > 3) chart1.Series[1].Points.AddXY(double.Parse(result[2]), double.Parse(result[3]));
            chart1.Invalidate();
            // Rewritten after every successful run into the module data folder, under the form's
            // Text with its extension part removed.
            chart1.SaveImage(Path.Combine(SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN), Path.GetFileNameWithoutExtension(Text) + ".jpg"), ImageFormat.Jpeg);
        }

        /// <summary>One "record 1 row flow mix..." line per grid row; an empty cell is written as 0.</summary>
        private static void AppendFlowRecords(StringBuilder htss, string record, DataGridView dgv)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Each line starts with the record code, 1 and the row number counted from 1; for
                // example, the first left row begins "610 1 1".
                htss.Append(record + " 1 " + (row.Index + 1));
                // Columns 1 to 7 are written in order; column 0 holds the period label and is left
                // out.
                for (int i = 1; i <= 7; i++)
                    htss.Append(" " + (string.IsNullOrEmpty(Convert.ToString(row.Cells[i].Value)) ? "0" : row.Cells[i].Value.ToString()));
                htss.Append("\r\n");
            }
        }

        private static string FlowOfLastPeriod(DataGridView dgv)
        {
            object flow = dgv.Rows[dgv.Rows.Count - 1].Cells[1].Value;
            return string.IsNullOrEmpty(Convert.ToString(flow)) ? "0" : flow.ToString();
        }

        /// <summary>Per-lane capacity at the design speed of the speed limit, times the fast lanes.</summary>
        private double Capacity(ComboBox speedLimit, NumericUpDown fastLanes)
        {
            string v1, v2, v3;
            // getTable46 fills three strings from the selected speed limit, but only v1 is parsed
            // and used.
            getTable46(speedLimit.SelectedItem.ToString(), out v1, out v2, out v3);
            double lanes = (double)fastLanes.Value;
            // The lane count picks the per-lane formula: 2 or fewer lanes use formula_2_cap,
            // exactly 3 use formula_3_cap, and more use formula_4_cap; for example, 3 lanes with a
            // per-lane value c return 3c.
            double perLane = lanes <= 2 ? formula_2_cap(double.Parse(v1)) : (lanes == 3 ? formula_3_cap(double.Parse(v1)) : formula_4_cap(double.Parse(v1)));
            return perLane * lanes;
        }
    }
}
