/*
 * Redeems a scanned coupon code against the current sale from a small Windows Forms dialog. When
 * the form loads, quan_Load reads settings from system.ini and from the JSON config in
 * PublicValue, and seeds the gwq, zf0 and xj tender fields from PublicValue.Fee. Pressing Enter
 * routes the code by its length. A 24-character code goes to the member coupon service, which only
 * posts the sale lines and shows the reply; any other non-empty code goes through the server's
 * ConsumeJdsCode call. A successful ConsumeJdsCode reply rewrites the lines, lsje and coupon lists
 * in PublicValue.pos_jz_data and redistributes PublicValue.Fee, and empty input closes the dialog
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    public class CouponRedemptionForm : Form
    {
        private TextBox textBox1;
        private Label label1;
        private Label label2;

        /// <summary>
        /// Base host read from the server/host_url key of system.ini in quan_Load; RedeemJdsCoupon
        /// posts to this value plus "/Pos/PosMain".
        /// </summary>
        private string ser;
        private string pos;
        private string g_bmbh;
        private string ma6;
        private string g_rq;
        private string g_qdbh;
        private string token;
        private string g_dw;
        private string g_ccy_mc;
        private string g_property;
        /// <summary>
        /// Both this and consumeurl are read from the bzxx of QjConfig entries and are only
        /// forwarded inside the ConsumeJdsCode request body.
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
        private string wx_xcx_appid;
        private string wx_xcx_hxdk;
        private string wx_xcx_url;
        private string wechatPayCompanyId;
        private string g_zfcs;
        private string g_qdid;
        private string g_dyfs;
        private string print_name;
        private string g_size;
        private string jg_URL;
        /// <summary>
        /// Copied from the qybz flag of the jdscoupondikouhuokuan#jds config entry. For COUPON
        /// replies, "1" spreads the discount over the line amounts and "0" adds it to the gwq
        /// tender instead.
        /// </summary>
        private string dikou;
        /// <summary>
        /// Set to "0" when the wx_xcx_appid#wx_xcx entry is missing; only "1" loads wx_xcx_appid
        /// and jg_URL, which RedeemMemberCoupon uses.
        /// </summary>
        private string wx_xcx_appid_sw;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the code entry box and two labels, with label2 later showing the redeemed coupon.
        /// Enter handling is wired to textBox1_KeyDown_1 and form load to quan_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // textBox1
            this.textBox1.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(67, 21);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(383, 35);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown_1);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "券号";
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(54, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "label2";
            // CouponRedemptionForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 277);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Name = "quan";
            this.Text = "quan";
            this.Load += new System.EventHandler(this.quan_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// quan_Load overwrites these three with the gwq, zf0 and xj values of PublicValue.Fee.
        /// They live as long as the form, so a second COUPON redemption with dikou "0" adds its
        /// discount to the gwq left by the first.
        /// </summary>
        private string i_gwq = "";
        private string i_zf0 = "";
        private string i_xj = "";
        public CouponRedemptionForm()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Sends the coupon number, the member card's hykh, the department and one goodsDetails
        /// entry per sale line to the coupon service, then shows the raw reply. Nothing in
        /// pos_jz_data or Fee is changed here.
        /// </summary>
        public void RedeemMemberCoupon()
        {
            tools p = new tools();
            JObject johy = (JObject)JsonConvert.DeserializeObject(PublicValue.MemberCard);
            string ssgg_url = jg_URL + "/wmember/api/coupon/posUse";

            // Unlike the other system.ini reads, which use the "server" section, this one reads
            // section "bm".
            string departmentId = p.ReadValue("bm", "bmbh", "system.ini");
            string wfp = "{\"couponNo\": \"" + textBox1.Text + "\",\"cardNo\":\"" + johy["hykh"] + "\",\"departmentId\":\"" + departmentId + "\",\"priceUnit\":\"3\",\"goodsDetails\":[]} ";
            JObject data = (JObject)JsonConvert.DeserializeObject(wfp);
            // goods is the array object held inside data, so each Add here is included when data
            // is serialized below.
            JArray goods = (JArray)data["goodsDetails"];

            JObject sale = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
            // YwPosMxList is reparsed from its text, so js is a separate copy and sale is left
            // untouched.
            JArray js = (JArray)JsonConvert.DeserializeObject(sale["YwPosMxList"].ToString());

            for (int i = 0; i < js.Count; i++)
            {
                // Every value is written between quotes, so each field is sent as a JSON string.
                // categoryId and brandId are fixed for every line, and businessId is the shared
                // PublicValue.Timestamp.
                string goodstr = "{\"goodsId\":\"" + js[i]["spkh"].ToString() + "\",\"skuId\":\"" + js[i]["spbh"].ToString() + "\",\"categoryId\":\"01\",\"brandId\":\"001\",\"number\":\"" + js[i]["sl"].ToString() + "\",\"price\":\"" + js[i]["danjia"].ToString() + "\",\"amount\":\"" + js[i]["sjje"].ToString() + "\",\"usePrice\":\"" + js[i]["userprice"].ToString() + "\",\"useBeforeAmount\":\"" + js[i]["userje"].ToString() + "\",\"businessId\":\"" + PublicValue.Timestamp + "\"}";

                JObject newGood = JObject.Parse(goodstr);
                goods.Add(newGood);
            }

            string strData = JsonConvert.SerializeObject(data);

            string response = p.jgPostDataToUrl(strData, ssgg_url, wx_xcx_appid);

            MessageBox.Show(response);
        }

        /// <summary>
        /// Consumes the code through the server's ConsumeJdsCode method and, on a "Y" reply,
        /// applies the result by couponType. DISCOUNT reprices every line, GIFTCoupon only records
        /// the code, and COUPON either spreads discountAmount over the lines or moves it into the
        /// gwq tender. It then saves the sale and rebuilds PublicValue.Fee.
        /// </summary>
        public void RedeemJdsCoupon()
        {
            tools p = new tools();

            string strx = "{\"sixCode\":\"" + ma6 + "\",\"token\":\"" + token
    + "\",\"method\": \"ConsumeJdsCode\",\"ygbh\":\"" + g_ccy_dm
    + "\",\"code\":\"" + textBox1.Text
    + "\",\"mchId\":\"" + wechatPayCompanyId
    + "\",\"consumptionAmount\":\"" + PublicValue.quan_Amount
    + "\",\"remark\":\"" + PublicValue.Timestamp
    + "\",\"jdstokenurl\":\"" + jdstokenurl
    + "\",\"consumeurl\": \"" + consumeurl
    + "\"}";
            string url = ser + "/Pos/PosMain";

            strx = p.wfPostDataToUrl(strx, url);
            decimal lmd = 0;
            JObject reply = (JObject)JsonConvert.DeserializeObject(strx);
            // Any code other than "Y" skips every change below; only the text box is cleared.
            if (reply["code"].ToString() == "Y")
            {
                // Example: with quan_Amount 300 and limitUseAmount 100, quan_Amount becomes "200".
                if (reply["limitUseAmount"].ToString() != "") PublicValue.quan_Amount = Convert.ToString(Convert.ToDecimal(PublicValue.quan_Amount) - Convert.ToDecimal(reply["limitUseAmount"].ToString()));

                string shuchu = "";
                decimal discountAmount = Convert.ToDecimal(reply["discountAmount"]);
                discountAmount = Math.Round(discountAmount, 2);
                if (reply["couponType"].ToString() == "GIFTCoupon") shuchu = "礼品券:" + reply["couponName"].ToString();
                if (reply["couponType"].ToString() == "DISCOUNT") shuchu = "折扣券:" + reply["couponName"].ToString();
                if (reply["couponType"].ToString() == "COUPON") shuchu = "优惠券:￥" + discountAmount;
                label2.Text = shuchu;

                PublicValue.jds_discountAmount = discountAmount.ToString();
                decimal jds_disCountAmount = discountAmount;
                JObject sale = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
                JArray mxarray = (JArray)JsonConvert.DeserializeObject(sale["YwPosMxList"].ToString());
                List<string> ysjje_goods = new List<string>();
                // Lines are walked from last to first, so a COUPON discount is taken from the
                // latest lines first.
                int num = mxarray.Count - 1;

                for (; num >= 0; num--)
                {
                    if (reply["couponType"].ToString() == "DISCOUNT")
                    {
                        decimal discount = Convert.ToDecimal(reply["couponDiscount"].ToString());
                        // Example: couponDiscount 0.8, danjia 50, lsj 100, sl 2 gives danjia 40,
                        // zkl Math.Round(40/100, 2) = 0.4, sjje 80 and zke 200 - 80 = 120.
                        decimal dj = discount * Convert.ToDecimal(mxarray[num]["danjia"].ToString());
                        discount = Math.Round(dj / Convert.ToDecimal(mxarray[num]["lsj"].ToString()), 2);
                        mxarray[num]["zkl"] = discount;
                        mxarray[num]["danjia"] = dj;
                        decimal mxje = dj * Convert.ToDecimal(mxarray[num]["sl"].ToString());
                        string mxzke = mxarray[num]["zke"].ToString();
                        decimal mxzke1 = Convert.ToDecimal(mxarray[num]["lsj"].ToString()) * Convert.ToDecimal(mxarray[num]["sl"].ToString()) - mxje;
                        mxarray[num]["sjje"] = mxje;
                        mxarray[num]["zke"] = mxzke1;
                        lmd += mxje;
                        string cc = mxarray[num]["coupons_list"].ToString().Substring(0, mxarray[num]["coupons_list"].ToString().Length - 1);

                        // The coupon's share on this line is the growth in zke. In the example
                        // above, an old zke of 100 records coupons_amount 20.
                        string quanfeiy = Convert.ToString(mxzke1 - Convert.ToDecimal(mxzke));
                        // jaa is the coupons_list array held by this line, so adding to it changes
                        // mxarray directly.
                        JArray jaa = mxarray[num]["coupons_list"] as JArray;


                        string ss = "{\"coupons_code\":\"" + textBox1.Text + "\",\"coupons_amount\":\"" + quanfeiy + "\"}";
                        JObject coupon = JObject.Parse(ss);
                        jaa.Add(coupon);
                    }

                    // Gift coupons leave prices alone and add a zero-amount entry with this code
                    // to every line.
                    if (reply["couponType"].ToString() == "GIFTCoupon")
                    {
                        ((JArray)mxarray[num]["coupons_list"]).Add(JObject.Parse("{\"coupons_code\":\"" + textBox1.Text + "\",\"coupons_amount\":\"0\"}"));
                    }

                    if (reply["couponType"].ToString() == "COUPON")
                    {
                        // The comparison is strict, so a line whose sjje equals the remaining
                        // discount takes the else branch. Example: sjje 30 with 30 remaining
                        // leaves sjje 0, records 30 and stops the loop.
                        if (Convert.ToDecimal(mxarray[num]["sjje"].ToString()) < jds_disCountAmount)
                        {
                            if (dikou == "1")
                            {
                                decimal mxje = Convert.ToDecimal(mxarray[num]["sjje"].ToString());
                                // Lines already at zero or below are skipped and do not use up any
                                // discount.
                                if (mxje > 0)
                                {
                                    mxarray[num]["zkl"] = 0;
                                    mxarray[num]["danjia"] = 0;
                                    // A fully covered line has its whole lsj × sl value moved into
                                    // zke, and the amount it absorbed is taken off the remaining
                                    // discount.
                                    decimal zkl = Convert.ToDecimal(mxarray[num]["lsj"].ToString()) * Convert.ToDecimal(mxarray[num]["sl"].ToString());
                                    mxarray[num]["zke"] = zkl;
                                    jds_disCountAmount = jds_disCountAmount - mxje;
                                    mxarray[num]["sjje"] = 0;
                                    JArray jaa = mxarray[num]["coupons_list"] as JArray;
                                    string ss = "{\"coupons_code\":\"" + textBox1.Text + "\",\"coupons_amount\":\"" + mxje + "\"}";
                                    JObject coupon = JObject.Parse(ss);
                                    jaa.Add(coupon);
                                }
                            }
                        }
                        else
                        {
                            if (dikou == "1")
                            {
                                // Example: 10 remaining on a line with sjje 100, sl 1 and lsj 100
                                // gives sjje 90, danjia 90, zkl 0.9, zke 10 and a coupon entry of
                                // 10. The break then stops the walk.
                                if (jds_disCountAmount > 0)
                                {
                                    decimal mxje = Convert.ToDecimal(mxarray[num]["sjje"].ToString()) - jds_disCountAmount;
                                    decimal mxdj = mxje / Convert.ToDecimal(mxarray[num]["sl"].ToString());
                                    decimal discount = mxdj / Convert.ToDecimal(mxarray[num]["lsj"].ToString());


                                    mxarray[num]["zkl"] = Math.Round(discount, 2);
                                    decimal zke = Convert.ToDecimal(mxarray[num]["lsj"].ToString()) * Convert.ToDecimal(mxarray[num]["sl"].ToString()) - mxje;
                                    mxarray[num]["zke"] = zke;
                                    mxarray[num]["danjia"] = mxdj;
                                    mxarray[num]["sjje"] = mxje;
                                    JArray jaa = mxarray[num]["coupons_list"] as JArray;
                                    string ss = "{\"coupons_code\":\"" + textBox1.Text + "\",\"coupons_amount\":\"" + jds_disCountAmount + "\"}";
                                    JObject coupon = JObject.Parse(ss);
                                    jaa.Add(coupon);
                                    jds_disCountAmount = 0;
                                    break;
                                }
                            }


                        }
                    }


                }

                // mxarray was parsed from a string copy of YwPosMxList, so edits reach sale only
                // through this assignment.
                sale["YwPosMxList"] = mxarray;
                // lsje is reduced only when the discount was written into the lines, so it stays
                // equal to the lines' new total.
                if ((reply["couponType"].ToString() == "COUPON" && dikou == "1")||  (reply["couponType"].ToString() == "DISCOUNT"))
                {
                    sale["lsje"] = Convert.ToDecimal(sale["lsje"].ToString()) - discountAmount;
                    PublicValue.quan_ret_Amount = Convert.ToString(Convert.ToDecimal(sale["lsje"].ToString()) - discountAmount);
                }


                // With dikou "0" the loop changes no line and jds_disCountAmount still holds the
                // full discountAmount. Example: i_gwq 10 plus a discount of 30 sets gwq to 40.
                if (reply["couponType"].ToString() == "COUPON" && dikou == "0")
                {
                    decimal gwqz = Convert.ToDecimal(i_gwq) + jds_disCountAmount;
                    i_gwq = gwqz.ToString();
                    PublicValue.quan_ret_Amount = Convert.ToString(Convert.ToDecimal(sale["lsje"].ToString()));

                    sale["gwq"] = gwqz;
                    JObject jsfee = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                    // Fee is rebuilt from a string, so each tender becomes a JSON string and any
                    // key not named here is dropped.
                    PublicValue.Fee = "{\"xj\":\"" + jsfee["xj"].ToString() + "\",\"czk\":\"" + jsfee["czk"].ToString() + "\",\"zf0\":\"" + jsfee["zf0"].ToString() + "\",\"zf2\":\"" + jsfee["zf2"].ToString() + "\",\"zf1\":\"" + jsfee["zf1"].ToString() + "\""
                        + ",\"gwq\":\"" + i_gwq + "\",\"dd\":\"" + jsfee["dd"].ToString() + "\",\"zf3\":\"" + jsfee["zf3"].ToString() + "\",\"zf4\":\"" + jsfee["zf4"].ToString() + "\""
                        + ",\"zf5\":\"" + jsfee["zf5"].ToString() + "\",\"zf6\":\"" + jsfee["zf6"].ToString() + "\",\"zf7\":\"" + jsfee["zf7"].ToString() + "\""
                        + ",\"zf8\":\"" + jsfee["zf8"].ToString() + "\",\"zf9\":\"" + jsfee["zf9"].ToString() + "\",\"zhaoling\":\"" + jsfee["zhaoling"].ToString() + "\"}";
                }
                // Each successful redemption stamps the sale with the shared PublicValue.Timestamp
                // before it is saved.
                sale["jjy_temp"] = PublicValue.Timestamp;
                decimal totalAmount = Convert.ToDecimal(sale["lsje"].ToString());
                PublicValue.quan_ret_Amount = Convert.ToString(totalAmount);
                PublicValue.pos_jz_data = JsonConvert.SerializeObject(sale);


                // After the sale total, the gwq amount is subtracted and the rest goes to one
                // tender. With lsje 200 and gwq 50, 150 goes to zf0 when OnlinePayment is "1" and
                // to xj otherwise, and the other tender is set to "0".
                if (PublicValue.OnlinePayment == "1")
                {
                    i_zf0 = Convert.ToString(totalAmount - Convert.ToDecimal(i_gwq));
                    i_xj = "0";


                    JObject jsfee1 = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                    jsfee1["gwq"] = i_gwq;
                    jsfee1["zf0"] = i_zf0;
                    jsfee1["xj"] = i_xj;
                    JObject jsfee = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                    // Only xj, zf0 and gwq take the new values; the other tenders are copied from
                    // the current Fee.
                    PublicValue.Fee = "{\"xj\":\"" + i_xj + "\",\"czk\":\"" + jsfee["czk"].ToString() + "\",\"zf0\":\"" + i_zf0 + "\",\"zf2\":\"" + jsfee["zf2"].ToString() + "\",\"zf1\":\"" + jsfee["zf1"].ToString() + "\""
                        + ",\"gwq\":\"" + i_gwq + "\",\"dd\":\"" + jsfee["dd"].ToString() + "\",\"zf3\":\"" + jsfee["zf3"].ToString() + "\",\"zf4\":\"" + jsfee["zf4"].ToString() + "\""
                        + ",\"zf5\":\"" + jsfee["zf5"].ToString() + "\",\"zf6\":\"" + jsfee["zf6"].ToString() + "\",\"zf7\":\"" + jsfee["zf7"].ToString() + "\""
                        + ",\"zf8\":\"" + jsfee["zf8"].ToString() + "\",\"zf9\":\"" + jsfee["zf9"].ToString() + "\",\"zhaoling\":\"" + jsfee["zhaoling"].ToString() + "\"}";
                }
                else
                {
                    // The remainder after gwq goes to xj and zf0 is zeroed. gwq is copied from the
                    // current Fee, which already holds i_gwq if the dikou "0" step above ran.
                    i_zf0 = "0";
                    i_xj = Convert.ToString(totalAmount - Convert.ToDecimal(i_gwq));
                    JObject jsfee1 = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                    jsfee1["zf0"] = i_zf0;
                    jsfee1["xj"] = i_xj;
                    JObject jsfee = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                    PublicValue.Fee = "{\"xj\":\"" + i_xj + "\",\"czk\":\"" + jsfee["czk"].ToString() + "\",\"zf0\":\"" + i_zf0 + "\",\"zf2\":\"" + jsfee["zf2"].ToString() + "\",\"zf1\":\"" + jsfee["zf1"].ToString() + "\""
                        + ",\"gwq\":\"" + jsfee["gwq"].ToString() + "\",\"dd\":\"" + jsfee["dd"].ToString() + "\",\"zf3\":\"" + jsfee["zf3"].ToString() + "\",\"zf4\":\"" + jsfee["zf4"].ToString() + "\""
                        + ",\"zf5\":\"" + jsfee["zf5"].ToString() + "\",\"zf6\":\"" + jsfee["zf6"].ToString() + "\",\"zf7\":\"" + jsfee["zf7"].ToString() + "\""
                        + ",\"zf8\":\"" + jsfee["zf8"].ToString() + "\",\"zf9\":\"" + jsfee["zf9"].ToString() + "\",\"zhaoling\":\"" + jsfee["zhaoling"].ToString() + "\"}";
                }
            }

            // The box is cleared whatever the reply, ready for the next code.
            textBox1.Text = "";
        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Whole seconds since the Unix epoch, computed from the local DateTime.Now rather than
        /// UTC; Convert.ToInt64 rounds the fraction to the nearest second.
        /// </summary>
        public string GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        /// <summary>
        /// Loads everything the two redemption methods read. Config entries are keyed "name#group"
        /// and give either a qybz flag or a bzxx text.
        /// </summary>
        private void quan_Load(object sender, EventArgs e)
        {
            tools t = new tools();
            JObject ywPosParm = (JObject)JsonConvert.DeserializeObject(PublicValue.ywPosParm);

            try
            {
                // A missing wechatpaycompanyid_tb key yields a null token, whose ToString throws,
                // so the catch falls back to wechatpaycompanyid.
                wechatPayCompanyId = ywPosParm["wechatpaycompanyid_tb"].ToString();
            }
            catch
            {
                wechatPayCompanyId = ywPosParm["wechatpaycompanyid"].ToString();
            }

            ma6 = t.ReadValue("server", "ma6", "system.ini");
            token = t.ReadValue("server", "token", "system.ini");
            this.g_dw = t.ReadValue("server", "gdwmc", "system.ini");
            this.g_ccy_dm = t.ReadValue("server", "username", "system.ini");
            this.g_ccy_mc = t.ReadValue("server", "usermc", "system.ini");
            this.g_rq = t.ReadValue("server", "g_rq", "system.ini");
            JObject daQjCsb = (JObject)JsonConvert.DeserializeObject(PublicValue.QjConfig);
            jdstokenurl = daQjCsb["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = daQjCsb["commonjdscoupon#jds"]["bzxx"].ToString();
            dikou = daQjCsb["jdscoupondikouhuokuan#jds"]["qybz"].ToString();
            this.g_bmbh = t.ReadValue("server", "bmbh", "system.ini");
            g_property = daQjCsb["spsfjm#xtcs"]["qybz"].ToString();
            jdstokenurl = daQjCsb["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = daQjCsb["commonjdscoupon#jds"]["bzxx"].ToString();
            this.g_lyjs = daQjCsb["pos_lyjs#pos_lyjs_fl"]["qybz"].ToString();
            this.ppqx = daQjCsb["sfqyppqx#xtcs"]["qybz"].ToString();
            this.bx_permit = daQjCsb["goods_property#spbx"]["qybz"].ToString();
            curUrl = daQjCsb["ymt_share_url#ymt"]["bzxx"].ToString();
            this.g_zdzk = daQjCsb["sfqyygzdzk#xtcs"]["qybz"].ToString();
            try
            {
                wx_xcx_appid_sw = daQjCsb["wx_xcx_appid#wx_xcx"]["qybz"].ToString();
            }
            catch {
                wx_xcx_appid_sw = "0";
            }
            if (this.wx_xcx_appid_sw == "1")
            {
                this.wx_xcx_appid = daQjCsb["wx_xcx_appid#wx_xcx"]["bzxx"].ToString();
                this.jg_URL = daQjCsb["wx_xcx_ymt_host#wx_xcx"]["bzxx"].ToString();
            }
            ser = t.ReadValue("server", "host_url", "system.ini");
            // Seeding the tender fields from the current Fee lets a redemption add to any gwq
            // already recorded for the sale.
            JObject je = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
            this.i_gwq = je["gwq"].ToString();
            this.i_zf0 = je["zf0"].ToString();
            this.i_xj = je["xj"].ToString();
        }

        /// <summary>
        /// Only Enter acts. A 24-character code goes to the member coupon service, an empty box
        /// closes the dialog with OK, and any other length goes to ConsumeJdsCode.
        /// </summary>
        private void textBox1_KeyDown_1(object sender, KeyEventArgs e)
        {
            tools t = new tools();
            Keys keyData = e.KeyCode;
            if (keyData == Keys.Enter)
            {
                if (textBox1.Text.Length == 24)
                { RedeemMemberCoupon(); }
                else
                {
                    if (textBox1.Text == "")
                        this.DialogResult = DialogResult.OK;
                    else
                        RedeemJdsCoupon();
                }
            }
        }
    }
}
