using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using pos;
using Xunit;

namespace Tests
{
    /// <summary>The look-up dialogs as a cashier opens them from the main window.</summary>
    [Collection("pos")]
    public class LookupTests
    {
        public LookupTests(PosFixture fixture)
        {
        }

        private static MainForm Open()
        {
            var m = new MainForm();
            m.Show();
            return m;
        }

        private static void Enter(Form f, string text)
        {
            Driver.Get<TextBox>(f, "textBox1").Text = text;
            Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
        }

        /// <summary>Types as the keyboard does: KeyPress comes before the character joins the text at the caret.</summary>
        private static void Type(Form f, string text)
        {
            TextBox box = Driver.Get<TextBox>(f, "textBox1");
            box.Text = "";
            foreach (char c in text)
            {
                f.GetType().GetMethod("textBox1_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { box, new KeyPressEventArgs(c) });
                box.AppendText(c.ToString());
            }
        }

        private static DataGridView Grid(Form f)
        {
            return Driver.Get<DataGridView>(f, "dataGridView1");
        }

        /// <summary>Answers a list dialog: presses Enter as enter does, notes its rows and result, then ends it with close, also when Enter threw.</summary>
        private static Action<Form> EnterOnList(Action<Form> enter, Action<Form> close, List<int> rows, List<DialogResult> results)
        {
            return f =>
            {
                try
                {
                    enter(f);
                    rows.Add(Grid(f).Rows.Count);
                    results.Add(f.DialogResult);
                }
                finally
                {
                    close(f);
                }
            };
        }

        private static string Ini(string section, string key)
        {
            return new tools().ReadValue(section, key, "system.ini");
        }

        private static JObject Sale()
        {
            return JObject.Parse(PublicValue.pos_jz_data);
        }

        /// <summary>Adds the first row that sp_list lists for a style code to the sale.</summary>
        private static void Add(MainForm m, string code)
        {
            using (new Driver().On<sp_list>(f => Driver.Key(f, "textBox1_KeyDown", Keys.Enter)))
                Enter(m, code);
        }

        // The main window keeps the server's parameters and a product picked in sp_list joins the
        // sale, lsje summing its lines.
        [Fact]
        public void MainWindowHoldsParametersAndSumsPickedProducts()
        {
            MainForm m = Open();
            Assert.Equal("100", JObject.Parse(PublicValue.QjConfig)["pos_spmx_count#xtcs"]["bzxx"].ToString());
            Assert.Equal("POS01", Sale()["jqbh"].ToString());
            Add(m, "A1001");
            Add(m, "A1002");
            JArray lines = (JArray)Sale()["YwPosMxList"];
            Assert.Equal(new[] { "A1001-01-S", "A1002-03-30" }, lines.Select(l => l["spbh"].ToString()));
            Assert.Equal(99m + 269.1m, (decimal)Sale()["lsje"]);
            m.Close();
        }

        // Job 1: the list the SQL query fills, another code queried again, Down and Enter pick a
        // row through findByTmbh, with the guide chosen before as yyyh.
        [Fact]
        public void ProductListQueriesAgainAndPicksRowWithGuide()
        {
            new tools().WriteValue("dg", "dgbh", "D012", "system.ini");
            MainForm m = Open();
            int first = 0, second = 0;
            using (new Driver().On<sp_list>(f =>
            {
                first = Grid(f).Rows.Count;
                Enter(f, "A1002");
                second = Grid(f).Rows.Count;
                Driver.Key(f, "textBox1_KeyDown", Keys.Down);
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
            }))
                Enter(m, "A");
            Assert.Equal(new[] { 6, 2 }, new[] { first, second });
            JObject line = JObject.Parse(PublicValue.pos_tmp_data);
            Assert.Equal("6901002030032", line["tmbh"].ToString());
            Assert.Equal("D012", line["yyyh"].ToString());
            Assert.Equal("269.1", Sale()["lsje"].ToString());
            m.Close();
        }

        // A code with no goods closes the list with Abort; inside the list such a code empties the
        // grid and Enter then picks nothing.
        [Fact]
        public void ProductCodeWithoutGoods()
        {
            MainForm m = Open();
            PublicValue.ProductCode = "Z9";
            Assert.Equal(DialogResult.Abort, new sp_list().ShowDialog());
            PublicValue.ProductCode = "B2";
            var list = new sp_list();
            DialogResult open = DialogResult.Abort;
            int rows = -1;
            using (new Driver().On<sp_list>(f =>
            {
                Enter(f, "Z9");
                rows = Grid(f).Rows.Count;
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
                open = f.DialogResult;
                f.DialogResult = DialogResult.Cancel;
            }))
                list.ShowDialog();
            Assert.Equal(0, rows);
            Assert.Equal(DialogResult.None, open);
            m.Close();
        }

        // Job 2: a name query lists two members, Down and Enter pick the plain card.
        [Fact]
        public void MemberLookupPicksPlainCard()
        {
            MainForm m = Open();
            int rows = 0;
            using (new Driver().On<MemberLookupForm>(f =>
            {
                Enter(f, "Zhang");
                rows = Grid(f).Rows.Count;
                Driver.Key(f, "textBox1_KeyDown", Keys.Down);
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
            }))
                Driver.Key(m, "MainForm_KeyDown", Keys.F1);
            Assert.Equal(2, rows);
            Assert.Equal("V10002", JObject.Parse(PublicValue.MemberCard)["hykh"].ToString());
            Assert.Equal("V10002", Sale()["hykh"].ToString());
            m.Close();
        }

        // Enter on new text queries and keeps the dialog open; Enter on the same text picks; a
        // query that finds nobody empties the list, so Enter then picks nothing; Up stops at the
        // first row; Enter on an empty box does nothing.
        [Fact]
        public void MemberEnterQueriesThenPicks()
        {
            var form = new MemberLookupForm();
            form.Show();
            Enter(form, "");
            Enter(form, "13800000001");
            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.Equal("Zhang Wei", Grid(form).Rows[0].Cells["xm"].Value);
            Enter(form, "zhang");
            Assert.Equal(2, Grid(form).Rows.Count);
            Driver.Key(form, "textBox1_KeyDown", Keys.Down);
            Enter(form, "Nobody");
            Assert.Equal(0, Grid(form).Rows.Count);
            Driver.Key(form, "textBox1_KeyDown", Keys.Enter);
            Assert.Equal(DialogResult.None, form.DialogResult);
            Enter(form, "zhang");
            Assert.Equal(2, Grid(form).Rows.Count);
            Driver.Key(form, "textBox1_KeyDown", Keys.Up);
            Assert.Equal(DialogResult.None, form.DialogResult);
            Driver.Key(form, "textBox1_KeyDown", Keys.Enter);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("V10001", JObject.Parse(PublicValue.MemberCard)["hykh"].ToString());
            form.Close();
        }

        // Job 3: the department's guides, typing moves to the guide (from the first key on), Enter
        // writes [dg].
        [Fact]
        public void GuideSelectWritesChosenGuide()
        {
            MainForm m = Open();
            int rows = 0, typedA = -1;
            using (new Driver().On<GuideSelectForm>(f =>
            {
                rows = Grid(f).Rows.Count;
                Type(f, "A");
                typedA = Grid(f).CurrentCell.RowIndex;
                Type(f, "Bob");
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
            }))
                Driver.Key(m, "MainForm_KeyDown", Keys.F2);
            Assert.Equal(2, rows);
            Assert.Equal(0, typedA);
            Assert.Equal("D012", Ini("dg", "dgbh"));
            Assert.Equal("Bob Chen", Ini("dg", "dgmc"));
            m.Close();
        }

        // A department without guides: Enter on the empty list does nothing.
        [Fact]
        public void GuideEnterOnEmptyListDoesNothing()
        {
            new tools().WriteValue("server", "bmbh", "03", "system.ini");
            new tools().WriteValue("dg", "dgbh", "D011", "system.ini");
            try
            {
                var form = new GuideSelectForm();
                form.Show();
                Assert.Equal(0, Grid(form).Rows.Count);
                Driver.Key(form, "textBox1_KeyDown", Keys.Enter);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal("D011", Ini("dg", "dgbh"));
                form.Close();
            }
            finally
            {
                new tools().WriteValue("server", "bmbh", "01", "system.ini");
            }
        }

        // The server goes away while the main window is open: tools says so for each request, the
        // member query lists nobody and the department and promotion lists open empty; Enter then
        // picks nothing.
        [Fact]
        public void LookupsWhenServerCannotBeReached()
        {
            MainForm m = Open();
            string host = Ini("server", "host_url");
            string bmbh = Ini("bm", "bmbh");
            new tools().WriteValue("server", "host_url", "http://127.0.0.1:" + PosFixture.FreePort(), "system.ini");
            var rows = new List<int>();
            var results = new List<DialogResult>();
            // A fault in Load reaches the message loop, not the caller of ShowDialog.
            var faults = new List<Exception>();
            ThreadExceptionEventHandler fault = (s, e) => faults.Add(e.Exception);
            Application.ThreadException += fault;
            try
            {
                Action<Form> cancel = f => f.DialogResult = DialogResult.Cancel;
                using (Driver d = new Driver()
                    .On<MemberLookupForm>(EnterOnList(f => { Enter(f, "zhang"); Driver.Key(f, "textBox1_KeyDown", Keys.Enter); }, cancel, rows, results))
                    .On<DepartmentPicker>(EnterOnList(f => Driver.Key(f, "textBox1_KeyDown", Keys.Enter), cancel, rows, results))
                    .On<PromotionSchemeForm>(EnterOnList(f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter), f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Escape), rows, results)))
                {
                    foreach (Keys k in new[] { Keys.F1, Keys.F3, Keys.F4 })
                        Driver.Key(m, "MainForm_KeyDown", k);
                    Assert.Equal(Enumerable.Repeat("服务器请求失败", 3), d.Messages);
                }
                Assert.Equal(new[] { 0, 0, 0 }, rows);
                Assert.Equal(new[] { DialogResult.None, DialogResult.None, DialogResult.None }, results.ToArray());
                Assert.Equal(bmbh, Ini("bm", "bmbh"));
                Assert.Empty(faults);
            }
            finally
            {
                Application.ThreadException -= fault;
                new tools().WriteValue("server", "host_url", host, "system.ini");
            }
            m.Close();
        }

