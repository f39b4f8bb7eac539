/*
 * Reads a saved scenario file back into the form in a fixed order: the basic text fields first,
 * then the run setting, then the left direction's inputs, lists and traffic grid, then the same
 * for the right direction. Each list is rebuilt from a count element and its indexed siblings. The
 * list replaces the form's field only when that count is above zero, so a zero count keeps
 * whatever list the form already held. Setting is replaced before the traffic grids are rebuilt,
 * and the grids must already hold enough rows before the indexed cell loops write into them. Any
 * exception after the file is found stops reading at that point, shows a format-error message and
 * logs the exception. Controls and fields assigned before the failure keep their new values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using THCSCommon;
namespace PELVELIN
{
    public partial class FrmComplicatedAnalysis : System.Windows.Forms.Form
    {
        #region --- Load XMLFile ---

        /// <summary>
        /// Restores a saved scenario from the XML file at strPath into this form's controls and
        /// fields. Every value sits at a fixed path under /THCS_PELVELIN. Repeated items are stored as
        /// sibling elements whose names end in an index, for example startPoint0 and startPoint1,
        /// with a separate count element giving how many there are.
        /// </summary>
        public void ReadXmlFile(string strPath)
        {
            // The document is created before the existence check but is only loaded when the file
            // exists. A missing file shows the not-found message and leaves every control and
            // field untouched.
            XmlDocument XmlDoc = new XmlDocument();

            // File.Exists returns false for a null or empty path, and for one the process cannot
            // reach. All of these take the not-found branch rather than the catch.
            if (File.Exists(strPath))
            {
                try
                {
                    // Load throws on text that is not well-formed XML. That exception, and every
                    // later one in this block, ends in the catch below. This includes the
                    // NullReferenceException raised when a SelectSingleNode path matches no
                    // element and its InnerText is then read.
                    XmlDoc.Load(strPath);
                    //讀取基本資料內容
                    txtPeople.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/People").InnerText;
                    // The basic-information elements are copied as raw text with no parsing, so
                    // any content, including an empty string, is accepted.
                    txtCompany.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Company").InnerText;
                    txtBoss.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Boss").InnerText;
                    txtPeriod.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Period").InnerText;
                    txtProject.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Peroject").InnerText;
                    txtPath.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Path").InnerText;
                    txtStoE.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/StoE").InnerText;
                    dtpDate.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/Date").InnerText;
                    txtAnalysisYear.Text = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/BaseInfomation/AnalysisYear").InnerText;
                    //讀取分析資料內容
                    double aRun = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Setting/Run").InnerText);
                    // double.Parse with no format provider uses the current culture, so a stored
                    // number parses as intended only when it matches that culture's number format.
                    // Text it cannot parse throws FormatException, and the load stops.
                    double aP = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Setting/P").InnerText);
                    double awarm = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Setting/warm").InnerText);
                    // Warm-up and duration stay in awarm and adur as well as in setting, because
                    // they are written back into setting after the left length is assigned further
                    // down.
                    double adur = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Setting/dur").InnerText);
                    //讀取Setting屬性參數
                    setting = new Setting(aRun, aP, awarm, adur);
                    //重建dgvTrafficLeft and dgvTrafficRight的內容
                    SetTrafficGridViews();
                    //讀取Detectors
                    Detectors detec;
                    // By this point setting has been replaced and SetTrafficGridViews has rebuilt
                    // both traffic grids. The dgv610 and dgv611 loops further down index Rows[i]
                    // directly, so the rows they write to must already exist.
                    List<Detectors> listDetec = new List<Detectors>();
                    // dMain is the count. With dMain = 2 the loop reads distance0 and distance1
                    // and builds two Detectors in that order.
                    int aDmain = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Detectors/dMain").InnerText); //d,distance
                    // A count of zero or less skips the block and leaves the detectors field as it
                    // was before the load, rather than emptying it.
                    if (aDmain > 0)
                    {
                        for (int j = 0; j < aDmain; j++)
                        {
                            // An element must exist for every index below the count; one missing
                            // distance element throws and stops the whole load.
                            double ad = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/Detectors/distance" + j).InnerText); //d,distance
                            detec = new Detectors(ad);
                            listDetec.Add(detec);
                        }

                        // The field is replaced by the new list, not appended to.
                        detectors = listDetec;
                    }
                    //讀取Left屬性參數
                    nudAlenLeft.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/AlenLeft").InnerText);
                    // The length's handler recomputes warm-up and duration; the saved ones stand.
                    setting.warm = awarm; setting.dur = adur;
                    // The stored integer is kept in MotorcycleLeftType as read, even when it is
                    // neither 0 nor 1.
                    MotorcycleLeftType = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/MotorcycleLeftType").InnerText);
                    // The checkbox is ticked only for 1; any other stored value leaves it
                    // unticked.
                    chkMotorcycleLeft.Checked = MotorcycleLeftType == 1;
                    // Setting a NumericUpDown Value outside its Minimum to Maximum range throws
                    // ArgumentOutOfRangeException. Stored numbers must therefore fit each
                    // control's configured limits, or the load stops at that control.
                    nudNfastLeft.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/NfastLeft").InnerText);
                    nudWidLeft.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/WidLeft").InnerText);
                    nudW2Left.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/W2Left").InnerText);
                    nudShrLeft.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/ShrLeft").InnerText);
                    nudShlLeft.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/ShlLeft").InnerText);
                    // The speed limit is stored as the combo box position, not the displayed
                    // value. An index past the item count throws, and -1 clears the selection.
                    cboSpeedLimitLeft.SelectedIndex = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenLeft/SpeedLimitLeft").InnerText);
                    //讀取ShortLane屬性參數
                    DependentLane dL;
                    List<DependentLane> listShortLanes = new List<DependentLane>();
                    // sLLeft counts the short lanes. Lane i has five siblings suffixed with i:
                    // startPoint, endPoint, laneNumbers, laneWidth and iSide.
                    int lSL = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/sLLeft").InnerText);
                    if (lSL > 0)
                    {
                        for (int i = 0; i < lSL; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/endPoint" + i).InnerText);
                            // laneNumbers goes through int.Parse, so stored text such as 2.0
                            // throws FormatException instead of being rounded.
                            int laneNumbers = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/laneNumbers" + i).InnerText);
                            double laneWidth = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/laneWidth" + i).InnerText);
                            string iSide = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/iSide" + i).InnerText;
                            // Only the exact text Inside, compared case-sensitively, gives an
                            // inside lane. Any other text, including inside or an empty string,
                            // produces an outside lane.
                            if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesLeft/iSide" + i).InnerText == "Inside")
                            {
                                dL = new DependentLane(DependentLanePosition.Inside, startPoint, endPoint, laneNumbers, laneWidth);

                            }
                            else
                            {
                                dL = new DependentLane(DependentLanePosition.Outside, startPoint, endPoint, laneNumbers, laneWidth);
                            }
                            // Lanes are appended in index order, so list position i matches the
                            // file's suffix i.
                            listShortLanes.Add(dL);
                        }

                        // As with detectors, a zero count keeps the previous shortLanesLeft list.
                        shortLanesLeft = listShortLanes;
                    }
                    //讀取Elevation屬性參數
                    Elevation _elevation;
                    List<Elevation> listElevation = new List<Elevation>();
                    // slopeLeft holds two separate counts: eLeft for elevation points and sLeft
                    // for slope segments. The elevation loop and the slope loop below both read
                    // start0, start1 and so on from this same element.
                    int lEL = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/eLeft").InnerText);
                    if (lEL > 0)
                    {
                        // Each of the four elevation and slope blocks assigns slopeSelection when
                        // its count is positive. They run in the order left elevation, left slope,
                        // right elevation, right slope, so the last block with a positive count
                        // decides the final value. For example, eLeft = 3, sLeft = 2 and eRight =
                        // 1 leave Elevation. If all four counts are zero, slopeSelection keeps its
                        // earlier value.
                        slopeSelection = SlopeSelection.Elevation;
                        for (int i = 0; i < lEL; i++)
                        {
                            // Elevation point i reads start i and elevation i; there is no end
                            // element for elevation points.
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/start" + i).InnerText);
                            double elevation = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/elevation" + i).InnerText);
                            _elevation = new Elevation(startPoint, elevation);
                            listElevation.Add(_elevation);
                        }
                        elevationLeft = listElevation;
                    }
                    //讀取Slope屬性參數
                    Slope slop;
                    List<Slope> listSlope = new List<Slope>();
                    int lSL_ = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/sLeft").InnerText);
                    if (lSL_ > 0)
                    {
                        slopeSelection = SlopeSelection.Slope;
                        for (int i = 0; i < lSL_; i++)
                        {
                            // Slope segment i reads the same start i element as elevation point i,
                            // so when both counts are positive, both entries take that one stored
                            // start value.
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/start" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/end" + i).InnerText);
                            double s = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeLeft/slope" + i).InnerText);
                            slop = new Slope(startPoint, endPoint, s);
                            listSlope.Add(slop);
                        }

                        slopeLeft = listSlope;
                    }
                    //讀取flatCurveLeft屬性參數
                    FlatCurve flatCurve;
                    List<FlatCurve> flatCurveLst = new List<FlatCurve>();
                    // Flat curves use their own start and end elements under flatCurveLeft,
                    // separate from those under slopeLeft.
                    int lfCl = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/fCLeft").InnerText);
                    if (lfCl > 0)
                    {
                        for (int i = 0; i < lfCl; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/start" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/end" + i).InnerText);
                            // Curvature radius and superelevation rate are passed to the
                            // constructor as read, with no range check in this method.
                            double curvatureRadius = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/curvatureRadius" + i).InnerText);
                            double superelevationRate = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/superelevationRate" + i).InnerText);
                            // The same rule as for short lanes applies: only the exact text Inside
                            // yields DependentLanePosition.Inside, and everything else gives
                            // Outside.
                            if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveLeft/dependentLanePosition" + i).InnerText == "Inside")
                            {
                                flatCurve = new FlatCurve(DependentLanePosition.Inside, startPoint, endPoint, curvatureRadius, superelevationRate);
                            }
                            else
                            {
                                flatCurve = new FlatCurve(DependentLanePosition.Outside, startPoint, endPoint, curvatureRadius, superelevationRate);
                            }
                            flatCurveLst.Add(flatCurve);
                        }

                        flatCurveLeft = flatCurveLst;
                    }
                    //讀取ReservedLane屬性參數
                    ReservedLane reservedLane;
                    List<ReservedLane> listReservedLane = new List<ReservedLane>();
                    // Each reserved lane has a lane type, a start and end point, a control mode
                    // and three car-type slots. The getLaneType, getControlWay and getCarType
                    // helpers turn the stored text into the LaneType, ControlWay and CarType
                    // values the constructor takes.
                    int lrL = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/rLeft").InnerText);
                    if (lrL > 0)
                    {
                        for (int i = 0; i < lrL; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/laneType" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/endPoint" + i).InnerText);
                            ControlWay controlWay = getControlWay(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/controlWay" + i).InnerText);
                            // All three car-type slots are read for every index, so carType1,
                            // carType2 and carType3 must each be present for every i below the
                            // count.
                            CarType carType1 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/carType1" + i).InnerText);
                            CarType carType2 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/carType2" + i).InnerText);
                            CarType carType3 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneLeft/carType3" + i).InnerText);
                            reservedLane = new ReservedLane(_laneType, startPoint, endPoint, controlWay, carType1, carType2, carType3);
                            listReservedLane.Add(reservedLane);
                        }

                        reservedLaneLeft = listReservedLane;
                    }
                    //讀取ProhibitedVehicles屬性參數
                    ProhibitedVehicles prohibitedVehicles;
                    List<ProhibitedVehicles> prohibitedVehiclesLst = new List<ProhibitedVehicles>();
                    // Prohibited-vehicle entries use the reserved-lane layout without the control
                    // mode: lane type, start, end and three car types.
                    int pVl = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/pvLeft").InnerText);
                    if (pVl > 0)
                    {
                        for (int i = 0; i < pVl; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/laneType" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/endPoint" + i).InnerText);
                            CarType carType1 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/carType1" + i).InnerText);
                            CarType carType2 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/carType2" + i).InnerText);
                            CarType carType3 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesLeft/carType3" + i).InnerText);
                            prohibitedVehicles = new ProhibitedVehicles(_laneType, startPoint, endPoint, carType1, carType2, carType3);
                            prohibitedVehiclesLst.Add(prohibitedVehicles);
                        }

                        prohibitedVehiclesLeft = prohibitedVehiclesLst;
                    }
                    //讀取ProhibitChange屬性參數
                    ProhibitChange prohibitChange;
                    List<ProhibitChange> pClst = new List<ProhibitChange>();
                    // The constructor takes separationWidth between the lane type and the start
                    // point, matching the order in which the elements are read.
                    int pCl = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeLeft/pcLeft").InnerText);
                    if (pCl > 0)
                    {
                        for (int i = 0; i < pCl; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeLeft/laneType" + i).InnerText);
                            double separationWidth = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeLeft/separationWidth" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeLeft/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeLeft/endPoint" + i).InnerText);
                            prohibitChange = new ProhibitChange(_laneType, separationWidth, startPoint, endPoint);
                            pClst.Add(prohibitChange);
                        }

                        prohibitChangeLeft = pClst;
                    }
                    //讀取Left Dgv資料
                    int t = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/dgv610").InnerText);
                    // t is the number of saved rows, and file row i goes to Rows[i] of
                    // dgvTrafficLeft. The grid must already hold at least t rows, or indexing
                    // throws ArgumentOutOfRangeException and the load stops.
                    for (int i = 0; i < t; i++)
                    {
                        // The stored element group is named dgv610 while the grid is dgvTrafficLeft. The
                        // element names are what the file uses and must stay as they are.
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/colNo" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[0].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/colNo" + i).InnerText;
                        // A cell is overwritten only when its saved text is non-empty; an empty
                        // element keeps what the rebuilt grid already holds in that cell. colNo
                        // goes to cell 0, colName to cell 1, and Column1 to Column6 to cells 2 to
                        // 7. Values are stored as strings, not converted to numbers.
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/colName" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[1].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/colName" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column1" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[2].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column1" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column2" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[3].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column2" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column3" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[4].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column3" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column4" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[5].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column4" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column5" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[6].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column5" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column6" + i).InnerText != "") dgvTrafficLeft.Rows[i].Cells[7].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv610/Column6" + i).InnerText;
                    }
                    //讀取Right屬性參數
                    RightTurnOn = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/RightTurnOn").InnerText);
                    // RightTurnOn is stored as an integer and ticks the checkbox only for 1. A
                    // value of 2 leaves the box unticked and, in the next block, also disables and
                    // hides the right-direction controls.
                    chkRightTurnOn.Checked = RightTurnOn == 1;

                    // For 2, the right group is disabled and greyed. The right grid, its label and
                    // its result group are hidden, and the remaining panels are shortened to fill
                    // the space.
                    if (RightTurnOn == 2)
                    {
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
                        // Heights are scaled by intPercent with integer arithmetic, multiplying
                        // before dividing. With intPercent = 125, 135 * 125 / 100 gives 168,
                        // because the .75 is truncated.
                        grpCarLaneRatio.Height = 135 * intPercent / 100;
                        grpResult.Height = 450 * intPercent / 100;
                        panelTraffic.Height = 558 * intPercent / 100;
                        // Series[1] requires at least two series on the chart; otherwise the
                        // indexer throws and the load stops.
                        chart1.Series[1].Enabled = false;
                        // The right-side inputs and lists are reset to defaults here, but the
                        // saved right-side values are still read and assigned after this block. A
                        // default therefore survives only where a later step skips assignment,
                        // such as a cleared right list whose saved count is zero.
                        nudNfastRight.Value = 2;
                        // The M suffix makes these decimal literals, because NumericUpDown.Value
                        // is a decimal.
                        nudWidRight.Value = 3.5M;
                        chkMotorcycleRight.Checked = false;
                        nudW2Right.Value = 0;
                        nudShrRight.Value = 2.5M;
                        nudShlRight.Value = 2.5M;
                        cboSpeedLimitRight.SelectedIndex = 0;
                        shortLanesRight.Clear();
                        reservedLaneRight.Clear();
                        elevationRight.Clear();
                        slopeRight.Clear();
                        dgvTrafficRight.Rows.Clear();
                        // The right grid is rebuilt with setting.nP rows from the setting loaded
                        // above. Row 0 gets the warm-up label, in Chinese when userUICulture is
                        // zh-TW and Warm-up otherwise. Row k gets k + 1, so with nP = 4 the first
                        // column reads the label, then 2, 3 and 4.
                        for (int k = 0; k < setting.nP; k++)
                        { dgvTrafficRight.Rows.Add(); if (k == 0) { dgvTrafficRight.Rows[k].Cells[0].Value = userUICulture == "zh-TW" ? "熱機時段!" : "Warm-up"; } else { dgvTrafficRight.Rows[k].Cells[0].Value = k + 1; } }

                    }
                    // From here the right direction mirrors the left: scalar controls, short
                    // lanes, elevation, slope, flat curves, reserved lanes, prohibited vehicles,
                    // prohibit-change entries and finally the grid, each under its own Right-named
                    // element group.
                    nudAlenRight.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/AlenRight").InnerText);
                    MotorcycleRightType = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/MotorcycleRightType").InnerText);
                    chkMotorcycleRight.Checked = MotorcycleRightType == 1;
                    nudNfastRight.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/NfastRight").InnerText);
                    nudWidRight.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/WidRight").InnerText);
                    nudW2Right.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/W2Right").InnerText);
                    nudShrRight.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/ShrRight").InnerText);
                    nudShlRight.Value = decimal.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/ShlRight").InnerText);
                    cboSpeedLimitRight.SelectedIndex = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/LenRight/SpeedLimitRight").InnerText);
                    //讀取ShortLaneRight屬性參數
                    List<DependentLane> listShortLanesR = new List<DependentLane>();
                    // A zero sLRight keeps the previous shortLanesRight, which after the
                    // RightTurnOn = 2 branch is the emptied list.
                    int lSLR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/sLRight").InnerText);
                    if (lSLR > 0)
                    {
                        for (int i = 0; i < lSLR; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/endPoint" + i).InnerText);
                            int laneNumbers = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/laneNumbers" + i).InnerText);
                            double laneWidth = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/laneWidth" + i).InnerText);
                            if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/shortLanesRight/iSide" + i).InnerText == "Inside")
                            {
                                dL = new DependentLane(DependentLanePosition.Inside, startPoint, endPoint, laneNumbers, laneWidth);

                            }
                            else
                            {
                                dL = new DependentLane(DependentLanePosition.Outside, startPoint, endPoint, laneNumbers, laneWidth);
                            }
                            listShortLanesR.Add(dL);
                        }

                        shortLanesRight = listShortLanesR;
                    }
                    //讀取ElevationRight屬性參數
                    List<Elevation> eleRight = new List<Elevation>();
                    // eRight and sRight share slopeRight's start elements in the same way as the
                    // left side.
                    int lER = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/eRight").InnerText);
                    if (lER > 0)
                    {
                        // This assignment, and the one in the slope block below, can override the
                        // value set by the left-side blocks, following the ordering rule described
                        // at the left elevation block.
                        slopeSelection = SlopeSelection.Elevation;
                        for (int i = 0; i < lER; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/start" + i).InnerText);
                            double elevation = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/elevation" + i).InnerText);
                            _elevation = new Elevation(startPoint, elevation);
                            eleRight.Add(_elevation);
                        }
                        elevationRight = eleRight;
                    }
                    //讀取SlopeRight屬性參數
                    List<Slope> slopeRightLst = new List<Slope>();
                    int lSR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/sRight").InnerText);
                    if (lSR > 0)
                    {
                        slopeSelection = SlopeSelection.Slope;
                        for (int i = 0; i < lSR; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/start" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/end" + i).InnerText);
                            double sRight = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/slopeRight/slope" + i).InnerText);
                            slop = new Slope(startPoint, endPoint, sRight);
                            slopeRightLst.Add(slop);
                        }

                        slopeRight = slopeRightLst;
                    }
                    //讀取FlatCurveRight屬性參數
                    List<FlatCurve> flatCurveRightLst = new List<FlatCurve>();
                    int fCR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/fCRight").InnerText);
                    if (fCR > 0)
                    {
                        for (int i = 0; i < fCR; i++)
                        {
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/start" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/end" + i).InnerText);
                            double curvatureRadius = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/curvatureRadius" + i).InnerText);
                            double superelevationRate = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/superelevationRate" + i).InnerText);
                            if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/flatCurveRight/dependentLanePosition" + i).InnerText == "Inside")
                            {
                                flatCurve = new FlatCurve(DependentLanePosition.Inside, startPoint, endPoint, curvatureRadius, superelevationRate);
                            }
                            else
                            {
                                flatCurve = new FlatCurve(DependentLanePosition.Outside, startPoint, endPoint, curvatureRadius, superelevationRate);
                            }
                            flatCurveRightLst.Add(flatCurve);
                        }

                        flatCurveRight = flatCurveRightLst;
                    }
                    //讀取ReservedLaneRight屬性參數
                    List<ReservedLane> listReservedLaneR = new List<ReservedLane>();
                    // The element names under reservedLaneRight follow the left layout exactly, so
                    // the same helpers and constructor order apply.
                    int lrR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/rRight").InnerText);
                    if (lrR > 0)
                    {
                        for (int i = 0; i < lrR; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/laneType" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/endPoint" + i).InnerText);
                            ControlWay controlWay = getControlWay(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/controlWay" + i).InnerText);
                            CarType carType1 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/carType1" + i).InnerText);
                            CarType carType2 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/carType2" + i).InnerText);
                            CarType carType3 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/reservedLaneRight/carType3" + i).InnerText);
                            reservedLane = new ReservedLane(_laneType, startPoint, endPoint, controlWay, carType1, carType2, carType3);
                            listReservedLaneR.Add(reservedLane);
                        }
                        reservedLaneRight = listReservedLaneR;
                    }
                    //讀取ProhibitedVehiclesRight屬性參數
                    List<ProhibitedVehicles> prohibitedVehiclesRightLst = new List<ProhibitedVehicles>();
                    int pvR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/pvRight").InnerText);
                    if (pvR > 0)
                    {
                        for (int i = 0; i < pvR; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/laneType" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/endPoint" + i).InnerText);
                            CarType carType1 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/carType1" + i).InnerText);
                            CarType carType2 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/carType2" + i).InnerText);
                            CarType carType3 = getCarType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitedVehiclesRight/carType3" + i).InnerText);
                            prohibitedVehicles = new ProhibitedVehicles(_laneType, startPoint, endPoint, carType1, carType2, carType3);
                            prohibitedVehiclesRightLst.Add(prohibitedVehicles);
                        }

                        prohibitedVehiclesRight = prohibitedVehiclesRightLst;
                    }
                    //讀取ProhibitChangeRight屬性參數
                    List<ProhibitChange> pCRLst = new List<ProhibitChange>();
                    // The entry layout and constructor order match the left prohibit-change block.
                    int pCR = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeRight/pcRight").InnerText);
                    if (pCR > 0)
                    {
                        for (int i = 0; i < pCR; i++)
                        {
                            LaneType _laneType = getLaneType(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeRight/laneType" + i).InnerText);
                            double separationWidth = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeRight/separationWidth" + i).InnerText);
                            double startPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeRight/startPoint" + i).InnerText);
                            double endPoint = double.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/prohibitChangeRight/endPoint" + i).InnerText);
                            prohibitChange = new ProhibitChange(_laneType, separationWidth, startPoint, endPoint);
                            pCRLst.Add(prohibitChange);
                        }

                        prohibitChangeRight = pCRLst;
                    }
                    //讀取Right Dgv資料
                    int u = int.Parse(XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/dgv611").InnerText);
                    // u rows are written into dgvTrafficRight. When RightTurnOn was 2 the grid
                    // holds exactly setting.nP rows, so a u larger than nP throws and ends the
                    // load.
                    for (int i = 0; i < u; i++)
                    {
                        // The stored element group is dgv611 while the grid is dgvTrafficRight. These names
                        // must match the writer.
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/colNo" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[0].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/colNo" + i).InnerText;
                        // The same non-empty rule and cell mapping as the left grid apply here.
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/colName" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[1].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/colName" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column1" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[2].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column1" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column2" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[3].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column2" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column3" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[4].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column3" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column4" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[5].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column4" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column5" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[6].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column5" + i).InnerText;
                        if (XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column6" + i).InnerText != "") dgvTrafficRight.Rows[i].Cells[7].Value = XmlDoc.SelectSingleNode(@"/THCS_PELVELIN/AnalysisData/dgv611/Column6" + i).InnerText;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the try block ends here. The user sees the format-error
                    // text for strPath, looked up by the current UI culture name, and the
                    // exception is logged. Nothing set before the failure is rolled back.
                    string strMsg = SysFuns.GetContentMsg("XmlError-FormatError", strPath, System.Globalization.CultureInfo.CurrentUICulture.Name) + "\n";
                    System.Windows.Forms.MessageBox.Show(strMsg, "程式訊息...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    SysFuns.WriteErrLog(ex, SysFuns.THCSModules.Control, "ReadXmlFile");
                }
            }
            else
            {
                // A missing file only shows the not-found message; unlike the format-error path,
                // it writes no error log.
                string strMsg = SysFuns.GetContentMsg("XmlError-FileNotExist", strPath, System.Globalization.CultureInfo.CurrentUICulture.Name) + "\n";
                System.Windows.Forms.MessageBox.Show(strMsg, "程式訊息...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        #endregion

    }
}
