namespace PELVELIN
{
    partial class FrmShowAnalysisList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmShowAnalysisList));
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.colRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOut1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOut2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeRows = false;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRun,
            this.colIn1,
            this.colOut1,
            this.colIn2,
            this.colOut2});
            resources.ApplyResources(this.dgvList, "dgvList");
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.RowTemplate.Height = 24;
            // 
            // colRun
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colRun.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.colRun, "colRun");
            this.colRun.Name = "colRun";
            this.colRun.ReadOnly = true;
            this.colRun.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colIn1
            // 
            resources.ApplyResources(this.colIn1, "colIn1");
            this.colIn1.Name = "colIn1";
            this.colIn1.ReadOnly = true;
            this.colIn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOut1
            // 
            resources.ApplyResources(this.colOut1, "colOut1");
            this.colOut1.Name = "colOut1";
            this.colOut1.ReadOnly = true;
            this.colOut1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colIn2
            // 
            resources.ApplyResources(this.colIn2, "colIn2");
            this.colIn2.Name = "colIn2";
            this.colIn2.ReadOnly = true;
            this.colIn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOut2
            // 
            resources.ApplyResources(this.colOut2, "colOut2");
            this.colOut2.Name = "colOut2";
            this.colOut2.ReadOnly = true;
            this.colOut2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmShowAnalysisList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmShowAnalysisList";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FrmShowAnalysisList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView dgvList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRun;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOut1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOut2;
        private System.Windows.Forms.Button btnClose;
    }
}