        // Job 4: the departments, Down and Up move, Enter writes [bm].
        [Fact]
        public void DepartmentPickerWritesChosenDepartment()
        {
            MainForm m = Open();
            int rows = 0;
            using (new Driver().On<DepartmentPicker>(f =>
            {
                rows = Grid(f).Rows.Count;
                foreach (Keys k in new[] { Keys.Down, Keys.Down, Keys.Down, Keys.Up })
                    Driver.Key(f, "textBox1_KeyDown", k);
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);
            }))
                Driver.Key(m, "MainForm_KeyDown", Keys.F3);
            Assert.Equal(3, rows);
            Assert.Equal("02", Ini("bm", "bmbh"));
            Assert.Equal("East Mall", Ini("bm", "bmmc"));
            m.Close();
        }

        // Search by typing: the text with the key just typed is matched against code and name,
        // case sensitive, the last match wins, and a text that matches nothing keeps the row.
        [Fact]
        public void TypingSelectsLastMatchingRow()
        {
            var form = new DepartmentPicker();
            form.Show();
            Type(form, "Mai");
            Assert.Equal(0, Grid(form).CurrentCell.RowIndex);
            Type(form, "Outz");
            Assert.Equal(2, Grid(form).CurrentCell.RowIndex);
            Type(form, "mai");
            Assert.Equal(2, Grid(form).CurrentCell.RowIndex);
            Driver.Key(form, "textBox1_KeyDown", Keys.Enter);
            Assert.Equal("Outlet", Ini("bm", "bmmc"));
            form.Close();
        }

        // Job 5: on a sale without goods no scheme is listed and Enter does nothing; Escape leaves
        // the sale as it is; Enter on the scheme that applies prices the sale's lines by it.
        [Fact]
        public void PromotionSchemeAppliesToSale()
        {
            MainForm m = Open();
            var rows = new List<int>();
            var results = new List<DialogResult>();
            using (new Driver().On<PromotionSchemeForm>(EnterOnList(f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter), f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Escape), rows, results)))
                Driver.Key(m, "MainForm_KeyDown", Keys.F4);
            Assert.Equal(new[] { 0 }, rows);
            Assert.Equal(new[] { DialogResult.None }, results.ToArray());
            Add(m, "A1001");
            string[] schemes = null;
            using (new Driver().On<PromotionSchemeForm>(f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Escape)))
                Driver.Key(m, "MainForm_KeyDown", Keys.F4);
            Assert.Equal("99", Sale()["lsje"].ToString());
            using (new Driver().On<PromotionSchemeForm>(f =>
            {
                schemes = Grid(f).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["cxfabh"].Value.ToString()).ToArray();
                Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter);
            }))
                Driver.Key(m, "MainForm_KeyDown", Keys.F4);
            Assert.Equal(new[] { "CX001" }, schemes);
            JToken line = Sale()["YwPosMxList"][0];
            Assert.Equal("79.2", line["danjia"].ToString());
            Assert.Equal("79.2", Sale()["lsje"].ToString());
            m.Close();
        }

        // Job 6: the member's coupons named by type, no blank row after them; Enter ticks the
        // current row (the last coupon) and unticks it; a member without coupons gets an empty
        // list on which Enter does nothing.
        [Fact]
        public void CouponWriteOffListsAndTicks()
        {
            MainForm m = Open();
            JObject sale = Sale();
            sale["hykh"] = "V20001";
            PublicValue.pos_jz_data = sale.ToString();
            string[] names = null;
            var marks = new string[2];
            using (new Driver().On<CouponWriteOffForm>(f =>
            {
                try
                {
                    DataGridView g = Grid(f);
                    names = g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["qm"].Value + "").ToArray();
                    g.CurrentCell = g[1, g.Rows.Count - 1];
                    Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter);
                    marks[0] = g.Rows[2].Cells["sel"].Value + "";
                    Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter);
                    marks[1] = g.Rows[2].Cells["sel"].Value + "";
                }
                finally
                {
                    f.Close();
                }
            }))
                Driver.Key(m, "MainForm_KeyDown", Keys.F5);
            Assert.Equal(new[] { "20元  20 off 100", "9折  Jeans 10% off", "礼品券Free tote bag" }, names);
            Assert.Equal(new[] { "✔", "" }, marks);
            sale["hykh"] = "V10002";
            PublicValue.pos_jz_data = sale.ToString();
            var rows = new List<int>();
            using (new Driver().On<CouponWriteOffForm>(EnterOnList(f => Driver.Key(f, "dataGridView1_KeyDown", Keys.Enter), f => f.Close(), rows, new List<DialogResult>())))
                Driver.Key(m, "MainForm_KeyDown", Keys.F5);
            Assert.Equal(new[] { 0 }, rows);
            m.Close();
        }
    }
}
