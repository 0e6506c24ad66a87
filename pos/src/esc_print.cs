using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pos
{
    /// <summary>
    /// Prints a recorded sale as an ESC/POS receipt. The sale is fetched again from the store
    /// server with GetPosPrint and appended, as bytes, to the printer named in print_set.ini,
    /// which is opened as a file. Text goes out in GB18030, so a Chinese character takes two
    /// columns of the paper.
    /// </summary>
    public class esc_print
    {
        private Encoding gb = Encoding.GetEncoding("GB18030");
        /// <summary>
        /// Columns of the paper: 32 for print_set.ini size 58, 48 otherwise (80).
        /// </summary>
        private int width;

        //尺码纵向格式: one row per sale line
        public void printTest_ls_2_s(string print_name, string g_size, string jq_url, string ma6, string pzh, string token, string ver)
        {
            print(print_name, g_size, jq_url, ma6, pzh, token, ver, body_2);
        }

        //尺码款式汇总格式: one block per style
        public void printTest_ls_3_s(string print_name, string g_size, string jq_url, string ma6, string pzh, string token, string ver)
        {
            print(print_name, g_size, jq_url, ma6, pzh, token, ver, (mx, sb) => body_group(mx, sb, false));
        }

        //尺码颜色汇总格式: one block per style and colour
        public void printTest_ls_4_s(string print_name, string g_size, string jq_url, string ma6, string pzh, string token, string ver)
        {
            print(print_name, g_size, jq_url, ma6, pzh, token, ver, (mx, sb) => body_group(mx, sb, true));
        }

        /// <summary>
        /// Fetches the sale, writes header, the body the format lays out, and footer, then sends it.
        /// A refused fetch shows the server's message and prints nothing.
        /// </summary>
        private void print(string print_name, string g_size, string jq_url, string ma6, string pzh, string token, string ver, Action<JArray, StringBuilder> body)
        {
            tools t = new tools();
            width = g_size == "58" ? 32 : 48;
            string data = JsonConvert.SerializeObject(new JObject(
                new JProperty("method", "GetPosPrint"),
                new JProperty("sixCode", ma6),
                new JProperty("token", token),
                new JProperty("pzh", pzh)));
            string st = t.jqPostDataToUrl(data, jq_url + "/Pos/PosMain", token);
            if (st == "") return;
            JObject o = (JObject)JsonConvert.DeserializeObject(st);
            if (o["code"] + "" != "Y")
            {
                MessageBox.Show(o["message"] + "");
                return;
            }
            JObject ls = (JObject)o["body"];
            string line = new string('-', width) + "\n";

            StringBuilder sb = new StringBuilder();
            sb.Append(center("销售小票"));
            sb.Append("单号:" + ls["pzh"] + "\n");
            sb.Append("日期:" + ls["sj"] + "\n");
            sb.Append("收银员:" + ls["ygbh"] + "\n");
            sb.Append("会员:" + ls["hykh"] + "\n");
            sb.Append(line);
            body((JArray)ls["YwPosMxList"], sb);
            sb.Append(line);
            sb.Append(row("合计", ls["lsje"] + ""));
            string[,] fk = { { "xj", "现金" }, { "hyk", "储值卡" }, { "ng", "扫码支付" }, { "ngq", "内购券" }, { "xyk", "刷卡" }, { "gwq", "购物券" }, { "dj", "定金" }, { "yhe", "优惠额" }, { "zdyzf", "自定义" }, { "zdyzf1", "自定义1" }, { "zdyzf2", "自定义2" }, { "zdyzf3", "自定义3" }, { "zdyzf4", "自定义4" }, { "zdyzf5", "自定义5" } };
            for (int i = 0; i < fk.GetLength(0); i++)
            {
                if (num(ls[fk[i, 0]]) != 0) sb.Append(row(fk[i, 1], ls[fk[i, 0]] + ""));
            }
            sb.Append(row("找零", ls["zl"] + ""));
            sb.Append(line);
            sb.Append(center(ver));

            List<byte> bytes = new List<byte> { 0x1B, 0x40 };           // ESC @ 初始化
            bytes.AddRange(gb.GetBytes(sb.ToString()));
            bytes.AddRange(new byte[] { 0x1B, 0x64, 0x04, 0x1D, 0x56, 0x00 });   // ESC d 4 走纸, GS V 0 切纸
            using (FileStream fs = new FileStream(print_name, FileMode.Append, FileAccess.Write))
            {
                fs.Write(bytes.ToArray(), 0, bytes.Count);
            }
        }

        private void body_2(JArray mx, StringBuilder sb)
        {
            int ys = (width - 23) * 2 / 5;
            int kh = width - 23 - ys;
            sb.Append(cell("款号", kh, false) + cell("颜色", ys, false) + cell("尺码", 4, false) + cell("数量", 4, true) + cell("单价", 7, true) + cell("金额", 8, true) + "\n");
            foreach (JToken m in mx)
            {
                sb.Append(cell(m["spkh"] + "", kh, false) + cell(m["ysmc"] + "", ys, false) + cell(m["cmbh"] + "", 4, false) + cell(m["sl"] + "", 4, true) + cell(m["danjia"] + "", 7, true) + cell(m["sjje"] + "", 8, true) + "\n");
            }
        }

        /// <summary>
        /// Groups the lines by style (and colour when bycolor), keeping first-seen order, and prints
        /// each group's sizes with summed quantities, then the group's quantity and amount.
        /// </summary>
        private void body_group(JArray mx, StringBuilder sb, bool bycolor)
        {
            List<string> keys = new List<string>();
            Dictionary<string, List<JToken>> groups = new Dictionary<string, List<JToken>>();
            foreach (JToken m in mx)
            {
                string key = m["spkh"] + (bycolor ? "\t" + m["ysmc"] : "");
                if (!groups.ContainsKey(key))
                {
                    keys.Add(key);
                    groups[key] = new List<JToken>();
                }
                groups[key].Add(m);
            }
            foreach (string key in keys)
            {
                List<JToken> g = groups[key];
                sb.Append(g[0]["spkh"] + " " + g[0]["ksmc"] + (bycolor ? " " + g[0]["ysmc"] : "") + "\n");
                List<string> cms = new List<string>();
                Dictionary<string, decimal> cmsl = new Dictionary<string, decimal>();
                decimal sl = 0, je = 0;
                foreach (JToken m in g)
                {
                    string cm = m["cmbh"] + "";
                    if (!cmsl.ContainsKey(cm))
                    {
                        cms.Add(cm);
                        cmsl[cm] = 0;
                    }
                    cmsl[cm] += num(m["sl"]);
                    sl += num(m["sl"]);
                    je += num(m["sjje"]);
                }
                string cmline = " ";
                foreach (string cm in cms)
                {
                    string s = " " + cm + ":" + cmsl[cm];
                    if (gb.GetByteCount(cmline + s) > width)
                    {
                        sb.Append(cmline + "\n");
                        cmline = " ";
                    }
                    cmline += s;
                }
                sb.Append(cmline + "\n");
                sb.Append(row("  数量:" + sl, "金额:" + je));
            }
        }

        private static decimal num(JToken v)
        {
            decimal d;
            return decimal.TryParse(v + "", out d) ? d : 0;
        }

        /// <summary>
        /// Pads s to w columns, left or right aligned; text wider than w keeps one space apart.
        /// </summary>
        private string cell(string s, int w, bool right)
        {
            int n = w - gb.GetByteCount(s);
            if (n <= 0) return right ? " " + s : s + " ";
            return right ? new string(' ', n) + s : s + new string(' ', n);
        }

        private string row(string name, string value)
        {
            return cell(name, width - gb.GetByteCount(value), false) + value + "\n";
        }

        private string center(string s)
        {
            return new string(' ', Math.Max(0, (width - gb.GetByteCount(s)) / 2)) + s + "\n";
        }
    }
}
