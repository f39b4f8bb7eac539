/*
 * Serializes the analysis form's current inputs into one XML file: text boxes, numeric and combo
 * controls, form members such as the setting object and the per-link lists, and the two traffic
 * grids. The document is built entirely in memory under a single root, with a basic-information
 * section and an analysis section. The analysis section holds simulation settings, detectors and,
 * for each of the two links, its geometry, short lanes, slope or elevation, flat curves, reserved
 * lanes, prohibited vehicles, lane-change restrictions and traffic grid. Sections and fields are
 * created through AddXmlNode, and the node it returns becomes the parent for the next level down.
 * Nothing on disk changes until the final Save call.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : Form
    {
        /// <summary>
        /// Writes the whole form state to strPath as one XML document with root THCS_PELVELIN, split
        /// into basic info and analysis data. Every list is written as a count element followed by
        /// flat children suffixed with the item index (start0, end0, start1 ...), so a reader must
        /// read the count first and then look up keys 0..count-1.
        /// </summary>
        public void SaveFileToXml(string strPath)
        {
            // Switches the form's cursor to the wait cursor before the long run of node building
            // and the write to disk below.
            Cursor = Cursors.WaitCursor;
            // XmlDocument holds the whole tree in memory, and the order in which sections are
            // appended below is the order of elements in the saved file.
            XmlDocument xmlDoc = new XmlDocument();
            // The declaration is appended before anything else so that it becomes the document's
            // first node, ahead of the root element; XmlDocument accepts a declaration only in
            // that position.
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", ""));
            // An empty namespace URI puts the root element in no namespace, so its tag name alone
            // identifies it.
            XmlNode xmlRoot = xmlDoc.CreateNode(XmlNodeType.Element, "THCS_PELVELIN", "");
            XmlNode xmlChild, xmlChildAction;
            XmlAttribute att;
            // The Description attribute on the root and on each section is a human-readable label;
            // the element names are what carry the structure.
            att = xmlDoc.CreateAttribute("Description"); att.Value = "雙車道郊區公路分析程式_分析資料檔案";
            xmlRoot.Attributes.Append(att);
            // A document can hold only one element at top level, so every later section hangs
            // under xmlRoot rather than under xmlDoc.
            xmlDoc.AppendChild(xmlRoot);

            //基本資料
            xmlChild = AddXmlNode(xmlDoc, xmlRoot, "BaseInfomation", "", "Description", "基本資料");
            // Text box contents are written as typed, empty strings included. XmlDocument escapes
            // characters such as < and & when the document is saved.
            AddXmlNode(xmlDoc, xmlChild, "People", txtPeople.Text);
            AddXmlNode(xmlDoc, xmlChild, "Company", txtCompany.Text);
            AddXmlNode(xmlDoc, xmlChild, "Boss", txtBoss.Text);
            AddXmlNode(xmlDoc, xmlChild, "Period", txtPeriod.Text);
            // Element names here, including spellings such as Peroject and BaseInfomation, are the
            // keys of the file format, so renaming one makes new files differ from files already
            // saved.
            AddXmlNode(xmlDoc, xmlChild, "Peroject", txtProject.Text);
            AddXmlNode(xmlDoc, xmlChild, "Path", txtPath.Text);
            AddXmlNode(xmlDoc, xmlChild, "StoE", txtStoE.Text);
            // Stores the date picker's displayed text, whose layout follows the picker's Format
            // and the current culture, not a fixed date format.
            AddXmlNode(xmlDoc, xmlChild, "Date", dtpDate.Text);
            // The analysis year is taken as the raw text box content, with no parsing or range
            // check here.
            AddXmlNode(xmlDoc, xmlChild, "AnalysisYear", txtAnalysisYear.Text);

            //分析資料
            xmlChild = AddXmlNode(xmlDoc, xmlRoot, "AnalysisData", "", "Description", "分析資料");

            //模擬設定
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "Setting", "", "Description", "模擬設定");
            // Simulation settings come from the setting object rather than from controls. Each
            // value's ToString uses the current culture, which decides the decimal separator for
            // any non-integer field.
            AddXmlNode(xmlDoc, xmlChildAction, "Run", setting.nRun.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "P", setting.nP.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "warm", setting.warm.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "dur", setting.dur.ToString());

            //偵測器設定
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "Detectors", "", "Description", "偵測器設定");
            // Both branches produce a dMain element, so the count is present even with no
            // detectors. For example, two detectors give dMain=2, distance0 and distance1.
            if (detectors.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "dMain", detectors.Count.ToString());

                for (int i = 0; i < detectors.Count; i++)
                {
                    // Only each detector's distance is kept, and list order is index order, so
                    // distance0 is detectors[0].
                    AddXmlNode(xmlDoc, xmlChildAction, "distance" + i.ToString(), detectors[i].distance.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "dMain", "0");
            }

            //節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "LenLeft", "", "Description", "節線1設定");
            // Link 1 geometry is read straight from the NumericUpDown controls. Value is a decimal
            // and is written with the current culture's number formatting.
            AddXmlNode(xmlDoc, xmlChildAction, "AlenLeft", nudAlenLeft.Value.ToString());
            // Unlike the values around it, this one comes from a form member rather than from a
            // control, and it is stored as whatever its ToString produces.
            AddXmlNode(xmlDoc, xmlChildAction, "MotorcycleLeftType", MotorcycleLeftType.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "NfastLeft", nudNfastLeft.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "WidLeft", nudWidLeft.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "W2Left", nudW2Left.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "ShrLeft", nudShrLeft.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "ShlLeft", nudShlLeft.Value.ToString());
            // The combo box's SelectedIndex is stored, not its text, so the saved number keeps its
            // meaning only while the item list keeps its order. With no selection, -1 is written.
            AddXmlNode(xmlDoc, xmlChildAction, "SpeedLimitLeft", cboSpeedLimitLeft.SelectedIndex.ToString());

            //短車道_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "shortLanesLeft", "", "Description", "節線1短車道設定");
            // Each short lane adds five keys per index. For example, two lanes give sLLeft=2, then
            // iSide0 through laneWidth0, then iSide1 through laneWidth1.
            if (shortLanesLeft.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "sLLeft", shortLanesLeft.Count.ToString());

                for (int i = 0; i < shortLanesLeft.Count; i++)
                {
                    // Key names such as startPoint and endPoint appear again in other sections.
                    // They stay unambiguous only because each section has its own parent element.
                    AddXmlNode(xmlDoc, xmlChildAction, "iSide" + i.ToString(), shortLanesLeft[i].iSide.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), shortLanesLeft[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), shortLanesLeft[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "laneNumbers" + i.ToString(), shortLanesLeft[i].laneNumbers.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "laneWidth" + i.ToString(), shortLanesLeft[i].laneWidth.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "sLLeft", "0");
            }

            //坡度路段_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "slopeLeft", "", "Description", "節線1坡度路段設定");
            // Elevation points and slope segments exclude each other in the file. Elevation wins
            // whenever it has items, and slope is written only if elevation is null or empty. Both
            // count keys are written in every branch, so at most one of them is non-zero.
            if (elevationLeft != null && elevationLeft.Count != 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "eLeft", elevationLeft.Count.ToString());
                // sLeft is forced to 0 even when slopeLeft has items, because both lists index
                // their entries with the same start keys and could not share one section.
                AddXmlNode(xmlDoc, xmlChildAction, "sLeft", "0");

                for (int i = 0; i < elevationLeft.Count; i++)
                {
                    // Elevation entries are points made of a start and an elevation. For example,
                    // three points give eLeft=3, sLeft=0, and start0/elevation0 through
                    // start2/elevation2.
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), elevationLeft[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "elevation" + i.ToString(), elevationLeft[i].elevation.ToString());
                }
            }
            else if (slopeLeft != null && slopeLeft.Count != 0)
            {
                // Reached only when elevationLeft is null or empty. Slope entries are segments
                // with start, end and slope, so they share only the start key with the elevation
                // branch.
                AddXmlNode(xmlDoc, xmlChildAction, "eLeft", "0");
                AddXmlNode(xmlDoc, xmlChildAction, "sLeft", slopeLeft.Count.ToString());

                for (int i = 0; i < slopeLeft.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), slopeLeft[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "end" + i.ToString(), slopeLeft[i].end.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "slope" + i.ToString(), slopeLeft[i].slope.ToString());
                }

            }
            else
            {
                // A null list and an empty list both end up here, writing two zero counts and no
                // indexed keys.
                AddXmlNode(xmlDoc, xmlChildAction, "eLeft", "0");
                AddXmlNode(xmlDoc, xmlChildAction, "sLeft", "0");
            }

            //平曲線_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "flatCurveLeft", "", "Description", "節線1平曲線設定");
            // Each flat curve writes five keys, starting with dependentLanePosition. A list with
            // one curve gives fCLeft=1 and five keys, each suffixed with 0.
            if (flatCurveLeft.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "fCLeft", flatCurveLeft.Count.ToString());

                for (int i = 0; i < flatCurveLeft.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "dependentLanePosition" + i.ToString(), flatCurveLeft[i].dependentLanePosition.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), flatCurveLeft[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "end" + i.ToString(), flatCurveLeft[i].end.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "curvatureRadius" + i.ToString(), flatCurveLeft[i].curvatureRadius.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "superelevationRate" + i.ToString(), flatCurveLeft[i].superelevationRate.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "fCLeft", "0");
            }

            //保留專用道_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "reservedLaneLeft", "", "Description", "節線1保留專用道設定");
            // Reserved-lane entries are the widest record here at seven keys each: controlWay and
            // three carType fields on top of the lane type and range.
            if (reservedLaneLeft.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "rLeft", reservedLaneLeft.Count.ToString());

                for (int i = 0; i < reservedLaneLeft.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), reservedLaneLeft[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), reservedLaneLeft[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), reservedLaneLeft[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "controlWay" + i.ToString(), reservedLaneLeft[i].controlWay.ToString());
                    // carType1 with index 0 becomes the key carType10, and with index 10 it
                    // becomes carType110. The fixed prefix keeps keys distinct, but the index is
                    // everything after the exact prefix, not just the trailing digit.
                    AddXmlNode(xmlDoc, xmlChildAction, "carType1" + i.ToString(), reservedLaneLeft[i].carType1.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType2" + i.ToString(), reservedLaneLeft[i].carType2.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType3" + i.ToString(), reservedLaneLeft[i].carType3.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "rLeft", "0");
            }

            //車道禁行車_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "prohibitedVehiclesLeft", "", "Description", "節線1車道禁行車");
            // Prohibited-vehicle entries mirror reserved lanes without controlWay, giving six keys
            // per index.
            if (prohibitedVehiclesLeft.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pvLeft", prohibitedVehiclesLeft.Count.ToString());

                for (int i = 0; i < prohibitedVehiclesLeft.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), prohibitedVehiclesLeft[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), prohibitedVehiclesLeft[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), prohibitedVehiclesLeft[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType1" + i.ToString(), prohibitedVehiclesLeft[i].carType1.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType2" + i.ToString(), prohibitedVehiclesLeft[i].carType2.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType3" + i.ToString(), prohibitedVehiclesLeft[i].carType3.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pvLeft", "0");
            }

            //禁行變換車道_節線1
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "prohibitChangeLeft", "", "Description", "節線1禁行變換車道");
            // Lane-change restrictions write laneType, separationWidth and the start and end
            // points, giving four keys per index.
            if (prohibitChangeLeft.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pcLeft", prohibitChangeLeft.Count.ToString());

                for (int i = 0; i < prohibitChangeLeft.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), prohibitChangeLeft[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "separationWidth" + i.ToString(), prohibitChangeLeft[i].separationWidth.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), prohibitChangeLeft[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), prohibitChangeLeft[i].endPoint.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pcLeft", "0");
            }

            //節點610流率
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "dgv610", "", "Description", "節點610流率設定");
            // This count element has the same name as its own parent section (dgv610 inside
            // dgv610), and it counts grid rows rather than list items.
            AddXmlNode(xmlDoc, xmlChildAction, "dgv610", dgvTrafficLeft.Rows.Count.ToString());

            // Grid cells 0 to 7 map to colNo, colName and Column1 to Column6, so cell n, for n of
            // 2 or more, becomes Column(n-1). For example, row 3, cell 4 is written as Column33.
            for (int i = 0; i < dgvTrafficLeft.Rows.Count; i++)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "colNo" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[0].Value.ToString());

                // A null cell still writes its key with empty text, so every row index has all
                // eight keys present in the file.
                if (dgvTrafficLeft.Rows[i].Cells[1].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "colName" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[1].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "colName" + i.ToString(), "");
                }
                if (dgvTrafficLeft.Rows[i].Cells[2].Value != null)
                {
                    // Column1 holds grid cell 2, not cell 1, because cells 0 and 1 go to colNo and
                    // colName.
                    AddXmlNode(xmlDoc, xmlChildAction, "Column1" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[2].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column1" + i.ToString(), "");
                }
                if (dgvTrafficLeft.Rows[i].Cells[3].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column2" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[3].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column2" + i.ToString(), "");
                }
                if (dgvTrafficLeft.Rows[i].Cells[4].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column3" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[4].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column3" + i.ToString(), "");
                }
                if (dgvTrafficLeft.Rows[i].Cells[5].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column4" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[5].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column4" + i.ToString(), "");
                }
                if (dgvTrafficLeft.Rows[i].Cells[6].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column5" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[6].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column5" + i.ToString(), "");
                }
                // Cell 7 is the last cell read; grid columns beyond it are not saved.
                if (dgvTrafficLeft.Rows[i].Cells[7].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column6" + i.ToString(), dgvTrafficLeft.Rows[i].Cells[7].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column6" + i.ToString(), "");
                }
            }


            //節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "LenRight", "", "Description", "節線2設定");
            // RightTurnOn is written only for link 2; the link 1 section has no matching key.
            AddXmlNode(xmlDoc, xmlChildAction, "RightTurnOn", RightTurnOn.ToString());
            // From here to the dgv611 section, the layout repeats link 1 using the right-hand
            // controls and lists. Right replaces Left in every count key: sLRight, eRight, sRight,
            // fCRight, rRight, pvRight and pcRight.
            AddXmlNode(xmlDoc, xmlChildAction, "AlenRight", nudAlenRight.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "MotorcycleRightType", MotorcycleRightType.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "NfastRight", nudNfastRight.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "WidRight", nudWidRight.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "W2Right", nudW2Right.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "ShrRight", nudShrRight.Value.ToString());
            AddXmlNode(xmlDoc, xmlChildAction, "ShlRight", nudShlRight.Value.ToString());
            // As on link 1, the combo box's index, not its text, is stored, and -1 means nothing
            // is selected.
            AddXmlNode(xmlDoc, xmlChildAction, "SpeedLimitRight", cboSpeedLimitRight.SelectedIndex.ToString());

            //短車道_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "shortLanesRight", "", "Description", "節線2短車道設定");
            // Each short lane writes the same five keys as on link 1; only the count key's name
            // differs.
            if (shortLanesRight.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "sLRight", shortLanesRight.Count.ToString());

                for (int i = 0; i < shortLanesRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "iSide" + i.ToString(), shortLanesRight[i].iSide.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), shortLanesRight[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), shortLanesRight[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "laneNumbers" + i.ToString(), shortLanesRight[i].laneNumbers.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "laneWidth" + i.ToString(), shortLanesRight[i].laneWidth.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "sLRight", "0");
            }

            //坡度路段_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "slopeRight", "", "Description", "節線2坡度路段設定");
            // Elevation again takes precedence over slope. Both eRight and sRight are written in
            // every branch, and at most one of them is non-zero.
            if (elevationRight != null && elevationRight.Count != 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "eRight", elevationRight.Count.ToString());
                AddXmlNode(xmlDoc, xmlChildAction, "sRight", "0");

                for (int i = 0; i < elevationRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), elevationRight[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "elevation" + i.ToString(), elevationRight[i].elevation.ToString());
                }
            }
            else if (slopeRight != null && slopeRight.Count != 0)
            {
                // Reached only when elevationRight is null or empty, so the elevation count is
                // written as zero.
                AddXmlNode(xmlDoc, xmlChildAction, "eRight", "0");
                AddXmlNode(xmlDoc, xmlChildAction, "sRight", slopeRight.Count.ToString());

                for (int i = 0; i < slopeRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), slopeRight[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "end" + i.ToString(), slopeRight[i].end.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "slope" + i.ToString(), slopeRight[i].slope.ToString());
                }
            }
            else
            {
                // When both lists are null or empty, two zero counts are written and no indexed
                // keys.
                AddXmlNode(xmlDoc, xmlChildAction, "eRight", "0");
                AddXmlNode(xmlDoc, xmlChildAction, "sRight", "0");
            }

            //平曲線_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "flatCurveRight", "", "Description", "節線2平曲線設定");
            // Each flat curve writes five keys, matching link 1.
            if (flatCurveRight.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "fCRight", flatCurveRight.Count.ToString());

                for (int i = 0; i < flatCurveRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "dependentLanePosition" + i.ToString(), flatCurveRight[i].dependentLanePosition.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "start" + i.ToString(), flatCurveRight[i].start.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "end" + i.ToString(), flatCurveRight[i].end.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "curvatureRadius" + i.ToString(), flatCurveRight[i].curvatureRadius.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "superelevationRate" + i.ToString(), flatCurveRight[i].superelevationRate.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "fCRight", "0");
            }

            //保留專用道_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "reservedLaneRight", "", "Description", "節線2保留專用道設定");
            // Each reserved lane writes seven keys, matching link 1.
            if (reservedLaneRight.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "rRight", reservedLaneRight.Count.ToString());

                for (int i = 0; i < reservedLaneRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), reservedLaneRight[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), reservedLaneRight[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), reservedLaneRight[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "controlWay" + i.ToString(), reservedLaneRight[i].controlWay.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType1" + i.ToString(), reservedLaneRight[i].carType1.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType2" + i.ToString(), reservedLaneRight[i].carType2.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType3" + i.ToString(), reservedLaneRight[i].carType3.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "rRight", "0");
            }

            //車道禁行車_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "prohibitedVehiclesRight", "", "Description", "節線2車道禁行車");
            // Each entry writes six keys, matching the link 1 prohibited-vehicle section.
            if (prohibitedVehiclesRight.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pvRight", prohibitedVehiclesRight.Count.ToString());

                for (int i = 0; i < prohibitedVehiclesRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), prohibitedVehiclesRight[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), prohibitedVehiclesRight[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), prohibitedVehiclesRight[i].endPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType1" + i.ToString(), prohibitedVehiclesRight[i].carType1.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType2" + i.ToString(), prohibitedVehiclesRight[i].carType2.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "carType3" + i.ToString(), prohibitedVehiclesRight[i].carType3.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pvRight", "0");
            }

            //禁行變換車道_節線2
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "prohibitChangeRight", "", "Description", "節線2禁行變換車道");
            // Each entry writes four keys, matching link 1.
            if (prohibitChangeRight.Count > 0)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pcRight", prohibitChangeRight.Count.ToString());

                for (int i = 0; i < prohibitChangeRight.Count; i++)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "laneType" + i.ToString(), prohibitChangeRight[i].laneType.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "separationWidth" + i.ToString(), prohibitChangeRight[i].separationWidth.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "startPoint" + i.ToString(), prohibitChangeRight[i].startPoint.ToString());
                    AddXmlNode(xmlDoc, xmlChildAction, "endPoint" + i.ToString(), prohibitChangeRight[i].endPoint.ToString());
                }
            }
            else
            {
                AddXmlNode(xmlDoc, xmlChildAction, "pcRight", "0");
            }

            //節點611流率
            xmlChildAction = AddXmlNode(xmlDoc, xmlChild, "dgv611", "", "Description", "節點611流率設定");
            // Same layout as dgv610: a count named after the section, then colNo, colName and
            // Column1..Column6 for each row of dgvTrafficRight. Column 0 again has no null check.
            AddXmlNode(xmlDoc, xmlChildAction, "dgv611", dgvTrafficRight.Rows.Count.ToString());

            // The cell-to-key mapping is the same as for dgv610: cell n, for n of 2 or more,
            // becomes Column(n-1) with the row index appended.
            for (int i = 0; i < dgvTrafficRight.Rows.Count; i++)
            {
                AddXmlNode(xmlDoc, xmlChildAction, "colNo" + i.ToString(), dgvTrafficRight.Rows[i].Cells[0].Value.ToString());

                // Null cells again produce empty elements, so each row keeps its full set of eight
                // keys.
                if (dgvTrafficRight.Rows[i].Cells[1].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "colName" + i.ToString(), dgvTrafficRight.Rows[i].Cells[1].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "colName" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[2].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column1" + i.ToString(), dgvTrafficRight.Rows[i].Cells[2].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column1" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[3].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column2" + i.ToString(), dgvTrafficRight.Rows[i].Cells[3].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column2" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[4].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column3" + i.ToString(), dgvTrafficRight.Rows[i].Cells[4].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column3" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[5].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column4" + i.ToString(), dgvTrafficRight.Rows[i].Cells[5].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column4" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[6].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column5" + i.ToString(), dgvTrafficRight.Rows[i].Cells[6].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column5" + i.ToString(), "");
                }
                if (dgvTrafficRight.Rows[i].Cells[7].Value != null)
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column6" + i.ToString(), dgvTrafficRight.Rows[i].Cells[7].Value.ToString());
                }
                else
                {
                    AddXmlNode(xmlDoc, xmlChildAction, "Column6" + i.ToString(), "");
                }
            }

            // Only the write to disk is guarded. A failure is logged and rethrown, so the caller
            // reports the save as failed.
            try
            {
                // Save writes the whole tree to strPath and replaces any file already there. The
                // output encoding follows the UTF-8 declaration appended at the start.
                xmlDoc.Save(strPath);
            }
            catch (Exception exp)
            {
                // The log entry is tagged with a module value and the method name, so the failure
                // can be traced back to this save.
                THCSCommon.SysFuns.WriteErrLog(exp, THCSCommon.SysFuns.THCSModules.幾何設計驗證_編輯區, "SaveFileToXml()");
                // A bare throw keeps the original exception object and its stack trace, so the
                // caller sees the failure exactly as Save raised it.
                throw;
            }
        }
    }
}
