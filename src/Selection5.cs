/*
 * Edits the horizontal curves of one link direction and derives the matching curves of the
 * opposite direction. A constructor stores the parent, the side and both link lengths and may
 * preload curves, which Load puts into the grid. On confirm each row is checked, stopping at the
 * first bad one with a message; each valid curve is added to this side's list, and a mirrored copy
 * with the lane position swapped and the positions measured from the far end goes to the other
 * side's list. Both parent lists are then replaced and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELVELIN
{
    /// <summary>Horizontal (flat) curves of one direction; the opposite direction gets them mirrored.</summary>
    public partial class Selection5 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only the exact name zh-TW gives Chinese text; any other culture gets English.
        /// </summary>
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        private FrmComplicatedAnalysis parent;
        private bool selectedLeft = false;
        /// <summary>Link length in km of this direction and of the opposite direction.</summary>
        private double alen, otherAlen;
        /// <summary>
        /// Starts empty, so Load adds no rows when the constructor without curves is used.
        /// </summary>
        private List<FlatCurve> flatCurves = new List<FlatCurve>();

        /// <summary>
        /// double.Parse throws on text it cannot read, so both lengths must be valid numbers in the
        /// current culture.
        /// </summary>
        public Selection5(FrmComplicatedAnalysis parent, bool selectedLeft, string alen, string otherAlen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            this.alen = double.Parse(alen);
            this.otherAlen = double.Parse(otherAlen);
            InitializeComponent();
        }
        public Selection5(FrmComplicatedAnalysis parent, bool selectedLeft, List<FlatCurve> flatCurves, string alen, string otherAlen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            // Only read here; confirming hands the parent new lists.
            this.flatCurves = flatCurves;
            this.alen = double.Parse(alen);
            this.otherAlen = double.Parse(otherAlen);
            InitializeComponent();
        }

        private void Selection5_Load(object sender, EventArgs e)
        {
            label1.Text = (userUICulture == "zh-TW" ? "節線長度：" : "Link length: ") + alen.ToString("0.00") + " km";
            foreach (FlatCurve c in flatCurves)
            {
                // The enum name is written as the cell value, so it has to match one of the combo
                // items Inside or Outside.
                dgv.Rows.Add(c.dependentLanePosition.ToString(), c.start, c.end, c.curvatureRadius, c.superelevationRate);
            }
        }

        /// <summary>Reads a numeric cell; an empty or unreadable cell gives false.</summary>
        private static bool readCell(DataGridViewRow row, int column, out double value)
        {
            // Set first because the null check can return before TryParse assigns the out value.
            value = 0;
            object o = row.Cells[column].Value;
            return o != null && double.TryParse(o.ToString(), out value);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its value is read below.
            dgv.EndEdit();
            List<FlatCurve> result = new List<FlatCurve>();
            List<FlatCurve> mirrored = new List<FlatCurve>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.IsNewRow) continue;
                // Row.Index counts from zero, so one is added for the number shown to the user.
                string rowName = userUICulture == "zh-TW" ? "第" + (row.Index + 1) + "列：" : "Row " + (row.Index + 1) + ": ";
                object position = row.Cells[0].Value;
                double start, end, radius, rate;
                if (position == null || position.ToString() == "" || !readCell(row, 1, out start) || !readCell(row, 2, out end)
                    || !readCell(row, 3, out radius) || !readCell(row, 4, out rate))
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW" ? "請輸入位置、起點、終點、曲率半徑及超高率" : "please fill in position, start, end, curvature radius and superelevation rate."));
                    return;
                }
                // With a length of 5, a row from 4 to 5.2 fails, as does a row whose start equals
                // its end.
                if (start < 0 || start >= end || end > alen)
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW"
                        ? "終點里程須大於起點里程，且不得超出節線長度 " + alen.ToString("0.00") + " 公里"
                        : "the end must be greater than the start and within the link length of " + alen.ToString("0.00") + " km."));
                    return;
                }
                if (radius <= 0)
                {
                    MessageBox.Show(rowName + (userUICulture == "zh-TW" ? "曲率半徑須大於0" : "the curvature radius must be above 0."));
                    return;
                }
                // Any text other than Inside is treated as Outside.
                DependentLanePosition side = position.ToString() == "Inside" ? DependentLanePosition.Inside : DependentLanePosition.Outside;
                result.Add(new FlatCurve(side, start, end, radius, rate));
                // The opposite direction drives the same curve backwards: its inside is our outside.
                DependentLanePosition otherSide = side == DependentLanePosition.Inside ? DependentLanePosition.Outside : DependentLanePosition.Inside;
                // Positions are measured from the other direction's far end: with otherAlen 6.0, a
                // curve from 1.2 to 2.0 becomes 4.0 to 4.8; rounding to two decimals drops
                // floating-point residue in the subtraction.
                mirrored.Add(new FlatCurve(otherSide, Math.Round(otherAlen - end, 2), Math.Round(otherAlen - start, 2), radius, rate));
            }

            // Both sides are replaced, so curves entered earlier for the opposite direction are
            // overwritten by the mirrored ones.
            if (selectedLeft)
            {
                parent.flatCurveLeft = result;
                parent.flatCurveRight = mirrored;
            }
            else
            {
                parent.flatCurveRight = result;
                parent.flatCurveLeft = mirrored;
            }
            // Reached only when every row passed; an early return leaves the dialog open and the
            // parent unchanged.
            Close();
        }
    }
}
