/*
 * Puts a RefineControl, a label beside a text box, onto a tool strip and turns an Enter press in
 * that box into the RefineTextFixed event, passing along the original KeyEventArgs. The key
 * handler is attached and detached through the host's subscribe and unsubscribe hooks, and Text
 * reads the box's current contents.
 */
using System;
using System.Windows.Forms;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class ToolStripRefine : ToolStripControlHost
    {
        public event EventHandler RefineTextFixed;
        public ToolStripRefine() : base(new RefineControl())
        {
        }
        private RefineControl RefineControlInstance
        {
            get
            {
                // The hosted control is fixed by the constructor, so this cast holds.
                return (RefineControl)Control;
            }
        }
        public string Text
        {
            get
            {
                return RefineControlInstance.TextBox.Text;
            }
        }
        protected override void OnSubscribeControlEvents(Control c)
        {
            base.OnSubscribeControlEvents(c);
            RefineControlInstance.TextBox.KeyDown += new KeyEventHandler(RefineControl_KeyDown);
        }
        protected override void OnUnsubscribeControlEvents(Control c)
        {
            base.OnUnsubscribeControlEvents(c);
            RefineControlInstance.TextBox.KeyDown -= new KeyEventHandler(RefineControl_KeyDown);
        }
        void RefineControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (RefineTextFixed != null)
                {
                    RefineTextFixed(this, e);
                }
            }
        }

    }
}
