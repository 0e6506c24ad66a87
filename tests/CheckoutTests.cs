/*
 * Drives the checkout the way a cashier does, through a MainForm fed with keys by one Driver per
 * test. Before each F12 a test registers answers with On<T> for the dialogs it expects; Driver
 * runs them while those dialogs are open, and each Assert failure is held in err and rethrown by
 * F12 once the key returns. The constructor's sp_list answer lets Sale add goods by style code.
 * Each test then checks Driver's messages, the receipt written to printer.out and the lines left
 * in PublicValue.pos_jz_data.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using pos;
using Xunit;

namespace Tests
{
    // The sale's end as a cashier runs it from the main window: F12 opens CheckoutForm, which
    // records the sale itself or through PaymentForm, F1 there opens CouponRedemptionForm.
    [Collection("pos")]
    public class CheckoutTests : IDisposable
    {
        /// <summary>
        /// Wallet is a code the payment server pays at once; Pending is a code whose payment is
        /// settled afterwards by PayQuery.
        /// </summary>
        private const string Wallet = "134000000000000001", Pending = "284000000000000003";
        private readonly PosFixture fx;
        private readonly Driver d = new Driver();
        private Exception err;

        public CheckoutTests(PosFixture fx)
        {
            this.fx = fx;
            // The tests share the fixture's process, so its state is reset first and the previous
            // receipt is deleted; Receipt would otherwise read an older sale.
            fx.Restart();
            File.Delete(Path.Combine(fx.Dir, "printer.out"));
            // These static fields outlive a MainForm, so a member, coupon amount or voucher number
            // from the previous test would reach this sale.
            PublicValue.MemberCard = PublicValue.quan_Amount = PublicValue.jds_discountAmount = PublicValue.VoucherNumber = PublicValue.quan_ret_Amount = null;
            // Registered once for the whole test: every style code Sale enters opens sp_list, and
            // Enter there adds its first row to the sale.
            On<sp_list>(f => Driver.Key(f, "textBox1_KeyDown", Keys.Enter));
        }

        public void Dispose()
        {
            d.Dispose();
            // A dialog the program left to the finalizer can fail there under Mono and end the run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>A main window with a sale of the first goods each style code finds.</summary>
        private static MainForm Sale(params string[] styles)
        {
            MainForm m = new MainForm();
            m.Show();
            // Each code goes through sp_list, so two equal codes make two lines: Sale("A1001",
            // "A1001") gives two lines of 99.
            foreach (string s in styles) Enter(m, "textBox1", s, "textBox1_KeyDown");
            return m;
        }

        private static void Enter(Form f, string box, string text, string handler)
        {
            Driver.Get<TextBox>(f, box).Text = text;
            Driver.Key(f, handler, Keys.Enter);
        }

        private static string Text(Form f, string name) { return Driver.Get<Control>(f, name).Text; }

        /// <summary>Answers form T; a fault inside is kept for F12 to throw, and a form left open is cancelled.</summary>
        private void On<T>(Action<T> act) where T : Form
        {
            d.On<T>(f =>
            {
                // Only the first fault is kept, because a later one is usually a consequence of
                // it.
                try { act(f); }
                catch (Exception e) { err = err ?? e; }
                // A handler that ends without a result would leave the modal dialog waiting;
                // Cancel lets ShowDialog return so the key handler can finish.
                if (f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
            });
        }

        private void F12(MainForm m)
        {
            Driver.Key(m, "MainForm_KeyDown", Keys.F12);
            // The dialogs run inside the F12 handler, so a fault can only be rethrown here, after
            // that handler has returned.
            if (err != null) throw err;
        }

        private string Receipt()
        {
            // The receipt labels are Chinese and the printer output is read as GB18030, so the
            // Chinese text in the asserts matches it.
            return Encoding.GetEncoding("GB18030").GetString(File.ReadAllBytes(Path.Combine(fx.Dir, "printer.out")));
        }

        private static JArray Lines() { return (JArray)JObject.Parse(PublicValue.pos_jz_data)["YwPosMxList"]; }

        [Fact]
        public void Cash_CoversTotal_SaleRecordedPrintedAndMainStartsNewSale()
        {
            MainForm m = Sale("A1001");
            On<CheckoutForm>(c =>
            {
                // A1001 costs 99, shown padded to width 7.
                Assert.Equal("  99.00", Text(c, "label2"));
                Assert.Equal("Bank card", Text(c, "mc1"));
                Assert.Equal("Scan pay:", Text(c, "mc0"));
                Enter(c, "xj", "120", "xj_KeyDown");
                Assert.Equal(DialogResult.OK, c.DialogResult);
                // Change is cash less total: 120 - 99 = 21.00.
                Assert.Equal("21.00", Text(c, "zhaoling"));
            });
            F12(m);
            // Single also asserts that the save message was the only one; the voucher number
            // follows the fixed prefix.
            string pzh = d.Messages.Single().Replace("sale saved as ", "");
            Assert.Contains("单号:" + pzh + "\n", Receipt());
            // An lsje of 0 shows the main window has started an empty sale after recording this
            // one.
            Assert.Equal("0", JObject.Parse(PublicValue.pos_jz_data)["lsje"].ToString());
            m.Dispose();
        }

        [Fact]
        public void Shortfall_OtherBoxLeavesRestOnline_PaymentFormPaysRecordsAndPrints()
        {
            MainForm m = Sale("A1001");
            On<PaymentForm>(p => Enter(p, "textBox1", Wallet, "textBox1_KeyDown"));
            On<CheckoutForm>(c =>
            {
                Enter(c, "zf1", "30", "zf1_KeyDown");
                // Another box taking 30 leaves 99 - 30 = 69 for scan pay.
                Assert.Equal("  69.00", Text(c, "zf0"));
                // Enter in cash with the scan-pay part unpaid sends it to PaymentForm, which the
                // Wallet answer pays.
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
                Assert.Equal(DialogResult.OK, c.DialogResult);
            });
            F12(m);
            Assert.Empty(d.Messages);
            Assert.StartsWith("LS01", PublicValue.VoucherNumber);
            string r = Receipt();
            Assert.Contains("单号:" + PublicValue.VoucherNumber + "\n", r);
            Assert.Matches(@"扫码支付\s+69.00\n", r);
            Assert.Matches(@"刷卡\s+30\n", r);
            m.Dispose();
        }

        [Fact]
        public void CouponF1_VoucherLowersLinesFromTheLast_CheckoutReloadsAndSaleIsPaid_NextSaleVoucherOnItsOwnTotal()
        {
            MainForm m = Sale("A1001", "A1001");
            // The second tee was priced down to 15 by hand: the 20 voucher empties it and takes 5 off the first.
            JObject sale = JObject.Parse(PublicValue.pos_jz_data);
            sale["YwPosMxList"][1]["sjje"] = sale["YwPosMxList"][1]["danjia"] = "15";
            // The total is set to match the edited line: 99 + 15 = 114.
            sale["lsje"] = "114";
            PublicValue.pos_jz_data = sale.ToString();
            string shown = null;
            Form quan = null, pay = null;
            On<CouponRedemptionForm>(q =>
            {
                quan = q;
                Enter(q, "textBox1", "JDS10001", "textBox1_KeyDown_1");
                shown = Text(q, "label2");
                // An empty code closes the coupon form.
                Enter(q, "textBox1", "", "textBox1_KeyDown_1");
            });
            On<PaymentForm>(p => { pay = p; Enter(p, "textBox1", Wallet, "textBox1_KeyDown"); });
            On<CheckoutForm>(c =>
            {
                // F1 in the cash box opens CouponRedemptionForm; the form then reloads the total
                // from the changed lines.
                Driver.Key(c, "xj_KeyDown", Keys.F1);
                Assert.Equal("优惠券:￥20", shown);
                Assert.Equal("94", Text(c, "label2"));
                Assert.Equal("94", Text(c, "zf0"));
                JArray l = Lines();
                Assert.Equal(new[] { "94", "0" }, l.Select(x => x["sjje"].ToString()));
                // The first line keeps 94 of its 99, a ratio of about 0.949, stored as 0.95.
                Assert.Equal("0.95", l[0]["zkl"].ToString());
                Assert.Equal("JDS10001", l[1]["coupons_list"][0]["coupons_code"].ToString());
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
            });
            F12(m);
            Assert.Matches(@"合计\s+94\n", Receipt());
            // The coupon and payment forms opened in this sale must not be left open.
            Assert.True(quan.IsDisposed && pay.IsDisposed);

            // The next sale's voucher is reckoned on that sale's own total: 20% off 99, not off 114.
            Enter(m, "textBox1", "A1001", "textBox1_KeyDown");
            On<CouponRedemptionForm>(q => { Enter(q, "textBox1", "JDS20001", "textBox1_KeyDown_1"); Enter(q, "textBox1", "", "textBox1_KeyDown_1"); });
            // Escape cancels the checkout, so only the total shown after the coupon is checked.
            On<CheckoutForm>(c => { Driver.Key(c, "xj_KeyDown", Keys.F1); shown = Text(c, "label2"); Driver.Key(c, "xj_KeyDown", Keys.Escape); });
            F12(m);
            Assert.Equal("79.2", shown);
            m.Dispose();
        }

        [Fact]
        public void Yan_NegativeAmountRefusedAndReset_ShortfallRefusedWithOnlinePaymentOff()
        {
            MainForm m = Sale("A1001");
            // Removing the pay key turns online payment off, so a shortfall can no longer go to
            // PaymentForm.
            PublicValue.ywPosParm = PublicValue.ywPosParm.Replace("paykey-demo", "");
            On<CheckoutForm>(c =>
            {
                Enter(c, "gwq", "-5", "gwq_KeyDown");
                // A negative voucher amount is refused with a message and the box is set back to
                // 0.
                Assert.Equal("0", Text(c, "gwq"));
                Driver.Get<TextBox>(c, "xj").Text = "50";
                Enter(c, "zf1", "20", "zf1_KeyDown");
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
                // Cash 50 plus card 20 makes 70, short of 99, so Enter keeps the form open.
                Assert.Equal(DialogResult.None, c.DialogResult);
                // Escape in a box other than cash cancels as well: the unpaid sale stays in the main window.
                Driver.Key(c, "gwq_KeyDown", Keys.Escape);
                Assert.Equal(DialogResult.Cancel, c.DialogResult);
            });
            F12(m);
            // The messages come in the order the refusals happen.
            Assert.Equal(new[] { "金额不能为负数", "金额不够", "金额不够，不能结算" }, d.Messages);
            Assert.Single(Lines());
            m.Dispose();
        }

        [Fact]
        public void CouponTypes_DiscountReprices_GiftRecordsCode_NoDikouAddsToGwq_MemberCouponReplyShows()
        {
            MainForm m = Sale("A1001", "A1002");
            PublicValue.MemberCard = "{\"hykh\":\"V20001\",\"hyh\":\"H0002\"}";
            int opened = 0;
            On<CouponRedemptionForm>(q =>
            {
                // The first opening enters only an empty code, so the form closes without a
                // coupon; the second enters three coupons and then closes.
                foreach (string code in opened++ == 0 ? new[] { "" } : new[] { "JDS20001", "JDS30001", "MC2026000000000000000001", "" })
                    Enter(q, "textBox1", code, "textBox1_KeyDown_1");
            });
            On<CheckoutForm>(c =>
            {
                // Closed without a coupon, the total stays.
                Driver.Key(c, "xj_KeyDown", Keys.F1);
                // The total before any coupon: 99 + 269.1 = 368.10.
                Assert.Equal(" 368.10", Text(c, "label2"));
                Driver.Key(c, "xj_KeyDown", Keys.F1);
                // Twenty percent off both lines: 79.2 + 215.28 = 294.48.
                Assert.Equal("294.48", Text(c, "label2"));
                Driver.Key(c, "xj_KeyDown", Keys.Escape);
            });
            F12(m);
            JArray l = Lines();
            Assert.Equal(new[] { "79.2", "215.28" }, l.Select(x => x["sjje"].ToString()));
            // 0.72 is 0.8 × 0.9, which fits a second line that already stood at 0.9 before the
            // coupon.
            Assert.Equal(new[] { "0.8", "0.72" }, l.Select(x => x["zkl"].ToString()));
            Assert.All(l, x => Assert.Equal(new[] { "JDS20001", "JDS30001" }, x["coupons_list"].Select(c => c["coupons_code"].ToString())));
            Assert.Contains("\"coupon MC2026000000000000000001 used\"", d.Messages.Single());
            m.Dispose();

            // Vouchers that do not cut line prices go to the voucher box instead.
            m = Sale("B2001");
            JObject qj = JObject.Parse(PublicValue.QjConfig);
            qj["jdscoupondikouhuokuan#jds"]["qybz"] = "0";
            PublicValue.QjConfig = qj.ToString();
            // Cleared so that only this sale's coupon reaches the voucher box.
            PublicValue.quan_Amount = null;
            On<CouponRedemptionForm>(q => { Enter(q, "textBox1", "JDS10002", "textBox1_KeyDown_1"); Enter(q, "textBox1", "", "textBox1_KeyDown_1"); });
            On<CheckoutForm>(c =>
            {
                Driver.Key(c, "xj_KeyDown", Keys.F1);
                // With line price cuts turned off, the 50 voucher stays in gwq and scan pay
                // becomes 899 - 50 = 849 while the total stays 899.
                Assert.Equal(new[] { "899", "50", "849" }, new[] { "label2", "gwq", "zf0" }.Select(n => Text(c, n)));
                Driver.Key(c, "xj_KeyDown", Keys.Escape);
            });
            F12(m);
            Assert.Equal("899", Lines()[0]["sjje"].ToString());
            m.Dispose();
        }

        [Fact]
        public void PaymentForm_UnknownCodeAborts_RefusedSaleTakesRevocationPath_PendingSettledByPayQuery_RefusedSaleOrFailedQueryAbortsWithMessage()
        {
            // Two coats where the department has one: the server refuses the sale after the payment,
            // and the coupon consumed for it is revoked by the payment code. Paid once more, the sale
            // is refused again and there is no coupon left to revoke.
            MainForm m = Sale("B2001", "B2001");
            // One PaymentForm opening takes each code in turn, and n counts the openings across
            // all the sales below.
            string[] codes = { "999", Wallet, Wallet };
            int n = 0;
            On<CouponRedemptionForm>(q => { Enter(q, "textBox1", "JDS10001", "textBox1_KeyDown_1"); Enter(q, "textBox1", "", "textBox1_KeyDown_1"); });
            On<PaymentForm>(p =>
            {
                Enter(p, "textBox1", codes[n++], "textBox1_KeyDown");
                Assert.Equal(DialogResult.Abort, p.DialogResult);
            });
            On<CheckoutForm>(c =>
            {
                // The first Enter uses code 999 and aborts; F1 adds the coupon; the next two
                // Enters pay with Wallet and are refused for stock.
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
                Driver.Key(c, "xj_KeyDown", Keys.F1);
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
                Driver.Key(c, "xj_KeyDown", Keys.Enter);
                Driver.Key(c, "xj_KeyDown", Keys.Escape);
            });
            F12(m);
            string stock = "stock of B2001-02-M in department 01 is 1, the sale needs 2";
            Assert.Equal(new[] { "invalid payment code 999", "支付失败" }, d.Messages.Take(2));
            // Only the first refusal has a coupon to revoke, so the revocation message appears
            // once.
            Assert.Equal(new[] { "coupon JDS10001 revoked", stock, "支付失败", stock, "支付失败" }, d.Messages.Skip(d.Messages.Count - 5));
            // No voucher number is set, because no sale was recorded.
            Assert.Null(PublicValue.VoucherNumber);
            m.Dispose();

            m = Sale("A1001");
            // The messages are cleared so this sale is checked on its own.
            d.Messages.Clear();
            // The Pending code completes through PayQuery without a message.
            On<PaymentForm>(p => Enter(p, "textBox1", Pending, "textBox1_KeyDown"));
            On<CheckoutForm>(c => Driver.Key(c, "xj_KeyDown", Keys.Enter));
            F12(m);
            Assert.Empty(d.Messages);
            Assert.Contains("单号:" + PublicValue.VoucherNumber + "\n", Receipt());
            m.Dispose();

            // After that completed sale, a sale the server refuses without a voucher ends the payment
            // dialog with the server's message, paid by Pay or settled by PayQuery.
            m = Sale("B2001", "B2001");
            d.Messages.Clear();
            // n is reset so that this sale uses codes[0] and codes[1], and the next sale uses
            // codes[2].
            codes = new[] { Wallet, Pending, Pending };
            n = 0;
            On<PaymentForm>(p =>
            {
                Enter(p, "textBox1", codes[n++], "textBox1_KeyDown");
                Assert.Equal(DialogResult.Abort, p.DialogResult);
            });
            // Two Enters give two payments, with Wallet and then Pending, and both are refused for
            // stock.
            On<CheckoutForm>(c => { Driver.Key(c, "xj_KeyDown", Keys.Enter); Driver.Key(c, "xj_KeyDown", Keys.Enter); Driver.Key(c, "xj_KeyDown", Keys.Escape); });
            F12(m);
            Assert.Equal(new[] { stock, "支付失败", stock, "支付失败" }, d.Messages);
            m.Dispose();

            // A pending payment that PayQuery finds failed does so too: twelve coats are more than
            // the pending code has left.
            m = Sale(Enumerable.Repeat("B2001", 12).ToArray());
            d.Messages.Clear();
            // No new answer is registered, so the previous PaymentForm answer runs again and
            // enters codes[2], the Pending code.
            On<CheckoutForm>(c => { Driver.Key(c, "xj_KeyDown", Keys.Enter); Driver.Key(c, "xj_KeyDown", Keys.Escape); });
            F12(m);
            Assert.Equal(new[] { "payment failed: insufficient balance", "支付失败" }, d.Messages);
            // Three codes used show that the last sale did reach PaymentForm.
            Assert.Equal(3, n);
            m.Dispose();
        }
    }
}
