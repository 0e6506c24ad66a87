namespace pos
{
    partial class MemberLookupForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.hyh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xbname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.klxname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dqye = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kzt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dqjf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zkfsmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hyjb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zkfs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.klx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(11, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "卡号";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(58, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(289, 21);
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress_1);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(364, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(248, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "（卡号，手机号，会员号，姓名）";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hyh,
            this.kh,
            this.dh,
            this.xm,
            this.xbname,
            this.klxname,
            this.dqye,
            this.kzt,
            this.xj,
            this.dqjf,
            this.zkfsmc,
            this.hyjb,
            this.zkfs,
            this.klx,
            this.xb});
            this.dataGridView1.GridColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.Location = new System.Drawing.Point(13, 33);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(781, 408);
            this.dataGridView1.TabIndex = 14;
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter_1);
            // 
            // hyh
            // 
            this.hyh.DataPropertyName = "hyh";
            this.hyh.HeaderText = "会员号";
            this.hyh.Name = "hyh";
            this.hyh.ReadOnly = true;
            // 
            // kh
            // 
            this.kh.DataPropertyName = "kh";
            this.kh.HeaderText = "卡号";
            this.kh.Name = "kh";
            this.kh.ReadOnly = true;
            // 
            // dh
            // 
            this.dh.DataPropertyName = "dh";
            this.dh.HeaderText = "电话";
            this.dh.Name = "dh";
            this.dh.ReadOnly = true;
            // 
            // xm
            // 
            this.xm.DataPropertyName = "xm";
            this.xm.HeaderText = "姓名";
            this.xm.Name = "xm";
            this.xm.ReadOnly = true;
            // 
            // xbname
            // 
            this.xbname.DataPropertyName = "xbname";
            this.xbname.HeaderText = "性别";
            this.xbname.Name = "xbname";
            this.xbname.Width = 60;
            // 
            // klxname
            // 
            this.klxname.DataPropertyName = "klxname";
            this.klxname.HeaderText = "卡类型";
            this.klxname.Name = "klxname";
            // 
            // dqye
            // 
            this.dqye.DataPropertyName = "dqye";
            this.dqye.HeaderText = "余额";
            this.dqye.Name = "dqye";
            this.dqye.ReadOnly = true;
            // 
            // kzt
            // 
            this.kzt.DataPropertyName = "kzt";
            this.kzt.HeaderText = "卡状态";
            this.kzt.Name = "kzt";
            this.kzt.ReadOnly = true;
            this.kzt.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.kzt.Visible = false;
            // 
            // xj
            // 
            this.xj.DataPropertyName = "xj";
            this.xj.HeaderText = "星级";
            this.xj.Name = "xj";
            this.xj.ReadOnly = true;
            // 
            // dqjf
            // 
            this.dqjf.DataPropertyName = "dqjf";
            this.dqjf.HeaderText = "当前积分";
            this.dqjf.Name = "dqjf";
            this.dqjf.ReadOnly = true;
            // 
            // zkfsmc
            // 
            this.zkfsmc.DataPropertyName = "zkfsmc";
            this.zkfsmc.HeaderText = "会员折扣";
            this.zkfsmc.Name = "zkfsmc";
            // 
            // hyjb
            // 
            this.hyjb.DataPropertyName = "hyjb";
            this.hyjb.HeaderText = "级别编号";
            this.hyjb.Name = "hyjb";
            this.hyjb.ReadOnly = true;
            // 
            // zkfs
            // 
            this.zkfs.HeaderText = "折扣方式";
            this.zkfs.Name = "zkfs";
            this.zkfs.ReadOnly = true;
            this.zkfs.Visible = false;
            // 
            // klx
            // 
            this.klx.DataPropertyName = "klx";
            this.klx.HeaderText = "卡类型e";
            this.klx.Name = "klx";
            this.klx.ReadOnly = true;
            this.klx.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.klx.Visible = false;
            // 
            // xb
            // 
            this.xb.DataPropertyName = "xb";
            this.xb.HeaderText = "性别";
            this.xb.Name = "xb";
            this.xb.ReadOnly = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(15, 450);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(341, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "储值卡选择会员必须要输入密码，查看会员信息不需要输入密码";
            // 
            // timer1
            // 
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MemberLookupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::pos.Properties.Resources.ground;
            this.ClientSize = new System.Drawing.Size(802, 473);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemberLookupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "会员";
            this.Load += new System.EventHandler(this.hy_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DataGridViewTextBoxColumn hyh;
        private System.Windows.Forms.DataGridViewTextBoxColumn kh;
        private System.Windows.Forms.DataGridViewTextBoxColumn dh;
        private System.Windows.Forms.DataGridViewTextBoxColumn xm;
        private System.Windows.Forms.DataGridViewTextBoxColumn xbname;
        private System.Windows.Forms.DataGridViewTextBoxColumn klxname;
        private System.Windows.Forms.DataGridViewTextBoxColumn dqye;
        private System.Windows.Forms.DataGridViewTextBoxColumn kzt;
        private System.Windows.Forms.DataGridViewTextBoxColumn xj;
        private System.Windows.Forms.DataGridViewTextBoxColumn dqjf;
        private System.Windows.Forms.DataGridViewTextBoxColumn zkfsmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn hyjb;
        private System.Windows.Forms.DataGridViewTextBoxColumn zkfs;
        private System.Windows.Forms.DataGridViewTextBoxColumn klx;
        private System.Windows.Forms.DataGridViewTextBoxColumn xb;
        private System.Windows.Forms.Timer timer1;
    }
}
