/*
 * Shows an otherwise empty window with one splitter docked along its top.
 */
using System.Windows.Forms;

namespace pos
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }
    }
}
