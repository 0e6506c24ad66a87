/*
 * An empty form: the constructor only runs the designer setup, which sizes it, centers it and
 * hides the control box.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Web;
using System.Management;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Data.OleDb;


namespace pos
{
    public partial class BlankForm : Form
    {
        public BlankForm()
        {
            InitializeComponent();
        }


    }
}
