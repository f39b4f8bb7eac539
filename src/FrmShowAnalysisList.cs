using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELVELIN
{
    /// <summary>Read-only list of the analysis runs: input and output flow of each direction.</summary>
    public partial class FrmShowAnalysisList : System.Windows.Forms.Form
    {
        private String userUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        private FrmComplicatedAnalysis parent;

        private List<List<string>> analysisList;

        public FrmShowAnalysisList(FrmComplicatedAnalysis parent, List<List<string>> analysisList)
        {
            this.parent = parent;
            this.analysisList = analysisList;
            InitializeComponent();
        }

        private void FrmShowAnalysisList_Load(object sender, EventArgs e)
        {
            if (userUICulture == "zh-TW") this.Text = "分析結果";
            for (int i = 0; i < analysisList.Count; i++)
            {
                DataGridViewRow row = dgvList.Rows[dgvList.Rows.Add()];
                row.Cells[0].Value = (i + 1).ToString();
                // A run holds [in 1, out 1] or [in 1, out 1, in 2, out 2], possibly with "Error"
                // entries from the simulator's report; those are left out.
                int col = 1;
                foreach (string s in analysisList[i])
                {
                    if (s == "Error" || col >= dgvList.Columns.Count) continue;
                    row.Cells[col++].Value = s;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
