/*
 * Runs the checkout dialog for one sale. On load it reads settings from ini files and from the
 * JSON strings in PublicValue (ywPosParm, QjConfig, pos_jz_data), relabels the payment boxes, and
 * shows the sale total in label2. Pressing Enter in a payment box stores that box's amount in a j
 * field and calls yan, which checks signs against the total and updates zf0 or zhaoling. Enter in
 * xj settles the sale: with online payment on, a shortfall goes through PaymentForm; otherwise the
 * sale is posted to the server. On success a receipt prints and the dialog closes with OK. F1 and
 * F2 open CouponRedemptionForm and PaymentForm, and each form exchanges state with this one
 * through the PublicValue.Fee JSON string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    public partial class CheckoutForm : Form
    {
        /// <summary>
        /// Read from system.ini on load and passed as the last argument of every receipt print
        /// call.
        /// </summary>
        string ver = "";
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
        private string g_qdid;
        /// <summary>
        /// Print layout name from print_set.ini. Each of the four receipt switches compares it with
        /// the same three layout strings and prints nothing for any other value.
        /// </summary>
        private string g_dyfs;
        private string print_name;
        private string g_size;
        /// <summary>
        /// Assigned nowhere in this class; it keeps its default of 0.
        /// </summary>
        private decimal g_discountAmount;
        private string jg_URL;
        private string dikou;
        private string wx_xcx_appid_sw;
        /// <summary>
        /// The last amount per box, indexed by the same ids as ResetBox and yan. yan reads them for
        /// its sign checks and sums.
        /// </summary>
        decimal j0 = 0;
        decimal j1 = 0;
        decimal j2 = 0;
        decimal j3 = 0;
        decimal j4 = 0;
        decimal j5 = 0;
        decimal j6 = 0;
        decimal j7 = 0;
        decimal j8 = 0;
        decimal j9 = 0;
        decimal j10 = 0;
        decimal j11 = 0;
        decimal j12 = 0;
        decimal j13 = 0;
        Label[] mcs;
        public CheckoutForm()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts whole seconds from 1970-01-01 to DateTime.Now, which is the local clock, so the
        /// count includes the machine's offset from UTC. Convert.ToInt64 rounds the fractional
        /// seconds to the nearest whole number instead of truncating them.
        /// </summary>
        public string GetTimeStamp()
        {
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        /// <summary>
        /// Pads a single digit with a leading zero: 3 gives "03" and 10 gives "10". Convert.ToInt16
        /// throws OverflowException for values outside the Int16 range.
        /// </summary>
        public string FormatTwoDigits(int s)
        {
            return Convert.ToInt16(s) < 10 ? "0" + s.ToString() : s.ToString();
        }

        /// <summary>
        /// Runs before the form is shown. It fills the private settings fields, decides whether
        /// online payment is on, relabels the payment boxes and puts the sale total in label2. Any
        /// settings lookup that throws here aborts the load.
        /// </summary>
        private void CheckoutForm_Load(object sender, EventArgs e)
        {
            // tools.ReadValue takes a section, a key and a file name. Every ini read in this class
            // goes through a fresh tools instance like this one.
            tools p = new tools();
            ver = p.ReadValue("ver", "ver", "system.ini");
            // The timestamp is overwritten on every load of this form.
            PublicValue.Timestamp = GetTimeStamp();
            g_dyfs = p.ReadValue("gub", "fs", "print_set.ini");
            print_name = p.ReadValue("printer", "name", "print_set.ini");
            g_size = p.ReadValue("gub", "size", "print_set.ini");

            // The JObject indexer returns null for a missing key, so the ToString calls on
            // ywPosParm and QjConfig entries throw if a key is absent. The only lookup guarded
            // against that is the wx_xcx one below.
            JObject ywPosParm = (JObject)JsonConvert.DeserializeObject(PublicValue.ywPosParm);
            wechatPayCompanyId = ywPosParm["wechatpaycompanyid"].ToString();

            ma6 = p.ReadValue("server", "ma6", "system.ini");
            token = p.ReadValue("server", "token", "system.ini");
            g_dw = p.ReadValue("server", "gdwmc", "system.ini");
            g_ccy_dm = p.ReadValue("server", "username", "system.ini");
            g_ccy_mc = p.ReadValue("server", "usermc", "system.ini");
            g_rq = p.ReadValue("server", "g_rq", "system.ini");
            // QjConfig entries are keyed as "name#group". The code compares their qybz field with
            // "1" as an on/off switch and reads bzxx as a text value.
            JObject qjConfig = (JObject)JsonConvert.DeserializeObject(PublicValue.QjConfig);
            jdstokenurl = qjConfig["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = qjConfig["commonjdscoupon#jds"]["bzxx"].ToString();
            g_bmbh = p.ReadValue("server", "bmbh", "system.ini");
            g_property = qjConfig["spsfjm#xtcs"]["qybz"].ToString();
            jdstokenurl = qjConfig["jds_token_url#jds"]["bzxx"].ToString();
            consumeurl = qjConfig["commonjdscoupon#jds"]["bzxx"].ToString();
            g_lyjs = qjConfig["pos_lyjs#pos_lyjs_fl"]["qybz"].ToString();
            ppqx = qjConfig["sfqyppqx#xtcs"]["qybz"].ToString();
            bx_permit = qjConfig["goods_property#spbx"]["qybz"].ToString();
            curUrl = qjConfig["ymt_share_url#ymt"]["bzxx"].ToString();
            g_zdzk = qjConfig["sfqyygzdzk#xtcs"]["qybz"].ToString();

            // If this entry is missing, the switch falls back to "0" and the appid and host
            // lookups below are skipped, so wx_xcx_appid and jg_URL stay null.
            try
            {
                wx_xcx_appid_sw = qjConfig["wx_xcx_appid#wx_xcx"]["qybz"].ToString();
            }
            catch
            {
                wx_xcx_appid_sw = "0";
            }

            if (wx_xcx_appid_sw == "1")
            {
                wx_xcx_appid = qjConfig["wx_xcx_appid#wx_xcx"]["bzxx"].ToString();
                jg_URL = qjConfig["wx_xcx_ymt_host#wx_xcx"]["bzxx"].ToString();
            }
 
            // dikou and g_gwq further down read the same qybz field.
            dikou = qjConfig["jdscoupondikouhuokuan#jds"]["qybz"].ToString();
            tmlsh_bz = qjConfig["sfyxtmlsh#xtcs"]["qybz"].ToString();

            g_qdid = p.ReadValue("server", "qdid", "system.ini");

            g_qjfs = ywPosParm["xsmrjg"].ToString();
            isallowstock = ywPosParm["isallowstock"].ToString();

            // When ppqx is "1", g_ppqx takes the cashier code read from the username key; any
            // other value gives "%".
            if (ppqx == "1")
                g_ppqx = g_ccy_dm;
            else
                g_ppqx = "%";

            // These six values are checked for empty strings right below; they are not stored on
            // the form.
            string wechatpaycompanyid = ywPosParm["wechatpaycompanyid"].ToString();
            string wechatpaycompanyname = ywPosParm["wechatpaycompanyname"].ToString();
            string walletid = ywPosParm["jdsorgid"].ToString();
            string walletkey = ywPosParm["paykey"].ToString();
            string walletprivatekey = ywPosParm["payprivatekey"].ToString();
            string walletpublickey = ywPosParm["paypublickey"].ToString();
            // Online payment is on only when all six wallet settings in ywPosParm are non-empty.
            // OnlinePayment "0" disables zf0 and makes Enter refuse any shortfall.
            if (wechatpaycompanyid == "" || wechatpaycompanyname == "" || walletid == "" || walletkey == "" || walletprivatekey == "" || walletpublickey == "")
            {
                PublicValue.OnlinePayment = "0";
                zf0.Enabled = false;
            }
            else PublicValue.OnlinePayment = "1";

            g_gwq = qjConfig["jdscoupondikouhuokuan#jds"]["qybz"].ToString();

            // xh runs from "01" to "10", and each xh + "#pos_fklx" entry must exist or the load
            // throws. Type 02 always names mc0, with a colon appended, whatever its qybz is. For
            // enabled types, only 01, 03 and 05 to 09 reach a matching case, which sets the label
            // mcN and makes zfN editable. Type 10 matches no case.
            for (int i = 0; i < 10; i++)
            {
                string xh = FormatTwoDigits(i + 1);
                string qybz = qjConfig[xh + "#pos_fklx"]["qybz"].ToString();
                string csmc = qjConfig[xh + "#pos_fklx"]["csmc"].ToString();
                if (xh == "02") mc0.Text = csmc + ":";
                if (qybz == "1") {
                    if (xh != "02" && xh != "04") {
                        switch (xh) {
                            case "01":
                                mc1.Text = csmc;
                                zf1.ReadOnly = false;
                                break;
                            case "02":
                                mc2.Text = csmc;
                                zf2.ReadOnly = false;
                                break;
                            case "03":
                                mc3.Text = csmc;
                                zf3.ReadOnly = false;
                                break;
                            case "04":
                                mc4.Text = csmc;
                                zf4.ReadOnly = false;
                                break;
                            case "05":
                                mc5.Text = csmc;
                                zf5.ReadOnly = false;
                                break;
                            case "06":
                                mc6.Text = csmc;
                                zf6.ReadOnly = false;
                                break;
                            case "07":
                                mc7.Text = csmc;
                                zf7.ReadOnly = false;
                                break;
                            case "08":
                                mc8.Text = csmc;
                                zf8.ReadOnly = false;
                                break;
                            case "09":
                                mc9.Text = csmc;
                                zf9.ReadOnly = false;
                                break;
                            case "0":
                                mc0.Text = csmc;
                                zf0.ReadOnly = false;
                                break;
                        }
                    }
                }
            }
            // lsje is formatted as "{0,7:f2}", two decimals right-aligned to seven characters, so
            // 58.5 becomes "  58.50". Convert.ToDecimal accepts the leading spaces when
            // label2.Text is parsed later as the sale total.
            JObject sale = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
            string g_dissum = string.Format("{0,7:f2}", Convert.ToDecimal(sale["lsje"]));
            label2.AutoSize = true;
            label2.TextAlign = ContentAlignment.MiddleRight;
            label2.Text = g_dissum;


        }

        /// <summary>
        /// Handles Escape, Enter, F1 and F2 in the cash box. Enter here does not call yan; it
        /// settles the sale, using whatever zf0 and the other boxes hold at that moment.
        /// </summary>
        private void xj_KeyDown(object sender, KeyEventArgs e)
        {
            tools p = new tools();
            Keys lkey = e.KeyCode;
            switch (lkey)
            {
                case Keys.Escape:
                    this.DialogResult = DialogResult.Cancel;
                    break;
                case Keys.Enter:
                    // zc leaves zf0 out, and zcx adds xj, czk, gwq, dd and jf. An empty or
                    // non-numeric box makes Convert.ToDecimal throw FormatException.
                    decimal zc = Convert.ToDecimal(zf1.Text) + Convert.ToDecimal(zf2.Text) + Convert.ToDecimal(zf3.Text) + Convert.ToDecimal(zf4.Text) + Convert.ToDecimal(zf5.Text) + Convert.ToDecimal(zf6.Text) + Convert.ToDecimal(zf7.Text) + Convert.ToDecimal(zf8.Text) + Convert.ToDecimal(zf9.Text);
                    decimal zcx = Convert.ToDecimal(xj.Text) + Convert.ToDecimal(czk.Text) + Convert.ToDecimal(gwq.Text) + Convert.ToDecimal(dd.Text) + Convert.ToDecimal(jf.Text) + zc;
                    // Shortfall case. For example, a total of 100 with boxes summing to 70 puts 30
                    // in zf0 and hands the rest to PaymentForm.
                    if (zcx < Convert.ToDecimal(label2.Text))  //总和小于销售合计
                    {
                        // PaymentAmount is always the whole sale total; the remainder reaches
                        // PaymentForm only through zf0 inside the Fee string.
                        PublicValue.PaymentAmount = label2.Text;
                        if (PublicValue.OnlinePayment == "1")
                        {
                            // This value is not formatted the way yan formats zf0, so it has no
                            // padding or fixed decimals.
                            zf0.Text = Convert.ToString(Convert.ToDecimal(label2.Text) - zcx);
                            //======这里可用json写法,唉 随便了  直接自己乱写哈哈
                            PublicValue.Fee = "{\"xj\":\"" + xj.Text + "\",\"czk\":\"" + czk.Text + "\",\"zf0\":\"" + zf0.Text + "\",\"zf2\":\"" + zf2.Text + "\",\"zf1\":\"" + zf1.Text + "\",\"gwq\":\"" + gwq.Text + "\",\"dd\":\"" + dd.Text + "\",\"zf3\":\"" + zf3.Text + "\",\"zf4\":\"" + zf4.Text + "\",\"zf5\":\"" + zf5.Text + "\",\"zf6\":\"" + zf6.Text + "\",\"zf7\":\"" + zf7.Text + "\",\"zf8\":\"" + zf8.Text + "\",\"zf9\":\"" + zf9.Text + "\",\"zhaoling\":\"" + zhaoling.Text + "\"}";
                            // PaymentForm is modal, and only its DialogResult is checked. On OK
                            // the voucher number is taken from PublicValue.VoucherNumber, not from
                            // a server reply. The box texts are concatenated into Fee without
                            // escaping.
                            PaymentForm zf = new PaymentForm();
                            zf.ShowDialog();
                            if (zf.DialogResult == DialogResult.OK)
                            {
                                string pzh = PublicValue.VoucherNumber;
                                // The print calls read jq_url, ma6 and token from system.ini again
                                // instead of using the fields loaded earlier.
                                esc_print print = new esc_print();
                                switch (g_dyfs)
                                {
                                    case "尺码纵向格式":
                                        print.printTest_ls_2_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                        break;
                                    case "尺码款式汇总格式":
                                        print.printTest_ls_3_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                        break;
                                    case "尺码颜色汇总格式":
                                        print.printTest_ls_4_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                        break;
                                }
                                // Setting DialogResult on a modal form closes it and returns OK to
                                // the caller.
                                this.DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                MessageBox.Show("支付失败");
                            }
                            // The payment form is disposed whether payment succeeded or failed; on
                            // failure the checkout stays open.
                            zf.Dispose();
                        }
                        else {
                            // With online payment off, a shortfall is refused and nothing is
                            // changed.
                            MessageBox.Show("金额不够，不能结算");
                        }
                    }
                    else
                    {
                        // Covered case: the boxes meet or exceed the total. A positive zf0 means
                        // an online remainder from yan or an earlier Enter is still pending.
                        if (Convert.ToDecimal(zf0.Text) > 0)
                        {
                            PublicValue.PaymentAmount = label2.Text;
                            if (PublicValue.OnlinePayment == "1")
                            {
                                // Overpaid case. For example, a total of 100 with xj at 120 sets
                                // zf0 to 0 and zhaoling to 20. Nothing is posted yet; the next
                                // Enter takes the zf0 = 0 branch, which settles the sale.
                                if (Convert.ToDecimal(label2.Text) < zcx)
                                {
                                    if (Convert.ToDecimal(xj.Text) > Convert.ToDecimal(label2.Text))
                                    {
                                        zf0.Text = "0";
                                        zhaoling.Text = Convert.ToString(-1 * (Convert.ToDecimal(label2.Text) - Convert.ToDecimal(xj.Text)));
                                    }
                                }
                                else
                                {
                                    // This branch runs only when the boxes sum exactly to the
                                    // total, so zf0 is set to 0 before PaymentForm opens.
                                    zf0.Text = Convert.ToString(Convert.ToDecimal(label2.Text) - zcx);
                                    //======这里可用json写法,唉 随便了  直接自己乱写哈哈
                                    PublicValue.Fee = "{\"xj\":\"" + xj.Text + "\",\"czk\":\"" + czk.Text + "\",\"zf0\":\"" + zf0.Text + "\",\"zf2\":\"" + zf2.Text + "\",\"zf1\":\"" + zf1.Text + "\",\"gwq\":\"" + gwq.Text + "\",\"dd\":\"" + dd.Text + "\",\"zf3\":\"" + zf3.Text + "\",\"zf4\":\"" + zf4.Text + "\",\"zf5\":\"" + zf5.Text + "\",\"zf6\":\"" + zf6.Text + "\",\"zf7\":\"" + zf7.Text + "\",\"zf8\":\"" + zf8.Text + "\",\"zf9\":\"" + zf9.Text + "\",\"zhaoling\":\"" + zhaoling.Text + "\"}";
                                    PaymentForm zf = new PaymentForm();
                                    zf.ShowDialog();
                                    if (zf.DialogResult == DialogResult.OK)
                                    {
                                        string pzh = PublicValue.VoucherNumber;
                                        esc_print print = new esc_print();
                                        switch (g_dyfs)
                                        {
                                            case "尺码纵向格式":
                                                print.printTest_ls_2_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                                break;
                                            case "尺码款式汇总格式":
                                                print.printTest_ls_3_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                                break;
                                            case "尺码颜色汇总格式":
                                                print.printTest_ls_4_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                                break;
                                        }
                                        this.DialogResult = DialogResult.OK;
                                    }
                                    else
                                    {
                                        MessageBox.Show("支付失败");
                                    }
                                    zf.Dispose();
                                }
                            }
                            else
                            {
                                // With online payment off, a pending remainder in zf0 blocks
                                // settlement.
                                MessageBox.Show("金额过大，不能结算");
                            }
                        }
                        else {
                            {
                                //判断是否有找零
                                zcx = Convert.ToDecimal(zf0.Text) + Convert.ToDecimal(zf1.Text) + Convert.ToDecimal(zf2.Text) + Convert.ToDecimal(zf3.Text) + Convert.ToDecimal(zf4.Text) + Convert.ToDecimal(zf5.Text) + Convert.ToDecimal(zf6.Text) + Convert.ToDecimal(zf7.Text) + Convert.ToDecimal(zf8.Text) + Convert.ToDecimal(zf9.Text);
                                // zcx now includes zf0, and the change is everything paid minus
                                // the total. For example, a total of 100 with xj at 150 gives
                                // zhaoling 50 and a net cash amount of 100.
                                decimal zcx1 = Convert.ToDecimal(xj.Text) + Convert.ToDecimal(czk.Text) + Convert.ToDecimal(gwq.Text) + Convert.ToDecimal(dd.Text) + Convert.ToDecimal(jf.Text) + zcx;
                                zhaoling.Text = Convert.ToString(zcx1 - Convert.ToDecimal(label2.Text));

                                // pos_jz_data is parsed fresh, and the payment fields are written
                                // over it. The xj field holds cash after change, not the amount
                                // tendered.
                                JObject robj = (JObject)JsonConvert.DeserializeObject(PublicValue.pos_jz_data);
                                decimal netCash = Convert.ToDecimal(xj.Text) - Convert.ToDecimal(zhaoling.Text);
                                robj["xj"]=netCash.ToString();
                                robj["hyk"] = czk.Text;
                                robj["ng"] = zf0.Text;
                                robj["ngq"] = zf2.Text;
                                robj["xyk"] = zf1.Text;
                                robj["gwq"] = gwq.Text;
                                robj["dj"] = dd.Text;
                                robj["yhe"] = zf3.Text;
                                robj["zdyzf"] = zf4.Text;
                                robj["zdyzf1"] = zf5.Text;
                                robj["zdyzf2"] = zf6.Text;
                                robj["zdyzf3"] = zf7.Text;
                                robj["zdyzf4"] = zf8.Text;
                                robj["zdyzf5"] = zf9.Text;
                                robj["zl"] = zhaoling.Text;
                                // The local pos below hides the pos field. The reply must parse as
                                // JSON with code and message, and with pzh when code is "Y", or an
                                // exception is thrown.
                                ser = p.ReadValue("server", "host_url", "system.ini");
                                string g_p = JsonConvert.SerializeObject(robj);
                                string pos = ser + "/Pos/PosMain";
                                string data = p.wfPostDataToUrl(g_p, pos);
                                JObject reply = (JObject)JsonConvert.DeserializeObject(data);
                                if (reply["code"].ToString() == "Y")
                                {
                                    // The server message is shown before the receipt prints; a
                                    // reply other than "Y" shows only the message and keeps the
                                    // dialog open.
                                    MessageBox.Show(reply["message"].ToString());
                                    string pzh = reply["pzh"].ToString();
                                    esc_print print = new esc_print();
                                    switch (g_dyfs)
                                    {
                                        case "尺码纵向格式":
                                            print.printTest_ls_2_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                            break;
                                        case "尺码款式汇总格式":
                                            print.printTest_ls_3_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                            break;
                                        case "尺码颜色汇总格式":
                                            print.printTest_ls_4_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                            break;
                                    }
                                    this.DialogResult = DialogResult.OK;
                                }
                                else
                                { MessageBox.Show(reply["message"].ToString()); }

                            }
                        }
                    }
                    break;
                // F1 hands the current total and all box texts to the coupon form.
                // PublicValue.quan_ret_Amount carries the total there and brings back the new one.
                case Keys.F1:
                    PublicValue.PaymentAmount = label2.Text;
                    // quan_Amount keeps the total from the first F1 press and is cleared only
                    // once the sale is completed, so later F1 presses leave it unchanged.
                    if (PublicValue.quan_Amount == null || PublicValue.quan_Amount == "") PublicValue.quan_Amount = label2.Text;
                    PublicValue.quan_ret_Amount = label2.Text;
                    //======这里可用json写法,唉 随便了  直接自己乱写哈哈
                    PublicValue.Fee = "{\"xj\":\"" + xj.Text + "\",\"czk\":\"" + czk.Text + "\",\"zf0\":\"" + zf0.Text + "\",\"zf2\":\"" + zf2.Text + "\",\"zf1\":\"" + zf1.Text + "\",\"gwq\":\"" + gwq.Text + "\",\"dd\":\"" + dd.Text + "\",\"zf3\":\"" + zf3.Text + "\",\"zf4\":\"" + zf4.Text + "\",\"zf5\":\"" + zf5.Text + "\",\"zf6\":\"" + zf6.Text + "\",\"zf7\":\"" + zf7.Text + "\",\"zf8\":\"" + zf8.Text + "\",\"zf9\":\"" + zf9.Text + "\",\"zhaoling\":\"" + zhaoling.Text + "\"}";
                    CouponRedemptionForm quanForm;
                    quanForm = new CouponRedemptionForm();
                    quanForm.ShowDialog();
                    // On OK, label2 and every box are restored from PublicValue.Fee, so the coupon
                    // form must leave all fifteen keys in it. A cancel leaves this form unchanged.
                    if (quanForm.DialogResult == DialogResult.OK)
                    {
                        label2.Text = PublicValue.quan_ret_Amount;
                        JObject fee = (JObject)JsonConvert.DeserializeObject(PublicValue.Fee);
                        xj.Text = fee["xj"].ToString();
                        czk.Text = fee["czk"].ToString();
                        zf0.Text = fee["zf0"].ToString();
                        zf2.Text = fee["zf2"].ToString();
                        zf1.Text = fee["zf1"].ToString();
                        gwq.Text = fee["gwq"].ToString();
                        dd.Text = fee["dd"].ToString();
                        zf3.Text = fee["zf3"].ToString();
                        zf4.Text = fee["zf4"].ToString();
                        zf5.Text = fee["zf5"].ToString();
                        zf6.Text = fee["zf6"].ToString();
                        zf7.Text = fee["zf7"].ToString();
                        zf8.Text = fee["zf8"].ToString();
                        zf9.Text = fee["zf9"].ToString();
                        zhaoling.Text = fee["zhaoling"].ToString();
                    }
                    quanForm.Dispose();
                    break;
                // F2 opens PaymentForm for the whole total at any time, without the sum or sign
                // checks that Enter makes. A cancel leaves everything as it was.
                case Keys.F2:
                    PublicValue.Fee = "{\"xj\":\"" + xj.Text + "\",\"czk\":\"" + czk.Text + "\",\"zf0\":\"" + zf0.Text + "\",\"zf2\":\"" + zf2.Text + "\",\"zf1\":\"" + zf1.Text + "\",\"gwq\":\"" + gwq.Text + "\",\"dd\":\"" + dd.Text + "\",\"zf3\":\"" + zf3.Text + "\",\"zf4\":\"" + zf4.Text + "\",\"zf5\":\"" + zf5.Text + "\",\"zf6\":\"" + zf6.Text + "\",\"zf7\":\"" + zf7.Text + "\",\"zf8\":\"" + zf8.Text + "\",\"zf9\":\"" + zf9.Text + "\",\"zhaoling\":\"" + zhaoling.Text + "\"}";
                    PublicValue.PaymentAmount = label2.Text;
                    PaymentForm payForm = new PaymentForm();
                    payForm.ShowDialog();
                    if (payForm.DialogResult == DialogResult.OK)
                    {
                        PublicValue.quan_Amount = "";
                        string pzh = PublicValue.VoucherNumber;
                        esc_print print = new esc_print();
                        switch (g_dyfs)
                        {
                            case "尺码纵向格式":
                                print.printTest_ls_2_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                break;
                            case "尺码款式汇总格式":
                                print.printTest_ls_3_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                break;
                            case "尺码颜色汇总格式":
                                print.printTest_ls_4_s(print_name, g_size, p.ReadValue("server", "jq_url", "system.ini"), p.ReadValue("server", "ma6", "system.ini"), pzh, p.ReadValue("server", "token", "system.ini"), ver);
                                break;
                        }
                        this.DialogResult = DialogResult.OK;
                    }
                    payForm.Dispose();
                    break;
            }
        }

        public int GetConstantOne()
        {
            return 1;
        }
        private void xj_TextChanged(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            tools p = new tools();
        }
        /// <summary>
        /// Resets one box to "0" and clears its j field, using yan's numbering: 0 xj, 1 zf1, 2 czk,
        /// 3 jf, 4 gwq, 5 zf2, 6 zf3, 7 dd, 8 zf4, 9 zf5, 10 zf6, 11 zf7, 12 zf8, 13 zf9. Any other
        /// id does nothing.
        /// </summary>
        private void ResetBox(int id)
        {
            switch (id)
            {
                case 0:
                    xj.Text = "0";
                    j0 = 0;
                    break;
                case 1:
                    zf1.Text = "0";
                    j1 = 0;
                    break;
                case 2:
                    czk.Text = "0";
                    j2 = 0;
                    break;
                case 3:
                    jf.Text = "0";
                    j3 = 0;
                    break;
                case 4:
                    gwq.Text = "0";
                    j4 = 0;
                    break;
                case 5:
                    zf2.Text = "0";
                    j5 = 0;
                    break;
                case 6:
                    zf3.Text = "0";
                    j6 = 0;
                    break;
                case 7:
                    dd.Text = "0";
                    j7 = 0;
                    break;
                case 8:
                    zf4.Text = "0";
                    j8 = 0;
                    break;
                case 9:
                    zf5.Text = "0";
                    j9 = 0;
                    break;
                case 10:
                    zf6.Text = "0";
                    j10 = 0;
                    break;
                case 11:
                    zf7.Text = "0";
                    j11 = 0;
                    break;
                case 12:
                    zf8.Text = "0";
                    j12 = 0;
                    break;
                case 13:
                    zf9.Text = "0";
                    j13 = 0;
                    break;
            }
        }
        /// <summary>
        /// Checks the box just confirmed against the sale total, then updates either the online
        /// remainder in zf0 or the change in zhaoling. The id is the box that ResetBox clears on a
        /// sign error, so it must use the same numbering as ResetBox and the KeyDown handlers.
        /// Returns false on a sign error, or on a shortfall when a cash amount is keyed and online
        /// payment is off.
        /// </summary>
        private bool yan(int id)
        {
            decimal n = 0;
            decimal z = 0;
            // The total is parsed again on every call because F1 can change label2.
            z = Convert.ToDecimal(label2.Text);
            // j2 and j0 are read from czk and xj on every call, with an empty czk counting as 0.
            // Every other j keeps the value from its box's last Enter.
            if (czk.Text == "") j2 = 0;
            else j2 = Convert.ToDecimal(czk.Text);
            j0 = Convert.ToDecimal(xj.Text);
            // For a negative total, every amount must be zero or negative. If any is positive,
            // only the box just confirmed is reset, even if the positive value sits in a different
            // box.
            if (z < 0)
            {
                if (j0 > 0 || j1 > 0 || j2 > 0 || j3 > 0 || j4 > 0 || j5 > 0 || j6 > 0 || j7 > 0 || j8 > 0 || j9 > 0 || j10 > 0 || j11 > 0 || j12 > 0 || j13 > 0)
                {
                    MessageBox.Show("金额不能为正数");
                    ResetBox(id);
                    return false;
                }
                // A negative total never leaves an online remainder in zf0.
                zf0.Text = "0";
            }
            else
            {
                // For a non-negative total, any negative amount is rejected the same way.
                if (j0 < 0 || j1 < 0 || j2 < 0 || j3 < 0 || j4 < 0 || j5 < 0 || j6 < 0 || j7 < 0 || j8 < 0 || j9 < 0 || j10 < 0 || j11 < 0 || j12 < 0 || j13 < 0)
                {
                    MessageBox.Show("金额不能为负数");
                    ResetBox(id);
                    return false;
                }
            }

            // No-cash path: change is cleared, and n is the total minus all non-cash amounts. For
            // example, a total of 100 with zf1 at 60 gives n = 40, so zf0 becomes "  40.00" when
            // online payment is on.
            if (j0 == 0)
            {
                zhaoling.Text = "0";
                if (z >= 0)
                {
                    n = z - j1 - j2 - j3 - j4 - j5 - j6 - j7 - j8 - j9 - j10 - j11 - j12 - j13;
                    if (n >= 0)
                    {
                        if (PublicValue.OnlinePayment == "1")
                        {
                            if (n > 0)
                            {
                                // Same seven-character, two-decimal padding as label2.
                                string m2 = string.Format("{0,7:f2}", n);
                                zf0.Text = m2;
                            }
                            else zf0.Text = "0.00";
                        }
                    }
                    else
                    {
                        // If non-cash amounts exceed the total, the excess goes into xj as a
                        // negative amount. For example, zf1 at 120 against 100 sets xj and j0 to
                        // -20.
                        xj.Text = n.ToString();
                        j0 = n;
                    }

                }
            }
            else
            {
                // Cash path with a non-negative total. When cash pushes the sum past the total,
                // neither zf0 nor zhaoling changes here.
                if (z >= 0)
                {
                    if (z - j0 - j1 - j2 - j3 - j4 - j5 - j6 - j7 - j8 - j9 - j10 - j11 - j12 - j13 >= 0)
                    {
                        if (PublicValue.OnlinePayment == "1")
                        {
                            n = z - j0 - j1 - j2 - j3 - j4 - j5 - j6 - j7 - j8 - j9 - j10 - j11 - j12 - j13;
                            if (n > 0)
                            {
                                string m2 = string.Format("{0,7:f2}", n);
                                zf0.Text = m2;
                            }
                            else zf0.Text = "0.00";
                        }
                        else {
                            MessageBox.Show("金额不够");
                            return false;
                        }
                    }
                }
                else
                {
                    // Cash path with a negative total. For example, a total of -50 with j0 at -30
                    // gives n = -(-50 + 30) = 20, so zhaoling becomes "20". A result of zero or
                    // less leaves zhaoling unchanged.
                    n = (z - j0 - j1 - j2 - j3 - j4 - j5 - j6 - j7 - j8 - j9 - j10 - j11 - j12 - j13) * -1;
                    if (n > 0) zhaoling.Text = n.ToString();
                }
            }
            return true;
        }

        private void CheckoutForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each of the handlers below stores its box in its j field before calling yan, so yan sees
        /// the new value, and each ignores yan's result. Here the id is 1, so a sign error clears
        /// zf1 and j1.
        /// </summary>
        private void zf1_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j1 = Convert.ToDecimal(zf1.Text);
                yan(1);
            }
            if (lkey == Keys.Escape)
            {
                // Escape in these boxes cancels the checkout, as it does in xj.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 3, so a sign error clears jf and j3.
        /// </summary>
        private void jf_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j3 = Convert.ToDecimal(jf.Text);
                yan(3);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 5, so a sign error clears zf2 and j5.
        /// </summary>
        private void zf2_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j5 = Convert.ToDecimal(zf2.Text);
                yan(5);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 7, so a sign error clears dd and j7.
        /// </summary>
        private void dd_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j7 = Convert.ToDecimal(dd.Text);
                yan(7);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 9, so a sign error clears zf5 and j9.
        /// </summary>
        private void zf5_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j9 = Convert.ToDecimal(zf5.Text);
                yan(9);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 11, so a sign error clears zf7 and j11.
        /// </summary>
        private void zf7_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j11 = Convert.ToDecimal(zf7.Text);
                yan(11);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 13, so a sign error clears zf9 and j13.
        /// </summary>
        private void zf9_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j13 = Convert.ToDecimal(zf9.Text);
                yan(13);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// No j field is set here because yan reads czk into j2 itself. A sign error clears czk.
        /// </summary>
        private void czk_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                yan(2);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 4, so a sign error clears gwq and j4.
        /// </summary>
        private void gwq_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j4 = Convert.ToDecimal(gwq.Text);
                yan(4);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 6, so a sign error clears zf3 and j6.
        /// </summary>
        private void zf3_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j6 = Convert.ToDecimal(zf3.Text);
                yan(6);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 8, so a sign error clears zf4 and j8.
        /// </summary>
        private void zf4_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j8 = Convert.ToDecimal(zf4.Text);
                yan(8);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 10, so a sign error clears zf6 and j10.
        /// </summary>
        private void zf6_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j10 = Convert.ToDecimal(zf6.Text);
                yan(10);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Uses id 12, so a sign error clears zf8 and j12.
        /// </summary>
        private void zf8_KeyDown(object sender, KeyEventArgs e)
        {
            Keys lkey = e.KeyCode;
            if (lkey == Keys.Enter)
            {
                j12 = Convert.ToDecimal(zf8.Text);
                yan(12);
            }
            if (lkey == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
