/*
 * Code-behind for the analysis form. It maps stored strings to lane, control-way and vehicle
 * enums, and builds XML elements for saved data. It checks each edit to the left and right traffic
 * grids, keeps the left and right length spinners equal while deriving the warm-up and duration
 * values stored in setting, and shows or hides the right-hand half of the layout, resetting its
 * data when hidden. When the form is activated, the MDI parent's simulation functions are enabled
 * only if a trajectory text file named after the form title exists. On close, the matching image
 * file is deleted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using THCSCommon;

namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : Form
    {
        /// <summary>
        /// The match is exact and case-sensitive, and there is no error path: any other string,
        /// including "lane1", an empty string or null, falls through to Short3.
        /// </summary>
        private LaneType getLaneType(string input)
        {
            if (input == "MotorcycleShort")
                return LaneType.MotorcycleShort;
            else if (input == "Lane1")
                return LaneType.Lane1;
            else if (input == "Lane2")
                return LaneType.Lane2;
            else if (input == "Lane3")
                return LaneType.Lane3;
            else if (input == "Lane4")
                return LaneType.Lane4;
            else if (input == "Lane5")
                return LaneType.Lane5;
            else if (input == "Lane6")
                return LaneType.Lane6;
            else if (input == "Short1")
                return LaneType.Short1;
            else if (input == "Short2")
                return LaneType.Short2;
            else
                return LaneType.Short3;
        }

        /// <summary>
        /// Only "A", "B" and "C" map to their own values. Everything else, including lowercase
        /// letters, becomes D.
        /// </summary>
        private ControlWay getControlWay(string input)
        {
            if (input == "A")
                return ControlWay.A;
            else if (input == "B")
                return ControlWay.B;
            else if (input == "C")
                return ControlWay.C;
            else
                return ControlWay.D;
        }

        /// <summary>
        /// Any name not listed here, including a mismatched case, maps to CarType.NA instead of
        /// throwing.
        /// </summary>
        private CarType getCarType(string input)
        {
            if (input == "SmallCar")
                return CarType.SmallCar;
            else if (input == "Motorcycle")
                return CarType.Motorcycle;
            else if (input == "Bus")
                return CarType.Bus;
            else if (input == "Truck")
                return CarType.Truck;
            else if (input == "SemiTrailer")
                return CarType.SemiTrailer;
            else if (input == "Trailer")
                return CarType.Trailer;
            else
                return CarType.NA;
        }

        #region Set Xml Node

        /// <summary>
        /// Creates an element with an empty namespace URI, adds it as the last child of PreNode,
        /// and returns it so callers can nest further children under it. NodeContent must not be
        /// null, because its Length is read; an empty string yields an element with no text child.
        /// </summary>
        private XmlNode AddXmlNode(XmlDocument xmlDoc, XmlNode PreNode, string NodeName, string NodeContent)
        {
            XmlNode Node;
            Node = xmlDoc.CreateNode(XmlNodeType.Element, NodeName, "");
            if (NodeContent.Length > 0)
            {
                XmlText Text = xmlDoc.CreateTextNode(NodeContent);
                Node.AppendChild(Text);
            }
            PreNode.AppendChild(Node);
            return Node;
        }

        /// <summary>
        /// Works like the overload above, but the attribute is attached before any text is added.
        /// An empty AttributeName skips the attribute, while AttributeContent is used as given.
        /// </summary>
        private XmlNode AddXmlNode(XmlDocument xmlDoc, XmlNode PreNode, string NodeName, string NodeContent, string AttributeName, string AttributeContent)

        {
            XmlNode Node;
            Node = xmlDoc.CreateNode(XmlNodeType.Element, NodeName, "");
            if (AttributeName.Length > 0)
            {
                XmlAttribute Attribute = xmlDoc.CreateAttribute(AttributeName);
                Attribute.Value = AttributeContent;
                Node.Attributes.Append(Attribute);
            }
            if (NodeContent.Length > 0)
            {
                XmlText Text = xmlDoc.CreateTextNode(NodeContent);
                Node.AppendChild(Text);
            }
            PreNode.AppendChild(Node);
            return Node;
        }

        #endregion Set Xml Node

        #region Setting Data Validation

        /// <summary>
        /// Column 0 holds the row label and is not checked. Column 1 is the flow and must lie in
        /// 1..9999, and columns 2 to 7 are vehicle-type percentages in 0..100. For example, 0 or
        /// 10000 in column 1 is rejected, 9999 is accepted, and 101 in any percentage column is
        /// rejected.
        /// </summary>
        private void dgvTrafficLeft_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Clears the row error first so a message from an earlier edit does not linger once
            // the new value passes.
            dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
            if (e.ColumnIndex == 1)
            {
                //主線流率

                double result = 0;
                // Only text that parses as a number and falls outside the range is cancelled here;
                // text that does not parse passes this check unchanged.
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 1 || (result > 9999))))
                {
                    // Setting Cancel keeps the edit open in this cell, so the user must correct
                    // the value before leaving it.
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "流率欄位為正整數，值域1~9999，請重新輸入。" : "Flow of each nodes need to be a positive integer between 1 to 9999.";
                    MessageBox.Show(language);
                    // The columns are mutually exclusive, so returning here only skips checks that
                    // could not match anyway.
                    return;
                }
            }

            if (e.ColumnIndex == 2)
            {
                //小汽車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 3)
            {
                //小客車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 4)
            {
                //大客車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 5)
            {
                //大貨車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 6)
            {
                //拖車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 7)
            {
                //聯結車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficLeft.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
        }

        /// <summary>
        /// Mirror of the left grid's handler, with the same columns and ranges, applied to the
        /// right grid.
        /// </summary>
        private void dgvTrafficRight_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Clears any earlier row error before the new value is judged.
            dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
            if (e.ColumnIndex == 1)
            {
                //主線流率

                double result = 0;
                // As on the left, only a value that parses and lies outside 1..9999 cancels the
                // edit.
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 1 || (result > 9999))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "流率欄位為正整數，值域1~9999，請重新輸入。" : "Flow of each nodes need to be a positive integer between 1 to 9999.";
                    MessageBox.Show(language);
                    return;
                }
            }

            if (e.ColumnIndex == 2)
            {
                //小汽車

                double result = 0;
                // Percentage columns 2 to 7 all use the same 0..100 bound; each block differs only
                // in its column index.
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 3)
            {
                //小客車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 4)
            {
                //大客車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 5)
            {
                //大貨車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 6)
            {
                //拖車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
            if (e.ColumnIndex == 7)
            {
                //聯結車

                double result = 0;
                if (Double.TryParse(e.FormattedValue.ToString(), out result) && ((result < 0 || (result > 100))))
                {
                    e.Cancel = true;
                    dgvTrafficRight.Rows[e.RowIndex].ErrorText = "";
                    string language = (this.userUICulture == "zh-TW") ? "節點的車種比例欄位為0或正整數，值域0~100，請重新輸入。" : "Node setting error: % of every vehicle type must be a nonnegative integer.";
                    MessageBox.Show(language);
                    return;
                }
            }
        }

        #endregion Setting Data Validation

        #region Events

        /// <summary>
        /// Derives the warm-up time from the length: ceil(length / 40 * 3600), floored at 600. For
        /// example, a length of 5 gives 450 and is raised to 600, while a length of 10 gives 900.
        /// The duration is always set to 3600.
        /// </summary>
        private void nudAlenLeft_ValueChanged(object sender, EventArgs e)
        {
            // Formatting with "0.00" and parsing back rounds the decimal value to two places
            // before the double arithmetic. Both steps use the current culture, so the round trip
            // stays consistent.
            int tempWarm = (int)(Math.Ceiling(double.Parse(nudAlenLeft.Value.ToString("0.00")) / 40 * 60 * 60));
            if (tempWarm < 600)
            {
                tempWarm = 600;
            }
            int tempDur = 1 * 60 * 60;
            setting.warm = tempWarm;
            setting.dur = tempDur;
            // Copying the value across fires the right spinner's handler, which finds the two
            // values equal and stops, so the update does not bounce back and forth.
            if (nudAlenRight.Value != nudAlenLeft.Value)
            {
                nudAlenRight.Value = nudAlenLeft.Value;
            }
            // Any advanced setting already entered for the left side may no longer match the new
            // length, so the user is warned to review it. Nothing is cleared here.
            if (shortLanesLeft.Count != 0 || reservedLaneLeft.Count != 0 || slopeLeft.Count != 0 || flatCurveLeft.Count != 0)
            {
                string language = (this.userUICulture == "zh-TW") ? "請使用者重新確認進階設定參數!" : "Because of data re-entering, please check the advance setting.";
                MessageBox.Show(language);
            }
        }

        /// <summary>
        /// A change on the right is pushed to the left spinner, whose handler then recomputes the
        /// warm-up and duration values. Either spinner therefore updates setting.
        /// </summary>
        private void nudAlenRight_ValueChanged(object sender, EventArgs e)
        {
            // The equality check ends the chain when the left handler copies its value back.
            if (nudAlenRight.Value != nudAlenLeft.Value)
            {
                nudAlenLeft.Value = nudAlenRight.Value;
            }
        }

        private void btnAnalysisList_Click(object sender, EventArgs e)
        {
            // The dialog receives this form and AnalysisList, and is shown modally.
            FrmShowAnalysisList frmSAL = new FrmShowAnalysisList(this, AnalysisList);
            frmSAL.ShowDialog();
        }

        /// <summary>
        /// Runs each time the form gains focus, so the parent's simulation controls follow
        /// whichever child window is active.
        /// </summary>
        private void FrmComplicatedAnalysis_Activated(object sender, EventArgs e)
        {
            // The file key is the form title without its extension, for example "Case1.xml" gives
            // "Case1".
            string fileName = Path.GetFileNameWithoutExtension(this.Text);
            string pathTrajectoryRaw = SysFuns.userAppPath + "\\Data\\PELVELIN\\" + fileName + ".txt";
            // Assumes the form is an MDI child of frmMain. With no MDI parent the cast yields
            // null, and the following call throws.
            frmMain frmM = (frmMain)this.MdiParent;

            if (File.Exists(pathTrajectoryRaw))
            {
                frmM.SimFunEnable(true, fileName);
            }
            else
            {
                frmM.SimFunEnable(false, fileName);
            }
        }

        /// <summary>
        /// RightTurnOn is 1 when checked and 2 when unchecked. Layout heights are scaled by
        /// intPercent with integer division, so at 125, 254 becomes 317.
        /// </summary>
        private void chkRightTurnOn_CheckedChanged(object sender, EventArgs e)
        {
            RightTurnOn = chkRightTurnOn.Checked ? 1 : 2;
            if (chkRightTurnOn.Checked)
            {
                grpRight.Enabled = true;
                chkMotorcycleRight.BackColor = Color.Transparent;
                btnSelection1Right.BackColor = Color.Transparent;
                btnSelection4Right.BackColor = Color.Transparent;
                btnSelection5Right.BackColor = Color.Transparent;
                btnSelection3Right.BackColor = Color.Transparent;
                btnSelection6Right.BackColor = Color.Transparent;
                lblTrafficRight.Visible = true;
                dgvTrafficRight.Visible = true;
                grpResultRight.Visible = true;
                grpCarLaneRatio.Height = 254 * intPercent / 100;
                grpResult.Height = 603 * intPercent / 100;
                panelTraffic.Height = 680 * intPercent / 100;
                // Series index 1 is shown only while the right-hand side is active.
                chart1.Series[1].Enabled = true;
            }
            else
            {
                // Turning the right-hand side off greys out its controls, hides its grid and
                // results, and shrinks the layout to the one-sided heights.
                grpRight.Enabled = false;
                chkMotorcycleRight.BackColor = System.Drawing.Color.WhiteSmoke;
                btnSelection1Right.BackColor = System.Drawing.Color.WhiteSmoke;
                btnSelection4Right.BackColor = System.Drawing.Color.WhiteSmoke;
                btnSelection5Right.BackColor = System.Drawing.Color.WhiteSmoke;
                btnSelection3Right.BackColor = System.Drawing.Color.WhiteSmoke;
                btnSelection6Right.BackColor = System.Drawing.Color.WhiteSmoke;
                lblTrafficRight.Visible = false;
                dgvTrafficRight.Visible = false;
                grpResultRight.Visible = false;
                grpCarLaneRatio.Height = 135 * intPercent / 100;
                grpResult.Height = 450 * intPercent / 100;
                panelTraffic.Height = 558 * intPercent / 100;
                chart1.Series[1].Enabled = false;

                #region Set the default values

                // Restores the right-hand inputs to fixed defaults, so re-enabling the side starts
                // from a known state instead of the values entered before.
                this.nudNfastRight.Value = 2;
                this.nudWidRight.Value = 3.5M;
                this.chkMotorcycleRight.Checked = false;
                this.nudW2Right.Value = 0;
                this.nudShrRight.Value = 2.5M;
                this.nudShlRight.Value = 2.5M;
                this.cboSpeedLimitRight.SelectedIndex = 0;
                // Clears the right-hand advanced-setting lists so they cannot carry into the
                // analysis while the side is off.
                shortLanesRight.Clear();
                reservedLaneRight.Clear();
                elevationRight.Clear();
                slopeRight.Clear();
                flatCurveRight.Clear();
                prohibitedVehiclesRight.Clear();
                prohibitChangeRight.Clear();

                #endregion Set the default values

                #region Reset Grid Control

                // Rebuilds the grid with one row per period in setting.nP. Row 0 is labelled as
                // the warm-up period, and the others are numbered from 2, the row index plus one.
                dgvTrafficRight.Rows.Clear();

                for (int i = 0; i < setting.nP; i++)
                {
                    dgvTrafficRight.Rows.Add();
                    if (i == 0)
                    {
                        dgvTrafficRight.Rows[i].Cells[0].Value = (this.userUICulture == "zh-TW") ? "熱機時段!" : "Warm-up";
                    }
                    else
                    {
                        dgvTrafficRight.Rows[i].Cells[0].Value = i + 1;
                    }
                }

                #endregion Reset Grid Control
            }
        }

        /// <summary>
        /// The image's base name is taken from the form title, in the same way as the trajectory
        /// file in the Activated handler. File.Delete does not raise an error when the file is
        /// already absent.
        /// </summary>
        private void FrmComplicatedAnalysis_FormClosed(object sender, FormClosedEventArgs e)
        {
            string fileName = Path.GetFileNameWithoutExtension(this.Text);
            File.Delete(SysFuns.userAppPath + "\\Data\\PELVELIN\\" + fileName + ".jpg");
        }

        #endregion Events

        /// <summary>
        /// Standard dispose pattern: the components container is disposed only on an explicit
        /// dispose, not during finalization, and the base Form always runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
