using System;
using System.Linq;
using System.Windows.Forms;
using pos;
using Xunit;

namespace Tests
{
    // The member password dialog as MemberLookupForm joins it: choosing the stored-value card
    // V20001 (password 123456 in the stand-in's data) opens pass.
    [Collection("pos")]
    public class PassTests
    {
        private readonly PosFixture fx;
        public PassTests(PosFixture fx) { this.fx = fx; }

        [Theory]
        [InlineData("123456", true)]
        [InlineData("654321", false)]
        public void StoredValueMember_NeedsRightPassword(string password, bool accepted)
        {
            MemberLookupForm f = new MemberLookupForm();
            f.Show();
            Driver.Get<TextBox>(f, "textBox1").Text = "V20001";
            Driver.Key(f, "textBox1_KeyDown", Keys.Enter);   // query
            bool passOpenAfterEnter = false;
            string boxAfterEnter = null;
            Driver msg = null;
            pass dialog = null;
            Driver d = new Driver();
            using (d.On<pass>(p =>
            {
                dialog = p;
                TextBox box = Driver.Get<TextBox>(p, "textBox1");
                box.Text = password;
                // The message box opens inside this handler, so a driver of its own answers it.
                using (msg = new Driver()) Driver.Key(p, "textBox1_KeyDown", Keys.Enter);
                passOpenAfterEnter = p.DialogResult == DialogResult.None;
                boxAfterEnter = box.Text;
                if (passOpenAfterEnter) Driver.Key(p, "textBox1_KeyDown", Keys.Escape);
            }))
                Driver.Key(f, "textBox1_KeyDown", Keys.Enter);   // choose: opens pass

            Assert.Equal("H0002", PublicValue.MemberNumber);
            Assert.Equal(accepted ? DialogResult.OK : DialogResult.None, f.DialogResult);
            Assert.Equal(!accepted, passOpenAfterEnter);
            Assert.True(dialog.IsDisposed);
            if (!accepted)
            {
                Assert.Equal(new[] { "wrong password" }, d.Messages.Concat(msg.Messages));
                Assert.Equal("", boxAfterEnter);
            }
            f.Dispose();
            // A dialog the program left to the finalizer can fail there under Mono and end the run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
