/*
 * Edits two per-lane tables for one side of a link and hands the result to the parent form. dgv1
 * holds the reserved or exclusive lane setup: a control way and up to three vehicle types per
 * lane. dgv2 holds per-lane vehicle prohibitions over a start and end point. Row i of both grids
 * is always the same lane. Grid text is converted to enum values, and back, by string matching on
 * the UI culture. On confirm, every row is validated and rebuilt into ReservedLane and
 * ProhibitedVehicles lists, which are assigned to the parent's left or right properties according
 * to selectedLeft. The lists are restored if validation fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PELVELIN
{
    public partial class Selection3 : Form
    {
        /// <summary>
        /// Link length from the parent. New rows default to end at this value, and confirm rejects
        /// any prohibition point beyond it.
        /// </summary>
        double Alen;
        /// <summary>
        /// Number of ordinary lanes. SetupGridView creates one row per lane in each grid.
        /// </summary>
        int Nfast;
        /// <summary>
        /// Read once when the form is built. Every label mapping below compares it to "zh-TW" and
        /// falls back to the English labels for any other culture.
        /// </summary>
        string userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        /// <summary>
        /// Receives the confirmed lists, or the restored lists after a failed confirm.
        /// </summary>
        private FrmComplicatedAnalysis parent;
        /// <summary>
        /// Rebuilt from dgv1 on each confirm. The nine-argument constructor keeps the caller's list
        /// object rather than a copy.
        /// </summary>
        private List<ReservedLane> lanes = new List<ReservedLane>();
        /// <summary>
        /// Holds the previous lane entries while a confirm rebuilds lanes. recovery swaps it back
        /// in, and a successful confirm clears it.
        /// </summary>
        private List<ReservedLane> lanes_temp = new List<ReservedLane>();
        /// <summary>
        /// Side-bay extents indexed like the Side Bay rows: entry j supplies the start and end of
        /// row count + j.
        /// </summary>
        List<DependentLane> shortLanes = new List<DependentLane>();
        /// <summary>
        /// When true, SetupGridView puts a Motor Lane row first and adds no side-bay rows.
        /// </summary>
        bool motorcycleSelected = false;
        /// <summary>
        /// Number of Side Bay rows to add when motorcycles are not selected. It must not exceed
        /// shortLanes.Count.
        /// </summary>
        int shortLaneNumbers = 0;
        /// <summary>
        /// Chooses between the parent's Left and Right properties in btnConfirm_Click, recovery and
        /// recoverypv.
        /// </summary>
        bool selectedLeft = false;
        /// <summary>
        /// Rebuilt from dgv2 on each confirm, with one entry per dgv2 row.
        /// </summary>
        List<ProhibitedVehicles> prohibitedvehicles = new List<ProhibitedVehicles>();
        /// <summary>
        /// Rollback copy for prohibitedvehicles. It works the same way as lanes_temp.
        /// </summary>
        List<ProhibitedVehicles> prohibitedvehicles_temp = new List<ProhibitedVehicles>();
        /// <summary>
        /// Builds only the designer layout. No columns are inserted and no rows are added, so the
        /// grids show just the designer columns.
        /// </summary>
        public Selection3()
        {
            InitializeComponent();
        }
        //---加入motorcycleSelected----------------
        public Selection3(FrmComplicatedAnalysis parent, bool motorcycleSelected, int shortLaneNumbers, List<DependentLane> shortLanes,
            double Alen, int Nfast, bool selectedLeft)
        {
            // Fields must be set before InitializeComponent and SetupGridView run, because
            // SetupGridView reads them to lay out the rows.
            this.motorcycleSelected = motorcycleSelected;
            this.shortLaneNumbers = shortLaneNumbers;
            this.shortLanes = shortLanes;
            this.Alen = Alen;
            this.Nfast = Nfast;
            this.selectedLeft = selectedLeft;
            this.parent = parent;

            // dgv1 only has its three designer columns (name, start, end) after this call, so the
            // inserts below land at indexes 3 to 6.
            InitializeComponent();

            //----------加入管制方式欄位-------------------
            if (!dgv1.Columns.Contains("controlWay"))
            {
                // Each column creates its cells by cloning CellTemplate, so the items added to cbo
                // become the choices of every cell in the column.
                DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxCell cbo = new DataGridViewComboBoxCell();
                // The Value strings added here are the same strings getControlWay and
                // revertcontrolWay compare. Any change to a label must be made in all three
                // places.
                if (userUICulture == "zh-TW")
                {
                    cbo.Items.Add(new ComboData("必須使用，其他車種不能進入", "必須使用，其他車種不能進入"));
                    cbo.Items.Add(new ComboData("一般車道除外，特定車種可用也可不用", "一般車道除外，特定車種可用也可不用"));
                    cbo.Items.Add(new ComboData("非專用道", "非專用道"));
                    combo.HeaderText = "管制方式";
                }
                else
                {
                    cbo.Items.Add(new ComboData("Exclusive Lane", "Exclusive Lane"));
                    cbo.Items.Add(new ComboData("Reserved Lane (Allowed to change lane)", "Reserved Lane (Allowed to change lane)"));
                    cbo.Items.Add(new ComboData("Non-restricted Lane", "Non-restricted Lane"));
                    combo.HeaderText = "Right-of-Way";
                }

                // Binding to ComboData's properties makes a cell's Value the Value string. Here
                // the Value string is equal to the display text.
                cbo.DisplayMember = "Display";
                cbo.ValueMember = "Value";
                combo.CellTemplate = cbo;

                // Index 3 follows the start and end columns. btnConfirm_Click,
                // FillInDataToGridView and the editing handlers all address this column as
                // Cells[3].
                this.dgv1.Columns.Insert(3, combo);
            }
            //----------加入"使用車種1,2,3"欄位-------------------
            if (!dgv1.Columns.Contains("VehicleType1") && !dgv1.Columns.Contains("VehicleType2") && !dgv1.Columns.Contains("VehicleType3"))
            {
                DataGridViewComboBoxColumn combo1 = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn combo2 = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn combo3 = new DataGridViewComboBoxColumn();
                // One template is shared by all three vehicle-type columns, so they offer the same
                // choices. Its first item is empty so that a cell can be left unset.
                DataGridViewComboBoxCell cbo = new DataGridViewComboBoxCell();
                if (userUICulture == "zh-TW")
                {
                    // This list has no small-car entry. The nine-argument constructor's list
                    // starts with one.
                    cbo.Items.Add(new ComboData("", ""));
                    cbo.Items.Add(new ComboData("機車", "機車"));
                    cbo.Items.Add(new ComboData("大客車", "大客車"));
                    cbo.Items.Add(new ComboData("大貨車", "大貨車"));
                    cbo.Items.Add(new ComboData("半聯結車", "半聯結車"));
                    cbo.Items.Add(new ComboData("全聯結車", "全聯結車"));
                    combo1.HeaderText = "使用車種1";
                    combo2.HeaderText = "使用車種2";
                    combo3.HeaderText = "使用車種3";
                }
                else
                {
                    cbo.Items.Add(new ComboData("", ""));
                    cbo.Items.Add(new ComboData("Motorcycle", "Motorcycle"));
                    cbo.Items.Add(new ComboData("Bus", "Bus"));
                    cbo.Items.Add(new ComboData("Truck", "Truck"));
                    cbo.Items.Add(new ComboData("Tractor-Semi Trailer", "Tractor-Semi Trailer"));
                    cbo.Items.Add(new ComboData("Tractor-Full Trailer", "Tractor-Full Trailer"));
                    combo1.HeaderText = "Vehicle Type 1";
                    combo2.HeaderText = "Vehicle Type 2";
                    combo3.HeaderText = "Vehicle Type 3";
                    // Switches dgv2's prohibition columns to English labels so that getCarType can
                    // read them on confirm.
                    SetEnglishProhibitionLabels();
                }

                cbo.DisplayMember = "Display";
                cbo.ValueMember = "Value";
                // The three columns clone the same template. A selection in one column does not
                // limit the others. Repeats are caught only on confirm.
                combo1.CellTemplate = cbo;
                combo2.CellTemplate = cbo;
                combo3.CellTemplate = cbo;

                // The three type columns occupy indexes 4, 5 and 6 in that order. Type 2 and type
                // 3 are unlocked one after another by the editing handlers.
                this.dgv1.Columns.Insert(4, combo1);
                this.dgv1.Columns.Insert(5, combo2);
                this.dgv1.Columns.Insert(6, combo3);
            }
            //-------------------------------------------------------------
            this.dgv1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;//讓他鋪滿
            // Fixed widths for the type columns. Column 3 fills the rest of the width.
            this.dgv1.Columns[4].Width = 130;
            this.dgv1.Columns[5].Width = 130;
            this.dgv1.Columns[6].Width = 130;
            // The type columns start locked. dgv1_EditingControlShowing and the CarTypeA handlers
            // unlock them one at a time, once a control way or the previous type has been chosen.
            this.dgv1.Columns[4].ReadOnly = true;
            this.dgv1.Columns[5].ReadOnly = true;
            this.dgv1.Columns[6].ReadOnly = true;
            // Only this constructor lays out default rows. The nine-argument one leaves rows to
            // Selection3_Load.
            SetupGridView();
        }

        /// <summary>
        /// Used to reopen saved settings. It stores the given lists, and Selection3_Load fills the
        /// grids from them.
        /// </summary>
        public Selection3(FrmComplicatedAnalysis parent, bool motorcycleSelected, int shortLaneNumbers, List<DependentLane> shortLanes,
            double Alen, int Nfast, bool selectedLeft, List<ReservedLane> lanes, List<ProhibitedVehicles> prohibitedvehicles)
        {
            this.motorcycleSelected = motorcycleSelected;
            this.shortLaneNumbers = shortLaneNumbers;
            this.shortLanes = shortLanes;
            this.Alen = Alen;
            this.Nfast = Nfast;
            this.selectedLeft = selectedLeft;
            this.parent = parent;
            // These are the caller's list objects. The Clear calls in btnConfirm_Click empty them
            // in place before recovery or success reassigns the parent's properties.
            this.lanes = lanes;
            this.prohibitedvehicles = prohibitedvehicles;
            // Unlike the seven-argument constructor, this one does not call SetupGridView. Without
            // saved lanes, Load adds no rows.
            InitializeComponent();

            //----------加入管制方式欄位-------------------
            if (!dgv1.Columns.Contains("controlWay"))
            {
                DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxCell cbo = new DataGridViewComboBoxCell();
                if (userUICulture == "zh-TW")
                {
                    cbo.Items.Add(new ComboData("必須使用，其他車種不能進入", "必須使用，其他車種不能進入"));
                    cbo.Items.Add(new ComboData("一般車道除外，特定車種可用也可不用", "一般車道除外，特定車種可用也可不用"));
                    cbo.Items.Add(new ComboData("非專用道", "非專用道"));
                    combo.HeaderText = "管制方式";
                }
                else
                {
                    cbo.Items.Add(new ComboData("Exclusive Lane", "Exclusive Lane"));
                    cbo.Items.Add(new ComboData("Reserved Lane (Allowed to change lane)", "Reserved Lane (Allowed to change lane)"));
                    cbo.Items.Add(new ComboData("Non-restricted Lane", "Non-restricted Lane"));
                    combo.HeaderText = "Right-of-Way";
                }

                cbo.DisplayMember = "Display";
                cbo.ValueMember = "Value";
                combo.CellTemplate = cbo;

                this.dgv1.Columns.Insert(3, combo);
            }
            //----------加入"使用車種1,2,3"欄位-------------------
            if (!dgv1.Columns.Contains("VehicleType1") && !dgv1.Columns.Contains("VehicleType2") && !dgv1.Columns.Contains("VehicleType3"))
            {
                DataGridViewComboBoxColumn combo1 = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn combo2 = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn combo3 = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxCell cbo = new DataGridViewComboBoxCell();
                if (userUICulture == "zh-TW")
                {
                    // Empty first item, so a type cell can be cleared. getCarType maps the empty
                    // string to NA.
                    cbo.Items.Add(new ComboData("", ""));
                    cbo.Items.Add(new ComboData("小車", "小車"));
                    cbo.Items.Add(new ComboData("機車", "機車"));
                    cbo.Items.Add(new ComboData("大客車", "大客車"));
                    cbo.Items.Add(new ComboData("大貨車", "大貨車"));
                    cbo.Items.Add(new ComboData("半聯結車", "半聯結車"));
                    cbo.Items.Add(new ComboData("全聯結車", "全聯結車"));
                    combo1.HeaderText = "使用車種1";
                    combo2.HeaderText = "使用車種2";
                    combo3.HeaderText = "使用車種3";
                }
                else
                {
                    cbo.Items.Add(new ComboData("", ""));
                    // Car maps to CarType.SmallCar in getCarType.
                    cbo.Items.Add(new ComboData("Car", "Car"));
                    cbo.Items.Add(new ComboData("Motorcycle", "Motorcycle"));
                    // getCarType maps both Tour Bus and Bus to CarType.Bus, and revertcarType
                    // turns Bus back into "Bus". A saved Tour Bus therefore reopens as Bus.
                    cbo.Items.Add(new ComboData("Tour Bus", "Tour Bus"));
                    cbo.Items.Add(new ComboData("Bus", "Bus"));
                    cbo.Items.Add(new ComboData("Truck", "Truck"));
                    cbo.Items.Add(new ComboData("Tractor-Semi Trailer", "Tractor-Semi Trailer"));
                    cbo.Items.Add(new ComboData("Tractor-Full Trailer", "Tractor-Full Trailer"));
                    combo1.HeaderText = "Vehicle Type 1";
                    combo2.HeaderText = "Vehicle Type 2";
                    combo3.HeaderText = "Vehicle Type 3";
                    SetEnglishProhibitionLabels();
                }

                cbo.DisplayMember = "Display";
                cbo.ValueMember = "Value";
                combo1.CellTemplate = cbo;
                combo2.CellTemplate = cbo;
                combo3.CellTemplate = cbo;

                this.dgv1.Columns.Insert(4, combo1);
                this.dgv1.Columns.Insert(5, combo2);
                this.dgv1.Columns.Insert(6, combo3);
            }
            //-------------------------------------------------------------
            this.dgv1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;//讓他鋪滿
            this.dgv1.Columns[4].Width = 130;
            this.dgv1.Columns[5].Width = 130;
            this.dgv1.Columns[6].Width = 130;
            // Unlike the seven-argument constructor, this one does not call SetupGridView.
            // Side-bay start and end cells are not locked here, and dgv2 cell 3 gets no default
            // lock.
            this.dgv1.Columns[4].ReadOnly = true;
            this.dgv1.Columns[5].ReadOnly = true;
            this.dgv1.Columns[6].ReadOnly = true;
        }

        /// <summary>
        /// The designer gives the prohibition columns the Chinese labels, which getCarType does not
        /// read in English.
        /// </summary>
        private void SetEnglishProhibitionLabels()
        {
            foreach (DataGridViewComboBoxColumn column in new[] { Column3, Column4, Column5 })
            {
                // Replaces the designer items. A value written into one of these cells, by
                // FillInDataToGridView or by the user, has to match one of these strings.
                column.Items.Clear();
                column.Items.AddRange("", "Car", "Motorcycle", "Bus", "Truck", "Tractor-Semi Trailer", "Tractor-Full Trailer");
            }
        }

        /// <summary>
        /// Rows are created here only when saved lanes were passed in. With the seven-argument
        /// constructor lanes is empty, so the rows from SetupGridView stay as they are.
        /// </summary>
        private void Selection3_Load(object sender, EventArgs e)
        {
            // With an empty list nothing is added, so the grids stay empty unless SetupGridView
            // has already filled them.
            if (lanes.Count != 0)
            {
                FillInDataToGridView(true);
            }
        }

        /// <summary>
        /// A display/value pair for combo cells. The constructors bind DisplayMember and
        /// ValueMember to its two properties.
        /// </summary>
        public class ComboData
        {
            private string m_display = string.Empty;
            private string m_value = string.Empty;

            public ComboData(string display, string value)
            {
                m_display = display;
                m_value = value;
            }

            public string Display
            {
                get { return m_display; }
                set { m_display = value; }
            }
            public string Value
            {
                get { return m_value; }
                set { m_value = value; }
            }
        }

        /// <summary>
        /// Writes saved entries into the grids by position. lanes[i] fills row i of dgv1 and the
        /// name cell of dgv2 row i, then prohibitedvehicles[i] fills the rest of dgv2 row i.
        /// </summary>
        private void FillInDataToGridView(bool isInitialization)
        {
            // Row index shared by both grids while the lane list is walked.
            int count = 0;
            foreach (ReservedLane lane in lanes)
            {
                try
                {
                    // On initialization, one row is added to each grid per lane. Otherwise,
                    // existing rows are overwritten and must already exist.
                    if (isInitialization)
                    {
                        dgv1.Rows.Add();
                        dgv2.Rows.Add();
                    }

                    // The lane label goes into both grids so that rows stay paired. revertlaneType
                    // returns "" for a lane type it does not list.
                    dgv1.Rows[count].Cells[0].Value = revertlaneType(lane.laneType);
                    dgv2.Rows[count].Cells[0].Value = revertlaneType(lane.laneType);
                    // -1 marks an unset point, so the cell is left empty. btnConfirm_Click turns
                    // an empty cell back into -1.
                    if (lane.startPoint != -1) dgv1.Rows[count].Cells[1].Value = lane.startPoint;
                    if (lane.endPoint != -1) dgv1.Rows[count].Cells[2].Value = lane.endPoint;
                    dgv1.Rows[count].Cells[3].Value = revertcontrolWay(lane.controlWay);
                    dgv1.Rows[count].Cells[4].Value = revertcarType(lane.carType1);
                    dgv1.Rows[count].Cells[5].Value = revertcarType(lane.carType2);
                    dgv1.Rows[count].Cells[6].Value = revertcarType(lane.carType3);

                    count++;
                }
                catch
                {
                    // Any failure, for example a missing row when isInitialization is false, stops
                    // the fill at that lane. Later lanes are not shown.
                    break;
                }
            }
            // Prohibitions are matched to dgv2 rows by position only. Their own lane type is not
            // used to locate a row.
            int cnt = 0;
            foreach (ProhibitedVehicles vehicle in prohibitedvehicles)
            {
                try
                {
                    // If there are more prohibitions than dgv2 rows, the row lookup throws and the
                    // catch below ends the loop.
                    if (vehicle.startPoint != -1) dgv2.Rows[cnt].Cells[1].Value = vehicle.startPoint;
                    if (vehicle.endPoint != -1) dgv2.Rows[cnt].Cells[2].Value = vehicle.endPoint;
                    // dgv2's type columns start at index 3, one lower than in dgv1, because dgv2
                    // has no control-way column.
                    dgv2.Rows[cnt].Cells[3].Value = revertcarType(vehicle.carType1);
                    dgv2.Rows[cnt].Cells[4].Value = revertcarType(vehicle.carType2);
                    dgv2.Rows[cnt].Cells[5].Value = revertcarType(vehicle.carType3);

                    cnt++;
                }
                catch
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The inverse of getCarType for the current culture. The label it returns must be one of
        /// the combo items, or the cell cannot show it.
        /// </summary>
        private string revertcarType(CarType carType)
        {
            if (userUICulture == "zh-TW")
            {
                switch (carType)
                {
                    case CarType.NA:
                        // null leaves the combo cell empty, and btnConfirm_Click turns a null cell
                        // back into NA.
                        return null;
                    case CarType.SmallCar:
                        return "小車";
                    case CarType.Motorcycle:
                        return "機車";
                    case CarType.Bus:
                        return "大客車";
                    case CarType.Truck:
                        return "大貨車";
                    case CarType.SemiTrailer:
                        return "半聯結車";
                    case CarType.Trailer:
                        return "全聯結車";
                    // Any CarType not listed becomes an empty label, which getCarType reads as NA.
                    default:
                        return "";
                }
            }
            else
            {
                switch (carType)
                {
                    case CarType.NA:
                        return null;
                    case CarType.SmallCar:
                        return "Car";
                    case CarType.Motorcycle:
                        return "Motorcycle";
                    case CarType.Bus:
                        return "Bus";
                    case CarType.Truck:
                        return "Truck";
                    case CarType.SemiTrailer:
                        return "Tractor-Semi Trailer";
                    case CarType.Trailer:
                        return "Tractor-Full Trailer";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The inverse of getControlWay. Values other than A, C and D become "", and getControlWay
        /// maps "" to D. For example, such a value saves back as D.
        /// </summary>
        private string revertcontrolWay(ControlWay controlWay)
        {
            if (userUICulture == "zh-TW")
            {
                switch (controlWay)
                {
                    case ControlWay.A:
                        return "必須使用，其他車種不能進入";
                    case ControlWay.C:
                        return "一般車道除外，特定車種可用也可不用";
                    case ControlWay.D:
                        return "非專用道";
                    default:
                        return "";
                }
            }
            else
            {
                switch (controlWay)
                {
                    case ControlWay.A:
                        return "Exclusive Lane";
                    case ControlWay.C:
                        return "Reserved Lane (Allowed to change lane)";
                    case ControlWay.D:
                        return "Non-restricted Lane";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The inverse of getLaneType. The labels match those built in SetupGridView, such as "Lane
        /// 2" for Lane2 and "Side Bay 1" for Short1.
        /// </summary>
        private string revertlaneType(LaneType laneType)
        {
            if (userUICulture == "zh-TW")
            {
                switch (laneType)
                {
                    case LaneType.MotorcycleShort:
                        return "機慢車道";
                    case LaneType.Lane1:
                        return "車道1";
                    case LaneType.Lane2:
                        return "車道2";
                    case LaneType.Lane3:
                        return "車道3";
                    case LaneType.Lane4:
                        return "車道4";
                    case LaneType.Lane5:
                        return "車道5";
                    case LaneType.Lane6:
                        return "車道6";
                    case LaneType.Short1:
                        return "短車道1";
                    case LaneType.Short2:
                        return "短車道2";
                    case LaneType.Short3:
                        return "短車道3";
                    default:
                        // A lane type not listed gets an empty name. getLaneType reads "" as
                        // Short3.
                        return "";
                }
            }
            else
            {
                switch (laneType)
                {
                    case LaneType.MotorcycleShort:
                        return "Motor Lane";
                    case LaneType.Lane1:
                        return "Lane 1";
                    case LaneType.Lane2:
                        return "Lane 2";
                    case LaneType.Lane3:
                        return "Lane 3";
                    case LaneType.Lane4:
                        return "Lane 4";
                    case LaneType.Lane5:
                        return "Lane 5";
                    case LaneType.Lane6:
                        return "Lane 6";
                    case LaneType.Short1:
                        return "Side Bay 1";
                    case LaneType.Short2:
                        return "Side Bay 2";
                    case LaneType.Short3:
                        return "Side Bay 3";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Builds the default rows for the seven-argument constructor. Both grids receive the same
        /// number of rows in the same order, which keeps row i of each grid paired.
        /// </summary>
        private void SetupGridView()
        {
            // Rows are laid out in a fixed order. With motorcycles selected, the motor lane is row
            // 0 and the fast lanes follow from row 1, and no side bays are added. Without
            // motorcycles, the fast lanes come first and the side bays follow at offset count. For
            // example, with Nfast 2 and 1 short lane, rows 0 and 1 are lanes and row 2 is Side
            // Bay 1.
            if (!motorcycleSelected)
            {
                // Counts the lane rows so that side-bay rows start right after them.
                int count = 0;
                if (Nfast > 0)
                {
                    for (int i = 0; i < Nfast; i++)
                    {
                        dgv1.Rows.Add();
                        // The label must match what getLaneType expects. Beyond six lanes, "Lane
                        // 7" and higher fall through to Short3.
                        dgv1.Rows[i].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString();
                        // Every new lane spans the whole link, from 0 to Alen.
                        dgv1.Rows[i].Cells[1].Value = 0;
                        dgv1.Rows[i].Cells[2].Value = Alen;

                        dgv2.Rows.Add();
                        dgv2.Rows[i].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString();
                        dgv2.Rows[i].Cells[1].Value = 0;
                        dgv2.Rows[i].Cells[2].Value = Alen;
                        count++;
                    }
                }
                if (shortLaneNumbers > 0)
                {
                    for (int j = 0; j < shortLaneNumbers; j++)
                    {
                        dgv1.Rows.Add();
                        // shortLanes[j] must exist for each j below shortLaneNumbers, or the list
                        // indexer throws.
                        dgv1.Rows[count + j].Cells[0].Value = userUICulture == "zh-TW" ? "短車道" + (j + 1).ToString() : "Side Bay " + (j + 1).ToString();
                        // Side-bay extents come from the link setup and are locked here, so only
                        // their control way and vehicle types can change in dgv1. The dgv2 row for
                        // the same bay still spans the full link, 0 to Alen.
                        dgv1.Rows[count + j].Cells[1].Value = shortLanes[j].startPoint;
                        dgv1.Rows[count + j].Cells[2].Value = shortLanes[j].endPoint;
                        dgv1.Rows[count + j].Cells[1].ReadOnly = true;
                        dgv1.Rows[count + j].Cells[2].ReadOnly = true;

                        dgv2.Rows.Add();
                        dgv2.Rows[count + j].Cells[0].Value = userUICulture == "zh-TW" ? "短車道" + (j + 1).ToString() : "Side Bay " + (j + 1).ToString();
                        dgv2.Rows[count + j].Cells[1].Value = 0;
                        dgv2.Rows[count + j].Cells[2].Value = Alen;
                    }
                }
            }
            else
            {
                // The Motor Lane is row 0. The fast lanes start at row 1, so their index is offset
                // by one.
                dgv1.Rows.Add();
                dgv1.Rows[0].Cells[0].Value = userUICulture == "zh-TW" ? "機慢車道" : "Motor Lane";
                dgv1.Rows[0].Cells[1].Value = 0;
                dgv1.Rows[0].Cells[2].Value = Alen;
                if (Nfast > 0)
                {
                    for (int i = 0; i < Nfast; i++)
                    {
                        dgv1.Rows.Add();
                        dgv1.Rows[i + 1].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString();
                        dgv1.Rows[i + 1].Cells[1].Value = 0;
                        dgv1.Rows[i + 1].Cells[2].Value = Alen;
                    }
                }
                dgv2.Rows.Add();
                dgv2.Rows[0].Cells[0].Value = userUICulture == "zh-TW" ? "機慢車道" : "Motor Lane";
                dgv2.Rows[0].Cells[1].Value = 0;
                dgv2.Rows[0].Cells[2].Value = Alen;
                if (Nfast > 0)
                {
                    for (int i = 0; i < Nfast; i++)
                    {
                        dgv2.Rows.Add();
                        dgv2.Rows[i + 1].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString();
                        dgv2.Rows[i + 1].Cells[1].Value = 0;
                        dgv2.Rows[i + 1].Cells[2].Value = Alen;
                    }
                }
            }

            // Default control way for each row. The Motor Lane is exclusive, with Motorcycle as
            // its first vehicle type. Every other row is Non-restricted with no type.
            foreach (DataGridViewRow row in dgv1.Rows)
            {
                // Both labels are checked because the name cell holds the label for the current
                // culture.
                if (row.Cells[0].Value.ToString() == "機慢車道" || row.Cells[0].Value.ToString() == "Motor Lane")
                {
                    row.Cells[3].Value = userUICulture == "zh-TW" ? "必須使用，其他車種不能進入" : "Exclusive Lane";
                    row.Cells[4].Value = userUICulture == "zh-TW" ? "機車" : "Motorcycle";
                }
                else
                {
                    row.Cells[3].Value = userUICulture == "zh-TW" ? "非專用道" : "Non-restricted Lane";
                }
            }

            // 保留行為，當dgv1為專用道，dgv2車種變成唯讀
            for (int i = 0; i < dgv1.Rows.Count; i++)
            {
                // A (Exclusive) and C (Reserved) lock the first prohibition type of the paired
                // dgv2 row. With the defaults above, only a Motor Lane row matches.
                if (dgv1.Rows[i].Cells[3].Value.ToString() == "必須使用，其他車種不能進入" ||
                    dgv1.Rows[i].Cells[3].Value.ToString() == "Exclusive Lane" ||
                    dgv1.Rows[i].Cells[3].Value.ToString() == "一般車道除外，特定車種可用也可不用" ||
                    dgv1.Rows[i].Cells[3].Value.ToString() == "Reserved Lane (Allowed to change lane)")
                {
                    // Only the first type cell is locked here. dgv1_CellValidated locks all three
                    // later, when the control way is validated.
                    dgv2.Rows[i].Cells[3].ReadOnly = true;
                }
                else
                {
                    dgv2.Rows[i].Cells[3].ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Validates each dgv1 row, then each dgv2 row, in grid order. The first failing row shows
        /// a message, restores the saved lists and leaves the form open.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // This saves the entries before the lists are rebuilt from the grids. If validation
            // rejects a row, recovery and recoverypv point the parent at these saved copies and
            // make them the lists that the next confirm starts from.
            lanes.ForEach(i => lanes_temp.Add(i));
            // Clearing the original list also clears it for any other holder of the same list
            // object, such as a parent that passed its list in.
            lanes.Clear();
            prohibitedvehicles.ForEach(i => prohibitedvehicles_temp.Add(i));
            prohibitedvehicles.Clear();
            // A failed parse, or a null name or control-way cell, lands in the catch below.
            try
            {
                foreach (DataGridViewRow row in dgv1.Rows)
                {
                    // getLaneType maps an unknown name to Short3 instead of failing.
                    LaneType lanetype = getLaneType(row.Cells[0].Value.ToString());
                    // An empty start cell becomes -1, the same "unset" value that
                    // FillInDataToGridView skips.
                    double startPoint = row.Cells[1].Value != null ? double.Parse(row.Cells[1].Value.ToString()) : -1;
                    double endPoint = row.Cells[2].Value != null ? double.Parse(row.Cells[2].Value.ToString()) : -1;
                    // Non-restricted and any unrecognised text both become ControlWay.D.
                    ControlWay controlWay = getControlWay(row.Cells[3].Value.ToString());
                    // An empty combo cell becomes NA. A selected label goes through getCarType, which
                    // maps unknown text to NA too.
                    CarType carType1 = row.Cells[4].Value != null ? getCarType(row.Cells[4].Value.ToString()) : CarType.NA;
                    CarType carType2 = row.Cells[5].Value != null ? getCarType(row.Cells[5].Value.ToString()) : CarType.NA;
                    CarType carType3 = row.Cells[6].Value != null ? getCarType(row.Cells[6].Value.ToString()) : CarType.NA;

                    // A Motor Lane must be exclusive or reserved. D is rejected.
                    if (row.Cells[0].Value.ToString() == "機慢車道" || row.Cells[0].Value.ToString() == "Motor Lane")
                    {
                        // For example, a Motor Lane set to Non-restricted fails here before any
                        // type is checked.
                        if (controlWay == ControlWay.D)
                        {
                            string For_Display = userUICulture == "zh-TW" ? "  不可選擇非專用車道" : " - Non-restricted Lane can not be selected.";
                            MessageBox.Show("保留/專用車道設定：" + row.Cells[0].Value.ToString() + For_Display);
                            recovery();
                            return;
                        }
                    }
                    // Repeats are checked only when type 2 is set. For example, Bus, Truck, NA
                    // passes, while Bus, Bus, NA and Bus, Truck, Bus fail.
                    if (carType2 != CarType.NA)
                    {
                        // Two NA values never reach this test together as a match. With type 2
                        // set, type 1 equal to type 3 can only mean a real repeat or both NA.
                        if (carType1 == carType2 || carType2 == carType3 || carType3 == carType1)
                        {
                            string For_Display = userUICulture == "zh-TW" ? "  使用車種重複" : " - Same Vehicle type is been selected.";
                            MessageBox.Show("保留/專用車道設定：" + row.Cells[0].Value.ToString() + For_Display);
                            recovery();
                            return;
                        }
                    }
                    // Exclusive and Reserved lanes need at least type 1. Non-restricted lanes may
                    // have no types.
                    if (controlWay != ControlWay.D && carType1 == CarType.NA)
                    {
                        string For_Display = userUICulture == "zh-TW" ? "  請選擇使用車種" : " - Please select at least one vehicle type.";
                        MessageBox.Show("保留/專用車道設定：" + row.Cells[0].Value.ToString() + For_Display);
                        recovery();
                        return;
                    }
                    // Built only after all checks pass, so lanes holds only valid rows.
                    ReservedLane lane = new ReservedLane(lanetype, startPoint, endPoint, controlWay, carType1, carType2, carType3);
                    lanes.Add(lane);
                }
                // dgv2 rows are checked independently of dgv1. Each dgv2 row produces one
                // ProhibitedVehicles entry.
                foreach (DataGridViewRow row in dgv2.Rows)
                {
                    LaneType lanetype = getLaneType(row.Cells[0].Value.ToString());
                    // Empty start and end both become -1. The next check then rejects the row,
                    // since -1 >= -1.
                    double startPoint = row.Cells[1].Value != null ? double.Parse(row.Cells[1].Value.ToString()) : -1;
                    double endPoint = row.Cells[2].Value != null ? double.Parse(row.Cells[2].Value.ToString()) : -1;

                    CarType carType1 = row.Cells[3].Value != null ? getCarType(row.Cells[3].Value.ToString()) : CarType.NA;
                    CarType carType2 = row.Cells[4].Value != null ? getCarType(row.Cells[4].Value.ToString()) : CarType.NA;
                    CarType carType3 = row.Cells[5].Value != null ? getCarType(row.Cells[5].Value.ToString()) : CarType.NA;

                    // Zero-length and reversed ranges are both rejected. For example, start 0.5
                    // with end 0.5 fails.
                    if (startPoint >= endPoint)
                    {
                        string For_Display = userUICulture == "zh-TW" ? "終點要 > 並且 ≠ 起點" : "End point must be more than 0km.";
                        MessageBox.Show("車道禁行車設定：" + row.Cells[0].Value.ToString() + For_Display);
                        recovery();
                        return;
                    }
                    // Alen is the link length passed in by the parent. Both points must fall
                    // within it.
                    if (startPoint > Alen || endPoint > Alen)
                    {
                        string For_Display = userUICulture == "zh-TW" ? "起點或終點設定超出節線長度" : "Setting of side bay is out of the link.";
                        MessageBox.Show("車道禁行車設定：" + row.Cells[0].Value.ToString() + For_Display);
                        recovery();
                        return;
                    }
                    // Same repeat rule as in dgv1, applied to dgv2's columns 3 to 5.
                    if (carType2 != CarType.NA)
                    {
                        if (carType1 == carType2 || carType2 == carType3 || carType3 == carType1)
                        {
                            string For_Display = userUICulture == "zh-TW" ? "  使用車種重複" : " - Same Vehicle type is been selected.";
                            MessageBox.Show("車道禁行車設定：" + row.Cells[0].Value.ToString() + For_Display);
                            recovery();
                            return;
                        }
                    }
                    ProhibitedVehicles vehicle = new ProhibitedVehicles(lanetype, startPoint, endPoint, carType1, carType2, carType3);
                    prohibitedvehicles.Add(vehicle);
                }

                // Reached only when dgv1 has no rows. It returns without calling recovery or
                // closing the form.
                if (lanes.Count == 0)
                {
                    string For_Display = userUICulture == "zh-TW" ? "您尚未新增任何資料" : "No data is filled in.";
                    MessageBox.Show(For_Display);
                    return;
                }

                // The parent receives these list objects directly, so it sees the rebuilt entries.
                if (selectedLeft)
                {
                    // Lane and prohibition lists always go to the same side together.
                    parent.reservedLaneLeft = lanes;
                    parent.prohibitedVehiclesLeft = prohibitedvehicles;
                }
                else
                {
                    parent.reservedLaneRight = lanes;
                    parent.prohibitedVehiclesRight = prohibitedvehicles;
                }

                //為了防止程式記憶體緩存data
                lanes_temp.Clear();
                // The saved copies are only needed while the confirm runs. After success, the next
                // confirm starts with empty temp lists.
                prohibitedvehicles_temp.Clear();
                // Closing is the last step, after the parent has been updated.
                Close();
            }
            catch
            {
                // Unlike the validation branches, this path does not call recovery. lanes and
                // prohibitedvehicles hold only the rows rebuilt before the exception, and the
                // earlier entries stay in the temp lists.
                string For_Display = userUICulture == "zh-TW" ? "輸入欄位有誤,請檢查資料是否正確!" : "Please check the advance setting.";
                MessageBox.Show(For_Display);
                return;
            }
        }

        /// <summary>
        /// Puts back the lane entries saved at the start of btnConfirm_Click and hands them to the
        /// parent's property for the chosen side.
        /// </summary>
        private void recovery()
        {
            if (selectedLeft)
            {
                parent.reservedLaneLeft = lanes_temp;
            }
            else
            {
                parent.reservedLaneRight = lanes_temp;
            }
            // The form and the parent now share the restored list. A new empty temp list is ready
            // for the next confirm's copy.
            lanes = lanes_temp;
            lanes_temp = new List<ReservedLane>();
            // Both lists were cleared at the start of the confirm, so both go back.
            recoverypv();
        }

        /// <summary>
        /// Same rollback for the prohibition list, using prohibitedvehicles_temp.
        /// </summary>
        private void recoverypv()
        {
            if (selectedLeft)
            {
                parent.prohibitedVehiclesLeft = prohibitedvehicles_temp;
            }
            else
            {
                parent.prohibitedVehiclesRight = prohibitedvehicles_temp;
            }
            // After the swap, the restored list is the one the next confirm copies from and
            // clears.
            prohibitedvehicles = prohibitedvehicles_temp;
            prohibitedvehicles_temp = new List<ProhibitedVehicles>();
        }

        /// <summary>
        /// The inverse of revertlaneType. The strings must match the names built in SetupGridView.
        /// Any text it does not recognise, including "", maps to Short3.
        /// </summary>
        private LaneType getLaneType(string input)
        {
            if (userUICulture == "zh-TW")
            {
                // Exact, case-sensitive string comparison. A label with extra spaces falls through
                // to Short3.
                if (input == "機慢車道") return LaneType.MotorcycleShort;
                else if (input == "車道1") return LaneType.Lane1;
                else if (input == "車道2") return LaneType.Lane2;
                else if (input == "車道3") return LaneType.Lane3;
                else if (input == "車道4") return LaneType.Lane4;
                else if (input == "車道5") return LaneType.Lane5;
                else if (input == "車道6") return LaneType.Lane6;
                else if (input == "短車道1") return LaneType.Short1;
                else if (input == "短車道2") return LaneType.Short2;
                else return LaneType.Short3;
            }
            else
            {
                if (input == "Motor Lane") return LaneType.MotorcycleShort;
                else if (input == "Lane 1") return LaneType.Lane1;
                else if (input == "Lane 2") return LaneType.Lane2;
                else if (input == "Lane 3") return LaneType.Lane3;
                else if (input == "Lane 4") return LaneType.Lane4;
                else if (input == "Lane 5") return LaneType.Lane5;
                else if (input == "Lane 6") return LaneType.Lane6;
                else if (input == "Side Bay 1") return LaneType.Short1;
                else if (input == "Side Bay 2") return LaneType.Short2;
                else return LaneType.Short3;
            }
        }

        /// <summary>
        /// Only the two restricted labels are recognised. Every other string, including "", gives
        /// D.
        /// </summary>
        private ControlWay getControlWay(string input)
        {
            if (userUICulture == "zh-TW")
            {
                if (input == "必須使用，其他車種不能進入") return ControlWay.A;
                else if (input == "一般車道除外，特定車種可用也可不用") return ControlWay.C;
                else return ControlWay.D;
            }
            else
            {
                if (input == "Exclusive Lane") return ControlWay.A;
                else if (input == "Reserved Lane (Allowed to change lane)") return ControlWay.C;
                else return ControlWay.D;
            }
        }

        /// <summary>
        /// Converts a combo label to CarType. Empty or unknown text gives NA, so btnConfirm_Click
        /// treats "" cells the same as null cells.
        /// </summary>
        private CarType getCarType(string input)
        {
            if (userUICulture == "zh-TW")
            {
                if (input == "小車") return CarType.SmallCar;
                else if (input == "機車") return CarType.Motorcycle;
                else if (input == "大客車") return CarType.Bus;
                else if (input == "大貨車") return CarType.Truck;
                else if (input == "半聯結車") return CarType.SemiTrailer;
                else if (input == "全聯結車") return CarType.Trailer;
                else return CarType.NA;
            }
            else
            {
                if (input == "Car") return CarType.SmallCar;
                else if (input == "Motorcycle") return CarType.Motorcycle;
                else if (input == "Bus" || input == "Tour Bus") return CarType.Bus;
                else if (input == "Truck") return CarType.Truck;
                else if (input == "Tractor-Semi Trailer") return CarType.SemiTrailer;
                else if (input == "Tractor-Full Trailer") return CarType.Trailer;
                else return CarType.NA;
            }
        }

        /// <summary>
        /// Fires when a dgv1 cell enters edit mode. e.Control is the ComboBox editor for combo
        /// cells. Each branch clears the later choices in the row, then either locks the cell or
        /// subscribes a one-shot handler that unlocks the next type cell once a selection is made.
        /// </summary>
        private void dgv1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Changing the control way clears this row's vehicle types in both grids. The handler
            // subscribed below unlocks type 1 once a new control way is selected. Row i of dgv2
            // is the same lane as row i of dgv1.
            if (dgv1.CurrentCell.ColumnIndex == 3)
            {

                // Cleared to "" rather than null. getCarType later maps "" to NA, so confirm
                // treats these as unset.
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[4].Value = "";
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].Value = "";
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].Value = "";

                // The grid can reuse the same editor across cells. Each CarTypeA handler
                // unsubscribes itself on its first SelectedIndexChanged, so one unlock happens per
                // subscription.
                ComboBox comboBox1 = e.Control as ComboBox;
                comboBox1.SelectedIndexChanged += CarTypeA1_SelectedIndexChanged;

                //清空DGV2--------------
                this.dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value = "";
                this.dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[4].Value = "";
                this.dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[5].Value = "";
                //----------------------
            }
            // Editing type 1 clears types 2 and 3, so a type is never left set without the types
            // before it.
            if (dgv1.CurrentCell.ColumnIndex == 4)
            {
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].Value = "";
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].Value = "";

                // Non-restricted lanes take no vehicle types. The cell is locked, and no unlock
                // handler is added.
                if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "非專用道" || dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "Non-restricted Lane")
                {
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[4].ReadOnly = true;
                }
                else
                {
                    // The row is restricted, so choosing type 1 unlocks type 2.
                    ComboBox comboBox1 = e.Control as ComboBox;
                    comboBox1.SelectedIndexChanged += CarTypeA2_SelectedIndexChanged;
                }
            }
            if (dgv1.CurrentCell.ColumnIndex == 5)
            {
                this.dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].Value = "";

                if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "非專用道" || dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "Non-restricted Lane")
                {
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].ReadOnly = true;
                }
                else
                {
                    // Type 2 stays locked until type 1 holds a non-empty value.
                    if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[4].Value == null || dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[4].Value.ToString() == "") dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].ReadOnly = true;
                    else
                    {
                        ComboBox comboBox1 = e.Control as ComboBox;
                        comboBox1.SelectedIndexChanged += CarTypeA3_SelectedIndexChanged;
                    }
                }
            }
            // Type 3 follows the same rule as type 2, one column further: it needs a restricted
            // control way and a non-empty type 2.
            if (dgv1.CurrentCell.ColumnIndex == 6)
            {
                if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "非專用道" || dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "Non-restricted Lane")
                {
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].ReadOnly = true;
                }
                else
                {
                    if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].Value == null || dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].Value.ToString() == "") dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].ReadOnly = true;
                    else
                    {
                        // The handler unlocks column 6, the cell being edited, so another
                        // selection in it stays possible.
                        ComboBox comboBox1 = e.Control as ComboBox;
                        comboBox1.SelectedIndexChanged += CarTypeA3_SelectedIndexChanged;
                    }
                }
            }
        }

        /// <summary>
        /// The same chained locking as dgv1's handler, for the prohibition types in columns 3 to 5.
        /// These columns have no control-way condition.
        /// </summary>
        private void dgv2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Editing type 1 clears types 2 and 3, and the next selection unlocks type 2.
            if (dgv2.CurrentCell.ColumnIndex == 3)
            {
                this.dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[4].Value = "";
                this.dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[5].Value = "";

                ComboBox comboBox1 = e.Control as ComboBox;
                comboBox1.SelectedIndexChanged += CarTypeB2_SelectedIndexChanged;
            }
            // Editing type 2 clears type 3. A null type 1 locks type 2. Otherwise, choosing type 2
            // unlocks type 3.
            if (dgv2.CurrentCell.ColumnIndex == 4)
            {
                this.dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[5].Value = "";

                // Only null counts as empty here. A type 1 cell cleared to "" by the handlers
                // above does not lock type 2.
                if (dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[3].Value == null)
                {
                    dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[4].ReadOnly = true;
                }
                else
                {
                    ComboBox comboBox1 = e.Control as ComboBox;
                    comboBox1.SelectedIndexChanged += CarTypeB3_SelectedIndexChanged;
                }
            }
            // Type 3 is locked while type 2 is null. No unlock handler is added from this column.
            if (dgv2.CurrentCell.ColumnIndex == 5)
            {
                if (dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[4].Value == null)
                {
                    dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[5].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// One-shot unlock of dgv1 type 3 for the row that is current when the selection changes.
        /// </summary>
        private void CarTypeA3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The row is read at event time from CurrentCell, not captured at subscription.
            dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[6].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeA3_SelectedIndexChanged;
        }

        /// <summary>
        /// One-shot unlock of dgv1 type 2 after type 1 is chosen.
        /// </summary>
        private void CarTypeA2_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[5].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeA2_SelectedIndexChanged;
        }

        /// <summary>
        /// One-shot unlock of dgv1 type 1 after a control way is chosen.
        /// </summary>
        private void CarTypeA1_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[4].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeA1_SelectedIndexChanged;
        }

        /// <summary>
        /// Opens the combo list as soon as a combo cell is entered, so a single click shows the
        /// choices.
        /// </summary>
        private void dgv1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, which has no editable cell.
            if (dgv1.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && e.RowIndex != -1)
            {
                // F4 makes the grid start editing the combo cell and drop down its list.
                SendKeys.Send("{F4}");
            }
        }

        /// <summary>
        /// One-shot unlock of dgv2 type 3 after type 2 is chosen.
        /// </summary>
        private void CarTypeB3_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[5].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeB3_SelectedIndexChanged;
        }

        /// <summary>
        /// One-shot unlock of dgv2 type 2 after type 1 is chosen.
        /// </summary>
        private void CarTypeB2_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[4].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeB2_SelectedIndexChanged;
        }

        /// <summary>
        /// One-shot unlock of dgv2 type 1, removing itself after the first selection change.
        /// </summary>
        private void CarTypeB1_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgv2.Rows[dgv2.CurrentCell.RowIndex].Cells[3].ReadOnly = false;
            ((ComboBox)sender).SelectedIndexChanged -= CarTypeB1_SelectedIndexChanged;
        }

        /// <summary>
        /// Same drop-down behaviour as dgv1_CellEnter, for dgv2's combo cells.
        /// </summary>
        private void dgv2_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (dgv2.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && e.RowIndex != -1)
            {
                SendKeys.Send("{F4}");
            }
        }

        //增加LOGIC DGV2管制方式有專用道時，禁止點擊使用車種
        private void dgv1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after any dgv1 cell in the current row is validated. It keeps dgv2's type cells
            // in step with the control way of the same row.
            if (dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "必須使用，其他車種不能進入" ||
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "Exclusive Lane" ||
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "一般車道除外，特定車種可用也可不用" ||
                    dgv1.Rows[dgv1.CurrentCell.RowIndex].Cells[3].Value.ToString() == "Reserved Lane (Allowed to change lane)")
            {
                // Exclusive or Reserved locks all three prohibition types of the paired dgv2 row.
                dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[3].ReadOnly = true;
                dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[4].ReadOnly = true;
                dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[5].ReadOnly = true;
            }
            else
            {
                // A Non-restricted row unlocks only type 1. Types 2 and 3 wait for the dgv2
                // editing handlers.
                dgv2.Rows[dgv1.CurrentCell.RowIndex].Cells[3].ReadOnly = false;
            }
        }
    }
}
