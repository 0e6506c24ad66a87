/*
 * Asks the server which promotion schemes apply to the current sale and lets the cashier pick one.
 * Load posts a QueryCxfa request built from system.ini settings and PublicValue values. It lists
 * each returned scheme's number and name and collects every scheme's goods lines into GoodsJson.
 * KeyDown then looks up the selected row's scheme in GoodsJson, stores its goods lines in
 * PublicValue.PromotionPlan and closes with OK, or closes with Cancel on Escape. Load must run
 * before KeyDown, since GoodsJson is filled only there.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    public partial class PromotionSchemeForm : Form
    {
        /// <summary>
        /// Holds a JSON array of {fabh, goods} objects, one per listed scheme. It starts as "[",
        /// and Load appends to it and closes it.
        /// </summary>
        public string GoodsJson="[";
        public PromotionSchemeForm()
        {
            InitializeComponent();
        }
       

        private void PromotionSchemeForm_Load(object sender, EventArgs e)
        {
            tools clsTool = new tools();
            string host_url = clsTool.ReadValue("server", "host_url", "system.ini");
            string ma6 = clsTool.ReadValue("server", "ma6", "system.ini");
            string token = clsTool.ReadValue("server", "token", "system.ini");
            string strjson,strresult,ygbh,kh,spkh,bmbh,rq,ssje;

            rq = DateTime.Now.ToString("yyyy-MM-dd");
            ygbh = clsTool.ReadValue("server", "username", "system.ini");
            kh = "";
            bmbh = clsTool.ReadValue("server", "bmbh", "system.ini");
            spkh = PublicValue.ProductCodes;
            ssje = PublicValue.SalesAmount;
            string url = host_url + "/Pos/PosMain";

            // PublicValue.ls_cx_ref is inserted without quotes as the value of goods, so it must
            // already hold JSON text. kh is always sent empty, and rq is today's date.
            strjson = "{\"sixCode\":\"" + ma6 + "\",\"Method\": \"QueryCxfa\",\"ygbh\":\"" + ygbh + "\",\"spkh\": \"" + spkh + "\",\"ssje\": \"" + ssje + "\",\"kh\":\"" + kh + "\",\"bmbh\":\"" + bmbh + "\",\"rq\":\"" + rq + "\",\"token\":\"" + token + "\",\"goods\":" + PublicValue.ls_cx_ref + "}"; 
            strresult = clsTool.wfPostDataToUrl(strjson, url);

            JObject reply = (JObject)JsonConvert.DeserializeObject(strresult);
            // wfPostDataToUrl returns "" on failure, which deserializes to null. That, or any code
            // other than "Y", leaves the grid empty and GoodsJson as "[".
            if (reply != null && reply["code"].ToString() == "Y")
            {
                JArray results = (JArray)JsonConvert.DeserializeObject(reply["body"].ToString());
                for (int j = 0; j < results.Count; j++)
                {
                    int n = dataGridView1.Rows.Add();
                    dataGridView1.Rows[n].Cells["cxfabh"].Value = results[j]["fabh"].ToString();
                    dataGridView1.Rows[n].Cells["cxfamc"].Value = results[j]["famc"].ToString();                    
                    // Each scheme's body is itself a JSON array of goods lines that is parsed
                    // again.
                    JArray resultb = (JArray)JsonConvert.DeserializeObject(results[j]["body"].ToString());
                    string Goods = "[";
                    for (int i = 0; i < resultb.Count; i++)
                    {
                        string xh = resultb[i]["xh"].ToString();
                        string bodyspkh = resultb[i]["spkh"].ToString();
                        string bodyspbh = resultb[i]["spbh"].ToString();
                        string bodysl = resultb[i]["sl"].ToString();
                        string dj = resultb[i]["je"].ToString();
                        string zje = resultb[i]["zje"].ToString();
                        string xsfs = resultb[i]["xsfs"].ToString();
                        string zkl = resultb[i]["zkl"].ToString();
                        string type = resultb[i]["type"].ToString();
                        string diejiacxfa = resultb[i]["diejiacxfa"].ToString();
                        // Fields are renamed on the way: the reply's je becomes dj and zje becomes
                        // je. A line with je "10" and zje "30" is stored as dj "10", je "30".
                        Goods = Goods + "{\"xh\":\"" + xh + "\",\"spkh\":\"" + bodyspkh + "\",\"spbh\": \"" + bodyspbh + "\",\"dj\":\"" + dj + "\",\"sl\":\"" + bodysl + "\",\"je\":\"" + zje + "\",\"xsfs\":\"" + xsfs + "\",\"zkl\":\"" + zkl + "\",\"type\":\"" + type + "\",\"diejiacxfa\":\"" + diejiacxfa + "\"},"; 
                    }
                    // Cuts the trailing comma, so "[{..},{..}," becomes "[{..},{..}]", and a scheme
                    // without goods lines gets "[]".
                    Goods = Goods.TrimEnd(',') + "]";
                    GoodsJson = GoodsJson + "{\"fabh\":\"" + results[j]["fabh"].ToString() + "\",\"goods\":" + Goods + "},";
                }
                // Drops the comma left after the last scheme and closes the array.
                GoodsJson = GoodsJson.Substring(0, GoodsJson.Length - 1) + "]";
            }
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            tools clsTools = new tools();
            Keys key = e.KeyCode;
            // An empty list has no current cell, and Enter does nothing.
            if (key == Keys.Enter && dataGridView1.CurrentCell != null)
            {
                int n = dataGridView1.CurrentCell.RowIndex;
                string bh = dataGridView1.Rows[n].Cells["cxfabh"].Value.ToString();
                {
                    JArray cxfaa = (JArray)JsonConvert.DeserializeObject(GoodsJson);
                    for (int i = 0; i < cxfaa.Count; i++)
                    {
                        // The loop does not stop at a match, so if two schemes share a number, the
                        // later one's goods end up in PromotionPlan.
                        if (cxfaa[i]["fabh"].ToString() == bh)
                        {
                            JArray resultca = (JArray)JsonConvert.DeserializeObject(cxfaa[i]["goods"].ToString());
                            PublicValue.PromotionPlan = resultca.ToString();
                            // When the form is shown with ShowDialog, setting DialogResult closes
                            // it and hands OK back to the caller.
                            DialogResult = DialogResult.OK;
                        }
                    }
                }
            }
            if (key == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;  
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
