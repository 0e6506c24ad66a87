/*
 * Lets a cashier look up products by style code, lists the matching SKU rows with stock from a SQL
 * Server database, and hands the chosen item back through PublicValue.pos_tmp_data. sp_list_Load
 * reads settings from system.ini and the JSON strings in PublicValue, then fills the grid for
 * PublicValue.ProductCode; if nothing matches, it ends the dialog with Abort. In the text box,
 * Enter runs a new search when the text differs from sel_text. Enter with the text unchanged sends
 * the barcode of the row at rowIndex to find_tm. A successful lookup and Escape both close the
 * dialog with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    public partial class sp_list : Form
    {
        public sp_list()
        {
            InitializeComponent();
        }

        public event MyDelegate MyEvent;

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// These are filled in sp_list_Load. find_tm and textBox1_KeyDown read ser, ma6, g_bmbh,
        /// g_ppqx, g_qjfs, g_rq, g_ccy_dm and token, so Load has to run before either of them.
        /// </summary>
        string ser, pos, g_bmbh, ma6, g_rq, g_qdbh,token,g_dif,g_dw,g_ccy_mc,g_property,jdstokenurl,g_top,g_lyjs,ppqx,bx_permit,curUrl,g_zdzk,g_gwq,tmlsh_bz;
        string g_ccy_dm, consumeurl,g_qjfs,isallowstock;
        string g_ppqx;

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal in the
        /// concatenated queries. For example, AB'1 becomes AB''1. A null value is returned
        /// unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void sp_list_Load(object sender, EventArgs e)
        {
            // Each ReadValue call takes an ini section, a key and the file name system.ini.
            tools ss1 = new tools();
            ser = ss1.ReadValue("server", "host_url", "system.ini");
            ma6 = ss1.ReadValue("server", "ma6", "system.ini");
            token = ss1.ReadValue("server", "token", "system.ini");
            g_dw = ss1.ReadValue("server", "gdwmc", "system.ini");
            g_ccy_dm = ss1.ReadValue("server", "username", "system.ini");
            g_ccy_mc = ss1.ReadValue("server", "usermc", "system.ini");
            g_rq = ss1.ReadValue("server", "g_rq", "system.ini");
            // QjConfig is parsed as a JSON object whose keys join a parameter name and a group
            // with '#'. Each entry is read through its qybz or bzxx field. If a key is absent, the
            // indexer yields null and the chained lookup throws NullReferenceException, so Load
            // fails.
            JObject parmlist1 = (JObject)JsonConvert.DeserializeObject(PublicValue.QjConfig);

            g_bmbh = ss1.ReadValue("server", "bmbh", "system.ini");
            g_property = parmlist1["spsfjm#xtcs"]["qybz"].ToString();
            g_dif = parmlist1["pos_spmx_query#xtcs"]["bzxx"].ToString();
            g_top = parmlist1["pos_spmx_count#xtcs"]["bzxx"].ToString();
            jdstokenurl = parmlist1["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = parmlist1["commonjdscoupon#jds"]["bzxx"].ToString();
            g_lyjs = parmlist1["pos_lyjs#pos_lyjs_fl"]["qybz"].ToString();
            ppqx = parmlist1["sfqyppqx#xtcs"]["qybz"].ToString();
            bx_permit = parmlist1["goods_property#spbx"]["qybz"].ToString();
            curUrl = parmlist1["ymt_share_url#ymt"]["bzxx"].ToString();
            g_zdzk = parmlist1["sfqyygzdzk#xtcs"]["qybz"].ToString();
            g_gwq = parmlist1["jdscoupondikouhuokuan#jds"]["qybz"].ToString();
            tmlsh_bz = parmlist1["sfyxtmlsh#xtcs"]["qybz"].ToString();
            g_qdbh = ss1.ReadValue("server", "qdid", "system.ini");

            // ywPosParm's xsmrjg becomes g_qjfs, which find_tm later sends to the server as qjfs.
            JObject posParm = (JObject)JsonConvert.DeserializeObject(PublicValue.ywPosParm);
            g_qjfs= posParm["xsmrjg"].ToString();
            isallowstock= posParm["isallowstock"].ToString();

            // When the ppqx flag is "1", the brand-permission value sent by find_tm is the user's
            // own code. Otherwise it is the wildcard "%".
            if (ppqx == "1") g_ppqx = g_ccy_dm; else g_ppqx = "%";

            // The "me" section holds the connection values that QueryStatistics receives together
            // with the SQL text.
            String ip = ss1.ReadValue("me", "ip", "system.ini");
            String database = ss1.ReadValue("me", "database", "system.ini");
            String sa = ss1.ReadValue("me", "sa", "system.ini");
            String pass = ss1.ReadValue("me", "pass", "system.ini");
            String g_my_store = "N";
            String ypp = "%";
            String g_my_user = EscapeSql(g_ccy_dm);
            String g_rq_sp = EscapeSql(g_rq);
            string searchtxt = "";
            g_dif = "2";

            // g_dif chooses the LIKE pattern: 1 gives %code, 2 gives code% and 3 gives %code%.
            // Since g_dif is set to "2" just above, a product code AB12 becomes 'AB12%'.
            if (g_dif == "1")   searchtxt = "%" + EscapeSql(PublicValue.ProductCode);
            if (g_dif == "2")  searchtxt = EscapeSql(PublicValue.ProductCode) + "%" ;
            if (g_dif == "3") searchtxt = "%" + EscapeSql(PublicValue.ProductCode) + "%";
            string listtop = "50";
            String ls_bmbh = EscapeSql(g_bmbh);
            // g_my_store "Y" widens the stock part of the query from the user's own department to
            // every department listed for the user in da_qx_bmqxsz with kccx = '1'.
            if (checkBox2.Checked == true)  g_my_store = "Y";

            // The outer SELECT caps the final rows at g_top. One SKU can join to stock rows from
            // several departments, so this total can exceed the inner limit. When a SKU has no
            // stock row, ISNULL puts ls_bmbh in place of the department.
            string sql = "SELECT top " + g_top + " ISNULL(B.bmbh, '" + ls_bmbh + "') bmbh , dbo.F_GET_BMMC_BY_BMBH(ISNULL(B.bmbh, '" + ls_bmbh + "')) bmmc ,csmc ,  spkh ,  ksmc , jldw , ysbh ,  ysmc , bxbh ,  bxmc , CMBT , cmbh,B.bqkc";
                sql = sql+ ",a.spbh,cmdmlwz,A.dpjg,A.lsjg,tmbh";
                // Inner query A takes up to listtop (50) SKU rows. It joins style master, SKU
                // detail, colour and the parameter table csb, where csfl DA_SPDA_SPSX supplies
                // csmc.
                sql = sql + " FROM ( SELECT TOP " + listtop + " csb.csmc , da.spkh , da.ksmc ,da.jldw , mx.ysbh , ys.ysmc ,  mx.bxbh , dbo.F_GET_NAME_BY_BH(bxbh, 'da_sp_bxda') bxmc , [dbo].[F_GET_CMBT_BY_CMDM](mx.cmzbm, cmbh) CMBT ,";
            sql = sql + "  mx.cmbh,spbh,cmdmlwz,da.dpjg,da.lsjg,mx.tmbh FROM    dbo.da_sp_spda da   LEFT JOIN dbo.da_sp_ppda ppda ON da.jypp = ppda.ppbm ,   dbo.da_sp_spda_mx mx  LEFT JOIN dbo.da_sp_ysda ys ON mx.yslsh = ys.yslsh ,";
            // Rows whose tybz is '1' are excluded, and the style's brand must appear in
            // da_qx_ppda. Because ypp is '%', both CASE expressions reduce to comparing a column
            // with itself. That matches every permission row whose yhbh and bz1 are not null.
            sql = sql + " dbo.da_qj_csb csb WHERE   da.spkh = mx.spkh  AND mx.spkh LIKE '" + searchtxt + "'    AND da.spsx = csb.csbh    AND csfl = 'DA_SPDA_SPSX'   AND ISNULL(tybz, '0') <> '1'    AND da.jypp IN ( SELECT ppbh ";
            sql = sql + " FROM   dbo.da_qx_ppda  WHERE  yhbh = CASE '" + ypp + "'    WHEN '%' THEN yhbh           ELSE '" + ypp + "'  END AND bz1 = CASE '" + ypp + "'  WHEN '%' THEN bz1  ELSE '1'  END ) )   A LEFT JOIN ( SELECT  bmbh ,";
            // Subquery B sums bqkc per department and spbh from yw_kcz. It uses only the year and
            // month that F_PR_RQGETNY derives from g_rq.
            sql = sql + "  SUM(bqkc) bqkc , spbh FROM ( SELECT    bmbh ,ISNULL(bqkc, 0) BQKC ,spbh  FROM  yw_kcz  WHERE     year = ( SELECT year  FROM   [dbo].[F_PR_RQGETNY]('" + g_rq_sp + "') )  AND month = ( SELECT  month";
            sql = sql + "  FROM    [dbo].[F_PR_RQGETNY]('" + g_rq_sp + "')) AND ( ( '" + g_my_store + "' <> 'Y'  AND ISNULL(bmbh, '" + ls_bmbh + "') = '" + ls_bmbh + "' ) OR ( '" + g_my_store + "' = 'Y' AND ISNULL(bmbh, '" + ls_bmbh + "') IN ( SELECT    bmbh";
            // The LEFT JOIN keeps SKUs with no stock row; their bqkc stays null. Sorting is by
            // department, style, colour, fit, and then size, taken as the integer in characters 3
            // to 4 of cmdmlwz.
            sql = sql + "  FROM      dbo.da_qx_bmqxsz  WHERE     yhbh = '" + g_my_user + "'  AND kccx = '1' ) ) )   ) KCZ   GROUP BY bmbh ,spbh ) B ON A.spbh = B.spbh ORDER BY bmbh ,spkh ,ysbh ,bxbh ,CONVERT(INT, SUBSTRING(cmdmlwz, 3, 2))";
            
            // An empty result sets DialogResult to Abort, which ends a ShowDialog call on this
            // form without showing any rows.
            DataTable dt = ss1.QueryStatistics(ip, database, sa, pass, sql);
            if (dt.Rows.Count > 0)
            {
                // The grid's designer columns bind to result columns by DataPropertyName, so
                // renaming a SQL alias unbinds its column.
                dataGridView1.DataSource = dt;
            }
            else
            {
                DialogResult = DialogResult.Abort;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Posts a findByTmbh request for barcode tm to ser + "/Pos/PosMain" and parses the JSON
        /// reply. On code "Y" it copies the body fields into a flat JSON string in
        /// PublicValue.pos_tmp_data and returns "1". Any other code returns the reply's message
        /// text.
        /// </summary>
        public String find_tm(string tm)
        {
            String ls_return = "";
            tools ss1 = new tools();
            string qtjqm=  ss1.ReadValue("server", "qtjqm", "system.ini");
            string strParmList =  "{\"sixCode\":\"" + ma6 + "\",\"bmbh\":\"" + g_bmbh + "\",\"tmbh\":\"" + tm + "\",\"spkh\":\"\",\"spbh\":\"\",\"ppqx\":\"" + g_ppqx + "\",\"qjfs\":\"" + g_qjfs + "\",\"rq\":\"" + g_rq + "\",\"jqbh\":\"" + qtjqm + "\",\"Method\": \"findByTmbh\",\"type\": \"tmbh\",\"ygbh\": \"" + g_ccy_dm + "\",\"token\":\"" + token + "\"}";
            
            // The dgbh value from the dg section is passed along as yyyh in the stored item.
            string g_dgbh = ss1.ReadValue("dg", "dgbh", "system.ini");
           
            // Every item produced here is tagged with sale mode 01 and its fixed display name.
            string lsfsmc = "零售", lsfs = "01";
            string httpUrl = ser+"/Pos/PosMain";

            
            string replyText = ss1.wfPostDataToUrl(strParmList, httpUrl);
            JObject reply = (JObject)JsonConvert.DeserializeObject(replyText);
            if (reply["code"].ToString() == "Y")
            {
                string spkh = reply["body"]["spkh"].ToString();
                string spmc = reply["body"]["spmc"].ToString();
                string ysbh = reply["body"]["ysbh"].ToString();
                string ysmc = reply["body"]["ysmc"].ToString();
                string cmbt = reply["body"]["cmbt"].ToString();
                string bxbh = reply["body"]["bxbh"].ToString();
                string jldw = reply["body"]["jldw"].ToString();
                string lsjg = reply["body"]["lsj"].ToString();
                string dj = reply["body"]["dj"].ToString();
                string bqkc = reply["body"]["bqkc"].ToString();
                string zkl = reply["body"]["zkl"].ToString();
                string spbh = reply["body"]["spbh"].ToString();
                string yslsh = reply["body"]["yslsh"].ToString();
                string cmbh = reply["body"]["cmbh"].ToString();
                string bxmc = reply["body"]["bxmc"].ToString();
                string lsh = reply["body"]["lsh"].ToString();
                string lshjl = reply["body"]["lshjl"].ToString();
                string tmbh = reply["body"]["tmbh"].ToString();
                string yslsj = reply["body"]["yslsj"].ToString();
                string yszkl = reply["body"]["yszkl"].ToString();
                string ybcxfabh = reply["body"]["ybcxfabh"].ToString();
                string cmzbm = reply["body"]["cmzbm"].ToString();
                string gszdj = reply["body"]["gszdj"].ToString();
                string zklb = reply["body"]["zklb"].ToString();
                string lshyj = reply["body"]["lshyj"].ToString();
                string lshyzk = reply["body"]["lshyzk"].ToString();
                string jgzzpzh = reply["body"]["jgzzpzh"].ToString();
                // zke is the list price minus the unit price. For example, lsj 199.00 and dj
                // 159.20 give 39.80; the multiplication by 1 changes nothing. A non-numeric lsj or
                // dj makes Convert.ToDecimal throw FormatException.
                string zke = Convert.ToString(Convert.ToDecimal(reply["body"]["lsj"].ToString()) * 1 - Convert.ToDecimal(reply["body"]["dj"].ToString()));
                
                String Sptmp = new JObject { { "spkh", spkh }, { "spmc", spmc }, { "ysbh", ysbh }, { "ysmc", ysmc }, { "cmbt", cmbt }, { "bxbh", bxbh }, { "jldw", jldw }, { "lsjg", lsjg }, { "dj", dj }, { "bqkc", bqkc }, { "zkl", zkl }, { "spbh", spbh }, { "yslsh", yslsh }, { "cmbh", cmbh }, { "bxmc", bxmc }, { "lsh", lsh }, { "lshjl", lshjl }, { "tmbh", tmbh }, { "yslsj", yslsj }, { "yszkl", yszkl }, { "ybcxfabh", ybcxfabh }, { "cmzbm", cmzbm }, { "gszdj", gszdj }, { "zklb", zklb }, { "lshyj", lshyj }, { "lshyzk", lshyzk }, { "jgzzpzh", jgzzpzh }, { "zke", zke }, { "lsfs", lsfs }, { "lsfsmc", lsfsmc }, { "yyyh", g_dgbh } }.ToString(Formatting.None);
                PublicValue.pos_tmp_data=Sptmp;
                ls_return = "1";
            }
            else
            {
                // The caller treats any result other than "1" as an error text and shows it in a
                // message box.
                ls_return = reply["message"].ToString();
            }
            
            return ls_return;
        }
        /// <summary>
        /// The connection settings and the search pattern are built on every key press, but only
        /// the Enter branch uses them. The typed text plus % is the LIKE pattern, so AB1 matches
        /// every style code that starts with AB1.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            tools ss = new tools();
            String ip = ss.ReadValue("me", "ip", "system.ini");
            String database = ss.ReadValue("me", "database", "system.ini");
            String sa = ss.ReadValue("me", "sa", "system.ini");
            String pass = ss.ReadValue("me", "pass", "system.ini");
            String g_my_store = "N";
            String ypp = "%";
            String g_my_user = EscapeSql(g_ccy_dm);
            String g_rq_sp = EscapeSql(g_rq);
            string searchtxt = EscapeSql(textBox1.Text) + "%";
            string listtop = "50";
            String ls_bmbh = EscapeSql(g_bmbh);
            if (checkBox2.Checked == true) g_my_store = "Y";

            Keys key = e.KeyCode;//方向键

            // Escape sets OK, the same result a successful lookup gives.
            if (key == Keys.Escape)
            {
                DialogResult = DialogResult.OK;
            }

            // rowIndex is the row the Enter branch will pick. Up and Down clear every selection,
            // select the neighbouring row and keep rowIndex between 0 and Rows.Count - 1. Focus
            // stays in the text box so the user can keep typing.
            if (key == Keys.Up)
            {
                if (rowIndex > 0)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        row.Selected = false;
                    }
                    dataGridView1.Rows[rowIndex - 1].Selected = true;
                    rowIndex = rowIndex - 1;
                    textBox1.Focus();

                }
            }
            if (key == Keys.Down)
            {
                if (rowIndex < dataGridView1.Rows.Count - 1)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        row.Selected = false;
                    }
                    dataGridView1.Rows[rowIndex + 1].Selected = true;
                    rowIndex = rowIndex + 1;
                    textBox1.Focus();
                }
            }

            if (key == Keys.Enter)
            {

                // sel_text holds the text of the last search, and after a search both it and the
                // box are empty. Trace: type AB12 and press Enter; "" differs from "AB12", so the
                // query runs and the box clears. Press Enter again; "" equals "", so find_tm runs
                // on the row at rowIndex. An Enter on an empty box before any search also takes
                // the pick branch.
                if (sel_text != textBox1.Text)
                {
                    // This is the same query as in sp_list_Load, except that the outer limit is
                    // fixed at 300 and the pattern comes from the text box.
                    string sql = "SELECT top 300  ISNULL(B.bmbh, '" + ls_bmbh + "') bmbh , dbo.F_GET_BMMC_BY_BMBH(ISNULL(B.bmbh, '" + ls_bmbh + "')) bmmc ,csmc ,  spkh ,  ksmc , jldw , ysbh ,  ysmc , bxbh ,  bxmc , CMBT , cmbh,B.bqkc";
                    sql = sql + ",a.spbh,cmdmlwz,A.dpjg,A.lsjg,tmbh";
                    sql = sql + " FROM ( SELECT TOP " + listtop + " csb.csmc , da.spkh , da.ksmc ,da.jldw , mx.ysbh , ys.ysmc ,  mx.bxbh , dbo.F_GET_NAME_BY_BH(bxbh, 'da_sp_bxda') bxmc , [dbo].[F_GET_CMBT_BY_CMDM](mx.cmzbm, cmbh) CMBT ,";
                    sql = sql + "  mx.cmbh,spbh,cmdmlwz,da.dpjg,da.lsjg,mx.tmbh FROM    dbo.da_sp_spda da   LEFT JOIN dbo.da_sp_ppda ppda ON da.jypp = ppda.ppbm ,   dbo.da_sp_spda_mx mx  LEFT JOIN dbo.da_sp_ysda ys ON mx.yslsh = ys.yslsh ,";
                sql = sql + " dbo.da_qj_csb csb WHERE   da.spkh = mx.spkh  AND mx.spkh LIKE '" + searchtxt + "'    AND da.spsx = csb.csbh    AND csfl = 'DA_SPDA_SPSX'   AND ISNULL(tybz, '0') <> '1'    AND da.jypp IN ( SELECT ppbh ";
                    sql = sql + " FROM   dbo.da_qx_ppda  WHERE  yhbh = CASE '" + ypp + "'    WHEN '%' THEN yhbh           ELSE '" + ypp + "'  END AND bz1 = CASE '" + ypp + "'  WHEN '%' THEN bz1  ELSE '1'  END ) )   A LEFT JOIN ( SELECT  bmbh ,";
                    sql = sql + "  SUM(bqkc) bqkc , spbh FROM ( SELECT    bmbh ,ISNULL(bqkc, 0) BQKC ,spbh  FROM  yw_kcz  WHERE     year = ( SELECT year  FROM   [dbo].[F_PR_RQGETNY]('" + g_rq_sp + "') )  AND month = ( SELECT  month";
                    sql = sql + "  FROM    [dbo].[F_PR_RQGETNY]('" + g_rq_sp + "')) AND ( ( '" + g_my_store + "' <> 'Y'  AND ISNULL(bmbh, '" + ls_bmbh + "') = '" + ls_bmbh + "' ) OR ( '" + g_my_store + "' = 'Y' AND ISNULL(bmbh, '" + ls_bmbh + "') IN ( SELECT    bmbh";
                    sql = sql + "  FROM      dbo.da_qx_bmqxsz  WHERE     yhbh = '" + g_my_user + "'  AND kccx = '1' ) ) )   ) KCZ   GROUP BY bmbh ,spbh ) B ON A.spbh = B.spbh ORDER BY bmbh ,spkh ,ysbh ,bxbh ,CONVERT(INT, SUBSTRING(cmdmlwz, 3, 2))";
                    DataTable dt = ss.QueryStatistics(ip, database, sa, pass, sql);
                    if (dt.Rows.Count > 0)
                    {
                        dataGridView1.DataSource = dt;
                        dataGridView1.Focus();
                        textBox1.Text = "";
                    }
                    else
                    {
                        // An empty result is still bound, so the rows of the previous search
                        // disappear.
                        dataGridView1.DataSource = dt;
                        textBox1.Text = "";
                    }
                    textBox1.Focus();
                    // rowIndex resets to 0 only when rows came back. The pick branch checks
                    // Rows.Count before using it.
                    if (dataGridView1.Rows.Count > 0)
                        rowIndex = 0;
                    sel_text = textBox1.Text;
                }
                else
                {
                    if (dataGridView1.Rows.Count > 0)
                    {
                        // The barcode comes from the tmbh column of the row tracked by rowIndex.
                        // This does not depend on whichever row the grid itself shows as current.
                        string tmbh= dataGridView1.Rows[rowIndex].Cells["tmbh"].Value.ToString();
                        string a = find_tm(tmbh);
                        if (a=="1")
                        {
                            DialogResult = DialogResult.OK;

                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(a);
                        }
                        
                    }
                }

            }
            // Focus always returns to the text box, whichever key was pressed.
            textBox1.Focus();
        }

        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

        }

        public static String ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        
        /// <summary>
        /// The runtime type of obj only selects the target type; obj itself is not filled, and the
        /// result is a new instance.
        /// </summary>
        public static object JsonToObject(String jsonString, Object obj)
        {
            return JsonConvert.DeserializeObject(jsonString, obj.GetType());
        }
       
       
        /// <summary>
        /// rowIndex and sel_text are shared state for textBox1_KeyDown. They keep the highlighted
        /// row and the last searched text between key presses.
        /// </summary>
        int rowIndex = 0;
        string sel_text = "";
        /// <summary>
        /// Enter, Up and Down do nothing while the grid has focus. Any other key, Right included,
        /// sends focus back to textBox1.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;//方向键
            string key_str = "";
            switch (key)
            {
                case Keys.Enter:

                    break;

                case Keys.Up:
                    
                    break;

                case Keys.Down:
                    
                    break;

                case Keys.Right:
                default:
                    textBox1.Focus();
                    // The inner switch maps top-row and numeric-pad digits to their characters.
                    // The A key leaves key_str empty, and any other key gives its Keys name.
                    switch (key)

                    {

                        case Keys.D0:

                            key_str = "0";

                            break;

                        case Keys.D1:

                            key_str = "1";

                            break;

                        case Keys.D2:

                            key_str = "2";

                            break;

                        case Keys.D3:

                            key_str = "3";

                            break;

                        case Keys.D4:

                            key_str = "4";

                            break;

                        case Keys.D5:

                            key_str = "5";

                            break;

                        case Keys.D6:

                            key_str = "6";

                            break;

                        case Keys.D7:

                            key_str = "7";

                            break;

                        case Keys.D8:

                            key_str = "8";

                            break;

                        case Keys.D9:

                            key_str = "9";

                            break;

                        case Keys.NumPad0:

                            key_str = "0";

                            break;

                        case Keys.NumPad1:

                            key_str = "1";

                            break;

                        case Keys.NumPad2:

                            key_str = "2";

                            break;

                        case Keys.NumPad3:

                            key_str = "3";

                            break;

                        case Keys.NumPad4:

                            key_str = "4";

                            break;

                        case Keys.NumPad5:

                            key_str = "5";

                            break;

                        case Keys.NumPad6:

                            key_str = "6";

                            break;

                        case Keys.NumPad7:

                            key_str = "7";

                            break;

                        case Keys.NumPad8:

                            key_str = "8";

                            break;

                        case Keys.NumPad9:

                            key_str = "9";

                            break;
                        case Keys.A:


                            break;
                        default:

                            key_str = key.ToString();

                            break;

                    }
                    break;
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
