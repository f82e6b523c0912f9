using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class ComboTests
    {
        private static ToolStripDropDown PopupOf(Control list)
        {
            // The list sits in a host control whose parent is the drop-down. The cast throws if
            // that nesting changes.
            return (ToolStripDropDown)list.Parent.Parent;
        }

        private static void ClickArrow(ComboBox combo)
        {
            // Six pixels in from the right edge, at half the height, lands on the arrow. The pump
            // lets the pop-up open before anything is asserted.
            UI.Click(combo, new Point(combo.Width - 6, combo.Height / 2));
            UI.Pump(200);
        }

        [Fact]
        public void Job13_ListCombo()
        {
            UI.Run(delegate
            {
                DKListBoxComboBox combo = new DKListBoxComboBox { Width = 150, DisplayMember = "NAME", ValueMember = "CODE" };
                C_TextBox other = new C_TextBox { Top = 200 };
                Form form = new Form();
                form.Controls.Add(combo);
                form.Controls.Add(other);
                UI.Show(form);
                combo.DataSource = TextInputTests.Fruits("Apple", "Banana", "Cherry", "Apricot");
                ToolStripDropDown popup = PopupOf(combo.ListBox);

                ClickArrow(combo);
                Assert.True(popup.Visible);
                // The pop-up opens directly under the combo, with its left edge aligned to the
                // combo, in screen coordinates.
                Assert.Equal(combo.PointToScreen(new Point(0, combo.Height)), popup.Location);
                combo.HideDropDown();
                Assert.False(popup.Visible);

                // Typed through the message loop: the open pop-up leaves the keys to the text.
                combo.Text = "";
                UI.TypeInLoop(combo, "ap");
                Assert.True(popup.Visible);
                // Filtering keeps rows that contain the typed text, whatever its case. Banana and
                // Cherry lack "ap".
                Assert.Equal(new[] { "Apple", "Apricot" }, TextInputTests.Items(combo.ListBox));
                // With the selection cleared, the first Down selects row 0 and the second selects
                // row 1, which is Apricot.
                combo.ListBox.ClearSelected();
                UI.Key(Keys.Down);
                UI.Key(Keys.Down);
                UI.Key(Keys.Enter);
                Assert.Equal("Apricot", combo.Text);
                // The expected codes assume that Fruits gives CODE "1" to "4" in argument order.
                Assert.Equal("4", combo.SelectedValue);

                combo.SelectedValue = "2";
                Assert.Equal("Banana", combo.Text);

                // The grip in the bottom-right corner makes the pop-up larger.
                combo.ShowDropDown();
                Control container = combo.ListBox.Parent;
                Size before = popup.Size;
                // Four pixels in from the host's bottom-right corner is where the grip sits.
                Point grip = new Point(container.ClientSize.Width - 4, container.ClientSize.Height - 4);
                UI.Drag(container, grip, new Point(grip.X + 40, grip.Y + 30));
                // The pop-up grows by exactly the drag distance, 40 by 30 pixels.
                Assert.Equal(new Size(before.Width + 40, before.Height + 30), popup.Size);
                combo.HideDropDown();

                // DropDownOnly: with no row selected, leaving takes the first listed row that holds
                // the text, whatever its case, and clears unmatched text.
                combo.Text = "";
                UI.Type(combo, "CHER");
                UI.Key(Keys.Down);
                // This guards the case under test, which is leaving the control with no row
                // selected.
                Assert.Equal(-1, combo.ListBox.SelectedIndex);
                other.Focus();
                UI.Pump();
                Assert.Equal("Cherry", combo.Text);
                combo.Text = "";
                UI.Type(combo, "zz");
                other.Focus();
                UI.Pump();
                Assert.Equal("", combo.Text);
                // Once DropDownOnly is off, free text survives when focus leaves.
                combo.DropDownOnly = false;
                UI.Type(combo, "zz");
                other.Focus();
                UI.Pump();
                Assert.Equal("zz", combo.Text);
                form.Close();
            });
        }

        [Fact]
        public void Job13_FilterTextWithQuotesBracketsAndPerCent()
        {
            UI.Run(delegate
            {
                DKListBoxComboBox combo = new DKListBoxComboBox { DisplayMember = "NAME", ValueMember = "CODE" };
                Form form = new Form();
                form.Controls.Add(combo);
                UI.Show(form);
                combo.DataSource = TextInputTests.Fruits("O'Neil", "a[b", "x]y", "5%", "plain", "Kiwi*2");
                // "i*" must find only Kiwi*2. If the star acted as a wildcard, O'Neil and plain
                // would match as well.
                string[] typed = { "'", "[", "]", "%", "i*" };
                string[] expected = { "O'Neil", "a[b", "x]y", "5%", "Kiwi*2" };
                for (int i = 0; i < typed.Length; i++)
                {
                    combo.Text = "";
                    UI.Type(combo, typed[i]);
                    Assert.Equal(new[] { expected[i] }, TextInputTests.Items(combo.ListBox));
                }
                form.Close();
            });
        }

        [Fact]
        public void Job14_CheckedListCombo()
        {
            UI.Run(delegate
            {
                DKCheckedListBoxComboBox combo = new DKCheckedListBoxComboBox { Width = 150 };
                combo.Items.AddRange(new object[] { "A", "B", "C" });
                Form form = new Form();
                form.Controls.Add(combo);
                UI.Show(form);
                ToolStripDropDown popup = PopupOf(combo.CheckedListBox);

                ClickArrow(combo);
                Assert.True(popup.Visible);
                combo.CheckedListBox.SetItemChecked(0, true);
                combo.CheckedListBox.SetItemChecked(1, true);
                // Checked items are joined with ';' in item order.
                Assert.Equal("A;B", combo.Text);
                combo.HideDropDown();
                Assert.False(popup.Visible);

                // Typed keys leave the text alone, because only the checks drive it.
                UI.Type(combo, "xy");
                Assert.Equal("A;B", combo.Text);
                form.Close();
            });
        }
    }
}
