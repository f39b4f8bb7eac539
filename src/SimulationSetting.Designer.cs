namespace PELVELIN
{
    partial class SimulationSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationSetting));
            this.lblRun = new System.Windows.Forms.Label();
            this.nudRun = new System.Windows.Forms.NumericUpDown();
            this.lblP = new System.Windows.Forms.Label();
            this.nudP = new System.Windows.Forms.NumericUpDown();
            this.lblWarm = new System.Windows.Forms.Label();
            this.nudWarm = new System.Windows.Forms.NumericUpDown();
            this.lblDur = new System.Windows.Forms.Label();
            this.nudDur = new System.Windows.Forms.NumericUpDown();
            this.lblDetectors = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvDetectors = new System.Windows.Forms.DataGridView();
            this.colDistance = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.btnConfirm = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudRun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDur)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetectors)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRun
            // 
            resources.ApplyResources(this.lblRun, "lblRun");
            this.lblRun.Name = "lblRun";
            // 
            // nudRun
            // 
            resources.ApplyResources(this.nudRun, "nudRun");
            this.nudRun.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudRun.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRun.Name = "nudRun";
            this.nudRun.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblP
            // 
            resources.ApplyResources(this.lblP, "lblP");
            this.lblP.Name = "lblP";
            // 
            // nudP
            // 
            resources.ApplyResources(this.nudP, "nudP");
            this.nudP.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudP.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudP.Name = "nudP";
            this.nudP.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // lblWarm
            // 
            resources.ApplyResources(this.lblWarm, "lblWarm");
            this.lblWarm.Name = "lblWarm";
            // 
            // nudWarm
            // 
            resources.ApplyResources(this.nudWarm, "nudWarm");
            this.nudWarm.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudWarm.Name = "nudWarm";
            this.nudWarm.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // lblDur
            // 
            resources.ApplyResources(this.lblDur, "lblDur");
            this.lblDur.Name = "lblDur";
            // 
            // nudDur
            // 
            resources.ApplyResources(this.nudDur, "nudDur");
            this.nudDur.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudDur.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDur.Name = "nudDur";
            this.nudDur.Value = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            // 
            // lblDetectors
            // 
            resources.ApplyResources(this.lblDetectors, "lblDetectors");
            this.lblDetectors.Name = "lblDetectors";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvDetectors);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dgvDetectors
            // 
            this.dgvDetectors.AllowUserToAddRows = true;
            this.dgvDetectors.AllowUserToDeleteRows = true;
            this.dgvDetectors.AllowUserToResizeRows = false;
            this.dgvDetectors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDetectors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDistance});
            resources.ApplyResources(this.dgvDetectors, "dgvDetectors");
            this.dgvDetectors.Name = "dgvDetectors";
            this.dgvDetectors.RowHeadersVisible = false;
            this.dgvDetectors.RowTemplate.Height = 24;
            // 
            // colDistance
            // 
            this.colDistance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDistance.DecimalPlaces = 2;
            resources.ApplyResources(this.colDistance, "colDistance");
            this.colDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colDistance.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.colDistance.Name = "colDistance";
            this.colDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // SimulationSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDetectors);
            this.Controls.Add(this.nudDur);
            this.Controls.Add(this.lblDur);
            this.Controls.Add(this.nudWarm);
            this.Controls.Add(this.lblWarm);
            this.Controls.Add(this.nudP);
            this.Controls.Add(this.lblP);
            this.Controls.Add(this.nudRun);
            this.Controls.Add(this.lblRun);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SimulationSetting";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SimulationSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudRun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDur)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetectors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblRun;
        private System.Windows.Forms.NumericUpDown nudRun;
        private System.Windows.Forms.Label lblP;
        private System.Windows.Forms.NumericUpDown nudP;
        private System.Windows.Forms.Label lblWarm;
        private System.Windows.Forms.NumericUpDown nudWarm;
        private System.Windows.Forms.Label lblDur;
        private System.Windows.Forms.NumericUpDown nudDur;
        private System.Windows.Forms.Label lblDetectors;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvDetectors;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colDistance;
        private System.Windows.Forms.Button btnConfirm;
    }
}
