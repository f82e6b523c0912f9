using System.Drawing;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.BaseResources;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    class RefineControl:Control
    {
        private Label lblRefine = new Label();
        private TextBox txtRefine = new TextBox();
        public RefineControl()
        {
            this.lblRefine.AutoSize = true;
            this.lblRefine.Location = new System.Drawing.Point(0, 5);
            this.lblRefine.Name = "label1";
            this.lblRefine.Size = new System.Drawing.Size(40, 12);
            this.lblRefine.TabIndex = 1;
            this.lblRefine.Text = ControlsTips.DK_DataGridView_Refine;
            // textBox1
            this.txtRefine.Location = new System.Drawing.Point(62, 2);
            this.txtRefine.Name = "textBox1";
            this.txtRefine.Size = new System.Drawing.Size(100, 19);
            this.txtRefine.TabIndex = 2;
            this.txtRefine.PreviewKeyDown += new PreviewKeyDownEventHandler(txtRefine_PreviewKeyDown);
            this.Height = 23;
            this.Width = 144;
            this.Controls.Add(this.lblRefine);
            this.Controls.Add(this.txtRefine);
        }
        public TextBox TextBox
        {
            get
            {
                return txtRefine;
            }
        }
        void txtRefine_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Alt)
            {
                e.IsInputKey = true;
            }
        }
    }

}
