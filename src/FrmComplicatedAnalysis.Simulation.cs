/*
 * Runs a traffic simulation for the form and turns its results into form values. Piecewise-linear
 * tables map a speed value to a capacity or ratio. Change_RunEXE rewrites the flow lines in
 * htss.txt and then calls RunEXE, which launches HTSS_PELVELIN.exe in the user app folder and
 * scans the whitespace-collapsed text of Htssout.txt at fixed token offsets. Those scans fill the
 * result list and, when N is 51, the speed, v/c and level-of-service boxes through Interval and
 * IntervalU. Saving and loading pack the form's XML as a .dmx entry inside a zip archive.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using THCSCommon;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Collections.Generic;
using Ionic.Zip;

namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : Form
    {
        #region 算公式
        /// <summary>
        /// Piecewise-linear in v1 with breakpoints every 10 units, and the segments meet at each
        /// breakpoint: at 80 the lower segment gives 1650 + 10*6 = 1710, where the upper one
        /// starts. v1 = 85 gives 1710 + 5*50/10 = 1735. Below 50 the distance from 50 is added, so
        /// v1 = 40 gives 1580, the same as v1 = 60. Math.Round rounds halves to the nearest even
        /// whole number, so v1 = 60.5 gives 1583.5, which becomes 1584.
        /// </summary>
        private double formula_2_cap(double v1)
        {
            double ret = 0;
            if (v1 >= 90.00)
            {
                ret = (1760 + ((v1 - 90) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 80.00)
            {
                ret = (1710 + ((v1 - 80) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 70.00)
            {
                ret = (1650 + ((v1 - 70) * 60 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 60.00)
            {
                ret = (1580 + ((v1 - 60) * 70 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 50.00)
            {
                ret = (1500 + ((v1 - 50) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            else //30 40
            {
                ret = (1500 + ((50 - v1) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            return ret;
        }

        /// <summary>
        /// Same breakpoints, slopes and mirroring below 50 as formula_2_cap, but every base is 30
        /// lower, so each result is 30 less. v1 = 85 gives 1680 + 25 = 1705, and v1 = 40 gives 1470
        /// + 80 = 1550.
        /// </summary>
        private double formula_3_cap(double v1)
        {
            double ret = 0;
            if (v1 >= 90.00)
            {
                ret = (1730 + ((v1 - 90) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 80.00)
            {
                ret = (1680 + ((v1 - 80) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 70.00)
            {
                ret = (1620 + ((v1 - 70) * 60 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 60.00)
            {
                ret = (1550 + ((v1 - 60) * 70 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 50.00)
            {
                ret = (1470 + ((v1 - 50) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            else //30 40
            {
                ret = (1470 + ((50 - v1) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            return ret;
        }

        /// <summary>
        /// Same shape again, with every base 50 below formula_2_cap. v1 = 75 gives 1600 + 5*60/10 =
        /// 1630, and v1 = 45 mirrors to 1450 + 40 = 1490.
        /// </summary>
        private double formula_4_cap(double v1)
        {
            double ret = 0;
            if (v1 >= 90.00)
            {
                ret = (1710 + ((v1 - 90) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 80.00)
            {
                ret = (1660 + ((v1 - 80) * 50 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 70.00)
            {
                ret = (1600 + ((v1 - 70) * 60 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 60.00)
            {
                ret = (1530 + ((v1 - 60) * 70 / 10));
                ret = Math.Round(ret, 0);
            }
            else if (v1 >= 50.00)
            {
                ret = (1450 + ((v1 - 50) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            else //30 40
            {
                ret = (1450 + ((50 - v1) * 80 / 10));
                ret = Math.Round(ret, 0);
            }
            return ret;
        }

        /// <summary>
        /// Continuous piecewise-linear curve like the capacity formulas, but with slopes of 0.85 or
        /// 0.9 per unit and no rounding, so fractions come back as computed. v1 = 65 gives 48.5 +
        /// 5*9/10 = 53, and v1 = 75 gives 57.5 + 4.25 = 61.75. Below 50 it mirrors around 50, so v1
        /// = 40 gives 48.5, the same as v1 = 60.
        /// </summary>
        private double formula_vc(double v1)
        {
            double ret = 0;

            if (v1 >= 90.00)
            {
                ret = (75 + ((v1 - 90) * 9 / 10));
            }
            else if (v1 >= 80.00)
            {
                ret = (66 + ((v1 - 80) * 9 / 10));
            }
            else if (v1 >= 70.00)
            {
                ret = (57.5 + ((v1 - 70) * 8.5 / 10));
            }
            else if (v1 >= 60.00)
            {
                ret = (48.5 + ((v1 - 60) * 9 / 10));
            }
            else if (v1 >= 50.00)
            {
                ret = (40 + ((v1 - 50) * 8.5 / 10));
            }
            else //30 40
            {
                ret = (40 + ((50 - v1) * 8.5 / 10));
            }
            return ret;
        }
        #endregion

        #region 換成輸入流量再跑程式 & 改htss.txt

        /// <summary>
        /// Rewrites the flow lines of htss.txt with input1, then runs the executable and returns
        /// RunEXE's list. The lines changed are the setting.nP lines right after the first line
        /// that equals "5555 30" exactly. If no line matches, a stays 0 and the first nP lines of
        /// the file are rewritten instead.
        /// </summary>
        private List<string> Change_RunEXE(string input1)
        {
            // ReadNormalizedOutput also creates an empty Htssout.txt when the file is missing.
            string outputbuffer = ReadNormalizedOutput();

            string pattern = "[\\-\\w\\.]+";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matches = reg.Matches(outputbuffer);
            int a = 0;
            int n = (int)setting.nP;
            string text = File.ReadAllText(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            // Carriage returns are removed before splitting on line feeds, so each element holds
            // one line without its ending. The marker is compared exactly, so trailing spaces on
            // that line would stop it matching.
            string[] line = text.Replace("\r", "").Split('\n');

            if(line.Count() > 0)
            {

                #region for loop
                for (int i = 0; i < line.Count(); i++)
                {
                    

                    if (line[i] == "5555 30")
                    {
                        a = i + 1; break;
                    }

                }

                for (int i = a; i < a + n; i++)
                {
                    // Each rewritten line must hold at least ten tokens made of letters, digits,
                    // underscores, dots or minus signs, or matches[9] throws. The new line is "610
                    // 1", then token 2, then input1 in place of token 3, then tokens 4 to 9. With
                    // input1 "1200", "610 1 12 800 3 4 5 6 7 8" becomes "610 1 12 1200 3 4 5 6 7
                    // 8". Any tokens past the tenth are dropped.
                    matches = reg.Matches(line[i]);

                    line[i] = string.Format("610 1 {0} {1} {2} {3} {4} {5} {6} {7}", matches[2].Value, input1,
                                                                                    matches[4].Value, matches[5].Value,
                                                                                    matches[6].Value, matches[7].Value,
                                                                                    matches[8].Value, matches[9].Value);
                }
                #endregion
            }

            #region for loop
            // The file is deleted and written again line by line with CRLF endings. The writer is
            // closed before RunEXE starts the executable in the same folder.
            File.Delete(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            StreamWriter sw = new StreamWriter(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            foreach (string s in line)
            {
                sw.WriteLine(s);

            }
            sw.Close();

            #endregion

            #region  執行htss算結果的.exe
            List<string> Data = RunEXE(input1);
            #endregion

            return Data;

        }

        private List<string> Change_RunEXE(string input1, string input2)
        {
            string outputbuffer = ReadNormalizedOutput();

            string pattern = "[\\-\\w\\.]+";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matches = reg.Matches(outputbuffer);
            int a = 0;
            int n = (int)setting.nP;
            string text = File.ReadAllText(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            string[] line = text.Replace("\r", "").Split('\n');

            if(line.Count() > 0)
                {

                #region for loop
                for (int i = 0; i < line.Count(); i++)
                {
                    

                    if (line[i] == "5555 30")
                    {
                        a = i + 1; break;
                    }

                }

                for (int i = a; i < a + n; i++)
                {
                    matches = reg.Matches(line[i]);

                    line[i] = string.Format("610 1 {0} {1} {2} {3} {4} {5} {6} {7}", matches[2].Value, input1,
                                                                                    matches[4].Value, matches[5].Value,
                                                                                    matches[6].Value, matches[7].Value,
                                                                                    matches[8].Value, matches[9].Value);
                }

                for (int i = a + n; i < a + 2*n; i++)
                {
                    matches = reg.Matches(line[i]);

                    // Same token layout as the first block: token 3 becomes input2, and tokens
                    // past the tenth are dropped.
                    line[i] = string.Format("611 1 {0} {1} {2} {3} {4} {5} {6} {7}", matches[2].Value, input2,
                                                                                    matches[4].Value, matches[5].Value,
                                                                                    matches[6].Value, matches[7].Value,
                                                                                    matches[8].Value, matches[9].Value);
                }
                #endregion
            }

            #region for loop
            File.Delete(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            StreamWriter sw = new StreamWriter(THCSCommon.SysFuns.userAppPath + "\\htss.txt");
            foreach (string s in line)
            {
                sw.WriteLine(s);

            }
            sw.Close();

            #endregion

            #region  執行htss算結果的.exe
            // The two-argument RunEXE reads a second output flow, so both inputs are passed on to
            // be placed in its result list.
            List<string> Data = RunEXE(input1,input2);
            #endregion

            return Data;

        }
        #endregion

        #region 仿速度、V&retail、V&RSC
        /// <summary>
        /// Maps a speed limit string to three speed strings through a fixed table. Only the exact
        /// strings "30" to "100" in steps of 10 match, so "55", " 50" or null leave all three
        /// outputs empty. For "50" it returns 64, 64 and 60. From 50 upward the third value is
        /// below the first two; for 30 and 40 all three are equal.
        /// </summary>
        private void getTable46(string SpeedLimit, out string v1, out string v2, out string v3)
        {
            string V1 = "";
            string V2 = "";
            string V3 = "";
            switch (SpeedLimit)
            {
                case "30":
                    V1 = "33";
                    V2 = "33";
                    V3 = "33";
                    break;
                case "40":
                    V1 = "44";
                    V2 = "44";
                    V3 = "44";
                    break;
                case "50":
                    V1 = "64";
                    V2 = "64";
                    V3 = "60";
                    break;
                case "60":
                    V1 = "67";
                    V2 = "67";
                    V3 = "66";
                    break;
                case "70":
                    V1 = "70";
                    V2 = "70";
                    V3 = "66";
                    break;
                case "80":
                    V1 = "89";
                    V2 = "89";
                    V3 = "78";
                    break;
                case "90":
                    V1 = "100";
                    V2 = "100";
                    V3 = "84";
                    break;
                case "100":
                    V1 = "110";
                    V2 = "110";
                    V3 = "90";
                    break;
            }
            v1 = V1;
            v2 = V2;
            v3 = V3;
        }
        #endregion

        #region HTSS 執行檔
        /// <summary>
        /// Runs HTSS_PELVELIN.exe and extracts the simulated flow for InputFlow1 from Htssout.txt.
        /// If the executable is missing, the returned list is empty. Otherwise the list gets
        /// input/flow pairs, "Error", or both, as traced below.
        /// </summary>
        private List<string> RunEXE(string InputFlow1)
        {
            string outputFlow1 = "";
            List<string> results = new List<string>();
            string path = THCSCommon.SysFuns.userAppPath + "\\HTSS_PELVELIN.exe";
            if (File.Exists(path))
            {
                Process proc = new Process();
                proc.StartInfo.FileName = path;
                proc.StartInfo.WorkingDirectory = THCSCommon.SysFuns.userAppPath;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.EnableRaisingEvents = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.Exited += new EventHandler(HTSS_Exited);
                proc.Start();
                // Standard output is read to the end before WaitForExit, so the child can't block
                // on a full output pipe while this thread waits. When any output came back, the
                // Exited handler is detached and the text is echoed to the console.
                string result = proc.StandardOutput.ReadToEnd();
                if (result.Length > 0)
                {
                    proc.Exited -= new EventHandler(HTSS_Exited);
                    Console.Write(result);
                }
                proc.WaitForExit();
                proc.Close();
                #region 產生輸出檔案到同一個txt檔中
                // The output file is read only after the process has exited, so the scan sees the
                // finished run as single-space separated tokens.
                string outputbuffer = ReadNormalizedOutput();
                #endregion
                string pattern = "[\\-\\w\\.]+";
                Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
                MatchCollection matches = reg.Matches(outputbuffer);
                if(matches.Count>0)
                {
                    for (int j = 0; j < matches.Count; j++)
                    {
                        // A flow result is found by the token pair "LINK STATISTICS", and the flow
                        // is the 24th token after "STATISTICS". double.Parse and ToString use the
                        // current culture and drop trailing zeros, so "1200.00" becomes "1200".
                        // Each later occurrence of the pair appends another input/flow pair.
                        if (matches[j].Value == "STATISTICS" && matches[j - 1].Value == "LINK")
                        {
                            outputFlow1 = matches[j + 24].Value;
                            results.Add(InputFlow1);
                            results.Add(double.Parse(outputFlow1).ToString());
                        }
                        // The speed boxes are filled only when N is 51. Tokens 18 and 19 after
                        // "AVERAGE SPEED" go to txtVf and txtV, and u = V / Vf. For example, Vf 80
                        // and V 60 give u 0.75 and grade "3"; Q15e 1500 over Qmax 1800 gives v/c
                        // 0.83 and grade "D", so txtLos shows "D3". The break ends the scan here.
                        if (N == 51 )
                        {
                            if (matches[j].Value == "SPEED" && matches[j - 1].Value == "AVERAGE")
                            {
                                txtVf.Text = matches[j + 18].Value;
                                txtV.Text = matches[j + 19].Value;
                                float u = float.Parse(txtV.Text) / float.Parse(txtVf.Text);
                                txtU.Text = u.ToString("F2");
                                string U = IntervalU(u);
                                float vc = float.Parse(txtQ15e.Text) / float.Parse(txtQmax.Text);
                                txtVc.Text = vc.ToString("F2");
                                string LOS = Interval(vc);
                                txtLos.Text = LOS + U;
                                break;
                            }
                        }
                        // Reaching the last token without that break appends "Error". So when N
                        // isn't 51, or no AVERAGE SPEED pair appears, the list ends with "Error"
                        // even after a flow pair was added.
                        if (j == matches.Count - 1)
                        {
                            results.Add("Error");
                            break;
                        }
                    }
                }
                else
                {
                    // No tokens at all, as with an empty Htssout.txt, gives a list holding only
                    // "Error".
                    results.Add("Error");
                }
            }
            return results;
        }
        /// <summary>
        /// Two-flow form of RunEXE. For each "LINK STATISTICS" match it appends InputFlow1, its
        /// flow, InputFlow2 and its flow, in that order. With N = 51 it also fills the right-side
        /// boxes. Launching, reading and the "Error" rules match the single-flow version.
        /// </summary>
        private List<string> RunEXE(string InputFlow1,string InputFlow2)
        {
            string outputFlow1 = "";
            string outputFlow2 = "";
            List<string> results = new List<string>();
            string path = THCSCommon.SysFuns.userAppPath + "\\HTSS_PELVELIN.exe";
            if (File.Exists(path))
            {
                Process proc = new Process();
                proc.StartInfo.FileName = path;
                proc.StartInfo.WorkingDirectory = THCSCommon.SysFuns.userAppPath;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.EnableRaisingEvents = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.Exited += new EventHandler(HTSS_Exited);
                proc.Start();
                string result = proc.StandardOutput.ReadToEnd();
                if (result.Length > 0)
                {
                    proc.Exited -= new EventHandler(HTSS_Exited);
                    Console.Write(result);
                }
                proc.WaitForExit();
                proc.Close();
                #region 產生輸出檔案到同一個txt檔中
                string outputbuffer = ReadNormalizedOutput();
                #endregion
                string pattern = "[\\-\\w\\.]+";
                Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
                MatchCollection matches = reg.Matches(outputbuffer);
                
                if (matches.Count>0)
                {
                    for (int j = 0; j < matches.Count; j++)
                    {
                        if (matches[j].Value == "STATISTICS" && matches[j - 1].Value == "LINK")
                        {
                            outputFlow1 = matches[j + 24].Value;
                            results.Add(InputFlow1);
                            results.Add(double.Parse(outputFlow1).ToString());
                            // The offset of the second flow depends on ReportingSituation: 53, 62
                            // or 71 tokens after the heading for cases 2 to 4. Any other value
                            // leaves outputFlow2 empty, and double.Parse then throws.
                            switch (ReportingSituation)
                            {
                                case 2:
                                    outputFlow2 = matches[j + 53].Value;
                                    break;
                                case 3:
                                    outputFlow2 = matches[j + 62].Value;
                                    break;
                                case 4:
                                    outputFlow2 = matches[j + 71].Value;
                                    break;
                            }
                            results.Add(InputFlow2);
                            results.Add(double.Parse(outputFlow2).ToString());
                        }
                        if (N == 51)
                        {
                            if (matches[j].Value == "SPEED" && matches[j - 1].Value == "AVERAGE")
                            {
                                txtVf.Text = matches[j + 18].Value;
                                txtV.Text = matches[j + 19].Value;
                                // The left-direction values use the same offsets and grading as
                                // the single-flow version.
                                float u = float.Parse(txtV.Text) / float.Parse(txtVf.Text);
                                txtU.Text = u.ToString("F2");
                                string U = IntervalU(u);
                                float vc = float.Parse(txtQ15e.Text) / float.Parse(txtQmax.Text);
                                txtVc.Text = vc.ToString("F2");
                                string LOS = Interval(vc);
                                txtLos.Text = LOS + U;

                                // The second direction's speeds are the 22nd and 23rd tokens after
                                // "AVERAGE SPEED". Its v/c comes from txtQ15eRight divided by
                                // txtQmaxRight.
                                txtVfRight.Text = matches[j + 22].Value;
                                txtVRight.Text = matches[j + 23].Value;
                                float u1 = float.Parse(txtVRight.Text) / float.Parse(txtVfRight.Text);
                                txtURight.Text = u1.ToString("F2");
                                string U1 = IntervalU(u1);
                                float vc1 = float.Parse(txtQ15eRight.Text) / float.Parse(txtQmaxRight.Text);
                                txtVcRight.Text = vc1.ToString("F2");
                                string LOS1 = Interval(vc1);
                                txtLosRight.Text = LOS1 + U1;

                                break;

                            }
                        }
                        if (j == matches.Count - 1)
                        {
                            results.Add("Error");
                            break;
                        }
                    }
                }
                else
                {
                    results.Add("Error");
                }
            }
            return results;
        }
        #endregion

        #region 內容值
        //內容值用vc判斷
        private string Interval(float vc)
        {
            // Grades v/c into letters using inclusive upper bounds: up to 0.25 is "A", 0.5 "B",
            // 0.8 "C", 0.9 "D", 1.0 "E", and anything above 1 is "F". A NaN ratio, as from 0/0,
            // fails every comparison and falls to "F".
            string LOS;
            if (vc <= 0.25)
            {
                LOS = "A";
            }
            else if (vc > 0.25 && vc <= 0.5)
            {
                LOS = "B";
            }
            else if (vc > 0.5 && vc <= 0.8)
            {
                LOS = "C";
            }
            else if (vc > 0.8 && vc <= 0.9)
            {
                LOS = "D";
            }
            else if (vc > 0.9 && vc <= 1)
            {
                LOS = "E";
            }
            else
            {
                LOS = "F";
            }
            return LOS;
        }

        /// <summary>
        /// Grades the speed ratio into digits using inclusive lower bounds, with higher ratios
        /// giving lower digits. Below 0.2 is "6", from 0.2 "5", from 0.4 "4", from 0.6 "3", from
        /// 0.8 "2", and 0.9 or more "1". NaN fails every test and gives "1". RunEXE appends this
        /// digit to the Interval letter to form the LOS text.
        /// </summary>
        private string IntervalU(double U)
        {
            string UU;
            if (U < 0.2)
            {
                UU = "6";
            }
            else if (U >= 0.2 && U < 0.4)
            {
                UU = "5";
            }
            else if (U >= 0.4 && U < 0.6)
            {
                UU = "4";
            }
            else if (U >= 0.6 && U < 0.8)
            {
                UU = "3";
            }
            else if (U >= 0.8 && U < 0.9)
            {
                UU = "2";
            }
            else
            {
                UU = "1";
            }
            return UU;
        }
        #endregion

        #region 讀htssout檔並做文字編修
        /// <summary>
        /// Returns all of Htssout.txt with every whitespace run, line breaks included, collapsed to
        /// one space. Callers can then tokenize it and count fixed offsets whatever the file's
        /// layout. A missing file is first created empty, which yields an empty string.
        /// </summary>
        private string ReadNormalizedOutput()
        {
           
            #region 空格、空白行拿掉
            if (!File.Exists(THCSCommon.SysFuns.userAppPath + "\\Htssout.txt"))
            {
                StreamWriter f = new StreamWriter(THCSCommon.SysFuns.userAppPath + "\\Htssout.txt");
                f.Close();
            }

            FileInfo file = new FileInfo(THCSCommon.SysFuns.userAppPath + "\\Htssout.txt");

            StreamReader sr = file.OpenText();
            string outputbuffer = sr.ReadToEnd();

            Regex reg1 = new Regex("\\r\\n\\s*\\r\\n");
            // Blank lines are merged first, and the next replacement turns all remaining
            // whitespace into single spaces, so "A \r\n\r\n  B" ends as "A B".
            outputbuffer = reg1.Replace(outputbuffer, "\r\n");

            outputbuffer = (new Regex(@"[\s]+")).Replace(outputbuffer, @" ");
            sr.Close();
            return outputbuffer;
            #endregion
        }
        #endregion

        #region
        /// <summary>
        /// Converts the vehicle type to a one-digit code string, "0" to "6", in the order of the
        /// cases. NA and any unlisted value both give "0".
        /// </summary>
        private string getCarType(CarType carType)
        {
            switch (carType)
            {
                case CarType.NA: return "0";
                case CarType.SmallCar: return "1";
                case CarType.Motorcycle: return "2";
                case CarType.Bus: return "3";
                case CarType.Truck: return "4";
                case CarType.SemiTrailer: return "5";
                case CarType.Trailer: return "6";
                default: return "0";
            }
        }

        #endregion

        #region event
        //單雙向車道
        //左外側
        private void chkMotorcycleLeft_CheckedChanged(object sender, EventArgs e)
        {
            // Type 1 marks a checked left-side box and 2 an unchecked one. Checking enables
            // nudW2Left with a default of 2.5. Unchecking sets it to 0 before disabling it and
            // caps nudNfastLeft at 6.
            MotorcycleLeftType = chkMotorcycleLeft.Checked ? 1 : 2;
            if (chkMotorcycleLeft.Checked == true)
            {
                nudW2Left.Enabled = true;
                nudW2Left.Value = 2.5M;
            }
            else
            {
                nudW2Left.Value = 0;
                nudW2Left.Enabled = false;
                nudNfastLeft.Maximum = 6;
            }
            // Any toggle clears the left side's short-lane, reserved-lane, vehicle and lane-change
            // lists, so those settings must be entered again after the layout changes.
            shortLanesLeft.Clear();
            reservedLaneLeft.Clear();
            prohibitedVehiclesLeft.Clear();
            prohibitChangeLeft.Clear();
            prohibitedVehiclesLeft.Clear();
        }
        //右外側
        private void chkMotorcycleRight_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the left-side handler for the right side, with the same 1/2 type codes,
            // default width of 2.5 and cap of 6.
            MotorcycleRightType = chkMotorcycleRight.Checked ? 1 : 2;
            if (chkMotorcycleRight.Checked == true)
            {
                nudW2Right.Enabled = true;
                nudW2Right.Value = 2.5M;
            }
            else
            {
                nudW2Right.Value = 0;
                nudW2Right.Enabled = false;
                nudNfastRight.Maximum = 6;
            }
            // The right-side lane lists are cleared on every toggle, as on the left.
            shortLanesRight.Clear();
            reservedLaneRight.Clear();
            prohibitedVehiclesRight.Clear();
            prohibitChangeRight.Clear();
        }
        //切換至報表
        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The report HTML is rebuilt each time the report tab is selected, so it reflects the
            // inputs at that moment.
            if (tabs.SelectedTab == tabReport)
            {
                BindHtml();
            }
        }
        #endregion
        #region 存檔
        /// <summary>
        /// Saves the project as a zip holding one .dmx XML file at its root, named after strPath
        /// with a .dmx extension. The XML and the zip are built in the module data folder and only
        /// then copied over strPath. The finally block deletes both temporary files whatever the
        /// outcome.
        /// </summary>
        public void SavePELVELINFiles(string strPath)
        {
            this.Cursor = Cursors.WaitCursor;
            bool bSaveSuccess = false;
            string currentPath = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
            string filename = Path.GetFileName(strPath);
            string dmx = Path.GetFileNameWithoutExtension(strPath) + ".dmx";
            ZipFile zip = new ZipFile(System.Text.Encoding.UTF8);
            try
            {
                SaveFileToXml(currentPath + "\\" + dmx);
                zip.AddFile(currentPath + "\\" + dmx, "");
                zip.Save(currentPath + "\\" + Path.GetFileName(strPath));
                File.Copy(currentPath + "\\" + filename, strPath, true);
                bSaveSuccess = true;
            }
            catch (Exception ex)
            {
                // On access denial the user may choose to save into the Personal folder under the
                // same file name. This works only if the zip already exists in the module folder.
                // strPath is replaced so the title and success message show the new location.
                if (ex.GetType() == typeof(UnauthorizedAccessException))
                {
                    if (MessageBox.Show(SysFuns.GetContentMsg("Alert-UAC", strPath,
                                CultureInfo.CurrentUICulture.Name), "程式訊息...",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        string savePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        if (File.Exists(currentPath + "\\" + filename))
                        {
                            strPath = savePath + "\\" + Path.GetFileName(strPath);
                            File.Copy(currentPath + "\\" + filename, strPath, true);
                            bSaveSuccess = true;
                        }
                    }
                }
                else { SysFuns.WriteErrLog(ex, SysFuns.THCSModules.PELVELIN, "SavePELVELINFiles()"); }
            }
            finally
            {
                if (File.Exists(currentPath + "\\" + dmx)) { File.Delete(currentPath + "\\" + dmx); }
                if (File.Exists(currentPath + "\\" + filename)) { File.Delete(currentPath + "\\" + filename); }
                // Success sets the form title to the saved path. Any other outcome, including a
                // declined prompt, shows the failure message.
                if (bSaveSuccess)
                {
                    this.Text = strPath;
                    MessageBox.Show(SysFuns.GetContentMsg("Alert-SaveSuccessfully", strPath,
                                CultureInfo.CurrentUICulture.Name), "程式訊息...",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(SysFuns.GetContentMsg("Alert-SaveFailed",
                                CultureInfo.CurrentUICulture.Name), "程式訊息...",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Loads a project zip. Each entry that resolves inside the module data folder is extracted
        /// there, overwriting existing files, and the .dmx entry is then read back into the form.
        /// If several .dmx entries exist, the last one seen is read; if there are none, an
        /// exception is thrown. Every failure shows a format-error message and is logged.
        /// </summary>
        public void ReadPELVELINFiles(string strPath)
        {
            this.Cursor = Cursors.WaitCursor;
            string currentPath = SysFuns.ModuleDataPath(SysFuns.THCSModules.PELVELIN);
            string filename = string.Empty;
            ZipFile zip = new ZipFile(System.Text.Encoding.UTF8);
            ZipFile zipF = null;
            try
            {
                zipF = ZipFile.Read(strPath);
                foreach (ZipEntry zEntry in zipF)
                {
                    // Entries whose path would land outside the module folder, such as "..\x.dmx",
                    // are skipped and not extracted.
                    if (!IsEntryInsideFolder(currentPath, zEntry.FileName))
                    {
                        continue;
                    }
                    if (Path.GetExtension(zEntry.FileName) == ".dmx")
                    {
                        filename = zEntry.FileName;
                    }
                    zEntry.Extract(currentPath, ExtractExistingFileAction.OverwriteSilently);
                }
                // The archive is disposed before the XML is read. The catch block also disposes
                // it, which covers failures that happen before this line.
                zipF.Dispose();
                if (filename.Length > 0)
                {
                    ReadXmlFile(currentPath + "\\" + filename);
                }
                else
                {
                    throw new Exception("No .dmx file.");
                }
            }
            catch (Exception ex)
            {
                if (zipF != null) zipF.Dispose();
                string msg = SysFuns.GetContentMsg("XmlError-FormatError", strPath, CultureInfo.CurrentUICulture.Name) + "\n";
                MessageBox.Show(msg, "程式訊息...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SysFuns.WriteErrLog(ex, SysFuns.THCSModules.PELVELIN, "ReadPELVELINFiles");
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resolves the entry against the base folder and accepts it only when the full path starts
        /// with the root plus a trailing separator. This means ".." segments are resolved first,
        /// and a sibling folder like "data2" can't pass as "data". With root C:\m\, entry
        /// "sub\a.dmx" gives C:\m\sub\a.dmx and is accepted, while "..\a.dmx" gives C:\a.dmx and is
        /// rejected. An empty base folder means the current directory, and the comparison ignores
        /// case.
        /// </summary>
        private static bool IsEntryInsideFolder(string baseFolder, string entryName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
