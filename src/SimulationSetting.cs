/*
 * A dialog for editing an analysis's simulation setting (runs, periods, warm-up and duration) and
 * its list of detector distances. The constructors store the parent analysis form, and optionally
 * its current setting and detectors. Load copies those values into the numeric boxes and the grid.
 * On confirm, every grid row is checked; only when all rows pass are a new Setting and a new
 * detector list written back to the parent. The parent's traffic grids are then rebuilt if the
 * period count changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELVELIN
{
    /// <summary>Simulation setting (runs, periods, warm-up, duration) and detector distances.</summary>
    public partial class SimulationSetting : System.Windows.Forms.Form
    {
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        private FrmComplicatedAnalysis parent;

        /// <summary>
        /// Defaults used when no setting is passed: 4 runs, 2 periods, warm-up 600 and duration
        /// 3600, in the argument order that btnConfirm_Click also uses.
        /// </summary>
        private Setting setting = new Setting(4, 2, 600, 3600);
        private List<Detectors> detectors = new List<Detectors>();

        public SimulationSetting(FrmComplicatedAnalysis parent)
        {
            this.parent = parent;
            InitializeComponent();
        }

        /// <summary>
        /// The setting and detector list are kept as the references given, and nothing here changes
        /// them: confirm builds new objects for the parent.
        /// </summary>
        public SimulationSetting(FrmComplicatedAnalysis parent, Setting setting, List<Detectors> detectors)
        {
            this.parent = parent;
            this.setting = setting;
            this.detectors = detectors;
            InitializeComponent();
        }

        private void SimulationSetting_Load(object sender, EventArgs e)
        {
            // Assigning a Value outside a NumericUpDown's Minimum and Maximum throws
            // ArgumentOutOfRangeException, so stored values must fit the designer's ranges.
            nudRun.Value = (decimal)setting.nRun;
            nudP.Value = (decimal)setting.nP;
            nudWarm.Value = (decimal)setting.warm;
            nudDur.Value = (decimal)setting.dur;
            foreach (Detectors d in detectors) dgvDetectors.Rows.Add(d.distance);
        }

        /// <summary>點「確定」之後檢查並存回主畫面</summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited, so text still being typed is included in the check
            // below.
            dgvDetectors.EndEdit();
            List<Detectors> newDetectors = new List<Detectors>();
            int rowNo = 0;
            foreach (DataGridViewRow row in dgvDetectors.Rows)
            {
                if (row.IsNewRow) continue;
                // rowNo counts only real rows, because the new-row placeholder was skipped, so the
                // message names the row the user sees.
                rowNo++;
                double distance;
                // Empty, non-numeric or negative cells are refused; the first bad row returns and
                // leaves the parent unchanged.
                if (row.Cells[0].Value == null || !double.TryParse(row.Cells[0].Value.ToString(), out distance) || distance < 0)
                {
                    MessageBox.Show(userUICulture == "zh-TW" ? "第" + rowNo + "列: 請輸入偵測器位置(不得小於0)" : "Row " + rowNo + ": please enter a detector distance of 0 or more.");
                    return;
                }
                newDetectors.Add(new Detectors(distance));
            }

            // The old period count must be read before parent.setting is replaced, or the
            // comparison below would always be equal.
            double oldP = parent.setting.nP;
            parent.setting = new Setting((double)nudRun.Value, (double)nudP.Value, (double)nudWarm.Value, (double)nudDur.Value);
            parent.detectors = newDetectors;
            // The traffic grids have one row per period, so they are rebuilt when nP changes.
            if (parent.setting.nP != oldP) parent.SetTrafficGridViews();
            Close();
        }
    }
}
