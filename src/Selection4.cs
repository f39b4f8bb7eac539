/*
 * Edits the vertical profile of one link direction, either as elevation points or as slope
 * segments, and writes the result back to the parent analysis form. A constructor stores the
 * parent, the side and the link length and may preload one list. Load fills both grids and shows
 * only the grid of the chosen form. On confirm only that grid is read and checked row by row,
 * stopping at the first bad row with a zh-TW or English message. When every row passes, the chosen
 * side's two lists and the parent's selection mode are replaced and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELVELIN
{
    /// <summary>Slope of one direction, entered either as elevation points or as slope segments.</summary>
    public partial class Selection4 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Captured once when the form is built; only the exact name zh-TW switches labels and
        /// messages to Chinese, and any other culture gets English.
        /// </summary>
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        /// <summary>
        /// Receives the confirmed lists; nothing is written to it until every row passes.
        /// </summary>
        private FrmComplicatedAnalysis parent;

        /// <summary>
        /// Chooses whether the Left or the Right pair of parent fields is replaced on confirm.
        /// </summary>
        private bool selectedLeft = false;

        /// <summary>Link length in km.</summary>
        private double alen;

        /// <summary>
        /// Starts empty so the Load loops add no rows when a constructor supplies no list, as the
        /// string-only constructor does.
        /// </summary>
        private List<Elevation> elevations = new List<Elevation>();
        private List<Slope> slopes = new List<Slope>();

        /// <summary>True when the dialog opens on slope segments, false for elevation points.</summary>
        private bool slopeChosen = false;

        /// <summary>
        /// double.Parse uses the current culture and throws on text it cannot read, so alen must
        /// already be a valid number.
        /// </summary>
        public Selection4(FrmComplicatedAnalysis parent, bool selectedLeft, List<Elevation> elevations, string alen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            // Only read by Load to fill the grid; confirm builds new lists, so the caller's list
            // is left as it was.
            this.elevations = elevations;
            this.alen = double.Parse(alen);
            InitializeComponent();
        }

        public Selection4(FrmComplicatedAnalysis parent, bool selectedLeft, List<Slope> slopes, string alen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            this.slopes = slopes;
            this.slopeChosen = true;
            this.alen = double.Parse(alen);
            InitializeComponent();
        }

        /// <summary>
        /// Opens with both grids empty and with elevation points chosen.
        /// </summary>
        public Selection4(FrmComplicatedAnalysis parent, bool selectedLeft, string alen)
        {
            this.parent = parent;
            this.selectedLeft = selectedLeft;
            this.alen = double.Parse(alen);
            InitializeComponent();
        }

        private void Selection4_Load(object sender, EventArgs e)
        {
            // The length is shown with two decimals, e.g. 12.345 becomes 12.35 km.
            lblLength.Text = (userUICulture == "zh-TW" ? "節線長度: " : "Link length: ") + alen.ToString("0.00") + " km";
            foreach (Elevation el in elevations) dgvElevation.Rows.Add(el.start, el.elevation);
            foreach (Slope s in slopes) dgvSlope.Rows.Add(s.start, s.end, s.slope);
            // Exactly one radio ends up checked, matching the form of the list that was passed in.
            rdoSlope.Checked = slopeChosen;
            rdoElevation.Checked = !slopeChosen;
            // Called directly so the grids match the radios even when setting Checked raises no
            // change event.
            ShowChosenGrid();
        }

        /// <summary>
        /// Rebuilds both grids from the radio states, so the result is the same whichever radio
        /// raised the event.
        /// </summary>
        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            ShowChosenGrid();
        }

        /// <summary>Only the grid of the chosen form can be seen and edited.</summary>
        private void ShowChosenGrid()
        {
            // The chained assignment sets Visible first, then gives Enabled the same value.
            dgvElevation.Enabled = dgvElevation.Visible = rdoElevation.Checked;
            dgvSlope.Enabled = dgvSlope.Visible = rdoSlope.Checked;
        }

        /// <summary>The number in a cell, or null when the cell is empty or not a number.</summary>
        private static double? CellValue(DataGridViewCell cell)
        {
            double d;
            // A never-edited cell has a null Value, and text such as abc fails TryParse; both give
            // null, while 2.5 gives 2.5.
            if (cell.Value != null && double.TryParse(cell.Value.ToString(), out d)) return d;
            return null;
        }

        /// <summary>點「確定」之後檢查並存回主畫面</summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Commits any cell still being typed in, so its value is seen by the checks below.
            dgvElevation.EndEdit();
            dgvSlope.EndEdit();
            List<Elevation> newElevations = new List<Elevation>();
            List<Slope> newSlopes = new List<Slope>();
            // Counts only real rows, so the number in a message matches the row the user sees; the
            // new-row placeholder is skipped.
            int rowNo = 0;

            if (rdoElevation.Checked)
            {
                foreach (DataGridViewRow row in dgvElevation.Rows)
                {
                    if (row.IsNewRow) continue;
                    rowNo++;
                    double? start = CellValue(row.Cells[0]);
                    double? elevation = CellValue(row.Cells[1]);
                    if (start == null || elevation == null)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 請輸入起點里程與高程" : "Row " + rowNo + ": please enter both the start and the elevation.");
                        return;
                    }
                    if (start < 0 || start > alen)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 起點里程超出節線長度" : "Row " + rowNo + ": the start must be within 0 and the link length (" + alen.ToString("0.00") + " km).");
                        return;
                    }
                    // Starts must rise strictly: 0, 1.5, 3 passes, while a repeated 1.5 is
                    // rejected at the second row.
                    if (newElevations.Count > 0 && start <= newElevations[newElevations.Count - 1].start)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 起點里程須大於上一列" : "Row " + rowNo + ": the start must be greater than the start of the row above.");
                        return;
                    }
                    newElevations.Add(new Elevation(start.Value, elevation.Value));
                }
            }
            else
            {
                foreach (DataGridViewRow row in dgvSlope.Rows)
                {
                    if (row.IsNewRow) continue;
                    rowNo++;
                    double? start = CellValue(row.Cells[0]);
                    double? end = CellValue(row.Cells[1]);
                    double? slope = CellValue(row.Cells[2]);
                    if (start == null || end == null || slope == null)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 請輸入起點、終點里程與坡度" : "Row " + rowNo + ": please enter the start, the end and the slope.");
                        return;
                    }
                    // Together with the start-before-end check this keeps the whole segment inside
                    // 0 to alen.
                    if (start < 0 || end > alen)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 起點或終點里程超出節線長度" : "Row " + rowNo + ": the start and the end must be within 0 and the link length (" + alen.ToString("0.00") + " km).");
                        return;
                    }
                    if (start >= end)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 終點里程須大於起點里程" : "Row " + rowNo + ": the end must be greater than the start.");
                        return;
                    }
                    // Touching segments pass (previous end 2.0, next start 2.0) and gaps pass, but
                    // a start of 1.9 after an end of 2.0 is rejected.
                    if (newSlopes.Count > 0 && start < newSlopes[newSlopes.Count - 1].end)
                    {
                        MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 坡度路段須依序輸入且不得重疊" : "Row " + rowNo + ": segments must be in ascending order and must not overlap the row above.");
                        return;
                    }
                    newSlopes.Add(new Slope(start.Value, end.Value, slope.Value));
                }
            }

            // The list not chosen is emptied, since the saved file keeps only one of the two.
            if (selectedLeft)
            {
                parent.elevationLeft = newElevations;
                parent.slopeLeft = newSlopes;
            }
            else
            {
                parent.elevationRight = newElevations;
                parent.slopeRight = newSlopes;
            }
            // One parent field for both sides, so it holds the choice of whichever side was
            // confirmed last.
            parent.slopeSelection = rdoElevation.Checked ? SlopeSelection.Elevation : SlopeSelection.Slope;
            Close();
        }
    }
}
