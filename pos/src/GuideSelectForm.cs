/*
 * Guide picker dialog. On Load it posts a GetDaoGou request built from the [server] values in
 * system.ini, binds the returned body rows to the grid and puts focus in the search box. Typing
 * searches both columns, Up and Down move the selection, and Enter writes the chosen row's dgbh
 * and dgmc to the [dg] section of system.ini. The handlers share rowIndex as the row Enter
 * commits, and they keep returning focus to textBox1 so keystrokes keep reaching its KeyDown
 * handler. Escape and Enter both set DialogResult.OK, so a caller learns the choice only from the
 * ini file.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Web;
using System.Management;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Data.OleDb;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace pos
{
    public partial class GuideSelectForm : Form
    {
        /// <summary>
        /// Filled from the [server] section in dg_Load; g_dw and g_ccy_mc are read but not sent.
        /// </summary>
        string ser;
        string ma6;
        string token;
        string g_dw;
        string g_ccy_dm;
        string g_ccy_mc;
        string g_bmbh;




        public GuideSelectForm()
        {
            InitializeComponent();

        }

        private void dg_Load(object sender, EventArgs e)
        {
            tools t = new tools();
            ser = t.ReadValue("server", "host_url", "system.ini");
            ma6 = t.ReadValue("server", "ma6", "system.ini");
            token = t.ReadValue("server", "token", "system.ini");
            g_dw = t.ReadValue("server", "gdwmc", "system.ini");
            g_ccy_dm = t.ReadValue("server", "username", "system.ini");
            g_ccy_mc = t.ReadValue("server", "usermc", "system.ini");
            g_bmbh = t.ReadValue("server", "bmbh", "system.ini");

            string post_json = "{\"sixCode\":\"" + ma6 + "\",\"token\":\"" + token + "\" ,\"method\":\"GetDaoGou\",\"bmbh\":\"" + g_bmbh + "\",\"ygbh\":\"" + g_ccy_dm + "\"}";
            string ServiceUrl = ser + "/Pos/PosMain";
            string content = t.wfPostDataToUrl(post_json, ServiceUrl);

            // An empty reply deserializes to null, which yields result_code "" and leaves the grid
            // unbound.
            JObject o = (JObject)JsonConvert.DeserializeObject(content);

            string result_code;
            result_code = o == null ? "" : o["code"].ToString();


            if (result_code == "Y")
            {
                // The body is serialized back to JSON and read as a DataTable whose column names
                // come from the JSON properties; the grid columns bind to dgbh and dgmc through
                // DataPropertyName. A zero-row table leaves DataSource unset.
                DataTable dt = JsonConvert.DeserializeObject<DataTable>(JsonConvert.SerializeObject(o["body"]));
                if (dt.Rows.Count > 0)
                    dataGridView1.DataSource = dt;
            }
            textBox1.Focus();
        }


        /// <summary>
        /// Row that Enter commits; it is set by Up and Down, by the search in KeyPress and by
        /// CellEnter.
        /// </summary>
        int rowIndex = 0;
        //选中的行
        int key_up_down = 0;


        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            tools t = new tools();

            switch (e.KeyCode)
            {
                // Closes without writing anything, giving the same DialogResult as a successful
                // Enter.
                case Keys.Escape:
                    this.DialogResult = DialogResult.OK;
                    break;


                // Up and Down clear every row's Selected flag and select the neighbour, stopping
                // at row 0 and at the last row; CurrentCell does not move.
                case Keys.Up:
                    if (rowIndex > 0)
                    {
                        foreach (DataGridViewRow row in dataGridView1.Rows)
                        {
                            row.Selected = false;
                        }
                        this.dataGridView1.Rows[rowIndex - 1].Selected = true;
                        rowIndex--;
                        textBox1.Focus();

                    }

                    break;

                case Keys.Down:
                    if (rowIndex < dataGridView1.Rows.Count - 1)
                    {
                        foreach (DataGridViewRow row in dataGridView1.Rows)
                        {
                            row.Selected = false;
                        }
                        this.dataGridView1.Rows[rowIndex + 1].Selected = true;
                        rowIndex++;
                        textBox1.Focus();
                    }

                    break;

                case Keys.Enter:

                    // With an empty grid, rowIndex is 0 and Rows.Count is 0, so Enter writes
                    // nothing and the form stays open.
                    if (rowIndex >= dataGridView1.Rows.Count)
                        break;

                    string g_dgbh;
                    string g_dgmc;

                    g_dgbh = this.dataGridView1.Rows[rowIndex].Cells["dgbh"].Value.ToString();
                    g_dgmc = this.dataGridView1.Rows[rowIndex].Cells["dgmc"].Value.ToString();

                    t.WriteValue("dg", "dgbh", g_dgbh, "system.ini");
                    t.WriteValue("dg", "dgmc", g_dgmc, "system.ini");

                    this.DialogResult = DialogResult.OK;


                    break;

                case Keys.Right:

                    break;

            }
            textBox1.Focus();
        }



        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress runs before the typed character reaches Text, so the search puts the key
            // just pressed in place of the selection at the caret. There is no break, so the last
            // matching row wins.
            string strsearch = textBox1.Text.Remove(textBox1.SelectionStart, textBox1.SelectionLength).Insert(textBox1.SelectionStart, e.KeyChar.ToString());

            // Case-sensitive substring match on either column. Example: with text "0", the caret
            // at the end and "1" typed, the search is "01"; dgbh values "001", "010" and "101" all
            // match, so row 2 wins. Setting CurrentCell also fires CellEnter.
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                string dgbh = this.dataGridView1.Rows[i].Cells["dgbh"].Value.ToString();
                string dgmc = this.dataGridView1.Rows[i].Cells["dgmc"].Value.ToString();


                if (dgbh.IndexOf(strsearch) > -1 || dgmc.IndexOf(strsearch) > -1)
                {

                    dataGridView1.CurrentCell = dataGridView1[0, i];
                    this.rowIndex = i;
                }

            }
        }

        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps rowIndex on the row the user clicks or the search moves to, then hands focus
            // back to the search box.
            this.rowIndex = e.RowIndex;
            textBox1.Focus();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }





    }
}
