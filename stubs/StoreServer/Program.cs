// Stands in for the store's back-office hosts: the POS JSON service (POST /Pos/PosMain), the
// member coupon service (POST /wmember/api/coupon/posUse), the update download (GET /<file>) and,
// in Tds.cs, the SQL Server that sp_list queries. Every answer is computed from data.json and from
// what earlier requests changed (stock, coupons, wallets, sales), kept in memory while it runs.
// Usage: StoreServer.exe [httpPort=18080] [sqlPort=14330] [dataFile] [filesDir]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StoreServer
{
    static class Program
    {
        internal static JObject Db;
        internal static readonly object Gate = new object();
        static string filesDir;
        static int seq;

        static void Main(string[] a)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            int httpPort = a.Length > 0 ? int.Parse(a[0]) : 18080;
            int sqlPort = a.Length > 1 ? int.Parse(a[1]) : 14330;
            string dataFile = a.Length > 2 ? a[2] : Path.Combine(dir, "data.json");
            filesDir = a.Length > 3 ? a[3] : Path.Combine(dir, "files");
            // URLs that point at this server are written "http://127.0.0.1:{port}" in the data.
            Db = JObject.Parse(File.ReadAllText(dataFile).Replace("{port}", httpPort.ToString()));
            Db["trades"] = new JArray();
            Db["sales"] = new JArray();

            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            var sql = new TcpListener(IPAddress.Loopback, sqlPort);
            sql.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = sql.AcceptTcpClient();
                    new Thread(() => Tds.Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            Console.WriteLine("ready");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = http.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest rq = ctx.Request;
            HttpListenerResponse rs = ctx.Response;
            int status = 200;
            string type = "application/json; charset=utf-8";
            byte[] body;
            try
            {
                string path = rq.Url.AbsolutePath;
                JObject ans = null;
                if (rq.HttpMethod == "POST")
                {
                    string text;
                    using (var r = new StreamReader(rq.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                    JObject q = null;
                    try { q = JsonConvert.DeserializeObject(text) as JObject; } catch (JsonException) { }
                    lock (Gate)
                        try
                        {
                            if (path.Equals("/Pos/PosMain", StringComparison.OrdinalIgnoreCase))
                                ans = q == null ? No("request is not a JSON object") : PosMain(q, rq.Headers["token"]);
                            else if (path.Equals("/wmember/api/coupon/posUse", StringComparison.OrdinalIgnoreCase))
                                ans = q == null ? No("request is not a JSON object") : PosUse(q, rq.Headers["appId"]);
                        }
                        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException || e is ArgumentException)
                        {
                            ans = No("bad request: " + e.Message);
                        }
                }
                else if (rq.HttpMethod == "GET" && path.Length > 1)
                {
                    string f = Path.Combine(filesDir, Path.GetFileName(Uri.UnescapeDataString(path)));
                    if (File.Exists(f))
                    {
                        rs.AddHeader("Last-Modified", File.GetLastWriteTimeUtc(f).ToString("R"));
                        Reply(rs, 200, "application/octet-stream", File.ReadAllBytes(f));
                        return;
                    }
                }
                if (ans == null) { status = 404; type = "text/plain"; body = Encoding.UTF8.GetBytes("not found: " + path); }
                else body = Encoding.UTF8.GetBytes(ans.ToString(Formatting.None));
            }
            catch (Exception e)
            {
                status = 500; type = "text/plain"; body = Encoding.UTF8.GetBytes(e.ToString());
            }
            Reply(rs, status, type, body);
        }

        static void Reply(HttpListenerResponse rs, int status, string type, byte[] body)
        {
            try
            {
                rs.StatusCode = status;
                rs.ContentType = type;
                rs.ContentLength64 = body.Length;
                rs.OutputStream.Write(body, 0, body.Length);
                rs.Close();
            }
            catch (Exception) { }
        }

        // ---- helpers ----
        internal static string S(JToken t) { return t == null || t.Type == JTokenType.Null ? "" : t.ToString(); }

        /// <summary>Lenient number: JSON numbers or numeric strings, "" and null count as 0.</summary>
        internal static decimal D(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return 0;
            if (t.Type == JTokenType.Integer || t.Type == JTokenType.Float) return t.Value<decimal>();
            string s = t.ToString().Trim();
            decimal d;
            if (s == "") return 0;
            if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
            return decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture);
        }

        internal static IEnumerable<JObject> List(string name) { return ((JArray)Db[name]).Cast<JObject>(); }
        static JObject Find(string list, string key, string value) { return List(list).FirstOrDefault(o => S(o[key]) == value); }
        static JObject No(string msg) { return new JObject { { "code", "N" }, { "message", msg } }; }
        static JObject Yes(string msg, params object[] kv)
        {
            var o = new JObject { { "code", "Y" }, { "message", msg } };
            for (int i = 0; i < kv.Length; i += 2) o[(string)kv[i]] = kv[i + 1] as JToken ?? JToken.FromObject(kv[i + 1]);
            return o;
        }

        internal static JObject Sku(string spbh, string tmbh, out JObject product)
        {
            foreach (JObject p in List("products"))
                foreach (JObject s in p["skus"])
                    if ((spbh != "" && S(s["spbh"]) == spbh) || (spbh == "" && tmbh != "" && S(s["tmbh"]) == tmbh))
                    { product = p; return s; }
            product = null;
            return null;
        }

        internal static decimal Stock(JObject sku, string bmbh) { return D(sku["stock"][bmbh]); }

        static JObject PosMain(JObject q, string headerToken)
        {
            string m = S(q["method"] ?? q["Method"]);
            string token = S(q["token"]);
            if (token == "") token = headerToken ?? "";
            if (token != S(Db["token"])) return No("invalid token");
            switch (m)
            {
                case "GetPosParm": return GetPosParm(q);
                case "QueryHy": return QueryHy(q);
                case "CheckHyPass": return CheckHyPass(q);
                case "QueryHyQuan": return QueryHyQuan(q);
                case "GetDaoGou": return GetDaoGou(q);
                case "GetPosBm": return GetPosBm(q);
                case "findByTmbh": return FindByTmbh(q);
                case "QueryCxfa": return QueryCxfa(q);
                case "Pay": return Pay(q);
                case "PayQuery": return PayQuery(q);
                case "ConsumeJdsCode": return ConsumeJdsCode(q);
                case "RevocationJdsCode": return RevocationJdsCode(q);
                case "SavePos": return SavePos(q);
                case "GetPosPrint": return GetPosPrint(q);
            }
            return No("unknown method '" + m + "'");
        }

        static JObject GetPosParm(JObject q)
        {
            string bm = S(q["bmbh"]);
            if (bm != "" && Find("departments", "bmbh", bm) == null) return No("unknown department " + bm);
            return Yes("ok", "qjcsb", Db["qjcsb"].DeepClone(), "ywposparm", Db["ywposparm"].DeepClone());
        }

        static JObject QueryHy(JObject q)
        {
            string kh = S(q["kh"]).Trim();
            var body = new JArray();
            foreach (JObject h in List("members"))
                if (kh != "" && (S(h["kh"]) == kh || S(h["dh"]) == kh || S(h["xm"]).IndexOf(kh, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    var o = (JObject)h.DeepClone();
                    o.Remove("pass");
                    body.Add(o);
                }
            return body.Count == 0 ? No("no member matches '" + kh + "'") : Yes("ok", "body", body);
        }

        static JObject CheckHyPass(JObject q)
        {
            JObject h = Find("members", "hyh", S(q["hyh"]));
            if (h == null) return No("unknown member " + S(q["hyh"]));
            return S(h["pass"]) == S(q["pass"]) ? Yes("password accepted") : No("wrong password");
        }

        static JObject QueryHyQuan(JObject q)
        {
            string kh = S(q["hykh"]);
            if (Find("members", "kh", kh) == null) return No("unknown card " + kh);
            var body = new JArray(List("memberCoupons").Where(c => S(c["cardNo"]) == kh && !(bool)c["used"])
                .Select(c => new JObject { { "couponNo", c["couponNo"] }, { "type", c["type"] }, { "mje", c["mje"] }, { "zk", c["zk"] }, { "couponTitle", c["couponTitle"] } }));
            return Yes("ok", "body", body);
        }

        static JObject GetDaoGou(JObject q)
        {
            string bm = S(q["bmbh"]);
            if (Find("departments", "bmbh", bm) == null) return No("unknown department " + bm);
            return Yes("ok", "body", new JArray(List("guides").Where(g => S(g["bmbh"]) == bm)
                .Select(g => new JObject { { "dgbh", g["dgbh"] }, { "dgmc", g["dgmc"] } })));
        }

        static JObject GetPosBm(JObject q)
        {
            string p = S(q["param"]);
            return Yes("ok", "body", new JArray(List("departments").Where(d => p == "" || S(d["bmbh"]).Contains(p) || S(d["bmmc"]).Contains(p))
                .Select(d => new JObject { { "bmbh", d["bmbh"] }, { "bmmc", d["bmmc"] } })));
        }

        static JObject FindByTmbh(JObject q)
        {
            JObject p;
            string tm = S(q["tmbh"]);
            JObject s = Sku(S(q["type"]) == "spbh" ? S(q["spbh"]) : "", tm, out p);
            if (s == null) return No("barcode " + tm + " not found");
            decimal lsj = D(p["lsjg"]), zkl = p["zkl"] == null ? 1 : D(p["zkl"]);
            JObject fa = List("promotions").FirstOrDefault(f => f["spkh"].Any(k => S(k) == S(p["spkh"])));
            return Yes("ok", "body", new JObject {
                { "spkh", p["spkh"] }, { "spmc", p["ksmc"] }, { "ysbh", s["ysbh"] }, { "ysmc", s["ysmc"] }, { "cmbt", s["cmbt"] },
                { "bxbh", p["bxbh"] }, { "jldw", p["jldw"] }, { "lsj", lsj }, { "dj", Math.Round(lsj * zkl, 2) },
                { "bqkc", Stock(s, S(q["bmbh"])) }, { "zkl", zkl }, { "spbh", s["spbh"] }, { "yslsh", s["yslsh"] },
                { "cmbh", s["cmbh"] }, { "bxmc", p["bxmc"] }, { "lsh", "" }, { "lshjl", "" }, { "tmbh", s["tmbh"] },
                { "yslsj", lsj }, { "yszkl", zkl }, { "ybcxfabh", fa == null ? "" : S(fa["fabh"]) }, { "cmzbm", p["cmzbm"] },
                { "gszdj", p["dpjg"] }, { "zklb", "" }, { "lshyj", "" }, { "lshyzk", "" }, { "jgzzpzh", "" } });
        }

        static JObject QueryCxfa(JObject q)
        {
            var goods = q["goods"] as JArray;
            if (goods == null || goods.Count == 0) return No("no goods to price");
            string rq = S(q["rq"]);
            decimal ssje = D(q["ssje"]);
            var body = new JArray();
            foreach (JObject f in List("promotions"))
            {
                if (rq != "" && (string.CompareOrdinal(rq, S(f["ksrq"])) < 0 || string.CompareOrdinal(rq, S(f["jsrq"])) > 0)) continue;
                if (ssje < D(f["minje"])) continue;
                var styles = f["spkh"].Select(S).ToList();
                var lines = new JArray();
                for (int i = 0; i < goods.Count; i++)
                {
                    JToken g = goods[i];
                    string spkh = S(g["spkh"]);
                    if (!styles.Contains(spkh)) continue;
                    JObject p = List("products").FirstOrDefault(x => S(x["spkh"]) == spkh);
                    decimal lsj = D(g["lsj"]);
                    if (lsj == 0) lsj = D(g["lsjg"]);
                    if (lsj == 0 && p != null) lsj = D(p["lsjg"]);
                    decimal sl = D(g["sl"]);
                    decimal je = f["price"] != null ? D(f["price"]) : Math.Round(lsj * D(f["zkl"]), 2);
                    lines.Add(new JObject {
                        { "xh", S(g["xh"]) == "" ? (i + 1).ToString() : S(g["xh"]) }, { "spkh", spkh }, { "spbh", S(g["spbh"]) },
                        { "sl", sl }, { "je", je }, { "zje", je * sl }, { "xsfs", S(g["lsfs"]) == "" ? "01" : S(g["lsfs"]) },
                        { "zkl", lsj == 0 ? 1 : Math.Round(je / lsj, 2) }, { "type", f["type"] }, { "diejiacxfa", f["diejia"] } });
                }
                if (lines.Count > 0) body.Add(new JObject { { "fabh", f["fabh"] }, { "famc", f["famc"] }, { "body", lines } });
            }
            return body.Count == 0 ? No("no promotion applies to these goods") : Yes("ok", "body", body);
        }

        static JObject Pay(JObject q)
        {
            JObject w = Find("wallets", "code", S(q["auth_code"]));
            if (w == null) return No("invalid payment code " + S(q["auth_code"]));
            decimal amt = D(q["pay_amount"]);
            if (amt <= 0) return No("invalid amount " + S(q["pay_amount"]));
            if (!(bool)w["pending"] && D(w["balance"]) < amt) return No("insufficient balance");
            int n = ++seq;
            var t = new JObject {
                { "payjyh", "PAY" + DateTime.Now.ToString("yyyyMMddHHmmss") + n.ToString("D4") },
                { "mchtradeno", "MCH" + S(Db["ywposparm"]["jqbh"]) + n.ToString("D6") },
                { "zfqd", w["zfqd"] }, { "auth_code", w["code"] }, { "amount", amt }, { "paystaus", "USERPAYING" } };
            ((JArray)Db["trades"]).Add(t);
            if ((bool)w["pending"])
                return new JObject { { "code", "N" }, { "message", "waiting for the customer to confirm" }, { "payjyh", t["payjyh"] } };
            w["balance"] = D(w["balance"]) - amt;
            t["paystaus"] = "SUCCESS";
            return Yes("paid", "mchtradeno", t["mchtradeno"], "payjyh", t["payjyh"], "zfqd", t["zfqd"], "paystaus", t["paystaus"]);
        }

        static JObject PayQuery(JObject q)
        {
            JObject t = Find("trades", "payjyh", S(q["out_trade_no"]));
            if (t == null) return No("unknown trade " + S(q["out_trade_no"]));
            if (S(t["paystaus"]) == "USERPAYING")
            {
                JObject w = Find("wallets", "code", S(t["auth_code"]));
                decimal amt = D(t["amount"]);
                if (D(w["balance"]) < amt) t["paystaus"] = "FAIL";
                else { w["balance"] = D(w["balance"]) - amt; t["paystaus"] = "SUCCESS"; }
            }
            if (S(t["paystaus"]) != "SUCCESS")
                return new JObject { { "code", "N" }, { "message", "payment failed: insufficient balance" }, { "paystaus", t["paystaus"] } };
            return Yes("paid", "paystaus", t["paystaus"], "mchtradeno", t["mchtradeno"], "payjyh", t["payjyh"], "zfqd", t["zfqd"]);
        }

        static JObject ConsumeJdsCode(JObject q)
        {
            string code = S(q["code"]);
            JObject v = Find("vouchers", "code", code);
            if (v == null) return No("unknown coupon " + code);
            if ((bool)v["used"]) return No("coupon " + code + " has already been used");
            decimal amt = D(q["consumptionAmount"]);
            string limit = S(v["limitUseAmount"]), type = S(v["couponType"]);
            if (limit != "" && amt < D(limit)) return No("coupon " + code + " needs a purchase of at least " + limit);
            decimal rate = D(v["discount"]);
            decimal off = type == "COUPON" ? Math.Min(D(v["amount"]), amt) : type == "DISCOUNT" ? Math.Round(amt * (1 - rate), 2) : 0;
            v["used"] = true;
            v["discountAmount"] = off;
            v["remark"] = q["remark"];
            v["ygbh"] = q["ygbh"];
            return Yes("coupon consumed", "couponType", type, "couponName", v["couponName"], "discountAmount", off,
                "couponDiscount", rate, "limitUseAmount", limit);
        }

        static JObject RevocationJdsCode(JObject q)
        {
            string code = S(q["code"]);
            // A payment code stands for the coupons its cashier consumed for the sale not recorded yet.
            List<JObject> vs = Find("wallets", "code", code) != null
                ? List("vouchers").Where(x => (bool)x["used"] && S(x["ygbh"]) == S(q["ygbh"]) && x["pzh"] == null).ToList()
                : List("vouchers").Where(x => S(x["code"]) == code).ToList();
            if (vs.Count == 0) return No("unknown coupon " + code);
            if (vs.Any(v => !(bool)v["used"])) return No("coupon " + code + " was not consumed");
            foreach (JObject v in vs)
            {
                v["used"] = false;
                v.Remove("discountAmount");
                v.Remove("ygbh");
            }
            return Yes("coupon " + string.Join(",", vs.Select(v => S(v["code"]))) + " revoked");
        }

        static JObject SavePos(JObject q)
        {
            var lines = q["YwPosMxList"] as JArray;
            if (lines == null || lines.Count == 0) return No("the sale has no lines");
            string bm = S(q["bmbh"]);
            if (Find("departments", "bmbh", bm) == null) return No("unknown department " + bm);
            var need = new Dictionary<JObject, decimal>();
            foreach (JToken l in lines)
            {
                JObject p, s = Sku(S(l["spbh"]), S(l["tmbh"]), out p);
                if (s == null) return No("unknown goods " + S(l["spbh"]) + S(l["tmbh"]));
                need[s] = (need.ContainsKey(s) ? need[s] : 0) + D(l["sl"]);
            }
            if (S(Db["ywposparm"]["isallowstock"]) != "1")
                foreach (var kv in need)
                    if (Stock(kv.Key, bm) - kv.Value < 0)
                        return No("stock of " + S(kv.Key["spbh"]) + " in department " + bm + " is " + Stock(kv.Key, bm) + ", the sale needs " + kv.Value);
            decimal hyk = D(q["hyk"]);
            JObject card = null;
            if (hyk != 0)
            {
                card = Find("members", "kh", S(q["hykh"]));
                if (card == null || S(card["klx"]) != "2") return No("stored-value payment needs a stored-value member card");
                if (D(card["dqye"]) < hyk) return No("card balance " + S(card["dqye"]) + " is short of " + hyk);
            }
            foreach (var kv in need) kv.Key["stock"][bm] = Stock(kv.Key, bm) - kv.Value;
            if (card != null) card["dqye"] = (D(card["dqye"]) - hyk).ToString("0.00", CultureInfo.InvariantCulture);
            string pzh = "LS" + bm + DateTime.Now.ToString("yyyyMMdd") + (++seq).ToString("D4");
            var rec = (JObject)q.DeepClone();
            rec["pzh"] = pzh;
            rec["sj"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (JObject v in List("vouchers").Where(x => (bool)x["used"] && S(x["ygbh"]) == S(q["ygbh"]) && x["pzh"] == null)) v["pzh"] = pzh;
            ((JArray)Db["sales"]).Add(rec);
            return Yes("sale saved as " + pzh, "pzh", pzh);
        }

        static JObject GetPosPrint(JObject q)
        {
            JObject sale = Find("sales", "pzh", S(q["pzh"]));
            if (sale == null) return No("unknown voucher " + S(q["pzh"]));
            var body = (JObject)sale.DeepClone();
            foreach (JToken l in (JArray)body["YwPosMxList"])
            {
                JObject p = List("products").FirstOrDefault(x => S(x["spkh"]) == S(l["spkh"]));
                l["ksmc"] = p == null ? "" : S(p["ksmc"]);
            }
            return Yes("ok", "body", body);
        }

        static JObject PosUse(JObject q, string appId)
        {
            if (appId != S(Db["qjcsb"]["wx_xcx_appid#wx_xcx"]["bzxx"])) return No("invalid appId");
            string no = S(q["couponNo"]);
            JObject c = Find("memberCoupons", "couponNo", no);
            if (c == null) return No("unknown coupon " + no);
            if (S(c["cardNo"]) != S(q["cardNo"])) return No("coupon " + no + " does not belong to card " + S(q["cardNo"]));
            if ((bool)c["used"]) return No("coupon " + no + " has already been used");
            if (Find("departments", "bmbh", S(q["departmentId"])) == null) return No("unknown department " + S(q["departmentId"]));
            var styles = c["spkh"].Select(S).ToList();
            var goods = (q["goodsDetails"] as JArray ?? new JArray()).Where(g => styles.Count == 0 || styles.Contains(S(g["goodsId"]))).ToList();
            if (goods.Count == 0) return No("coupon " + no + " does not apply to these goods");
            decimal sum = goods.Sum(g => D(g["amount"]));
            if (sum < D(c["mje"])) return No("coupon " + no + " needs goods worth at least " + S(c["mje"]));
            string type = S(c["type"]);
            decimal off = type == "1" ? Math.Min(D(c["zk"]), sum) : type == "2" ? Math.Round(sum * (1 - D(c["zk"]) / 10), 2) : 0;
            c["used"] = true;
            return Yes("coupon " + no + " used", "couponNo", no, "type", type, "discountAmount", off);
        }
    }
}
