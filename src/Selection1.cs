/*
 * Edits the side bays of one direction in a grid and hands them to the analysis form. On load the
 * grid is filled from the given list. On confirm each filled row is checked in turn, and the first
 * bad row stops with a message and leaves the parent's lists untouched. Only when every row passes
 * and there are at most three bays does the new list replace shortLanesLeft or shortLanesRight,
 * and Global.shortLanesChange is raised before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELVELIN
{
    /// <summary>Side bays (short lanes) of one direction of the link.</summary>
    public partial class Selection1 : System.Windows.Forms.Form
    {
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        private FrmComplicatedAnalysis parent;
        /// <summary>
        /// true writes to shortLanesLeft, false to shortLanesRight.
        /// </summary>
        private bool selectedLeft = false;
        /// <summary>Link length of this direction in km.</summary>
        private double alen;
        /// <summary>
        /// Starts empty, so the three-argument constructor opens a blank grid.
        /// </summary>
        private List<DependentLane> shortLanes = new List<DependentLane>();

        public Selection1(FrmComplicatedAnalysis parent, bool selectedLeft, string alen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            // double.Parse uses the current culture and throws on text that is not a number,
            // before the form is built.
            this.alen = double.Parse(alen);
            InitializeComponent();
        }
        public Selection1(FrmComplicatedAnalysis parent, bool selectedLeft, List<DependentLane> shortLanes, string alen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            // Only read here; confirming hands the parent a new list.
            this.shortLanes = shortLanes;
            this.alen = double.Parse(alen);
            InitializeComponent();
        }

        private void Selection1_Load(object sender, EventArgs e)
        {
            label1.Text = (userUICulture == "zh-TW" ? "節線長度：" : "Link length: ") + alen.ToString("0.00") + " km";
            foreach (DependentLane d in shortLanes)
            {
                // Cells follow the column order: position, start, end, lane count, width;
                // iSide.ToString() gives "Inside" or "Outside", which match the combo items.
                dgv.Rows.Add(d.iSide.ToString(), d.startPoint, d.endPoint, d.laneNumbers, d.laneWidth);
            }
        }

        /// <summary>Reads a numeric cell; an empty or unreadable cell gives false.</summary>
        private static bool readCell(DataGridViewRow row, int column, out double value)
        {
            value = 0;
            object o = row.Cells[column].Value;
            // Parses the cell's text, so both typed strings and the numbers placed there on load
            // are read; a null cell gives false with value 0.
            return o != null && double.TryParse(o.ToString(), out value);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited so the loop sees its value.
            dgv.EndEdit();
            List<DependentLane> result = new List<DependentLane>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // The blank entry row is skipped, so a grid with no filled rows confirms as an
                // empty list.
                if (row.IsNewRow) continue;
                string rowName = userUICulture == "zh-TW" ? "第" + (row.Index + 1) + "列：" : "Row " + (row.Index + 1) + ": ";
                object position = row.Cells[0].Value;
                double start, end, lanes, width;
                if (position == null || position.ToString() == "" || !readCell(row, 1, out start) || !readCell(row, 2, out end)
                    || !readCell(row, 3, out lanes) || !readCell(row, 4, out width))
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW" ? "請輸入位置、起點、終點、車道數及車道寬" : "please fill in position, start, end, number of lanes and lane width."));
                    return;
                }
                // For example, with a 2.50 km link, 1.20 to 2.50 passes, while 2.00 to 2.00 and
                // 1.00 to 2.60 both fail.
                if (start < 0 || start >= end || end > alen)
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW"
                        ? "終點里程須大於起點里程，且不得超出節線長度 " + alen.ToString("0.00") + " 公里"
                        : "the end must be greater than the start and within the link length of " + alen.ToString("0.00") + " km."));
                    return;
                }
                if (lanes < 1 || width <= 0)
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW" ? "車道數至少為1，車道寬須大於0" : "at least one lane and a lane width above 0 are required."));
                    return;
                }
                DependentLanePosition iSide = position.ToString() == "Inside" ? DependentLanePosition.Inside : DependentLanePosition.Outside;
                // The lane count is rounded to the nearest whole number, so a cell holding 2.0
                // gives 2.
                result.Add(new DependentLane(iSide, start, end, (int)Math.Round(lanes), width));
            }
            // LaneType only has Short1 to Short3.
            if (result.Count > 3)
            {
                MessageBox.Show(userUICulture == "zh-TW" ? "短車道最多只能設定三條" : "At most three side bays can be set.");
                return;
            }

            if (selectedLeft)
            {
                parent.shortLanesLeft = result;
            }
            else
            {
                parent.shortLanesRight = result;
            }
            // Raised only on a successful confirm; closing the form any other way leaves the
            // parent's lists and this flag as they were.
            Global.shortLanesChange = true;
            Close();
        }
    }
}
