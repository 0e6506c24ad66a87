// Stands in for SQL Server, for sp_list's product query only. It speaks just the TDS that
// System.Data.SqlClient needs (PRELOGIN answered without encryption, LOGIN7, SQL_BATCH, ATTENTION)
// and rebuilds no SQL engine: a few regular expressions read the query's TOP, its LIKE pattern on
// spkh, the default department and the select list, and the rows come from the products in
// data.json (current stock included). Anything else is answered with a TDS ERROR token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StoreServer
{
    static class Tds
    {
        class SqlError : Exception
        {
            public readonly int Number;
            public SqlError(int number, string msg) : base(msg) { Number = number; }
        }

        // Latin1_General_CI_AS: LCID 0x0409, flags, sort id 0x34.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly Dictionary<string, int> NumericScale = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { { "bqkc", 0 }, { "dpjg", 2 }, { "lsjg", 2 } };

        public static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream s = client.GetStream())
            {
                try
                {
                    int type, status;
                    byte[] msg;
                    while ((msg = Read(s, out type, out status)) != null)
                    {
                        var w = new MemoryStream();
                        // A parameterised command, which SqlClient sends as an RPC request, gets
                        // an error here, unlike SQL Server, which runs it.
                        if (type == 0x12) PreLogin(w);
                        else if (type == 0x10) Login(w, msg);
                        else if (type == 0x01)
                        {
                            if ((status & 0x08) != 0) w.Write(new byte[] { 0xE3, 3, 0, 18, 0, 0 }, 0, 6); // reset connection ack
                            Batch(w, msg);
                        }
                        else if (type == 0x06) Done(w, 0x20, 0, 0);
                        else { Error(w, 16, 0x10, "StoreServer answers SQL batches only"); Done(w, 0x02, 0, 0); }
                        Send(s, w.ToArray());
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        /// <summary>One message, joined from its packets up to the one marked end-of-message.</summary>
        static byte[] Read(Stream s, out int type, out int status)
        {
            var msg = new MemoryStream();
            type = status = 0;
            while (true)
            {
                byte[] h = Exactly(s, 8);
                if (h == null) return null;
                type = h[0];
                status = h[1];
                int len = (h[2] << 8) | h[3];
                byte[] body = Exactly(s, len - 8);
                if (body == null) return null;
                msg.Write(body, 0, body.Length);
                if ((status & 1) != 0) return msg.ToArray();
            }
        }

        static byte[] Exactly(Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(b, got, n - got)) <= 0) return null;
            return b;
        }

        static void Send(Stream s, byte[] data)
        {
            // Replies are cut into 4096-byte packets whatever packet size the login agreed on,
            // while SQL Server sends packets of the agreed size.
            const int max = 4096 - 8;
            byte id = 1;
            for (int off = 0; ; off += max)
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
                Array.Copy(data, off, p, 8, n);
                s.Write(p, 0, p.Length);
                if (last) break;
            }
        }

        static void U16(Stream w, int v) { w.WriteByte((byte)v); w.WriteByte((byte)(v >> 8)); }
        static void U32(Stream w, long v) { U16(w, (int)(v & 0xFFFF)); U16(w, (int)((v >> 16) & 0xFFFF)); }
        static void Bytes(Stream w, byte[] b) { w.Write(b, 0, b.Length); }
        static void BVarChar(Stream w, string t) { w.WriteByte((byte)t.Length); Bytes(w, Encoding.Unicode.GetBytes(t)); }
        static void UsVarChar(Stream w, string t) { U16(w, t.Length); Bytes(w, Encoding.Unicode.GetBytes(t)); }

        static void PreLogin(Stream w)
        {
            // VERSION, ENCRYPTION (2 = NOT_SUP), INSTOPT, THREADID, MARS, then the terminator.
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.WriteByte((byte)i);
                w.WriteByte((byte)(off >> 8)); w.WriteByte((byte)off);
                w.WriteByte(0); w.WriteByte((byte)data[i].Length);
                off += data[i].Length;
            }
            w.WriteByte(0xFF);
            foreach (byte[] d in data) Bytes(w, d);
        }

        static string LoginField(byte[] m, int at, bool password = false)
        {
            int off = m[at] | (m[at + 1] << 8), len = (m[at + 2] | (m[at + 3] << 8)) * 2;
            var b = new byte[len];
            Array.Copy(m, off, b, 0, len);
            if (password)
                for (int i = 0; i < len; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x << 4) | (x >> 4)) & 0xFF); }
            return Encoding.Unicode.GetString(b);
        }

        static void EnvChange(Stream w, int type, string now, string old)
        {
            w.WriteByte(0xE3);
            U16(w, 3 + 2 * (now.Length + old.Length));
            w.WriteByte((byte)type);
            BVarChar(w, now);
            BVarChar(w, old);
        }

        static void Login(Stream w, byte[] m)
        {
            string user = LoginField(m, 40), pass = LoginField(m, 44, true), database = LoginField(m, 68);
            JObject cfg;
            lock (Program.Gate) cfg = (JObject)Program.Db["sql"].DeepClone();
            if (user != Program.S(cfg["user"]) || pass != Program.S(cfg["password"]))
            {
                Error(w, 18456, 14, "Login failed for user '" + user + "'.");
                Done(w, 0x02, 0, 0);
                return;
            }
            if (database != "" && !database.Equals(Program.S(cfg["database"]), StringComparison.OrdinalIgnoreCase))
            {
                Error(w, 4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                Done(w, 0x02, 0, 0);
                return;
            }
            EnvChange(w, 1, Program.S(cfg["database"]), "master");
            w.WriteByte(0xE3); U16(w, 8); w.WriteByte(7); w.WriteByte(5); Bytes(w, Collation); w.WriteByte(0);
            const string prog = "StoreServer";
            w.WriteByte(0xAD); U16(w, 1 + 4 + 1 + prog.Length * 2 + 4);
            w.WriteByte(1); Bytes(w, new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, prog); Bytes(w, new byte[] { 15, 0, 0x07, 0xD0 });
            string size = BitConverter.ToUInt32(m, 8).ToString();
            EnvChange(w, 4, size, size);
            Done(w, 0, 0, 0);
        }

        static void Done(Stream w, int status, int cmd, long rows)
        {
            w.WriteByte(0xFD); U16(w, status); U16(w, cmd); U32(w, rows); U32(w, 0);
        }

        static void Error(Stream w, int number, int cls, string msg)
        {
            var e = new MemoryStream();
            U32(e, number); e.WriteByte(1); e.WriteByte((byte)cls);
            UsVarChar(e, msg); BVarChar(e, "StoreServer"); BVarChar(e, ""); U32(e, 1);
            w.WriteByte(0xAA); U16(w, (int)e.Length); Bytes(w, e.ToArray());
        }

        static void Batch(Stream w, byte[] m)
        {
            // TDS 7.2+ puts ALL_HEADERS (its total length first) before the query text.
            int skip = m.Length >= 4 && BitConverter.ToUInt32(m, 0) <= (uint)m.Length ? (int)BitConverter.ToUInt32(m, 0) : 0;
            string sql = Encoding.Unicode.GetString(m, skip, m.Length - skip);
            try
            {
                List<JToken[]> rows;
                string[] cols = Query(sql, out rows);
                w.WriteByte(0x81); U16(w, cols.Length);
                foreach (string c in cols)
                {
                    // Every text column is declared NVARCHAR of 1000 bytes (500 characters), and
                    // bqkc, dpjg and lsjg are declared decimal(18, scale), whatever the query
                    // selects; SQL Server reports each column's own type and length.
                    U32(w, 0); U16(w, 0x0001); // user type, flags: nullable
                    if (NumericScale.ContainsKey(c)) { w.WriteByte(0x6C); w.WriteByte(17); w.WriteByte(18); w.WriteByte((byte)NumericScale[c]); }
                    else { w.WriteByte(0xE7); U16(w, 1000); Bytes(w, Collation); }
                    BVarChar(w, c);
                }
                foreach (JToken[] r in rows)
                {
                    w.WriteByte(0xD1);
                    for (int i = 0; i < cols.Length; i++)
                    {
                        JToken v = r[i];
                        bool isNull = v == null || v.Type == JTokenType.Null;
                        if (NumericScale.ContainsKey(cols[i]))
                        {
                            if (isNull) { w.WriteByte(0); continue; }
                            decimal d = Math.Round(Program.D(v) * (decimal)Math.Pow(10, NumericScale[cols[i]]));
                            w.WriteByte(9); w.WriteByte((byte)(d < 0 ? 0 : 1));
                            Bytes(w, BitConverter.GetBytes((ulong)Math.Abs(d)));
                        }
                        else if (isNull) U16(w, 0xFFFF);
                        else
                        {
                            string t = v.ToString();
                            // Longer text is cut to the 500 characters declared above, where SQL
                            // Server would return the whole value.
                            if (t.Length > 500) t = t.Substring(0, 500);
                            U16(w, t.Length * 2); Bytes(w, Encoding.Unicode.GetBytes(t));
                        }
                    }
                }
                Done(w, 0x10, 0xC1, rows.Count);
            }
            catch (SqlError e)
            {
                Error(w, e.Number, 16, e.Message);
                Done(w, 0x02, 0xC1, 0);
            }
        }

        /// <summary>Reads TOP, LIKE and the select list of sp_list's query and fills the rows.</summary>
        static string[] Query(string sql, out List<JToken[]> rows)
        {
            // A batch must begin with SELECT TOP n or it gets error 102, where SQL Server would
            // run any valid statement and every statement in the batch.
            Match head = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\S+)", RegexOptions.IgnoreCase);
            if (!head.Success) throw new SqlError(102, "StoreServer answers only the product query (SELECT TOP n ... FROM ...).");
            int top;
            if (!int.TryParse(head.Groups[1].Value, out top)) throw new SqlError(102, "Incorrect syntax near '" + head.Groups[1].Value + "'.");
            // Every later TOP n in the text, even one inside a subquery, lowers the row limit,
            // unlike SQL Server, where each TOP limits only its own query.
            foreach (Match t in Regex.Matches(sql.Substring(head.Length), @"\bTOP\s+(\d+)", RegexOptions.IgnoreCase))
                top = Math.Min(top, int.Parse(t.Groups[1].Value));

            // The select list runs up to the first FROM outside brackets and quotes.
            var items = new List<string>();
            int depth = 0, start = head.Length, end = -1;
            bool quoted = false;
            for (int i = head.Length; i < sql.Length && end < 0; i++)
            {
                char ch = sql[i];
                if (ch == '\'') quoted = !quoted;
                if (quoted) continue;
                if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (depth == 0 && ch == ',') { items.Add(sql.Substring(start, i - start)); start = i + 1; }
                else if (depth == 0 && Regex.IsMatch(sql.Substring(i, Math.Min(6, sql.Length - i)), @"^\sFROM\s", RegexOptions.IgnoreCase)) end = i;
            }
            if (end < 0) throw new SqlError(102, "Incorrect syntax: the query has no FROM.");
            items.Add(sql.Substring(start, end - start));
            var cols = items.Select(it =>
            {
                it = it.Trim();
                Match m = Regex.Match(it, @"^(?:\[?\w+\]?\.)*\[?(\w+)\]?$");
                if (!m.Success) m = Regex.Match(it, @"^.+?\s+(?:AS\s+)?\[?(\w+)\]?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (!m.Success) throw new SqlError(102, "Incorrect syntax near '" + it + "'.");
                return m.Groups[1].Value;
            }).ToArray();

            // Of the WHERE clause only a LIKE on spkh is read; other conditions, joins and any
            // ORDER BY are ignored, and rows always come sorted by spkh, ysbh, bxbh and the
            // SizeOrder of cmdmlwz, unlike SQL Server.
            Match like = Regex.Match(sql, @"\bspkh\s+LIKE\s+'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            // Only % and _ become wildcards: a [ ] set is matched as literal brackets and an
            // ESCAPE clause is ignored, unlike SQL Server's LIKE; for example 'AB%' becomes
            // ^AB.*$.
            Regex pattern = new Regex("^" + (like.Success ? Regex.Escape(like.Groups[1].Value.Replace("''", "'")).Replace("%", ".*").Replace("_", ".") : ".*") + "$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match dept = Regex.Match(sql, @"ISNULL\(\s*B\.bmbh\s*,\s*'((?:[^']|'')*)'\s*\)", RegexOptions.IgnoreCase);
            string bm = dept.Success ? dept.Groups[1].Value.Replace("''", "'") : "";

            rows = new List<JToken[]>();
            lock (Program.Gate)
            {
                JObject d = Program.List("departments").FirstOrDefault(x => Program.S(x["bmbh"]) == bm);
                var found = from p in Program.List("products")
                            where pattern.IsMatch(Program.S(p["spkh"]))
                            from JObject s in p["skus"]
                            orderby Program.S(p["spkh"]), Program.S(s["ysbh"]), Program.S(p["bxbh"]), SizeOrder(Program.S(s["cmdmlwz"]))
                            select new { p, s };
                foreach (var x in found.Take(top))
                    rows.Add(cols.Select(c => Field(c, x.p, x.s, bm, d)).ToArray());
            }
            return cols;
        }

        static int SizeOrder(string cmdmlwz)
        {
            int n;
            return cmdmlwz.Length >= 3 && int.TryParse(cmdmlwz.Substring(2, Math.Min(2, cmdmlwz.Length - 2)), out n) ? n : 0;
        }

        static JToken Field(string name, JObject p, JObject s, string bm, JObject dept)
        {
            switch (name.ToLowerInvariant())
            {
                // bmbh is always the default department read from the ISNULL in the query text,
                // and bqkc is that department's stock, not values from a joined table as SQL
                // Server would give.
                case "bmbh": return bm;
                case "bmmc": return dept == null ? null : dept["bmmc"];
                case "bqkc": return s["stock"][bm];
                case "stock": case "skus": break;
                default:
                    JToken v = s.GetValue(name, StringComparison.OrdinalIgnoreCase) ?? p.GetValue(name, StringComparison.OrdinalIgnoreCase);
                    if (v != null) return v;
                    break;
            }
            throw new SqlError(207, "Invalid column name '" + name + "'.");
        }
    }
}
