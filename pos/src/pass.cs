/*
 * On Enter the dialog reads host, ma6 and token from system.ini afresh, posts CheckHyPass with the
 * typed password, and sets DialogResult from the reply. Setting DialogResult closes the modal
 * form, so the caller reads the outcome from ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    /// <summary>
    /// Modal dialog that checks a stored-value member's password with CheckHyPass for the member
    /// in PublicValue.MemberNumber. It ends with OK on a right password and Cancel on Escape; a
    /// wrong password shows the server's message and clears the box.
    /// </summary>
    public class pass : Form
    {
        public pass()
        {
            InitializeComponent();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // On a modal form this hides it and makes ShowDialog return Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.Return)
            {
                tools t = new tools();
                // Settings are read again on every Enter, not kept between attempts.
                string url = t.ReadValue("server", "host_url", "system.ini") + "/Pos/PosMain";
                string json = JsonConvert.SerializeObject(new JObject(
                    new JProperty("method", "CheckHyPass"),
                    new JProperty("sixCode", t.ReadValue("server", "ma6", "system.ini")),
                    new JProperty("token", t.ReadValue("server", "token", "system.ini")),
                    new JProperty("hyh", PublicValue.MemberNumber),
                    new JProperty("pass", textBox1.Text)));
                string st = t.wfPostDataToUrl(json, url);
                // An empty reply means the request failed; tools has already said so.
                if (st == "") return;
                JObject o = (JObject)JsonConvert.DeserializeObject(st);
                // The code is turned into a string, so a reply with no code counts as refused
                // rather than throwing.
                if (o["code"] + "" == "Y")
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(o["message"] + "");
                    // The dialog stays open; clearing and refocusing the box lets the cashier type
                    // the password again straight away.
                    textBox1.Text = "";
                    textBox1.Focus();
                }
            }
        }

        private Label label1;
        private TextBox textBox1;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the form ends only through textBox1_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员密码";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(71, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(339, 31);
            this.textBox1.TabIndex = 1;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // pass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 73);
            this.ControlBox = false;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Name = "pass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
