/*
 * Lists a member's coupons from the JSON in PublicValue.MemberCoupons and lets the cashier tick
 * the ones to redeem. Load turns each array element into one grid row. The coupon number, type,
 * value and zk go into hidden columns, and only a built label and the tick column are shown. The
 * KeyDown handler edits the tick column.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace pos
{
    public partial class CouponWriteOffForm : Form
    {
        public CouponWriteOffForm()
        {
            InitializeComponent();
        }

        private void CouponWriteOffForm_Load(object sender, EventArgs e)
        {
            // MemberCoupons must hold a JSON array of coupons, each with couponNo, type, mje, zk
            // and couponTitle.
            JArray results = (JArray)JsonConvert.DeserializeObject(PublicValue.MemberCoupons);
            for (int i = 0; i < results.Count; i++)
            {
                // The grid starts empty and has no new-row placeholder, so the returned index n
                // equals i and Rows[i] is the row just added.
                int n = dataGridView1.Rows.Add();
                dataGridView1.Rows[i].Cells["qh"].Value = results[i]["couponNo"].ToString();
                dataGridView1.Rows[i].Cells["type"].Value = results[i]["type"].ToString();
                dataGridView1.Rows[i].Cells["mje"].Value = results[i]["mje"].ToString();
                dataGridView1.Rows[i].Cells["zk"].Value = results[i]["zk"].ToString();
                // Each row starts unticked with an empty string, which the KeyDown handler
                // compares against the tick mark.
                dataGridView1.Rows[i].Cells["sel"].Value ="";
                string name;
                // The label depends on type: "1" gives zk + "元" + title and "2" gives zk + "折" +
                // title, so zk "8.5" with title "A" shows "8.5折  A". Any type other than "1", "2"
                // or "3" leaves the label empty.
                if (results[i]["type"].ToString() == "1")
                {
                    name = results[i]["zk"].ToString();
                    dataGridView1.Rows[i].Cells["qm"].Value = name + "元  "+ results[i]["couponTitle"].ToString();
                } 
                if (results[i]["type"].ToString() == "2")
                {
                    name = results[i]["zk"].ToString();
                    dataGridView1.Rows[i].Cells["qm"].Value = name + "折  " + results[i]["couponTitle"].ToString();
                }
                if (results[i]["type"].ToString() == "3")
                {
                    dataGridView1.Rows[i].Cells["qm"].Value = "礼品券"+results[i]["couponTitle"].ToString();
                }
            }
        }

   

        /// <summary>
        /// Enter toggles the ✔ mark on the current row. Ticked rows are the coupons chosen for
        /// redemption. An empty list has no current row, and Enter does nothing.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (key == Keys.Enter && dataGridView1.CurrentRow != null)
            {
                int temInt = dataGridView1.CurrentRow.Index;
                if( dataGridView1.Rows[temInt].Cells["sel"].Value.ToString() == "✔")
                    dataGridView1.Rows[temInt].Cells["sel"].Value = "";
                else
                    dataGridView1.Rows[temInt].Cells["sel"].Value = "✔";
            }
        }
    }
}
