namespace PELVELIN
{
    partial class Selection5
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Selection5));
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.colPosition = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colStart = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colEnd = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colRadius = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colRate = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgv);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = true;
            this.dgv.AllowUserToDeleteRows = true;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPosition,
            this.colStart,
            this.colEnd,
            this.colRadius,
            this.colRate});
            resources.ApplyResources(this.dgv, "dgv");
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowTemplate.Height = 24;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // colPosition
            // 
            resources.ApplyResources(this.colPosition, "colPosition");
            this.colPosition.Items.AddRange(new object[] {
            "Inside",
            "Outside"});
            this.colPosition.Name = "colPosition";
            // 
            // colStart
            // 
            this.colStart.DecimalPlaces = 2;
            resources.ApplyResources(this.colStart, "colStart");
            this.colStart.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colStart.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            131072});
            this.colStart.Name = "colStart";
            this.colStart.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colEnd
            // 
            this.colEnd.DecimalPlaces = 2;
            resources.ApplyResources(this.colEnd, "colEnd");
            this.colEnd.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colEnd.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            131072});
            this.colEnd.Name = "colEnd";
            this.colEnd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colRadius
            // 
            this.colRadius.DecimalPlaces = 0;
            resources.ApplyResources(this.colRadius, "colRadius");
            this.colRadius.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.colRadius.Name = "colRadius";
            this.colRadius.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colRate
            // 
            this.colRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRate.DecimalPlaces = 2;
            resources.ApplyResources(this.colRate, "colRate");
            this.colRate.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colRate.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.colRate.Name = "colRate";
            this.colRate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Selection5
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Selection5";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Selection5_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewComboBoxColumn colPosition;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colStart;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colEnd;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colRadius;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colRate;
    }
}
