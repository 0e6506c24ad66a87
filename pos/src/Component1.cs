/*
 * A component with no behavior of its own, owning one container that InitializeComponent creates
 * and Dispose releases.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace pos
{
    public class Component1 : Component
    {
        private IContainer components = null;

        public Component1()
        {
            InitializeComponent();
        }

        public Component1(IContainer container)
        {
            // Joining the given container lets it dispose this component with its other members.
            container.Add(this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
