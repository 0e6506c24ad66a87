namespace pos
{
    partial class CheckoutForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.zhaoling = new System.Windows.Forms.TextBox();
            this.zf8 = new System.Windows.Forms.TextBox();
            this.mc0 = new System.Windows.Forms.Label();
            this.zf6 = new System.Windows.Forms.TextBox();
            this.zf4 = new System.Windows.Forms.TextBox();
            this.zf3 = new System.Windows.Forms.TextBox();
            this.gwq = new System.Windows.Forms.TextBox();
            this.czk = new System.Windows.Forms.TextBox();
            this.zf0 = new System.Windows.Forms.TextBox();
            this.zf9 = new System.Windows.Forms.TextBox();
            this.zf7 = new System.Windows.Forms.TextBox();
            this.zf5 = new System.Windows.Forms.TextBox();
            this.dd = new System.Windows.Forms.TextBox();
            this.zf2 = new System.Windows.Forms.TextBox();
            this.jf = new System.Windows.Forms.TextBox();
            this.zf1 = new System.Windows.Forms.TextBox();
            this.xj = new System.Windows.Forms.TextBox();
            this.mc8 = new System.Windows.Forms.Label();
            this.mc9 = new System.Windows.Forms.Label();
            this.mc6 = new System.Windows.Forms.Label();
            this.mc4 = new System.Windows.Forms.Label();
            this.mc3 = new System.Windows.Forms.Label();
            this.gwq_mc = new System.Windows.Forms.Label();
            this.czk_mc = new System.Windows.Forms.Label();
            this.mc7 = new System.Windows.Forms.Label();
            this.mc5 = new System.Windows.Forms.Label();
            this.dd_mc = new System.Windows.Forms.Label();
            this.mc2 = new System.Windows.Forms.Label();
            this.jf_mc = new System.Windows.Forms.Label();
            this.mc1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "本单销售合计";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.zhaoling);
            this.groupBox1.Controls.Add(this.zf8);
            this.groupBox1.Controls.Add(this.mc0);
            this.groupBox1.Controls.Add(this.zf6);
            this.groupBox1.Controls.Add(this.zf4);
            this.groupBox1.Controls.Add(this.zf3);
            this.groupBox1.Controls.Add(this.gwq);
            this.groupBox1.Controls.Add(this.czk);
            this.groupBox1.Controls.Add(this.zf0);
            this.groupBox1.Controls.Add(this.zf9);
            this.groupBox1.Controls.Add(this.zf7);
            this.groupBox1.Controls.Add(this.zf5);
            this.groupBox1.Controls.Add(this.dd);
            this.groupBox1.Controls.Add(this.zf2);
            this.groupBox1.Controls.Add(this.jf);
            this.groupBox1.Controls.Add(this.zf1);
            this.groupBox1.Controls.Add(this.xj);
            this.groupBox1.Controls.Add(this.mc8);
            this.groupBox1.Controls.Add(this.mc9);
            this.groupBox1.Controls.Add(this.mc6);
            this.groupBox1.Controls.Add(this.mc4);
            this.groupBox1.Controls.Add(this.mc3);
            this.groupBox1.Controls.Add(this.gwq_mc);
            this.groupBox1.Controls.Add(this.czk_mc);
            this.groupBox1.Controls.Add(this.mc7);
            this.groupBox1.Controls.Add(this.mc5);
            this.groupBox1.Controls.Add(this.dd_mc);
            this.groupBox1.Controls.Add(this.mc2);
            this.groupBox1.Controls.Add(this.jf_mc);
            this.groupBox1.Controls.Add(this.mc1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(429, 258);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "实收";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 218);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 29;
            this.label4.Text = "找零";
            // 
            // zhaoling
            // 
            this.zhaoling.BackColor = System.Drawing.Color.White;
            this.zhaoling.Location = new System.Drawing.Point(282, 214);
            this.zhaoling.Name = "zhaoling";
            this.zhaoling.ReadOnly = true;
            this.zhaoling.Size = new System.Drawing.Size(100, 21);
            this.zhaoling.TabIndex = 28;
            this.zhaoling.Text = "0";
            // 
            // zf8
            // 
            this.zf8.Location = new System.Drawing.Point(282, 186);
            this.zf8.Name = "zf8";
            this.zf8.Size = new System.Drawing.Size(100, 21);
            this.zf8.TabIndex = 26;
            this.zf8.Text = "0";
            this.zf8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf8_KeyDown);
            // 
            // mc0
            // 
            this.mc0.AutoSize = true;
            this.mc0.Location = new System.Drawing.Point(223, 23);
            this.mc0.Name = "mc0";
            this.mc0.Size = new System.Drawing.Size(41, 12);
            this.mc0.TabIndex = 7;
            this.mc0.Text = "剪刀手";
            // 
            // zf6
            // 
            this.zf6.Location = new System.Drawing.Point(282, 157);
            this.zf6.Name = "zf6";
            this.zf6.Size = new System.Drawing.Size(100, 21);
            this.zf6.TabIndex = 26;
            this.zf6.Text = "0";
            this.zf6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf6_KeyDown);
            // 
            // zf4
            // 
            this.zf4.Location = new System.Drawing.Point(282, 129);
            this.zf4.Name = "zf4";
            this.zf4.Size = new System.Drawing.Size(100, 21);
            this.zf4.TabIndex = 26;
            this.zf4.Text = "0";
            this.zf4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf4_KeyDown);
            // 
            // zf3
            // 
            this.zf3.Location = new System.Drawing.Point(282, 101);
            this.zf3.Name = "zf3";
            this.zf3.Size = new System.Drawing.Size(100, 21);
            this.zf3.TabIndex = 26;
            this.zf3.Text = "0";
            this.zf3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf3_KeyDown);
            // 
            // gwq
            // 
            this.gwq.Location = new System.Drawing.Point(282, 74);
            this.gwq.Name = "gwq";
            this.gwq.Size = new System.Drawing.Size(100, 21);
            this.gwq.TabIndex = 25;
            this.gwq.Text = "0";
            this.gwq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gwq_KeyDown);
            // 
            // czk
            // 
            this.czk.Location = new System.Drawing.Point(282, 45);
            this.czk.Name = "czk";
            this.czk.Size = new System.Drawing.Size(100, 21);
            this.czk.TabIndex = 24;
            this.czk.Text = "0";
            this.czk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.czk_KeyDown);
            // 
            // zf0
            // 
            this.zf0.BackColor = System.Drawing.Color.White;
            this.zf0.Enabled = false;
            this.zf0.Location = new System.Drawing.Point(282, 18);
            this.zf0.Name = "zf0";
            this.zf0.ReadOnly = true;
            this.zf0.Size = new System.Drawing.Size(100, 21);
            this.zf0.TabIndex = 23;
            this.zf0.Text = "0";
            // 
            // zf9
            // 
            this.zf9.Location = new System.Drawing.Point(85, 215);
            this.zf9.Name = "zf9";
            this.zf9.Size = new System.Drawing.Size(100, 21);
            this.zf9.TabIndex = 22;
            this.zf9.Text = "0";
            this.zf9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf9_KeyDown);
            // 
            // zf7
            // 
            this.zf7.Location = new System.Drawing.Point(85, 187);
            this.zf7.Name = "zf7";
            this.zf7.Size = new System.Drawing.Size(100, 21);
            this.zf7.TabIndex = 21;
            this.zf7.Text = "0";
            this.zf7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf7_KeyDown);
            // 
            // zf5
            // 
            this.zf5.Location = new System.Drawing.Point(85, 159);
            this.zf5.Name = "zf5";
            this.zf5.Size = new System.Drawing.Size(100, 21);
            this.zf5.TabIndex = 20;
            this.zf5.Text = "0";
            this.zf5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf5_KeyDown);
            // 
            // dd
            // 
            this.dd.Location = new System.Drawing.Point(85, 131);
            this.dd.Name = "dd";
            this.dd.Size = new System.Drawing.Size(100, 21);
            this.dd.TabIndex = 19;
            this.dd.Text = "0";
            this.dd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dd_KeyDown);
            // 
            // zf2
            // 
            this.zf2.Location = new System.Drawing.Point(85, 103);
            this.zf2.Name = "zf2";
            this.zf2.Size = new System.Drawing.Size(100, 21);
            this.zf2.TabIndex = 18;
            this.zf2.Text = "0";
            this.zf2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf2_KeyDown);
            // 
            // jf
            // 
            this.jf.Location = new System.Drawing.Point(85, 75);
            this.jf.Name = "jf";
            this.jf.Size = new System.Drawing.Size(100, 21);
            this.jf.TabIndex = 17;
            this.jf.Text = "0";
            this.jf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.jf_KeyDown);
            // 
            // zf1
            // 
            this.zf1.Location = new System.Drawing.Point(85, 46);
            this.zf1.Name = "zf1";
            this.zf1.Size = new System.Drawing.Size(100, 21);
            this.zf1.TabIndex = 16;
            this.zf1.Text = "0";
            this.zf1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zf1_KeyDown);
            // 
            // xj
            // 
            this.xj.Location = new System.Drawing.Point(85, 17);
            this.xj.Name = "xj";
            this.xj.Size = new System.Drawing.Size(100, 21);
            this.xj.TabIndex = 15;
            this.xj.Text = "0";
            this.xj.TextChanged += new System.EventHandler(this.xj_TextChanged);
            this.xj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xj_KeyDown);
            // 
            // mc8
            // 
            this.mc8.AutoSize = true;
            this.mc8.Location = new System.Drawing.Point(220, 189);
            this.mc8.Name = "mc8";
            this.mc8.Size = new System.Drawing.Size(47, 12);
            this.mc8.TabIndex = 14;
            this.mc8.Text = "自定义4";
            // 
            // mc9
            // 
            this.mc9.AutoSize = true;
            this.mc9.Location = new System.Drawing.Point(17, 220);
            this.mc9.Name = "mc9";
            this.mc9.Size = new System.Drawing.Size(47, 12);
            this.mc9.TabIndex = 13;
            this.mc9.Text = "自定义5";
            // 
            // mc6
            // 
            this.mc6.AutoSize = true;
            this.mc6.Location = new System.Drawing.Point(220, 162);
            this.mc6.Name = "mc6";
            this.mc6.Size = new System.Drawing.Size(47, 12);
            this.mc6.TabIndex = 12;
            this.mc6.Text = "自定义2";
            // 
            // mc4
            // 
            this.mc4.AutoSize = true;
            this.mc4.Location = new System.Drawing.Point(223, 131);
            this.mc4.Name = "mc4";
            this.mc4.Size = new System.Drawing.Size(41, 12);
            this.mc4.TabIndex = 11;
            this.mc4.Text = "自定义";
            // 
            // mc3
            // 
            this.mc3.AutoSize = true;
            this.mc3.Location = new System.Drawing.Point(223, 105);
            this.mc3.Name = "mc3";
            this.mc3.Size = new System.Drawing.Size(41, 12);
            this.mc3.TabIndex = 10;
            this.mc3.Text = "优惠额";
            // 
            // gwq_mc
            // 
            this.gwq_mc.AutoSize = true;
            this.gwq_mc.Location = new System.Drawing.Point(223, 78);
            this.gwq_mc.Name = "gwq_mc";
            this.gwq_mc.Size = new System.Drawing.Size(41, 12);
            this.gwq_mc.TabIndex = 9;
            this.gwq_mc.Text = "购物券";
            // 
            // czk_mc
            // 
            this.czk_mc.AutoSize = true;
            this.czk_mc.Location = new System.Drawing.Point(223, 52);
            this.czk_mc.Name = "czk_mc";
            this.czk_mc.Size = new System.Drawing.Size(41, 12);
            this.czk_mc.TabIndex = 8;
            this.czk_mc.Text = "储值卡";
            // 
            // mc7
            // 
            this.mc7.AutoSize = true;
            this.mc7.Location = new System.Drawing.Point(17, 191);
            this.mc7.Name = "mc7";
            this.mc7.Size = new System.Drawing.Size(47, 12);
            this.mc7.TabIndex = 6;
            this.mc7.Text = "自定义3";
            // 
            // mc5
            // 
            this.mc5.AutoSize = true;
            this.mc5.Location = new System.Drawing.Point(18, 164);
            this.mc5.Name = "mc5";
            this.mc5.Size = new System.Drawing.Size(47, 12);
            this.mc5.TabIndex = 5;
            this.mc5.Text = "自定义1";
            // 
            // dd_mc
            // 
            this.dd_mc.AutoSize = true;
            this.dd_mc.Location = new System.Drawing.Point(16, 136);
            this.dd_mc.Name = "dd_mc";
            this.dd_mc.Size = new System.Drawing.Size(53, 12);
            this.dd_mc.TabIndex = 4;
            this.dd_mc.Text = "定    金";
            // 
            // mc2
            // 
            this.mc2.AutoSize = true;
            this.mc2.Location = new System.Drawing.Point(16, 109);
            this.mc2.Name = "mc2";
            this.mc2.Size = new System.Drawing.Size(41, 12);
            this.mc2.TabIndex = 3;
            this.mc2.Text = "内购券";
            // 
            // jf_mc
            // 
            this.jf_mc.AutoSize = true;
            this.jf_mc.Location = new System.Drawing.Point(16, 80);
            this.jf_mc.Name = "jf_mc";
            this.jf_mc.Size = new System.Drawing.Size(53, 12);
            this.jf_mc.TabIndex = 2;
            this.jf_mc.Text = "积    分";
            // 
            // mc1
            // 
            this.mc1.AutoSize = true;
            this.mc1.Location = new System.Drawing.Point(15, 51);
            this.mc1.Name = "mc1";
            this.mc1.Size = new System.Drawing.Size(53, 12);
            this.mc1.TabIndex = 1;
            this.mc1.Text = "测试刷卡";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "现    金";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBox3);
            this.groupBox3.Controls.Add(this.checkBox2);
            this.groupBox3.Controls.Add(this.checkBox1);
            this.groupBox3.Location = new System.Drawing.Point(3, 311);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(429, 47);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "储值卡刷卡金额积分方式";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(255, 21);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(168, 16);
            this.checkBox3.TabIndex = 6;
            this.checkBox3.Text = "会员储值卡扣除金额不积分";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(142, 21);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 6;
            this.checkBox2.Text = "都不积分";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(33, 21);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(60, 16);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "都积分";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(112, 377);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(216, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "回车扫码支付   F1 扫优惠券";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Orange;
            this.label2.Location = new System.Drawing.Point(260, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 29);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(408, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "元";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(475, 56);
            this.panel1.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Location = new System.Drawing.Point(12, 65);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(453, 408);
            this.panel2.TabIndex = 15;
            // 
            // CheckoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 481);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckoutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收银结账";
            this.Load += new System.EventHandler(this.CheckoutForm_Load);
            this.Shown += new System.EventHandler(this.CheckoutForm_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label dd_mc;
        private System.Windows.Forms.Label mc2;
        private System.Windows.Forms.Label jf_mc;
        private System.Windows.Forms.Label mc1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox zf9;
        private System.Windows.Forms.TextBox zf7;
        private System.Windows.Forms.TextBox zf5;
        private System.Windows.Forms.TextBox dd;
        private System.Windows.Forms.TextBox zf2;
        private System.Windows.Forms.TextBox jf;
        private System.Windows.Forms.TextBox zf1;
        private System.Windows.Forms.TextBox xj;
        private System.Windows.Forms.Label mc8;
        private System.Windows.Forms.Label mc9;
        private System.Windows.Forms.Label mc6;
        private System.Windows.Forms.Label mc4;
        private System.Windows.Forms.Label mc3;
        private System.Windows.Forms.Label gwq_mc;
        private System.Windows.Forms.Label czk_mc;
        private System.Windows.Forms.Label mc0;
        private System.Windows.Forms.Label mc7;
        private System.Windows.Forms.Label mc5;
        private System.Windows.Forms.TextBox zf8;
        private System.Windows.Forms.TextBox zf6;
        private System.Windows.Forms.TextBox zf4;
        private System.Windows.Forms.TextBox zf3;
        private System.Windows.Forms.TextBox gwq;
        private System.Windows.Forms.TextBox czk;
        private System.Windows.Forms.TextBox zf0;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox zhaoling;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
