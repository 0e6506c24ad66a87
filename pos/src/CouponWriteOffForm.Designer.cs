namespace pos
{
    partial class CouponWriteOffForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.qh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mje = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.qh,
            this.qm,
            this.type,
            this.zk,
            this.mje,
            this.sel});
            this.dataGridView1.Location = new System.Drawing.Point(13, 13);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(330, 301);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // qh
            // 
            this.qh.HeaderText = "券号";
            this.qh.Name = "qh";
            this.qh.Visible = false;
            this.qh.Width = 150;
            // 
            // qm
            // 
            this.qm.HeaderText = "券名";
            this.qm.Name = "qm";
            this.qm.Width = 200;
            // 
            // type
            // 
            this.type.HeaderText = "类型";
            this.type.Name = "type";
            this.type.Visible = false;
            // 
            // zk
            // 
            this.zk.HeaderText = "折扣";
            this.zk.Name = "zk";
            this.zk.Visible = false;
            // 
            // mje
            // 
            this.mje.HeaderText = "券值";
            this.mje.Name = "mje";
            this.mje.Visible = false;
            this.mje.Width = 80;
            // 
            // sel
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.sel.DefaultCellStyle = dataGridViewCellStyle1;
            this.sel.HeaderText = "选择";
            this.sel.Name = "sel";
            this.sel.Width = 60;
            // 
            // CouponWriteOffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 328);
            this.Controls.Add(this.dataGridView1);
            this.Name = "CouponWriteOffForm";
            this.Text = "F1进行核销";
            this.Load += new System.EventHandler(this.CouponWriteOffForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn qh;
        private System.Windows.Forms.DataGridViewTextBoxColumn qm;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn zk;
        private System.Windows.Forms.DataGridViewTextBoxColumn mje;
        private System.Windows.Forms.DataGridViewTextBoxColumn sel;
    }
}
