/*
 * On load, posts a GetPosBm request to the server named in system.ini and binds the returned
 * department table to a two-column grid. Typing in the search box selects a matching row, Up and
 * Down move the selection, and Enter writes the chosen number and name to the bm section of
 * system.ini and sets DialogResult to OK. rowIndex carries the chosen row: the search and the
 * grid's CellEnter set it, and KeyDown reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace pos
{
    public class DepartmentPicker : Form
    {
        private Label label2;
        private TextBox textBox1;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn bmbh;
        private DataGridViewTextBoxColumn bmmc;
        private string ser;
        public DepartmentPicker()
        {
            InitializeComponent();
        }
        private string ma6;
        private string token;
        private string g_dw;
        private string g_ccy_dm;
        private string g_ccy_mc;
        private string g_bmbh;
        private void bm_Load(object sender, EventArgs e)
        {
            tools tools1 = new tools();
            // All values come from the server section of system.ini; ser is the base URL to which
            // /Pos/PosMain is added.
            ser = tools1.ReadValue("server", "host_url", "system.ini");
            ma6 = tools1.ReadValue("server", "ma6", "system.ini");
            token = tools1.ReadValue("server", "token", "system.ini");
            g_dw = tools1.ReadValue("server", "gdwmc", "system.ini");
            g_ccy_dm = tools1.ReadValue("server", "username", "system.ini");
            g_ccy_mc = tools1.ReadValue("server", "usermc", "system.ini");
            g_bmbh = tools1.ReadValue("server", "bmbh", "system.ini");
            string request = "{\"sixCode\":\"" + ma6 + "\",\"param\":\"\",\"token\":\"" + token + "\" ,\"method\":\"GetPosBm\",\"ygbh\":\"" + g_ccy_dm + "\"}";
            string posurl = ser + "/Pos/PosMain";
            string result = tools1.wfPostDataToUrl(request, posurl);
            // wfPostDataToUrl returns "" on failure, which deserializes to null, and the grid stays
            // empty.
            JObject reply = (JObject)JsonConvert.DeserializeObject(result);
            if (reply != null && reply["code"].ToString() == "Y")
            {
                // The body is serialized back to text so Json.NET can read it as a DataTable whose
                // column names come from its property names; the grid columns bind to bmbh and
                // bmmc by DataPropertyName.
                DataTable allData = JsonConvert.DeserializeObject<DataTable>(JsonConvert.SerializeObject(reply["body"]));
                if (allData.Rows.Count > 0)
                    dataGridView1.DataSource = allData;
            }
            textBox1.Focus();
        }
        private IContainer components = null;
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
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.bmbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bmmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "部门名称/编号";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(96, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(176, 21);
            this.textBox1.TabIndex = 2;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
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
            this.bmbh,
            this.bmmc});
            this.dataGridView1.Location = new System.Drawing.Point(4, 39);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(275, 338);
            this.dataGridView1.TabIndex = 3;
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            // 
            // bmbh
            // 
            this.bmbh.DataPropertyName = "bmbh";
            this.bmbh.HeaderText = "部门编号";
            this.bmbh.Name = "bmbh";
            this.bmbh.ReadOnly = true;
            // 
            // bmmc
            // 
            this.bmmc.DataPropertyName = "bmmc";
            this.bmmc.HeaderText = "部门名称";
            this.bmmc.Name = "bmmc";
            this.bmmc.ReadOnly = true;
            // 
            // DepartmentPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::pos.Properties.Resources.ground;
            this.ClientSize = new System.Drawing.Size(284, 389);
            this.ControlBox = false;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Name = "DepartmentPicker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择部门";
            this.Load += new System.EventHandler(this.bm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// rowIndex is the row Enter will pick; it starts at 0 and follows the current cell.
        /// </summary>
        int rowIndex = 0;
        int key_up_down = 0;
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            tools c = new tools();
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (rowIndex > 0)
                    {
                        // Setting CurrentCell raises CellEnter, which is what updates rowIndex;
                        // from row 2, Up selects row 1 and CellEnter sets rowIndex to 1.
                        dataGridView1.CurrentCell = dataGridView1[0, rowIndex - 1];
                    }
                    break;
                case Keys.Down:
                    if (rowIndex < dataGridView1.Rows.Count - 1)
                    {
                        dataGridView1.CurrentCell = dataGridView1[0, rowIndex + 1];
                    }
                    break;
                case Keys.Enter:
                    // An empty grid, where rowIndex is 0 and Count is 0, has nothing to choose.
                    if (rowIndex >= dataGridView1.Rows.Count)
                        break;
                    string bmbh = dataGridView1.Rows[rowIndex].Cells["bmbh"].Value.ToString();
                    string bmmc = dataGridView1.Rows[rowIndex].Cells["bmmc"].Value.ToString();
                    // The choice reaches the caller through system.ini rather than through the
                    // form, so a reader of section bm sees the last department picked.
                    c.WriteValue("bm", "bmbh", bmbh, "system.ini");
                    c.WriteValue("bm", "bmmc", bmmc, "system.ini");
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
                case Keys.Right:
                    break;
            }
            textBox1.Focus();
        }

        /// <summary>
        /// KeyPress fires before the character reaches Text, so the search puts the key just typed
        /// in place of the selection at the caret. The loop never breaks, so the last matching row
        /// wins. Matching is case-sensitive.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // For example, with text ab and the caret at the end, typing c searches for abc; with
            // ab fully selected, typing x searches for x.
            string strsearch = textBox1.Text.Remove(textBox1.SelectionStart, textBox1.SelectionLength).Insert(textBox1.SelectionStart, e.KeyChar.ToString());
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string bmbh = dataGridView1.Rows[i].Cells["bmbh"].Value.ToString();
                string bmmc = dataGridView1.Rows[i].Cells["bmmc"].Value.ToString();
                if (bmbh.IndexOf(strsearch) > -1 || bmmc.IndexOf(strsearch) > -1)
                {
                    // Setting CurrentCell also raises CellEnter, which sets rowIndex to the same
                    // row.
                    dataGridView1.CurrentCell = dataGridView1[0, i];
                    rowIndex = i;
                }
            }
        }

        private void dataGridView1_CellEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Clicking a cell makes its row the Enter choice, then focus returns to the search box
            // so keys keep reaching its handlers.
            rowIndex = e.RowIndex;
            textBox1.Focus();
        }
    }
}
