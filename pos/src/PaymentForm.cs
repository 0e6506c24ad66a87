/*
 * Runs a scan-to-pay checkout: the load handler fills fields from system.ini and from the JSON in
 * PublicValue.ywPosParm and PublicValue.QjConfig, and Return in the code box uses them, so load
 * must come first. Return sends the scanned code and the zf0 amount from PublicValue.Fee to the
 * Pay method at /Pos/PosMain. When Pay succeeds, or fails but returns a trade number that a
 * PayQuery then confirms, the tender amounts from Fee are written into the sale JSON taken from
 * PublicValue.pos_jz_data and posted to the same URL. A recorded sale leaves its voucher number in
 * PublicValue.VoucherNumber; a refused one may first revoke a coupon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Management;

namespace pos
{
    public class PaymentForm : Form
    {
        private string i_gwq = "";
        private string i_zf0 = "";
        private string i_xj = "";
        private string ser;
        private string pos;
        public PaymentForm()
        {
            InitializeComponent();
        }
        private string g_bmbh;
        private string ma6;
        private string g_rq;
        private string g_qdbh;
        private string token;
        private string g_dw;
        private string g_ccy_mc;
        private string g_property;
        /// <summary>
        /// jdstokenurl and consumeurl are set from QjConfig on load and are sent only with a coupon
        /// revocation.
        /// </summary>
        private string jdstokenurl;
        private string g_lyjs;
        private string ppqx;
        private string bx_permit;
        private string curUrl;
        private string g_zdzk;
        private string g_gwq;
        private string tmlsh_bz;
        private string g_ccy_dm;
        private string consumeurl;
        private string g_qjfs;
        private string isallowstock;
        private string g_ppqx;
        /// <summary>
        /// Filled from wechatpaycompanyid in ywPosParm on load and sent as mchId in a revocation.
        /// </summary>
        private string wechatPayCompanyId;
        /// <summary>
        /// On Return, charges the scanned code with Pay and then records the sale. The dialog ends
        /// with OK and VoucherNumber set, or with Abort and the server's message when payment is
        /// refused without a trade number, PayQuery refuses it, or the sale is not recorded.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            tools c = new tools();
            Keys key = e.KeyCode;
            // Other keys are ignored, so the code can be typed or pasted in full before Return
            // starts payment.
            if (key == Keys.Return)
            {
                // Fee holds the tender breakdown as JSON; zf0 is sent as both order_amount and
                // pay_amount.
                JObject feeObj = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                string pay_amount = feeObj["zf0"].ToString();
                string order_amount = pay_amount;
                string member_user_id;
                string member_card_id;
                // Parsing zf0 here throws FormatException for a non-numeric amount before any
                // request is sent; the decimal keeps its scale, so 35.50 goes back out as 35.50.
                decimal payAmount = Convert.ToDecimal(pay_amount);
                // MemberCard counts as absent when null or empty, and both member fields then go
                // out empty; otherwise hyh and hykh are read from its JSON.
                if (PublicValue.MemberCard != "" && PublicValue.MemberCard != null)
                {
                    JObject hyObj = (JObject)JsonConvert.DeserializeObject(PublicValue.MemberCard);
                    member_user_id = hyObj["hyh"].ToString();
                    member_card_id = hyObj["hykh"].ToString();
                }
                else
                {
                    member_user_id = "";
                    member_card_id = "";
                }
                // Building a JObject lets Json.NET quote and escape each value; qdid is the jqbh
                // value read from ywPosParm on load.
                string payRequest = JsonConvert.SerializeObject(new JObject(
                    new JProperty("sixCode", ma6),
                    new JProperty("token", token),
                    new JProperty("method", "Pay"),
                    new JProperty("ygbh", g_ccy_dm),
                    new JProperty("bmbh", g_bmbh),
                    new JProperty("qdid", g_qdid),
                    new JProperty("auth_code", textBox1.Text),
                    new JProperty("member_user_id", member_user_id),
                    new JProperty("member_card_id", member_card_id),
                    new JProperty("order_amount", order_amount),
                    new JProperty("pay_amount", payAmount.ToString())));
                // host_url is reread on each Return, so the URL used is the current one, not the
                // one read on load.
                ser = c.ReadValue("server", "host_url", "system.ini");
                string posurl = ser + "/Pos/PosMain";
                string payResult = c.wfPostDataToUrl(payRequest, posurl);
                // Each reply is cast to JObject, so a reply that parses to a JSON array throws
                // InvalidCastException.
                JObject payReply = (JObject)JsonConvert.DeserializeObject(payResult);
                // On Y the sale is recorded at once, carrying the trade fields from this reply.
                if (payReply["code"].ToString() == "Y")
                {
                    // Fee keys map to sale keys under other names: xj to xj, czk to hyk, zf0 to
                    // ng, zf1 to xyk, zf2 to ngq, gwq to gwq, dd to dj, zf3 to yhe, and zf4 to zf9
                    // to zdyzf to zdyzf5.
                    string xj = feeObj["xj"].ToString();
                    string hyk = feeObj["czk"].ToString();
                    string ng = feeObj["zf0"].ToString();
                    string ngq = feeObj["zf2"].ToString();
                    string xyk = feeObj["zf1"].ToString();
                    string gwq = feeObj["gwq"].ToString();
                    string dj = feeObj["dd"].ToString();
                    string yhe = feeObj["zf3"].ToString();
                    string zdyzf = feeObj["zf4"].ToString();
                    string zdyzf1 = feeObj["zf5"].ToString();
                    string zdyzf2 = feeObj["zf6"].ToString();
                    string zdyzf3 = feeObj["zf7"].ToString();
                    string zdyzf4 = feeObj["zf8"].ToString();
                    string zdyzf5 = feeObj["zf9"].ToString();
                    string zl = feeObj["zhaoling"].ToString();
                    // pos_jz_data supplies the rest of the sale request; this branch sets only the
                    // tender keys and the four payment keys in it.
                    JObject sale = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
                    // Net cash is cash tendered minus change: xj 100 with zhaoling 12.50 gives
                    // 87.50. It is stored as a JSON number here, as text in the PayQuery branch.
                    decimal netCash = Convert.ToDecimal(xj) - Convert.ToDecimal(zl);
                    sale["xj"] = netCash;
                    sale["hyk"] = hyk;
                    sale["ng"] = ng;
                    sale["ngq"] = ngq;
                    sale["xyk"] = xyk;
                    sale["gwq"] = gwq;
                    sale["dj"] = dj;
                    sale["yhe"] = yhe;
                    sale["zdyzf"] = zdyzf;
                    sale["zdyzf1"] = zdyzf1;
                    sale["zdyzf2"] = zdyzf2;
                    sale["zdyzf3"] = zdyzf3;
                    sale["zdyzf4"] = zdyzf4;
                    sale["zdyzf5"] = zdyzf5;
                    // mchtradeno, payjyh, zfqd and paystaus are copied as tokens from the Pay
                    // reply; the PayQuery branch copies paystaus alone.
                    sale["mchtradeno"] = payReply["mchtradeno"];
                    sale["payjyh"] = payReply["payjyh"];
                    sale["zfqd"] = payReply["zfqd"];
                    sale["paystaus"] = payReply["paystaus"];
                    string saleRequest = JsonConvert.SerializeObject(sale);
                    // The sale is posted to the same PosMain URL as Pay, and its reply decides OK
                    // or Abort.
                    string saleResult = c.wfPostDataToUrl(saleRequest, posurl);
                    JObject saleReply = (JObject)JsonConvert.DeserializeObject(saleResult);
                    // On Y, pzh is stored before DialogResult is set, so the caller can read
                    // PublicValue.VoucherNumber once ShowDialog returns. Otherwise the coupon tied
                    // to the scanned code is revoked, but only when jds_discountAmount is above
                    // zero. Convert.ToDecimal gives 0 for a null string, so null skips revocation,
                    // while an empty string throws FormatException. Either way the recording
                    // message shows and the dialog ends with Abort.
                    if (saleReply["code"].ToString() == "Y")
                    {
                        string pzh = saleReply["pzh"].ToString();
                        PublicValue.VoucherNumber = pzh;
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        //撤销优惠劵
                        if (Convert.ToDecimal(PublicValue.jds_discountAmount) > 0)
                        {
                            // The revocation names the scanned code, the merchant id and the two
                            // URLs read from QjConfig on load.
                            string revokeRequest = JsonConvert.SerializeObject(new JObject(
                                new JProperty("sixCode", ma6),
                                new JProperty("token", token),
                                new JProperty("method", "RevocationJdsCode"),
                                new JProperty("ygbh", g_ccy_dm),
                                new JProperty("code", textBox1.Text),
                                new JProperty("mchId", wechatPayCompanyId),
                                new JProperty("jdstokenurl", jdstokenurl),
                                new JProperty("revocationurl", consumeurl)));
                            string revokeResult = c.wfPostDataToUrl(revokeRequest, posurl);
                            JObject revokeReply = (JObject)JsonConvert.DeserializeObject(revokeResult);
                            // The revocation message shows only when revocation succeeds.
                            if (revokeReply["code"].ToString() == "Y")
                            {
                                MessageBox.Show(revokeReply["message"].ToString());
                            }
                        }
                        MessageBox.Show(saleReply["message"].ToString());
                        DialogResult = DialogResult.Abort;
                    }
                }
                else
                {
                    // A missing payjyh makes the indexer return null, so ToString throws
                    // NullReferenceException, the catch leaves payjyh empty, and the refusal path
                    // runs.
                    string payjyh = "";
                    try
                    {
                        payjyh = payReply["payjyh"].ToString();
                    }
                    catch
                    {
                        payjyh = "";
                    }
                    // An empty trade number ends the attempt; any other value means PayQuery is
                    // asked about that trade, with payjyh sent as out_trade_no.
                    if (payjyh == "")
                    {
                        MessageBox.Show(payReply["message"].ToString());
                        // Abort here means no sale request was sent.
                        DialogResult = System.Windows.Forms.DialogResult.Abort;
                    }
                    else
                    {
                        //pos没返回，再查询
                        string queryRequest = JsonConvert.SerializeObject(new JObject(
                            new JProperty("sixCode", ma6),
                            new JProperty("token", token),
                            new JProperty("method", "PayQuery"),
                            new JProperty("ygbh", g_ccy_dm),
                            new JProperty("bmbh", g_bmbh),
                            new JProperty("qdid", g_qdid),
                            new JProperty("out_trade_no", payReply["payjyh"].ToString())));
                        // PayQuery is sent once. A non-Y reply shows its message and ends the dialog
                        // with Abort.
                        string queryResult = c.wfPostDataToUrl(queryRequest, posurl);
                        JObject queryReply = (JObject)JsonConvert.DeserializeObject(queryResult);
                        // On Y the sale is built and posted as in the Pay branch, but xj is stored
                        // as text and only paystaus, from this reply, is added.
                        if (queryReply["code"].ToString() == "Y")
                        {
                            string xj = feeObj["xj"].ToString();
                            string hyk = feeObj["czk"].ToString();
                            string ng = feeObj["zf0"].ToString();
                            string ngq = feeObj["zf2"].ToString();
                            string xyk = feeObj["zf1"].ToString();
                            string gwq = feeObj["gwq"].ToString();
                            string dj = feeObj["dd"].ToString();
                            string yhe = feeObj["zf3"].ToString();
                            string zdyzf = feeObj["zf4"].ToString();
                            string zdyzf1 = feeObj["zf5"].ToString();
                            string zdyzf2 = feeObj["zf6"].ToString();
                            string zdyzf3 = feeObj["zf7"].ToString();
                            string zdyzf4 = feeObj["zf8"].ToString();
                            string zdyzf5 = feeObj["zf9"].ToString();
                            string zl = feeObj["zhaoling"].ToString();
                            JObject sale = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
                            decimal netCash = Convert.ToDecimal(xj) - Convert.ToDecimal(zl);
                            sale["xj"] = netCash.ToString();
                            sale["hyk"] = hyk;
                            sale["ng"] = ng;
                            sale["ngq"] = ngq;
                            sale["xyk"] = xyk;
                            sale["gwq"] = gwq;
                            sale["dj"] = dj;
                            sale["yhe"] = yhe;
                            sale["zdyzf"] = zdyzf;
                            sale["zdyzf1"] = zdyzf1;
                            sale["zdyzf2"] = zdyzf2;
                            sale["zdyzf3"] = zdyzf3;
                            sale["zdyzf4"] = zdyzf4;
                            sale["zdyzf5"] = zdyzf5;
                            sale["paystaus"] = queryReply["paystaus"];
                            string saleRequest = JsonConvert.SerializeObject(sale);
                            string saleResult = c.wfPostDataToUrl(saleRequest, posurl);
                            JObject saleReply = (JObject)JsonConvert.DeserializeObject(saleResult);
                            if (saleReply["code"].ToString() == "Y")
                            {
                                string pzh = saleReply["pzh"].ToString();
                                PublicValue.VoucherNumber = pzh;
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                                esc_print p = new esc_print();
                            }
                            else
                            {
                                //撤销优惠劵
                                if (Convert.ToDecimal(PublicValue.jds_discountAmount) > 0)
                                {
                                    // Same revocation as in the Pay branch, keyed by the text
                                    // still in the code box.
                                    string revokeRequest = JsonConvert.SerializeObject(new JObject(
                                        new JProperty("sixCode", ma6),
                                        new JProperty("token", token),
                                        new JProperty("method", "RevocationJdsCode"),
                                        new JProperty("ygbh", g_ccy_dm),
                                        new JProperty("code", textBox1.Text),
                                        new JProperty("mchId", wechatPayCompanyId),
                                        new JProperty("jdstokenurl", jdstokenurl),
                                        new JProperty("revocationurl", consumeurl)));
                                    string revokeResult = c.wfPostDataToUrl(revokeRequest, posurl);
                                    JObject revokeReply = (JObject)JsonConvert.DeserializeObject(revokeResult);
                                    if (revokeReply["code"].ToString() == "Y")
                                    {
                                        MessageBox.Show(revokeReply["message"].ToString());
                                    }
                                }
                                MessageBox.Show(saleReply["message"].ToString());
                                DialogResult = DialogResult.Abort;
                            }
                        }
                        else
                        {
                            MessageBox.Show(queryReply["message"].ToString());
                            DialogResult = System.Windows.Forms.DialogResult.Abort;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// g_qdid is jqbh from ywPosParm and goes out as qdid in both Pay and PayQuery.
        /// </summary>
        private string g_qdid;


        /// <summary>
        /// Load reads system.ini and the JSON in ywPosParm and QjConfig; a key or section missing
        /// from that JSON makes an indexer return null, so the chained lookup or ToString throws
        /// NullReferenceException.
        /// </summary>
        private void zhifu_Load(object sender, EventArgs e)
        {
            tools t = new tools();
            //微信支付企业ID
            JObject ywPosParm = (JObject)JsonConvert.DeserializeObject(PublicValue.ywPosParm);
            // wechatpaycompanyid is read before the system.ini values, so a missing key stops the
            // rest of the load.
            wechatPayCompanyId = ywPosParm["wechatpaycompanyid"].ToString();
            ma6 = t.ReadValue("server", "ma6", "system.ini");
            token = t.ReadValue("server", "token", "system.ini");
            g_dw = t.ReadValue("server", "gdwmc", "system.ini");
            g_ccy_dm = t.ReadValue("server", "username", "system.ini");
            g_ccy_mc = t.ReadValue("server", "usermc", "system.ini");
            g_rq = t.ReadValue("server", "g_rq", "system.ini");
            JObject daQjCsb = (JObject)JsonConvert.DeserializeObject(PublicValue.QjConfig);
            // QjConfig entries are keyed as name#group, and each is read for either its bzxx or
            // its qybz value.
            jdstokenurl = daQjCsb["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = daQjCsb["commonjdscoupon#jds"]["bzxx"].ToString();
            g_qdid = ywPosParm["jqbh"].ToString();
            g_bmbh = t.ReadValue("server", "bmbh", "system.ini");
            g_property = daQjCsb["spsfjm#xtcs"]["qybz"].ToString();
            jdstokenurl = daQjCsb["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = daQjCsb["commonjdscoupon#jds"]["bzxx"].ToString();
            g_lyjs = daQjCsb["pos_lyjs#pos_lyjs_fl"]["qybz"].ToString();
            ppqx = daQjCsb["sfqyppqx#xtcs"]["qybz"].ToString();
            bx_permit = daQjCsb["goods_property#spbx"]["qybz"].ToString();
            curUrl = daQjCsb["ymt_share_url#ymt"]["bzxx"].ToString();
            g_zdzk = daQjCsb["sfqyygzdzk#xtcs"]["qybz"].ToString();
            ser = t.ReadValue("server", "host_url", "system.ini");


        }
        private Label label1;
        private TextBox textBox1;
        /// <summary>
        /// components stays null in this form, so Dispose only reaches base.Dispose.
        /// </summary>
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
        /// Only textBox1's KeyDown and the form's Load are wired, so all payment work runs from
        /// Return in the code box.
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
            this.label1.Text = "扫码支付";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(71, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(339, 31);
            this.textBox1.TabIndex = 1;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // PaymentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 73);
            this.ControlBox = false;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Name = "PaymentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.zhifu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
