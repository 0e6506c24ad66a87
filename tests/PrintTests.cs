using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using pos;
using Xunit;

namespace Tests
{
    // Receipt printing as the checkout joins it: a cash sale recorded by the stand-in through
    // CheckoutForm's own Enter handler, printed in the print_set.ini format into printer.out.
    [Collection("pos")]
    public class PrintTests
    {
        private readonly PosFixture fx;
        public PrintTests(PosFixture fx) { this.fx = fx; }

        static JObject Line(string spkh, string spbh, string ysmc, string cmbh, string sl, string danjia, string sjje)
        {
            return new JObject { { "spkh", spkh }, { "spbh", spbh }, { "ysmc", ysmc }, { "cmbh", cmbh }, { "sl", sl }, { "danjia", danjia }, { "sjje", sjje } };
        }

        [Theory]
        // one row per line: style, colour, size, quantity, price, amount
        [InlineData("尺码纵向格式", @"A1001\s+White\s+S\s+2\s+99\s+198\n", @"A1001\s+Black\s+S\s+1\s+99\s+99\n", @"A1002\s+Blue\s+30\s+1\s+299\s+299\n")]
        // per style: sizes summed over colours, then the style's quantity and amount
        [InlineData("尺码款式汇总格式", @"A1001 Cotton Tee\n\s+S:3\s+M:1\n\s+数量:4\s+金额:396\n", @"A1002 Denim Jeans\n\s+30:1\n\s+数量:1\s+金额:299\n")]
        // per style and colour
        [InlineData("尺码颜色汇总格式", @"A1001 Cotton Tee White\n\s+S:2\s+M:1\n", @"A1001 Cotton Tee Black\n\s+S:1\n", @"A1002 Denim Jeans Blue\n\s+30:1\n")]
        public void CashSale_PrintsRecordedSaleInConfiguredFormat(string format, params string[] body)
        {
            fx.Restart();
            string ini = Path.Combine(fx.Dir, "print_set.ini");
            File.WriteAllText(ini, Regex.Replace(File.ReadAllText(ini), "fs=.*", "fs=" + format));
            string printer = Path.Combine(fx.Dir, "printer.out");
            File.Delete(printer);

            // The main form loads the parameters and the empty sale; ShowSale sums lsje.
            MainForm main = new MainForm();
            typeof(MainForm).GetMethod("MainForm_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, System.EventArgs.Empty });
            JObject sale = JObject.Parse(PublicValue.pos_jz_data);
            sale["YwPosMxList"] = new JArray(
                Line("A1001", "A1001-01-S", "White", "S", "2", "99", "198"),
                Line("A1001", "A1001-02-S", "Black", "S", "1", "99", "99"),
                Line("A1001", "A1001-01-M", "White", "M", "1", "99", "99"),
                Line("A1002", "A1002-03-30", "Blue", "30", "1", "299", "299"));
            typeof(MainForm).GetMethod("ShowSale", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { sale });

            CheckoutForm co = new CheckoutForm();
            co.Show();
            using (Driver d = new Driver())
            {
                Driver.Get<TextBox>(co, "xj").Text = "700";
                Driver.Key(co, "xj_KeyDown", Keys.Enter);
                Assert.Equal(DialogResult.OK, co.DialogResult);
                string pzh = Regex.Match(string.Join("\n", d.Messages), @"LS\d+").Value;
                Assert.NotEqual("", pzh);

                byte[] bytes = File.ReadAllBytes(printer);
                Assert.Equal(new byte[] { 0x1B, 0x40 }, new[] { bytes[0], bytes[1] });
                Assert.Equal(new byte[] { 0x1D, 0x56, 0x00 }, new[] { bytes[bytes.Length - 3], bytes[bytes.Length - 2], bytes[bytes.Length - 1] });
                string text = Encoding.GetEncoding("GB18030").GetString(bytes, 2, bytes.Length - 8);
                Assert.Contains("单号:" + pzh + "\n", text);
                Assert.Matches(@"合计\s+695\n", text);
                // xj goes to the server net of the change: 700 - 5.
                Assert.Matches(@"现金\s+695.00\n", text);
                Assert.Matches(@"找零\s+5.00\n", text);
                Assert.DoesNotContain("储值卡", text);
                foreach (string b in body) Assert.Matches(b, text);
            }
            co.Dispose();
            main.Dispose();
        }
    }
}
