/*
 * Fills an HTML report template with this form's inputs, traffic figures and results, saves it in
 * the module data folder and shows it in the embedded browser. It also prepares the form when it
 * loads and handles buttons that open editing dialogs for each direction. BindHtml picks a
 * template from the UI culture and chkRightTurnOn, then inserts each value directly after an
 * `id="...">` marker, so the text becomes the element's content. On load, the form height is
 * scaled to the screen DPI, and the form either reads an existing file named by the title or sets
 * defaults for a new analysis. The Left and Right buttons share the same click handlers, which
 * tell the directions apart by the sender's Name and pass that direction's stored lists to the
 * dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using THCSCommon;

namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : Form
    {
        /// <summary>
        /// Builds the report in one pass: read the template, insert every value, write the result
        /// into the module data folder under the analysis name, then navigate htmlbrowser to the
        /// saved file. Each insertion searches the whole string again with IndexOf, so only the
        /// first occurrence of a marker receives a value. Every marker used below is expected to be
        /// present in both templates.
        /// </summary>
        public void BindHtml()
        {
            // The wait cursor stays until the report has been written and navigation has started.
            Cursor = Cursors.WaitCursor;
            frmMain myParent = (frmMain)MdiParent;
            // When the title is an existing file path, the report is named after that file without
            // its extension; for example, a title ending in "Route1.xyz" gives "Route1". Otherwise
            // the title itself is used, which is "PELVELIN" for a new analysis.
            string strTestFile = File.Exists(Text) ? Path.GetFileNameWithoutExtension(Text) : Text;

            string path = SysFuns.appPath;
            // This is an exact match on the name "en", so a culture such as "en-US" selects the
            // template without the _en suffix. The later unit choices use the userUICulture field,
            // not this thread culture.
            if (Thread.CurrentThread.CurrentUICulture.Name == "en")
            {
                // Whether chkRightTurnOn is checked decides between the CATemp and CASTemp
                // templates, and each template defines its own set of markers.
                if (chkRightTurnOn.Checked == true)
                    path += "\\Temp\\PELVELIN\\CATemp_en.htm";
                else
                    path += "\\Temp\\PELVELIN\\CASTemp_en.htm";
            }
            else
            {
                if (chkRightTurnOn.Checked == true)
                    path += "\\Temp\\PELVELIN\\CATemp.htm";
                else
                    path += "\\Temp\\PELVELIN\\CASTemp.htm";
            }
            // Encoding.Default is also used when writing the report, so the saved file keeps the
            // template's encoding.
            StreamReader sw = new StreamReader(path, Encoding.Default);
            string sTemp = sw.ReadToEnd();
            sw.Close();

            // The marker includes the closing '>' of the opening tag, so the value lands just
            // inside the element. For example, `<td id="txtPeople"></td>` with the value "ABC"
            // becomes `<td id="txtPeople">ABC</td>`.
            string tempStr = @"id=""txtPeople"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtPeople.Text);
            tempStr = @"id=""txtCompany"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtCompany.Text);
            tempStr = @"id=""txtBoss"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtBoss.Text);
            tempStr = @"id=""txtPeriod"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtPeriod.Text);
            tempStr = @"id=""txtProject"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtProject.Text);
            tempStr = @"id=""txtPath"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtPath.Text);
            tempStr = @"id=""txtStoE"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtStoE.Text);
            tempStr = @"id=""dtpDate"">";
            // dtpDate.Text is the date picker's displayed text, so its format follows the picker's
            // settings.
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, dtpDate.Text);
            tempStr = @"id=""txtAnalysisYear"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtAnalysisYear.Text);
            #region Left
            // A userUICulture of "zh-TW" selects Chinese unit suffixes; every other culture gets
            // the English units used throughout this method (km, m, kph, vph).
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aAlenLeft"">";
                // NumericUpDown.Value is a decimal, and ToString formats it with the current
                // culture; for example, 1.50 gives "1.50 km".
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudAlenLeft.Value.ToString() + " km");
            }
            else
            {
                tempStr = @"id=""aAlenLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudAlenLeft.Value.ToString() + " 公里");
            }
            tempStr = @"id=""aMotorcycleLeft"">";
            string temp = "";
            // The motorcycle checkbox is reported as a single mark: "O" when checked, "X" when
            // not.
            if (chkMotorcycleLeft.Checked == true)
                temp = "O";
            else
                temp = "X";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temp);

            tempStr = @"id=""aNfastLeft"">";
            // The lane count is written without a unit in both cultures.
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudNfastLeft.Value.ToString());

            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aWidLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudWidLeft.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aWidLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudWidLeft.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aW2Left"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudW2Left.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aW2Left"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudW2Left.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aShrLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShrLeft.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aShrLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShrLeft.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aShlLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShlLeft.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aShlLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShlLeft.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aSpeedLimitLeft"">";
                // The combo box's selected item text is written as the speed limit. For a new
                // analysis, Load selects index 3 in both combo boxes, so an item is available
                // here.
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, cboSpeedLimitLeft.SelectedItem.ToString() + " kph");
            }
            else
            {
                tempStr = @"id=""aSpeedLimitLeft"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, cboSpeedLimitLeft.SelectedItem.ToString() + " 公里/小時");
            }
            #endregion
            #region right
            // The second direction repeats the Left block with the Right controls and the markers
            // ending in "Right", in the same order.
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aAlenRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudAlenRight.Value.ToString() + " km");
            }
            else
            {
                tempStr = @"id=""aAlenRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudAlenRight.Value.ToString() + " 公里");
            }
            tempStr = @"id=""aMotorcycleRight"">";
            string tempRight = "";
            if (chkMotorcycleRight.Checked == true)
                tempRight = "O";
            else
                tempRight = "X";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempRight);

            tempStr = @"id=""aNfastRight"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudNfastRight.Value.ToString());

            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aWidRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudWidRight.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aWidRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudWidRight.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aW2Right"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudW2Right.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aW2Right"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudW2Right.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aShrRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShrRight.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aShrRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShrRight.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aShlRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShlRight.Value.ToString() + " m");
            }
            else
            {
                tempStr = @"id=""aShlRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, nudShlRight.Value.ToString() + " 公尺");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aSpeedLimitRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, cboSpeedLimitRight.SelectedItem.ToString() + " kph");
            }
            else
            {
                tempStr = @"id=""aSpeedLimitRight"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, cboSpeedLimitRight.SelectedItem.ToString() + " 公里/小時");
            }
            #endregion
            #region datagridview
            // Only the last row of each traffic grid is written. Cells 1 to 7 map in order to vph,
            // small car, motorcycle, tour, truck, semi-trailer and trailer rates; cell 0 is not
            // used. A null cell leaves its marker empty.
            if (dgvTrafficLeft.Rows.Count > 0)
            {
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[1].Value != null)
                {
                    // Each cell is parsed to a double and formatted again, so its text is
                    // normalised; for example, "0.50" becomes "0.5". A non-numeric cell makes
                    // double.Parse throw and stops the report.
                    double tempVPH1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[1].Value.ToString());
                    tempStr = @"id=""avph1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempVPH1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[2].Value != null)
                {
                    double tempsmallCarRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[2].Value.ToString());
                    tempStr = @"id=""asmallCarRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempsmallCarRate1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[3].Value !=null)
                {
                    double tempmotorcycleRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[3].Value.ToString());
                    tempStr = @"id=""amotorcycleRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempmotorcycleRate1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[4].Value != null)
                {
                    double temptourRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[4].Value.ToString());
                    tempStr = @"id=""atourRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptourRate1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[5].Value != null)
                {
                    double temptruckRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[5].Value.ToString());
                    tempStr = @"id=""atruckRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptruckRate1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[6].Value != null)
                {
                    double tempsemiTrailerRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[6].Value.ToString());
                    tempStr = @"id=""asemiTrailerRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempsemiTrailerRate1.ToString());
                }
                if (dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[7].Value != null)
                {
                    double temptrailerRate1 = double.Parse(dgvTrafficLeft.Rows[dgvTrafficLeft.Rows.Count - 1].Cells[7].Value.ToString());
                    tempStr = @"id=""atrailerRate1"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptrailerRate1.ToString());
                }
            }
            // The second direction's traffic grid, filled the same way as dgvTrafficLeft, but into the
            // markers ending in 2.
            if (dgvTrafficRight.Rows.Count > 0)
            {
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[1].Value != null)
                {
                    double tempVPH2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[1].Value.ToString());
                    tempStr = @"id=""avph2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempVPH2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[2].Value != null)
                {
                    double tempsmallCarRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[2].Value.ToString());
                    tempStr = @"id=""asmallCarRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempsmallCarRate2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[3].Value != null)
                {
                    double tempmotorcycleRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[3].Value.ToString());
                    tempStr = @"id=""amotorcycleRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempmotorcycleRate2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[4].Value != null)
                {
                    double temptourRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[4].Value.ToString());
                    tempStr = @"id=""atourRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptourRate2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[5].Value != null)
                {
                    double temptruckRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[5].Value.ToString());
                    tempStr = @"id=""atruckRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptruckRate2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[6].Value != null)
                {
                    double tempsemiTrailerRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[6].Value.ToString());
                    tempStr = @"id=""asemiTrailerRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, tempsemiTrailerRate2.ToString());
                }
                if (dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[7].Value != null)
                {
                    double temptrailerRate2 = double.Parse(dgvTrafficRight.Rows[dgvTrafficRight.Rows.Count - 1].Cells[7].Value.ToString());
                    tempStr = @"id=""atrailerRate2"">";
                    sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, temptrailerRate2.ToString());
                }
            }
            #endregion
            #region image
            // The image is looked for in the module data folder under the title's file name plus
            // ".jpg". Replace fills every 【ImgFile】 placeholder. When no image exists, the
            // placeholder text stays in the report.
            string strPath = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
            string strFileNameWoExt = Path.GetFileNameWithoutExtension(Text);
            if (File.Exists(strPath + "\\" + strFileNameWoExt + ".jpg"))
            {
                tempStr = "【ImgFile】";
                sTemp = sTemp.Replace(tempStr, strPath + "\\" + strFileNameWoExt + ".jpg");
            }
            #endregion
            #region Results
            // The first results block writes the txtVf, txtV, txtQmax, txtU and txtQ15e boxes into
            // the markers with matching names, with speeds in kph and flows in vph.
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aVf"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVf.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aVf"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVf.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aV"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtV.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aV"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtV.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aQmax"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQmax.Text + " vph");
            }
            else
            {
                tempStr = @"id=""aQmax"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQmax.Text + " 車輛數/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aU"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtU.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aU"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtU.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aQ15e"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQ15e.Text + " vph");
            }
            else
            {
                tempStr = @"id=""aQ15e"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQ15e.Text + " 車輛數/小時");
            }
            // Level of service and v/c are written without units.
            tempStr = @"id=""aLos"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtLos.Text);
            tempStr = @"id=""aVc"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVc.Text);
            // The Right result boxes go into the aBox markers, not into names that match them:
            // aBox3 gets Vf, aBox5 V, aBox7 Qmax, aBox4 U and aBox9 Q15e. The template has to keep
            // these ids in this pairing.
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aBox3"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVfRight.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aBox3"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVfRight.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aBox5"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVRight.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aBox5"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVRight.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aBox7"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQmaxRight.Text + " vph");
            }
            else
            {
                tempStr = @"id=""aBox7"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQmaxRight.Text + " 車輛數/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aBox4"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtURight.Text + " kph");
            }
            else
            {
                tempStr = @"id=""aBox4"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtURight.Text + " 公里/小時");
            }
            if (userUICulture != "zh-TW")
            {
                tempStr = @"id=""aBox9"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQ15eRight.Text + " vph");
            }
            else
            {
                tempStr = @"id=""aBox9"">";
                sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtQ15eRight.Text + " 車輛數/小時");
            }


            // aBox2 receives the Right level of service and aBox8 the Right v/c, both without
            // units.
            tempStr = @"id=""aBox2"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtLosRight.Text);
            tempStr = @"id=""aBox8"">";
            sTemp = sTemp.Insert(sTemp.IndexOf(tempStr) + tempStr.Length, txtVcRight.Text);
            #endregion
            // The report goes into the same module data folder that the image was looked for in.
            // The folder is created when it is absent.
            path = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }
            // An existing report with the same name is overwritten, because the writer below is
            // opened with append set to false.
            path = path + "\\" + strTestFile + ".htm";

            StreamWriter sw1 = new StreamWriter(path, false, Encoding.Default);
            sw1.Write(sTemp);
            sw1.Flush();
            sw1.Close();

            // The browser loads the saved file through a file URI, so the report shown always
            // matches what is on disk.
            htmlbrowser.Navigate(new System.Uri(path));

            Cursor = Cursors.Default;
        }

        #region Buttons
        #region change shoulder
        /// <summary>
        /// While chkRightTurnOn is unchecked, the Right shoulder follows every change to the Left
        /// shoulder. When it is checked, the two values can differ.
        /// </summary>
        private void nudShlLeft_ValueChanged(object sender, EventArgs e)
        {
            if (chkRightTurnOn.Checked == false)
                nudShlRight.Value = nudShlLeft.Value;
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs once when the form opens. It scales the height for DPI, loads or initialises the
        /// analysis, and then enables X-axis zooming on the chart in both cases.
        /// </summary>
        private void FrmComplicatedAnalysis_Load(object sender, EventArgs e)
        {
            #region dpi
            float dpiX, dpiY;
            // A Graphics object is created only to read the screen DPI and is disposed straight
            // away.
            Graphics graphics = this.CreateGraphics();
            dpiX = graphics.DpiX;
            dpiY = graphics.DpiY;
            graphics.Dispose();
            // Only 96 and 120 DPI are recognised: 96 gives 100 and 120 gives 125, while any other
            // value gives 150 (both 144 and 192 map to 150). The other size adjustments use
            // intPercent as well.
            intPercent = (dpiX == 96) ? 100 : ((dpiX == 120) ? 125 : 150);

            // Integer arithmetic truncates the result; for example, a height of 601 at 125 percent
            // becomes 751.
            Height = Height * intPercent / 100;
            #endregion
            tabs.SelectedTab = tabAnalysis;

            // When the title names an existing file, the saved analysis is read from it. Otherwise
            // the form starts a new analysis with defaults.
            if (File.Exists(Text))
            {
                #region 開啟已有檔案
                ReadPELVELINFiles(Text);
                #endregion
            }
            else
            {
                #region 新增檔案
                // A new analysis gets the title "PELVELIN". Because no file with that name exists,
                // BindHtml later uses "PELVELIN" as the report name.
                Text = "PELVELIN";
                // A new analysis gets a Setting object with these default arguments, so
                // btnSimulationSetting_Click opens the dialog with this object instead of the
                // parameterless form.
                setting = new Setting(4, 2, 600, 3600);
                SetTrafficGridViews();
                // Panel heights are scaled the same way as the form height; at 125 percent, 135
                // becomes 168 after truncation.
                grpCarLaneRatio.Height = 135 * intPercent / 100;
                grpResult.Height = 450 * intPercent / 100;
                panelTraffic.Height = 558 * intPercent / 100;
                // The chart's second series is hidden for a new analysis.
                chart1.Series[1].Enabled = false;

                // A new analysis gives these Right-direction controls a WhiteSmoke background.
                chkMotorcycleRight.BackColor = Color.WhiteSmoke;
                btnSelection1Right.BackColor = Color.WhiteSmoke;
                btnSelection4Right.BackColor = Color.WhiteSmoke;
                btnSelection5Right.BackColor = Color.WhiteSmoke;
                btnSelection3Right.BackColor = Color.WhiteSmoke;
                btnSelection6Right.BackColor = Color.WhiteSmoke;
                // Index 3 is the fourth item in each speed limit list. BindHtml later reads
                // SelectedItem from these combo boxes.
                cboSpeedLimitLeft.SelectedIndex = 3;
                cboSpeedLimitRight.SelectedIndex = 3;
                #endregion
            }

            // Users can select a range on the X axis and zoom it, with the scroll bar drawn inside
            // the chart area.
            chart1.ChartAreas[0].CursorX.IsUserEnabled = true;
            chart1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chart1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chart1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
        }

        #region button
        /// <summary>
        /// Both short-lane buttons share this handler: btnSelection1Left selects the Left
        /// direction, and any other sender the Right one. The bool passed to Selection1 is true for
        /// Left and false for Right.
        /// </summary>
        private void selection1_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Name == "btnSelection1Left")
            {
                // When the direction's motorcycle checkbox is checked, the handler only shows a
                // message and opens no dialog.
                if (chkMotorcycleLeft.Checked == true)
                {
                    string str = userUICulture == "zh-TW" ? "有機慢車道不能設定短車道" : "No side bay while there's a exclusive motor lane.";
                    MessageBox.Show(str);
                }
                else
                {
                    // The section length is passed as text with two decimals; for example, 1.5
                    // becomes "1.50". A dialog with no data is built first and replaced by one
                    // seeded with the stored short-lane list when that list exists.
                    Selection1 sl = new Selection1(this, true, nudAlenLeft.Value.ToString("0.00"));
                    if (shortLanesLeft != null) sl = new Selection1(this, true, shortLanesLeft, nudAlenLeft.Value.ToString("0.00"));
                    sl.ShowDialog();
                }
            }
            else
            {
                if (chkMotorcycleRight.Checked == true)
                {
                    string str = userUICulture == "zh-TW" ? "有機慢車道不能設定短車道" : "No side bay while there's a exclusive motor lane.";
                    MessageBox.Show(str);
                }
                else
                {
                    // The Right branch mirrors the Left one, using the Right length and
                    // shortLanesRight.
                    Selection1 sl = new Selection1(this, false, nudAlenRight.Value.ToString("0.00"));
                    if (shortLanesRight != null) sl = new Selection1(this, false, shortLanesRight, nudAlenRight.Value.ToString("0.00"));
                    sl.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Opens Selection4 for the sender's direction. Stored elevation data takes priority over
        /// slope data; when neither list has entries, the dialog opens with only the length.
        /// </summary>
        private void selection4_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Name == "btnSelection4Left")
            {
                Selection4 sl;
                if (elevationLeft != null && elevationLeft.Count != 0)
                    sl = new Selection4(this, true, elevationLeft, nudAlenLeft.Value.ToString("0.00"));
                else if (slopeLeft != null && slopeLeft.Count != 0)
                    sl = new Selection4(this, true, slopeLeft, nudAlenLeft.Value.ToString("0.00"));
                else
                    sl = new Selection4(this, true, nudAlenLeft.Value.ToString("0.00"));
                sl.ShowDialog();
            }
            else
            {
                Selection4 sl;
                if (elevationRight != null && elevationRight.Count != 0)
                    sl = new Selection4(this, false, elevationRight, nudAlenRight.Value.ToString("0.00"));
                else if (slopeRight != null && slopeRight.Count != 0)
                    sl = new Selection4(this, false, slopeRight, nudAlenRight.Value.ToString("0.00"));
                else
                    sl = new Selection4(this, false, nudAlenRight.Value.ToString("0.00"));
                sl.ShowDialog();
            }
        }
        /// <summary>
        /// Selection5 gets both directions' lengths, with the clicked direction's length first. It
        /// is seeded with the stored flat-curve data when that data exists.
        /// </summary>
        private void selection5_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Name == "btnSelection5Left")
            {
                Selection5 s = new Selection5(this, true, nudAlenLeft.Value.ToString("0.00"), nudAlenRight.Value.ToString("0.00"));
                if (flatCurveLeft != null) s = new Selection5(this, true, flatCurveLeft, nudAlenLeft.Value.ToString("0.00"), nudAlenRight.Value.ToString("0.00"));
                s.ShowDialog();
            }
            else
            {
                // For the Right button the length order is swapped, so the Right length comes
                // first.
                Selection5 s = new Selection5(this, false, nudAlenRight.Value.ToString("0.00"), nudAlenLeft.Value.ToString("0.00"));
                if (flatCurveRight != null) s = new Selection5(this, false, flatCurveRight, nudAlenRight.Value.ToString("0.00"), nudAlenLeft.Value.ToString("0.00"));
                s.ShowDialog();
            }
        }
        /// <summary>
        /// Selection3 gets the motorcycle flag, the number and list of short lanes, the length, the
        /// lane count and the direction. The short-lane list must be non-null here, because its
        /// Count is read unconditionally.
        /// </summary>
        private void selection3_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Name == "btnSelection3Left")
            {
                Selection3 s = new Selection3(this, chkMotorcycleLeft.Checked, shortLanesLeft.Count, shortLanesLeft, (double)nudAlenLeft.Value, (int)nudNfastLeft.Value, true);
                // The stored reserved-lane and prohibited-vehicle lists are passed only when they
                // have entries and Global.shortLanesChange is false. When the flag is true, the
                // dialog opens without them.
                if (reservedLaneLeft != null && reservedLaneLeft.Count != 0 && Global.shortLanesChange == false) s = new Selection3(this, chkMotorcycleLeft.Checked, shortLanesLeft.Count, shortLanesLeft, (double)nudAlenLeft.Value, (int)nudNfastLeft.Value, true, reservedLaneLeft, prohibitedVehiclesLeft);
                s.ShowDialog();
                // ShowDialog is modal, so the flag is cleared only after the dialog closes.
                // Because of this, a set flag affects just the next opening of any of these
                // dialogs.
                Global.shortLanesChange = false;
            }
            else
            {
                // The Right branch mirrors the Left one, using the Right controls and lists and
                // passing false as the direction.
                Selection3 s = new Selection3(this, chkMotorcycleRight.Checked, shortLanesRight.Count, shortLanesRight, (double)nudAlenRight.Value, (int)nudNfastRight.Value, false);
                if (reservedLaneRight != null && reservedLaneRight.Count != 0 && Global.shortLanesChange == false) s = new Selection3(this, chkMotorcycleRight.Checked, shortLanesRight.Count, shortLanesRight, (double)nudAlenRight.Value, (int)nudNfastRight.Value, false, reservedLaneRight, prohibitedVehiclesRight);
                s.ShowDialog();
                Global.shortLanesChange = false;
            }
        }
        /// <summary>
        /// Works like selection3_Click, but for Selection6 with the stored prohibitChange lists. It
        /// shares Global.shortLanesChange with selection3_Click and clears it after each dialog
        /// closes.
        /// </summary>
        private void selection6_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Name == "btnSelection6Left")
            {
                Selection6 s = new Selection6(this, chkMotorcycleLeft.Checked, shortLanesLeft.Count, shortLanesLeft, (double)nudAlenLeft.Value, (int)nudNfastLeft.Value, true);
                // Stored lane-change data is passed only when the list has entries and the shared
                // flag is false.
                if (prohibitChangeLeft != null && prohibitChangeLeft.Count != 0 && Global.shortLanesChange == false) s = new Selection6(this, chkMotorcycleLeft.Checked, shortLanesLeft.Count, shortLanesLeft, (double)nudAlenLeft.Value, (int)nudNfastLeft.Value, true, prohibitChangeLeft);
                s.ShowDialog();
                Global.shortLanesChange = false;
            }
            else
            {
                Selection6 s = new Selection6(this, chkMotorcycleRight.Checked, shortLanesRight.Count, shortLanesRight, (double)nudAlenRight.Value, (int)nudNfastRight.Value, false);
                if (prohibitChangeRight != null && prohibitChangeRight.Count != 0 && Global.shortLanesChange == false) s = new Selection6(this, chkMotorcycleRight.Checked, shortLanesRight.Count, shortLanesRight, (double)nudAlenRight.Value, (int)nudNfastRight.Value, false, prohibitChangeRight);
                s.ShowDialog();
                Global.shortLanesChange = false;
            }
        }
        #endregion
        /// <summary>
        /// Opens the simulation settings dialog modally. When setting is null, the dialog is built
        /// from this form alone; otherwise it gets the current setting and detectors.
        /// </summary>
        private void btnSimulationSetting_Click(object sender, EventArgs e)
        {
            SimulationSetting fs;
            if (setting == null)
                fs = new SimulationSetting(this);
            else
                fs = new SimulationSetting(this, setting, detectors);
            fs.ShowDialog();
        }

        private void HTSS_Exited(object sender, EventArgs e)
        {

        }
    }
}
