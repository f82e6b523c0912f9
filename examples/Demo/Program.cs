/*
 * Builds a small order window on FormBase with a required code box, a numeric box, and a fruit
 * list bound to an in-memory table. On Save it passes a half-second delegate to DoAsync, then
 * writes the three entered values through SetProgressText.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.BaseControls;

namespace Demo
{
    /// <summary>
    /// A caller's form: a FormBase holding a few of the library's controls.
    /// </summary>
    public class OrderForm : FormBase
    {
        public OrderForm()
        {
            Name = "OrderForm";
            Text = "Order";
            ClientSize = new Size(320, 180);
            StatusStripTitle = "Ready";

            // The table has two string columns and two rows. CODE is the stored value and NAME the
            // shown text, so picking "Banana" gives Text "Banana" and value "2".
            DataTable fruits = new DataTable();
            fruits.Columns.Add("CODE");
            fruits.Columns.Add("NAME");
            fruits.Rows.Add("1", "Apple");
            fruits.Rows.Add("2", "Banana");

            C_TXT_Code code = new C_TXT_Code { Location = new Point(12, 12), IsMustInput = true };
            C_TXT_Digital amount = new C_TXT_Digital { Location = new Point(12, 42), Number = new Point(5, 2) };
            DKListBoxComboBox fruit = new DKListBoxComboBox { Location = new Point(12, 72), DisplayMember = "NAME", ValueMember = "CODE" };
            fruit.DataSource = fruits;
            C_Button save = new C_Button { Location = new Point(12, 104), Text = "Save" };
            save.Click += delegate
            {
                DoAsync(delegate { System.Threading.Thread.Sleep(500); return null; });
                SetProgressText(code.Text + " " + amount.DataValue + " " + fruit.Text);
            };
            Controls.AddRange(new Control[] { code, amount, fruit, save });
        }

        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new OrderForm());
        }
    }
}
