/*
 * Lets the user enter, for each lane, segments with a separation width, a start point and an end
 * point, then saves the checked rows to the parent form's left or right list. A new grid is built
 * by SetupGridView with three rows per lane label, or is rebuilt in Selection6_Load from a saved
 * list, one row per entry. On confirm, btnConfirm_Click reads the rows in grid order, checks them
 * and stores each as a ProhibitChange; if a check fails, recovery puts the earlier list back. The
 * label-to-LaneType helpers use Chinese text when the UI culture is zh-TW and English for every
 * other culture, and the cell painter shows repeated lane labels as one merged cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PELVELIN
{
    public partial class Selection6 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read once when the form is created, and compared by exact string match, so only "zh-TW"
        /// selects the Chinese labels.
        /// </summary>
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        private List<ReservedLane> lanes = new List<ReservedLane>();
        private List<ReservedLane> lanes_temp = new List<ReservedLane>();
        double Alen;
        /// <summary>
        /// Sets how many three-row main-lane groups SetupGridView adds.
        /// </summary>
        int Nfast;

        private List<DependentLane> shortLanes = new List<DependentLane>();

        /// <summary>
        /// Chooses the SetupGridView layout: true puts three motor lane rows first and adds no side
        /// bays.
        /// </summary>
        private bool motorcycleSelected = false;

        private int shortLaneNumbers = 0;

        /// <summary>
        /// Chooses whether btnConfirm_Click and recovery write to the parent's left list or its
        /// right list.
        /// </summary>
        private bool selectedLeft = false;

        public List<ProhibitChange> prohibitchanges = new List<ProhibitChange>();
        public List<ProhibitChange> prohibitchanges_temp = new List<ProhibitChange>();

        private FrmComplicatedAnalysis parent;

        /// <summary>
        /// The constructor that takes a saved list skips SetupGridView, so the grid is rebuilt here
        /// from that list; with the other constructors the list is empty and nothing happens.
        /// </summary>
        private void Selection6_Load(object sender, EventArgs e)
        {
            if (this.prohibitchanges.Count != 0) //初始載入
            {
                FillInDataToGridView(true);
            }
        }

        /// <summary>
        /// 將data填入dgv
        /// </summary>
        private void FillInDataToGridView(bool isInitialization)
        {
            // count is the row being written; with isInitialization false the rows must already
            // exist, and the first missing row throws, which ends the loop through the catch.
            int count = 0;
            foreach (ProhibitChange p in this.prohibitchanges)
            {
                try
                {
                    // With true, one row is appended for each entry, so the row index matches the
                    // list position.
                    if (isInitialization == true) dgv.Rows.Add();
                    dgv.Rows[count].Cells[0].Value = revertlaneType(p.laneType);

                    // -1 marks a field that was saved blank, so its cell stays empty and reads
                    // back as -1 on the next confirm.
                    if (p.separationWidth != -1) dgv.Rows[count].Cells[1].Value = p.separationWidth;
                    if (p.startPoint != -1) dgv.Rows[count].Cells[2].Value = p.startPoint;
                    if (p.endPoint != -1) dgv.Rows[count].Cells[3].Value = p.endPoint;

                    count++;
                }
                catch { break; }
            }
        }

        /// <summary>
        /// Inverse of getCarType: NA gives null, and any value not listed gives an empty string.
        /// </summary>
        private string revertcarType(CarType carType)
        {
            if (this.userUICulture == "zh-TW")
            {
                switch (carType)
                {
                    case CarType.NA: return null;
                    case CarType.SmallCar: return "小車";
                    case CarType.Motorcycle: return "機車";
                    case CarType.Bus: return "大客車";
                    case CarType.Truck: return "大貨車";
                    case CarType.SemiTrailer: return "半聯結車";
                    case CarType.Trailer: return "全聯結車";
                    default: return "";
                }
            }
            else
            {
                switch (carType)
                {
                    case CarType.NA: return null;
                    case CarType.SmallCar: return "Car";
                    case CarType.Motorcycle: return "Motorcycle";
                    case CarType.Bus: return "Bus";
                    case CarType.Truck: return "Truck";
                    case CarType.SemiTrailer: return "Tractor-Semi Trailer";
                    case CarType.Trailer: return "Tractor-Full Trailer";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// Produces the same labels that SetupGridView writes into column 0, so getLaneType can map
        /// them back; any value not listed gives an empty string.
        /// </summary>
        private string revertlaneType(LaneType laneType)
        {
            if (userUICulture == "zh-TW")
            {
                switch (laneType)
                {
                    case LaneType.MotorcycleShort: return "機慢車道";
                    case LaneType.Lane1: return "車道1";
                    case LaneType.Lane2: return "車道2";
                    case LaneType.Lane3: return "車道3";
                    case LaneType.Lane4: return "車道4";
                    case LaneType.Lane5: return "車道5";
                    case LaneType.Lane6: return "車道6";
                    case LaneType.Short1: return "短車道1";
                    case LaneType.Short2: return "短車道2";
                    case LaneType.Short3: return "短車道3";
                    default: return "";
                }
            }
            else
            {
                switch (laneType)
                {
                    case LaneType.MotorcycleShort: return "Motor Lane";
                    case LaneType.Lane1: return "Lane 1";
                    case LaneType.Lane2: return "Lane 2";
                    case LaneType.Lane3: return "Lane 3";
                    case LaneType.Lane4: return "Lane 4";
                    case LaneType.Lane5: return "Lane 5";
                    case LaneType.Lane6: return "Lane 6";
                    case LaneType.Short1: return "Side Bay 1";
                    case LaneType.Short2: return "Side Bay 2";
                    case LaneType.Short3: return "Side Bay 3";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Row indexes are added and labelled one by one, so each index written is the row just
        /// appended.
        /// </summary>
        private void SetupGridView()
        {
            if (motorcycleSelected == false)
            {
                int count = 0;
                int count2 = 0;
                if (Nfast > 0)
                {
                    for (int i = 0; i < Nfast; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            dgv.Rows.Add();
                            dgv.Rows[i + j + count].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString();
                            // count2 ends at 3 * Nfast, the first row index available for side
                            // bays.
                            count2 = count2 + 1;
                        }
                        // count grows by 2 per lane, so i + j + count equals 3*i + j; for i = 1,
                        // count is 2 and Lane 2 takes rows 3, 4 and 5.
                        count = count + 2;
                    }
                }

                int count3 = 0;
                if (shortLaneNumbers > 0)
                {
                    for (int m = 0; m < shortLaneNumbers; m++)
                    {
                        for (int n = 0; n < 3; n++)
                        {
                            dgv.Rows.Add();
                            // The index works out to 3*Nfast + 3*m + n; with Nfast 2, Side Bay 1
                            // takes rows 6 to 8 and Side Bay 2 takes rows 9 to 11.
                            dgv.Rows[count2 + n + m + count3].Cells[0].Value = userUICulture == "zh-TW" ? "短車道" + (m + 1).ToString() : "Side Bay " + (m + 1).ToString();
                        }
                        count3 = count3 + 2;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    dgv.Rows.Add();
                    dgv.Rows[i].Cells[0].Value = userUICulture == "zh-TW" ? "機慢車道" : "Motor Lane";
                }

                // Starting at 3 and growing by 2 per lane puts Lane i+1 at rows 3 + 3*i onward;
                // Lane 1 is rows 3 to 5.
                int count = 3;
                if (Nfast > 0)
                {
                    for (int i = 0; i < Nfast; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            dgv.Rows.Add();
                            dgv.Rows[i + j + count].Cells[0].Value = userUICulture == "zh-TW" ? "車道" + (i + 1).ToString() : "Lane " + (i + 1).ToString(); ;
                        }
                        count = count + 2;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves parent null and the grid without rows.
        /// </summary>
        public Selection6()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The fields must be set before SetupGridView reads them, and InitializeComponent must run
        /// first because it creates dgv.
        /// </summary>
        public Selection6(FrmComplicatedAnalysis parent, bool motorcycleSelected, int shortLaneNumbers, List<DependentLane> shortLanes, double Alen, int Nfast, bool selectedLeft)
        {
            this.motorcycleSelected = motorcycleSelected;
            this.shortLaneNumbers = shortLaneNumbers;
            this.shortLanes = shortLanes;
            this.Alen = Alen;
            this.Nfast = Nfast;
            this.selectedLeft = selectedLeft;
            this.parent = parent;
            InitializeComponent();
            SetupGridView();
        }
        /// <summary>
        /// Skips SetupGridView; Selection6_Load fills the grid from the list, and since a confirm
        /// stores every grid row in order, a list saved by this form brings back the same rows.
        /// </summary>
        public Selection6(FrmComplicatedAnalysis parent, bool motorcycleSelected, int shortLaneNumbers, List<DependentLane> shortLanes, double Alen, int Nfast, bool selectedLeft, List<ProhibitChange> prohibitchanges)
        {
            this.motorcycleSelected = motorcycleSelected;
            this.shortLaneNumbers = shortLaneNumbers;
            this.shortLanes = shortLanes;
            this.Alen = Alen;
            this.Nfast = Nfast;
            this.selectedLeft = selectedLeft;
            this.parent = parent;
            // The caller's own list instance is kept, so the Clear and refill in btnConfirm_Click
            // change it in place.
            this.prohibitchanges = prohibitchanges;
            InitializeComponent();
        }


        /// <summary>點右上角「確定」之後離開</summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Keeps the entries from before this confirm so recovery can restore them when a row
            // fails a check.
            prohibitchanges.ForEach(i => prohibitchanges_temp.Add(i));
            prohibitchanges.Clear();
            try
            {
                // These starting values never trigger the overlap check, because lastWidth 0 is
                // not above 0.
                LaneType lastLaneType = LaneType.MotorcycleShort;
                double lastWidth = 0;
                double lastEndpoint = 0;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    LaneType laneType = getLaneType(row.Cells[0].Value.ToString());
                    // A blank cell becomes -1, while an entered 0 stays 0 and counts as filled for
                    // the completeness check below.
                    double width = (row.Cells[1].Value != null) ? double.Parse(row.Cells[1].Value.ToString()) : -1;
                    double startPoint = (row.Cells[2].Value != null) ? double.Parse(row.Cells[2].Value.ToString()) : -1;
                    double endPoint = (row.Cells[3].Value != null) ? double.Parse(row.Cells[3].Value.ToString()) : -1;

                    if ((width > 0 || startPoint > 0) || endPoint > 0)  //有輸入任一欄位時
                    {
                        if (width == -1 || startPoint == -1 || endPoint == -1)  //當該欄位沒於gridview輸入資料時
                        {
                            string error_msg = "請確認分隔設施、起終點里程是否皆已輸入數值";
                            MessageBox.Show(row.Cells[0].Value.ToString() + error_msg);
                            recovery();
                            return;
                        }
                    }
                    // Start and end must lie within Alen, the length of this road side; a
                    // blank field (-1) never fails this check.
                    if (startPoint > Alen || endPoint > Alen) //超出車道長度
                    {
                        string error_msg = "起點或終點設定超出節線長度";
                        MessageBox.Show(row.Cells[0].Value.ToString() + error_msg);
                        recovery();
                        return;
                    }
                    // Example: width 0.5, start 4, end 4 gives 0 and fails; the end has to lie
                    // strictly beyond the start.
                    if (width > 0 && endPoint - startPoint <= 0)  //寬度有填寫但終點未超過起點
                    {
                        string error_msg = "請確認分隔設施、起終點里程是否已輸入數值，終點里程是否大於起點里程";
                        MessageBox.Show(row.Cells[0].Value.ToString() + error_msg);
                        recovery();
                        return;
                    }

                    // A lane's rows are next to each other, so the check compares only with the
                    // row just above, and touching counts as overlap: previous end 3 with start 3
                    // fails, start 3.01 passes. A blank row in between sets lastWidth to -1, so
                    // the segments around it are not compared.
                    if (laneType == lastLaneType && width > 0 && lastWidth > 0)  //檢查分隔設置之間會不會有重疊的狀況
                    {
                        if (lastEndpoint >= startPoint)
                        {
                            string error_msg = "分隔設施不得重疊設置，請確認起、終點里程";
                            MessageBox.Show(row.Cells[0].Value.ToString() + error_msg);
                            recovery();
                            return;
                        }
                    }
                    // Catches a span entered with width 0: width 0, start 1, end 2 passes the
                    // earlier checks, which look only at a positive width or a missing field.
                    if((endPoint - startPoint)>0 && (width == 0 || width == -1))
                    {
                        string error_msg = "分隔設施寬度最少須為 0.01 公尺";
                        MessageBox.Show(row.Cells[0].Value.ToString() + error_msg);
                        recovery();
                        return;
                    }

                    // Updated for every row, blank ones too, so the next row is compared with this
                    // one only.
                    lastLaneType = laneType;
                    lastWidth = width;
                    lastEndpoint = endPoint;

                    // Each row that passes is stored, including fully blank rows whose fields are
                    // all -1, which keeps the list in grid order.
                    ProhibitChange temp = new ProhibitChange(laneType, width, startPoint, endPoint);
                    prohibitchanges.Add(temp);
                }

                // Because blank rows are stored too, the count is zero only when the grid has no
                // rows.
                if (prohibitchanges.Count == 0)
                {
                    string error_msg = (userUICulture == "zh-TW") ? "您尚未新增任何資料" : "No data is filled in.";
                    System.Windows.Forms.MessageBox.Show(error_msg);
                    return;
                }

                // The parent gets this same list instance, not a copy.
                if (this.selectedLeft == true)
                {
                    parent.prohibitChangeLeft = prohibitchanges;
                }
                else
                {
                    parent.prohibitChangeRight = prohibitchanges;
                }

                // The backup is no longer needed once the parent holds the new list.
                prohibitchanges_temp.Clear();
                this.Close();
            }
            catch
            {
                // Reached when a cell value cannot be parsed or a lane cell is null; recovery is
                // not called on this path, so prohibitchanges keeps the rows added before the
                // exception.
                string error_msg = (userUICulture == "zh-TW") ? "輸入欄位有誤,請檢查資料是否正確!" : "Please check the advance setting.";
                System.Windows.Forms.MessageBox.Show(error_msg);
            }

        }
        /// <summary>
        /// Restores the parent's list for the current side to the copy taken at the start of
        /// btnConfirm_Click, and makes that copy the list the next confirm starts from.
        /// </summary>
        private void recovery()
        {
            if (this.selectedLeft == true)
            {
                parent.prohibitChangeLeft = prohibitchanges_temp;
            }
            else
            {
                parent.prohibitChangeRight = prohibitchanges_temp;
            }
            prohibitchanges = prohibitchanges_temp;
            // The old copy is now both prohibitchanges and the parent's list, so a new empty list
            // is needed for the next backup instead of clearing that one.
            prohibitchanges_temp = new List<ProhibitChange>();
        }

        /// <summary>
        /// Matches the exact labels from SetupGridView and revertlaneType; any string not listed,
        /// including an empty one, falls through to Short3.
        /// </summary>
        private LaneType getLaneType(string input)
        {
            if (userUICulture == "zh-TW")
            {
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
        /// Inverse of revertcarType; any string not listed, including null, gives NA.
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
                else if (input == "Bus") return CarType.Bus;
                else if (input == "Truck") return CarType.Truck;
                else if (input == "Tractor-Semi Trailer") return CarType.SemiTrailer;
                else if (input == "Tractor-Full Trailer") return CarType.Trailer;
                else return CarType.NA;
            }
        }

        /// <summary>將GridView起始與終止端黑色分隔線變為方格線</summary>
        private void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the label column of data rows is painted here; header cells, whose RowIndex is
            // -1, and the numeric columns paint as usual.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                using (Brush gridBrush = new SolidBrush(this.dgv.GridColor),
                    backColorBrush = new SolidBrush(e.CellStyle.BackColor))
                {
                    using (Pen gridLinePen = new Pen(gridBrush))
                    {
                        e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                        // The bottom line is drawn only where the next row's label differs, so a
                        // lane's three rows look like one merged cell; this reads the next cell's
                        // Value, so every label cell needs a value.
                        if (e.RowIndex < dgv.Rows.Count - 1 && dgv.Rows[e.RowIndex + 1].Cells[e.ColumnIndex].Value.ToString() != e.Value.ToString())
                            e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left + 2, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                        // The last row has no row below it, so it always gets a closing line.
                        if (e.RowIndex == dgv.Rows.Count - 1)
                            e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left + 2, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                        e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                        e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Left, e.CellBounds.Bottom);
                        if (e.Value != null)
                        {
                            // Text is drawn only in the first row of a run of equal labels: if
                            // rows 0 to 2 all read "Lane 1", the text appears once, in row 0.
                            if (e.RowIndex > 0 && dgv.Rows[e.RowIndex - 1].Cells[e.ColumnIndex].Value.ToString() == e.Value.ToString())
                            {
                                // 狀況一：若值前後兩格是重複時，不重畫字體值避免出現顏色不正常，只參與上方之繪圖
                            }
                            else
                            {
                                // 狀況二：為第一次或後不等於前時，正常繪圖
                                e.Graphics.DrawString((string)e.Value, e.CellStyle.Font,
                                    Brushes.Black, e.CellBounds.X + 2,
                                    e.CellBounds.Y + 5, StringFormat.GenericDefault);
                            }
                        }
                        // Stops the grid from drawing the cell itself, which would bring back the
                        // text and borders in every row.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a display string with a value string; both start as empty strings and can be
        /// replaced through the properties.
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
    }
}
