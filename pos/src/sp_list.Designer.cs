namespace pos
{
    partial class sp_list
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bmbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdmlwz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bmmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spkh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ksmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jldw = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ysbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ysmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bxbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bxmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmbt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lsjg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bqkc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dpjg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.checkBox2);
            this.splitContainer1.Panel1.Controls.Add(this.checkBox1);
            this.splitContainer1.Panel1.Controls.Add(this.textBox1);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(1014, 575);
            this.splitContainer1.SplitterDistance = 44;
            this.splitContainer1.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.bmbh,
            this.cmdmlwz,
            this.csmc,
            this.bmmc,
            this.spkh,
            this.ksmc,
            this.jldw,
            this.ysbh,
            this.ysmc,
            this.bxbh,
            this.bxmc,
            this.cmbt,
            this.cmbh,
            this.spbh,
            this.tmbh,
            this.lsjg,
            this.bqkc,
            this.dpjg});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new System.Drawing.Point(0, 3);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(1012, 521);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.TabStop = false;
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(695, 18);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(228, 16);
            this.checkBox2.TabIndex = 3;
            this.checkBox2.Text = "显示其他部门库存（其他店不可销售）";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(599, 18);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(90, 16);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "不显示0库存";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(70, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(281, 31);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "款号";
            // 
            // bmbh
            // 
            this.bmbh.DataPropertyName = "bmbh";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.bmbh.DefaultCellStyle = dataGridViewCellStyle4;
            this.bmbh.HeaderText = "部门编号";
            this.bmbh.Name = "bmbh";
            this.bmbh.ReadOnly = true;
            this.bmbh.Visible = false;
            // 
            // cmdmlwz
            // 
            this.cmdmlwz.DataPropertyName = "cmdmlwz";
            this.cmdmlwz.HeaderText = "cmdmlwz";
            this.cmdmlwz.Name = "cmdmlwz";
            this.cmdmlwz.Visible = false;
            // 
            // csmc
            // 
            this.csmc.DataPropertyName = "csmc";
            this.csmc.HeaderText = "csmc";
            this.csmc.Name = "csmc";
            this.csmc.Visible = false;
            // 
            // bmmc
            // 
            this.bmmc.DataPropertyName = "bmmc";
            this.bmmc.FillWeight = 85.30779F;
            this.bmmc.HeaderText = "部门";
            this.bmmc.Name = "bmmc";
            this.bmmc.ReadOnly = true;
            this.bmmc.Visible = false;
            // 
            // spkh
            // 
            this.spkh.DataPropertyName = "spkh";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.spkh.DefaultCellStyle = dataGridViewCellStyle5;
            this.spkh.HeaderText = "款号";
            this.spkh.Name = "spkh";
            this.spkh.ReadOnly = true;
            // 
            // ksmc
            // 
            this.ksmc.DataPropertyName = "ksmc";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ksmc.DefaultCellStyle = dataGridViewCellStyle6;
            this.ksmc.FillWeight = 85.30779F;
            this.ksmc.HeaderText = "款名";
            this.ksmc.Name = "ksmc";
            this.ksmc.ReadOnly = true;
            // 
            // jldw
            // 
            this.jldw.DataPropertyName = "jldw";
            this.jldw.FillWeight = 85.30779F;
            this.jldw.HeaderText = "单位";
            this.jldw.Name = "jldw";
            this.jldw.ReadOnly = true;
            this.jldw.Width = 40;
            // 
            // ysbh
            // 
            this.ysbh.DataPropertyName = "ysbh";
            this.ysbh.FillWeight = 85.30779F;
            this.ysbh.HeaderText = "颜色";
            this.ysbh.Name = "ysbh";
            this.ysbh.ReadOnly = true;
            this.ysbh.Width = 62;
            // 
            // ysmc
            // 
            this.ysmc.DataPropertyName = "ysmc";
            this.ysmc.FillWeight = 85.30779F;
            this.ysmc.HeaderText = "色名";
            this.ysmc.Name = "ysmc";
            this.ysmc.ReadOnly = true;
            this.ysmc.Width = 63;
            // 
            // bxbh
            // 
            this.bxbh.DataPropertyName = "bxbh";
            this.bxbh.FillWeight = 85.30779F;
            this.bxbh.HeaderText = "版型";
            this.bxbh.Name = "bxbh";
            this.bxbh.ReadOnly = true;
            this.bxbh.Width = 62;
            // 
            // bxmc
            // 
            this.bxmc.DataPropertyName = "bxmc";
            this.bxmc.FillWeight = 85.30779F;
            this.bxmc.HeaderText = "版型名";
            this.bxmc.Name = "bxmc";
            this.bxmc.ReadOnly = true;
            this.bxmc.Visible = false;
            this.bxmc.Width = 62;
            // 
            // cmbt
            // 
            this.cmbt.DataPropertyName = "cmbt";
            this.cmbt.FillWeight = 85.30779F;
            this.cmbt.HeaderText = "标题";
            this.cmbt.Name = "cmbt";
            this.cmbt.ReadOnly = true;
            this.cmbt.Width = 62;
            // 
            // cmbh
            // 
            this.cmbh.DataPropertyName = "cmbh";
            this.cmbh.FillWeight = 85.30779F;
            this.cmbh.HeaderText = "尺码";
            this.cmbh.Name = "cmbh";
            this.cmbh.ReadOnly = true;
            this.cmbh.Width = 63;
            // 
            // spbh
            // 
            this.spbh.DataPropertyName = "spbh";
            this.spbh.FillWeight = 85.30779F;
            this.spbh.HeaderText = "商品编号";
            this.spbh.Name = "spbh";
            this.spbh.ReadOnly = true;
            // 
            // tmbh
            // 
            this.tmbh.DataPropertyName = "tmbh";
            this.tmbh.FillWeight = 85.30779F;
            this.tmbh.HeaderText = "条码编号";
            this.tmbh.Name = "tmbh";
            this.tmbh.ReadOnly = true;
            // 
            // lsjg
            // 
            this.lsjg.DataPropertyName = "lsjg";
            dataGridViewCellStyle7.Format = "N2";
            dataGridViewCellStyle7.NullValue = null;
            this.lsjg.DefaultCellStyle = dataGridViewCellStyle7;
            this.lsjg.FillWeight = 51.18467F;
            this.lsjg.HeaderText = "零售价";
            this.lsjg.Name = "lsjg";
            this.lsjg.ReadOnly = true;
            // 
            // bqkc
            // 
            this.bqkc.DataPropertyName = "bqkc";
            dataGridViewCellStyle8.Format = "N0";
            dataGridViewCellStyle8.NullValue = null;
            this.bqkc.DefaultCellStyle = dataGridViewCellStyle8;
            this.bqkc.FillWeight = 85.30779F;
            this.bqkc.HeaderText = "库存";
            this.bqkc.Name = "bqkc";
            this.bqkc.ReadOnly = true;
            this.bqkc.Width = 62;
            // 
            // dpjg
            // 
            this.dpjg.DataPropertyName = "dpjg";
            dataGridViewCellStyle9.Format = "N2";
            dataGridViewCellStyle9.NullValue = null;
            this.dpjg.DefaultCellStyle = dataGridViewCellStyle9;
            this.dpjg.FillWeight = 51.18467F;
            this.dpjg.HeaderText = "吊牌价";
            this.dpjg.Name = "dpjg";
            this.dpjg.ReadOnly = true;
            // 
            // sp_list
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 575);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sp_list";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "商品查询";
            this.Load += new System.EventHandler(this.sp_list_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.DataGridViewTextBoxColumn bmbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmdmlwz;
        private System.Windows.Forms.DataGridViewTextBoxColumn csmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn bmmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn spkh;
        private System.Windows.Forms.DataGridViewTextBoxColumn ksmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn jldw;
        private System.Windows.Forms.DataGridViewTextBoxColumn ysbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn ysmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn bxbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn bxmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmbt;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn spbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn lsjg;
        private System.Windows.Forms.DataGridViewTextBoxColumn bqkc;
        private System.Windows.Forms.DataGridViewTextBoxColumn dpjg;
    }
}
