/*
 * On load the form reads the server settings from system.ini, fetches the till parameters with
 * GetPosParm and starts an empty sale. The sale lives as a JSON string in PublicValue.pos_jz_data:
 * each handler parses it, changes the JObject, and ShowSale writes it back and redraws the grid
 * and total. Enter in the code box opens sp_list and appends the chosen product as a line;
 * function keys open dialogs that exchange data through other PublicValue fields. NewSale must
 * have stored a sale before any key handler runs, since each one parses pos_jz_data.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    /// <summary>
    /// The sales window: loads the parameters, keeps the sale in PublicValue.pos_jz_data and opens
    /// the dialogs by key.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Full endpoint URL, host_url from system.ini with "/Pos/PosMain" appended.
        /// </summary>
        private string ser;
        /// <summary>
        /// These values go into every request Post and NewSale build; they are read only in
        /// MainForm_Load, so edits to system.ini count only when the form is opened again.
        /// </summary>
        private string ma6;
        private string token;
        private string g_ccy_dm;
        private string g_bmbh;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            tools p = new tools();
            ser = p.ReadValue("server", "host_url", "system.ini") + "/Pos/PosMain";
            ma6 = p.ReadValue("server", "ma6", "system.ini");
            token = p.ReadValue("server", "token", "system.ini");
            // The ini "username" is kept here and sent as ygbh.
            g_ccy_dm = p.ReadValue("server", "username", "system.ini");
            g_bmbh = p.ReadValue("server", "bmbh", "system.ini");
            JObject parm = Post("GetPosParm", "");
            // A null reply (server unreachable) closes silently, a non-"Y" code shows the server
            // message first; closing this form, the one Application.Run shows, ends the program.
            if (parm == null || parm["code"].ToString() != "Y")
            {
                if (parm != null) MessageBox.Show(parm["message"].ToString());
                Close();
                return;
            }
            // Both are kept as JSON strings; NewSale reads jqbh from ywPosParm, so they must be
            // stored before it runs.
            PublicValue.QjConfig = parm["qjcsb"].ToString();
            PublicValue.ywPosParm = parm["ywposparm"].ToString();
            NewSale();
        }

        /// <summary>
        /// Posts a request with the till's sixCode, token, ygbh and bmbh; extra is further
        /// "key":"value" pairs. Returns null when the server could not be reached.
        /// </summary>
        private JObject Post(string method, string extra)
        {
            tools p = new tools();
            // extra is appended right after the bmbh pair, so it must begin with a comma, as F5
            // passes ",\"hykh\":\"...\"".
            string data = "{\"method\":\"" + method + "\",\"sixCode\":\"" + ma6 + "\",\"token\":\"" + token + "\",\"ygbh\":\"" + g_ccy_dm + "\",\"bmbh\":\"" + g_bmbh + "\"" + extra + "}";
            return (JObject)JsonConvert.DeserializeObject(p.wfPostDataToUrl(data, ser));
        }

        private void NewSale()
        {
            tools p = new tools();
            // The sale has the shape of a SavePos request: till identifiers, date g_rq from
            // system.ini, machine number jqbh, no member yet and no lines.
            JObject sale = new JObject();
            sale["method"] = "SavePos";
            sale["sixCode"] = ma6;
            sale["token"] = token;
            sale["ygbh"] = g_ccy_dm;
            sale["bmbh"] = g_bmbh;
            sale["rq"] = p.ReadValue("server", "g_rq", "system.ini");
            sale["jqbh"] = JObject.Parse(PublicValue.ywPosParm)["jqbh"];
            sale["hykh"] = "";
            sale["lsje"] = "0";
            sale["YwPosMxList"] = new JArray();
            ShowSale(sale);
        }

        /// <summary>
        /// Sums lsje again from the lines, stores the sale and shows it.
        /// </summary>
        private void ShowSale(JObject sale)
        {
            JArray lines = (JArray)sale["YwPosMxList"];
            // lsje is the sum of each line's sjje as a decimal, stored as a string: lines of 59.00
            // and 120.50 give "179.50", no lines give "0".
            sale["lsje"] = lines.Sum(l => Convert.ToDecimal(l["sjje"].ToString())).ToString();
            // Changes a handler makes to its parsed copy count only once this write stores them.
            PublicValue.pos_jz_data = sale.ToString(Formatting.None);
            dataGridView1.Rows.Clear();
            foreach (JToken l in lines)
                dataGridView1.Rows.Add(l["spkh"], l["spmc"], l["ysmc"], l["cmbh"], l["sl"], l["danjia"], l["sjje"]);
            // Right-aligned in seven characters with two decimals: 179.5 shows " 179.50" and 0
            // shows "   0.00".
            label2.Text = string.Format("{0,7:f2}", Convert.ToDecimal(sale["lsje"].ToString()));
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter with text in the box starts a lookup; other keys type as usual.
            if (e.KeyCode != Keys.Enter || textBox1.Text == "") return;
            PublicValue.ProductCode = textBox1.Text;
            // Cleared first so a dialog that returns OK without choosing cannot add the previous
            // product again.
            PublicValue.pos_tmp_data = null;
            DialogResult r;
            using (sp_list list = new sp_list()) r = list.ShowDialog();
            if (r == DialogResult.OK && PublicValue.pos_tmp_data != null)
            {
                JObject sale = JObject.Parse(PublicValue.pos_jz_data);
                JObject line = JObject.Parse(PublicValue.pos_tmp_data);
                // A new line is one unit at price dj: with dj 59, danjia, sjje, userprice and
                // userje are all 59, and lsj takes lsjg.
                line["sl"] = "1";
                line["danjia"] = line["dj"];
                line["sjje"] = line["dj"];
                line["lsj"] = line["lsjg"];
                line["userprice"] = line["dj"];
                line["userje"] = line["dj"];
                line["coupons_list"] = new JArray();
                ((JArray)sale["YwPosMxList"]).Add(line);
                ShowSale(sale);
            }
            // The box is emptied whether or not a line was added.
            textBox1.Text = "";
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so this runs for every key, including keys typed in textBox1;
            // keys not in the switch leave dialog null and change nothing.
            JObject sale = JObject.Parse(PublicValue.pos_jz_data);
            JArray lines = (JArray)sale["YwPosMxList"];
            Form dialog = null;
            switch (e.KeyCode)
            {
                case Keys.F1:
                    if ((dialog = new MemberLookupForm()).ShowDialog() == DialogResult.OK)
                    {
                        sale["hykh"] = JObject.Parse(PublicValue.MemberCard)["hykh"];
                        ShowSale(sale);
                    }
                    break;
                case Keys.F2:
                    (dialog = new GuideSelectForm()).ShowDialog();
                    break;
                case Keys.F3:
                    (dialog = new DepartmentPicker()).ShowDialog();
                    break;
                case Keys.F4:
                    // Distinct style codes in first-seen order: lines A, B, A give "A,B".
                    PublicValue.ProductCodes = string.Join(",", lines.Select(l => l["spkh"].ToString()).Distinct());
                    PublicValue.SalesAmount = sale["lsje"].ToString();
                    PublicValue.ls_cx_ref = lines.ToString(Formatting.None);
                    if ((dialog = new PromotionSchemeForm()).ShowDialog() == DialogResult.OK)
                    {
                        // Each plan entry overwrites danjia, sjje and zkl on every line with the
                        // same spbh; lines without an entry keep their prices, and ShowSale then
                        // sums lsje again from the new sjje.
                        foreach (JToken g in JArray.Parse(PublicValue.PromotionPlan))
                            foreach (JToken l in lines.Where(l => l["spbh"].ToString() == g["spbh"].ToString()))
                            {
                                l["danjia"] = g["dj"];
                                l["sjje"] = g["je"];
                                l["zkl"] = g["zkl"];
                            }
                        ShowSale(sale);
                    }
                    break;
                case Keys.F5:
                    // The sale's member card goes as hykh, an empty string when no member was
                    // chosen.
                    JObject quan = Post("QueryHyQuan", ",\"hykh\":\"" + sale["hykh"] + "\"");
                    // A null reply means the server could not be reached, so nothing more happens.
                    if (quan == null) break;
                    if (quan["code"].ToString() != "Y")
                    {
                        MessageBox.Show(quan["message"].ToString());
                        break;
                    }
                    PublicValue.MemberCoupons = quan["body"].ToString();
                    (dialog = new CouponWriteOffForm()).ShowDialog();
                    break;
                case Keys.F12:
                    if ((dialog = new CheckoutForm()).ShowDialog() == DialogResult.OK)
                    {
                        // After a completed checkout the member, coupon amount and discount are
                        // reset so the next sale starts without them, and NewSale replaces
                        // pos_jz_data.
                        PublicValue.MemberCard = "";
                        PublicValue.quan_Amount = "";
                        PublicValue.jds_discountAmount = null;
                        NewSale();
                    }
                    break;
            }
            // Every branch that opened a dialog left it in dialog, so it is disposed here once.
            if (dialog != null) dialog.Dispose();
        }
    }
}
