namespace PELVELIN
{
    partial class Selection4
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Selection4));
            this.rdoElevation = new System.Windows.Forms.RadioButton();
            this.rdoSlope = new System.Windows.Forms.RadioButton();
            this.lblLength = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvElevation = new System.Windows.Forms.DataGridView();
            this.dgvSlope = new System.Windows.Forms.DataGridView();
            this.colEStart = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colElevation = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colSStart = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colSEnd = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.colSlope = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElevation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlope)).BeginInit();
            this.SuspendLayout();
            // 
            // rdoElevation
            // 
            resources.ApplyResources(this.rdoElevation, "rdoElevation");
            this.rdoElevation.Name = "rdoElevation";
            this.rdoElevation.UseVisualStyleBackColor = true;
            this.rdoElevation.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoSlope
            // 
            resources.ApplyResources(this.rdoSlope, "rdoSlope");
            this.rdoSlope.Name = "rdoSlope";
            this.rdoSlope.UseVisualStyleBackColor = true;
            this.rdoSlope.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // lblLength
            // 
            resources.ApplyResources(this.lblLength, "lblLength");
            this.lblLength.Name = "lblLength";
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvSlope);
            this.panel1.Controls.Add(this.dgvElevation);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dgvElevation
            // 
            this.dgvElevation.AllowUserToAddRows = true;
            this.dgvElevation.AllowUserToDeleteRows = true;
            this.dgvElevation.AllowUserToResizeRows = false;
            this.dgvElevation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvElevation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEStart,
            this.colElevation});
            resources.ApplyResources(this.dgvElevation, "dgvElevation");
            this.dgvElevation.Name = "dgvElevation";
            this.dgvElevation.RowHeadersVisible = false;
            this.dgvElevation.RowTemplate.Height = 24;
            // 
            // dgvSlope
            // 
            this.dgvSlope.AllowUserToAddRows = true;
            this.dgvSlope.AllowUserToDeleteRows = true;
            this.dgvSlope.AllowUserToResizeRows = false;
            this.dgvSlope.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSlope.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSStart,
            this.colSEnd,
            this.colSlope});
            resources.ApplyResources(this.dgvSlope, "dgvSlope");
            this.dgvSlope.Name = "dgvSlope";
            this.dgvSlope.RowHeadersVisible = false;
            this.dgvSlope.RowTemplate.Height = 24;
            // 
            // colEStart
            // 
            this.colEStart.DecimalPlaces = 2;
            resources.ApplyResources(this.colEStart, "colEStart");
            this.colEStart.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colEStart.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.colEStart.Name = "colEStart";
            this.colEStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colElevation
            // 
            this.colElevation.DecimalPlaces = 2;
            resources.ApplyResources(this.colElevation, "colElevation");
            this.colElevation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colElevation.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.colElevation.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147352576});
            this.colElevation.Name = "colElevation";
            this.colElevation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSStart
            // 
            this.colSStart.DecimalPlaces = 2;
            resources.ApplyResources(this.colSStart, "colSStart");
            this.colSStart.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colSStart.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.colSStart.Name = "colSStart";
            this.colSStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSEnd
            // 
            this.colSEnd.DecimalPlaces = 2;
            resources.ApplyResources(this.colSEnd, "colSEnd");
            this.colSEnd.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colSEnd.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.colSEnd.Name = "colSEnd";
            this.colSEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSlope
            // 
            this.colSlope.DecimalPlaces = 2;
            resources.ApplyResources(this.colSlope, "colSlope");
            this.colSlope.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.colSlope.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.colSlope.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.colSlope.Name = "colSlope";
            this.colSlope.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Selection4
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.rdoSlope);
            this.Controls.Add(this.rdoElevation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Selection4";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Selection4_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvElevation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSlope)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.RadioButton rdoElevation;
        private System.Windows.Forms.RadioButton rdoSlope;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvElevation;
        private System.Windows.Forms.DataGridView dgvSlope;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colEStart;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colElevation;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colSStart;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colSEnd;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn colSlope;
    }
}
