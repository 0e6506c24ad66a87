/*
 * Looks up members for the POS. The first Enter on new text in the box posts a QueryHy request to
 * the server's /Pos/PosMain endpoint and fills the grid from the reply. Up, Down or a click on a
 * cell moves the chosen row, and rowIndex tracks it. A second Enter on the same text picks that
 * row and writes its data to PublicValue.MemberCard. A card whose klx is "1" closes the form at
 * once with OK; any other card first needs the pass dialog to return OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    public partial class MemberLookupForm : Form
    {
        #region 变量 
     
        /// <summary>
        /// Filled from the server section of system.ini on every text change; the Enter query reads
        /// its own copies of these settings instead.
        /// </summary>
        private string ser;
        private string ma6;
        private string token;

        private string g_dw;
        private string g_ccy_dm;
        private string g_ccy_mc;
        private string g_bmbh;
        /// <summary>
        /// Index of the chosen grid row: Up and Down move it, a cell click sets it, and each new
        /// query resets it to 0.
        /// </summary>
        private int rowIndex = 0;
        private int i_ms = 0;

        /// <summary>
        /// Text of the last query. Enter compares the box with it to decide between running a new
        /// query and picking a row.
        /// </summary>
        private string sel_text = "";
        private string g_hyh = "";
        private int g_currow = 0;

        #endregion

        public MemberLookupForm()
        {
            InitializeComponent();
        }

        private void hy_Load(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            tools t = new tools();
            // Reread from system.ini on every keystroke, so edits to the file apply without
            // reopening the form.
            ser = t.ReadValue("server", "host_url", @"system.ini");
            ma6 = t.ReadValue("server", "ma6", @"system.ini");
            token = t.ReadValue("server", "token", @"system.ini");


            g_dw = t.ReadValue("server", "gdwmc", @"system.ini");
            g_ccy_dm = t.ReadValue("server", "username", @"system.ini");
            g_ccy_mc = t.ReadValue("server", "usermc", @"system.ini");
            g_bmbh = t.ReadValue("server", "bmbh", @"system.ini");

        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            tools tt = new tools();
       
            // Key handling stays in the text box; the grid only shows rows, and focus is sent back
            // here after every move.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    //向上移动
                    if (rowIndex > 0)
                    {
                        // Clears every row first, so only one row is ever highlighted.
                        foreach (DataGridViewRow rw in dataGridView1.Rows)
                        {
                            rw.Selected = false;
                        }

                        dataGridView1.Rows[rowIndex - 1].Selected = true;
                        rowIndex -= 1;
                        //鼠标回到文本框
                        textBox1.Focus();
                    }

                    break;
                case Keys.Down:
                    //向下移动
                    if (rowIndex < dataGridView1.Rows.Count - 1)
                    {
                        foreach (DataGridViewRow rw in dataGridView1.Rows)
                        {
                            rw.Selected = false;
                        }

                        dataGridView1.Rows[rowIndex + 1].Selected = true;
                        rowIndex += 1;
                        //鼠标回到文本框
                        textBox1.Focus();
                    }

                    break;
                
                case Keys.Enter:
                    // An empty box ignores Enter entirely.
                    if (textBox1.Text != "")
                    {
                        // Example: type "138" and press Enter to query, so sel_text becomes "138".
                        // Press Down twice and Enter again; the text still matches, so row 2 is
                        // picked.
                        if (sel_text != textBox1.Text)
                        {
                            string host_cmd = tt.ReadValue("server", "host_url", @"system.ini");
                            string ma6_cmd = tt.ReadValue("server", "ma6", @"system.ini");
                            string token_cmd = tt.ReadValue("server", "token", @"system.ini");
                            string bmbh_cmd = tt.ReadValue("server", "bmbh", @"system.ini");
                            string userid_cmd = tt.ReadValue("server", "username", @"system.ini");

                            string strkh = textBox1.Text;
                            //接口调用查询会员
                            string url = host_cmd + "/Pos/PosMain";
                            // Each value goes in through JsonConvert.ToString, which writes a
                            // quoted and escaped JSON string. A null setting is sent as "".
                            string json = @"{""sixCode"":" + JsonConvert.ToString(ma6_cmd ?? "") + @",""token"":" + JsonConvert.ToString(token_cmd ?? "") + @" ,""method"":""QueryHy"",""kh"":" + JsonConvert.ToString(strkh ?? "") + @",""bmbh"":" + JsonConvert.ToString(bmbh_cmd ?? "") + @",""ygbh"":" + JsonConvert.ToString(userid_cmd ?? "") + @"}";

                            //调用接口
                            string st = tt.wfPostDataToUrl(json, url);
                            JObject obj = (JObject)JsonConvert.DeserializeObject(st);
                            // wfPostDataToUrl returns "" on failure, which deserializes to null.
                            // Appending "" turns a missing code into an empty string, so the check
                            // fails instead of throwing.
                            if (obj != null && obj["code"] + "" == "Y")
                            {
                                // The body is reserialized and read as a DataTable. Its property
                                // names (hyh, kh, xm and so on) fill the grid columns whose
                                // DataPropertyName matches. The zkfs column has none, so it stays
                                // empty.
                                DataTable dt = JsonConvert.DeserializeObject<DataTable>(JsonConvert.SerializeObject(obj["body"]));
                                this.dataGridView1.DataSource = dt;

                                CurrencyManager cm = (CurrencyManager)this.BindingContext[dataGridView1.DataSource];
                                // The binding is suspended only after the table is assigned and
                                // before row 0 is selected.
                                cm.SuspendBinding();

                                // Selects row 0 so the highlight matches the rowIndex of 0 set
                                // below.
                                if (dataGridView1.Rows.Count > 0)
                                {
                                    dataGridView1.Rows[0].Selected = true;
                                    dataGridView1.SelectedRows[0].Visible = true;
                                }
                            }
                            else
                            {
                                // A failed query lists nobody, so Enter cannot pick a member of
                                // an earlier query.
                                this.dataGridView1.DataSource = null;
                            }

                            textBox1.Focus();

                            // Each query starts again at its first row, also when it lists nobody.
                            rowIndex = 0;
                            sel_text = textBox1.Text;
                        }
                        else
                        {
                            // Row 0 is read as it stands. Any other row first copies its card
                            // number into the box.
                            if (rowIndex == 0)
                            {
                                if (dataGridView1.Rows.Count > 0)
                                {

                                    // Reads the hidden klx column by name; only the value "1"
                                    // skips the password dialog.
                                    if (dataGridView1.Rows[0].Cells["klx"].Value.ToString() == "1")
                                    {
                                        // Builds the member JSON by hand. Keys hykh, hyh, ye,
                                        // hymc, dqjf and xj take the columns kh, hyh, dqye, xm,
                                        // dqjf and xj of the row.
                                        PublicValue.MemberCard = "{\"hykh\":\"" + dataGridView1.Rows[0].Cells["kh"].Value.ToString() + "\",\"hyh\":\"" + dataGridView1.Rows[0].Cells["hyh"].Value.ToString() + "\",\"ye\":\"" + dataGridView1.Rows[0].Cells["dqye"].Value.ToString() + "\",\"hymc\":\"" + dataGridView1.Rows[0].Cells["xm"].Value.ToString() + "\",\"dqjf\":\"" + dataGridView1.Rows[0].Cells["dqjf"].Value.ToString() + "\",\"xj\":\"" + dataGridView1.Rows[0].Cells["xj"].Value.ToString() + "\"}";

                                        // Setting DialogResult closes this form when it was shown
                                        // modally, and its caller sees OK.
                                        DialogResult = DialogResult.OK;
                                    }
                                    else
                                    {
                                        PublicValue.MemberCard = "{\"hykh\":\"" + dataGridView1.Rows[0].Cells["kh"].Value.ToString() + "\",\"hyh\":\"" + dataGridView1.Rows[0].Cells["hyh"].Value.ToString() + "\",\"ye\":\"" + dataGridView1.Rows[0].Cells["dqye"].Value.ToString() + "\",\"hymc\":\"" + dataGridView1.Rows[0].Cells["xm"].Value.ToString() + "\",\"dqjf\":\"" + dataGridView1.Rows[0].Cells["dqjf"].Value.ToString() + "\",\"xj\":\"" + dataGridView1.Rows[0].Cells["xj"].Value.ToString() + "\"}";
                                        // The member number is set before the pass dialog opens,
                                        // for every card type other than "1".
                                        PublicValue.MemberNumber = dataGridView1.Rows[0].Cells["hyh"].Value.ToString();
                                        pass p = new pass();
                                        p.ShowDialog();

                                        // Only OK from the pass dialog closes this form. Otherwise
                                        // it stays open with the same rows listed.
                                        if (p.DialogResult == DialogResult.OK)
                                        {
                                            DialogResult = DialogResult.OK;
                                        }
                                        p.Dispose();
                                    }

                                }
                            }
                            else
                            {
                                // After this the box no longer matches sel_text. If the form stays
                                // open, the next Enter runs a new query on this card number.
                                textBox1.Text = dataGridView1.Rows[rowIndex].Cells["kh"].Value.ToString();

                                if (dataGridView1.Rows[rowIndex].Cells["klx"].Value.ToString() == "1")
                                {
                                    PublicValue.MemberCard = "{\"hykh\":\"" + dataGridView1.Rows[rowIndex].Cells["kh"].Value.ToString() + "\",\"hyh\":\"" + dataGridView1.Rows[rowIndex].Cells["hyh"].Value.ToString() + "\",\"ye\":\"" + dataGridView1.Rows[rowIndex].Cells["dqye"].Value.ToString() + "\",\"hymc\":\"" + dataGridView1.Rows[rowIndex].Cells["xm"].Value.ToString() + "\",\"dqjf\":\"" + dataGridView1.Rows[rowIndex].Cells["dqjf"].Value.ToString() + "\",\"xj\":\"" + dataGridView1.Rows[rowIndex].Cells["xj"].Value.ToString() + "\"}";

                                    DialogResult = DialogResult.OK;
                                }
                                else
                                {
                                    PublicValue.MemberCard = "{\"hykh\":\"" + dataGridView1.Rows[rowIndex].Cells["kh"].Value.ToString() + "\",\"hyh\":\"" + dataGridView1.Rows[rowIndex].Cells["hyh"].Value.ToString() + "\",\"ye\":\"" + dataGridView1.Rows[rowIndex].Cells["dqye"].Value.ToString() + "\",\"hymc\":\"" + dataGridView1.Rows[rowIndex].Cells["xm"].Value.ToString() + "\",\"dqjf\":\"" + dataGridView1.Rows[rowIndex].Cells["dqjf"].Value.ToString() + "\",\"xj\":\"" + dataGridView1.Rows[rowIndex].Cells["xj"].Value.ToString() + "\"}";
                                    // Same as the row-0 branch, but it reads the row at rowIndex.
                                    PublicValue.MemberNumber = dataGridView1.Rows[rowIndex].Cells["hyh"].Value.ToString();
                                    pass p = new pass();
                                    p.ShowDialog();

                                    if (p.DialogResult == DialogResult.OK)
                                    {
                                        DialogResult = DialogResult.OK;
                                    }
                                    p.Dispose();
                                }
                            }
                        }
                    }
                    break;
            
                case Keys.Right:
                    break;
            }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// A click on any cell chooses its row and returns focus to the box, so Enter picks that
        /// row.
        /// </summary>
        private void dataGridView1_CellEnter_1(object sender, DataGridViewCellEventArgs e)
        {
            rowIndex = e.RowIndex;
            textBox1.Focus();
        }

        private void textBox1_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            string text = textBox1.Text;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string strkh = dataGridView1.Rows[i].Cells["kh"].Value.ToString();
                string strname = dataGridView1.Rows[i].Cells["xm"].Value.ToString();

                if (strkh.IndexOf(text) > -1 || strname.IndexOf(text) > -1)
                {
                }

            }
        }

        /// <summary>
        /// Adds one to i_ms on each tick; the designer sets the interval to 10 ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            i_ms += 1;
        }


    }
}
