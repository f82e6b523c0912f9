/*
 * Exercises the text input controls through real key, paste and focus messages. Typed, assigned
 * and pasted text is filtered and cut to length, and the tests then read validation errors and
 * formatted values. They also cover back colours for required and failing input, and code boxes
 * that keep only upper-cased letters and digits. Number boxes are checked to format on leave and
 * clamp to their range, and a drop-down box to filter its prompt list as the user types. Each test
 * shows its controls on one form through UI and closes it at the end.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class TextInputTests
    {
        /// <summary>
        /// Window message asking an edit control to paste the clipboard; sending it through UI.Send
        /// runs the box's own paste handling.
        /// </summary>
        private const int WM_PASTE = 0x0302;

        /// <summary>
        /// Adds no members; Job08 uses it as the combo box whose colours are checked.
        /// </summary>
        private class Combo : DKComboBox
        {
        }

        /// <summary>
        /// Stacks the controls 30 pixels apart from the top in the order given, so none covers
        /// another, then shows the form.
        /// </summary>
        private static Form FormWith(params Control[] controls)
        {
            Form form = new Form();
            int top = 0;
            foreach (Control control in controls)
            {
                control.Top = top;
                top += 30;
                form.Controls.Add(control);
            }
            return UI.Show(form);
        }

        /// <summary>
        /// Numbers the names from 1 as text, so CODE holds "1", "2" and so on, and SelectedValue
        /// comes back as a string such as "4" for the fourth name.
        /// </summary>
        internal static DataTable Fruits(params string[] names)
        {
            DataTable table = new DataTable();
            table.Columns.Add("CODE");
            table.Columns.Add("NAME");
            for (int i = 0; i < names.Length; i++)
            {
                table.Rows.Add((i + 1).ToString(), names[i]);
            }
            return table;
        }

        [Fact]
        public void Job07_FilteredTextInput()
        {
            UI.Run(delegate
            {
                // Digits are removed before MaxLength counts, so of "a1b2cdefgh" the six letters
                // abcdef survive.
                C_TextBox text = new C_TextBox { RejectCharsPattern = "[0-9]", MaxLength = 6 };
                Form form = FormWith(text);

                UI.Type(text, "a1b2cdefgh");
                Assert.Equal("abcdef", text.Text);

                // Assigning Text is filtered too, not only typing.
                text.Text = "x9y";
                Assert.Equal("xy", text.Text);
                // Pasting is filtered before the length check: of "1234pqrs" only pqrs remains,
                // and xy plus pqrs is exactly six.
                Clipboard.SetText("1234pqrs");
                text.SelectionStart = text.Text.Length;
                UI.Send(text, WM_PASTE, Point.Empty);
                Assert.Equal("xypqrs", text.Text);

                // The selection counts as room: MaxLength 8 with two of six selected takes four,
                // and with one of eight selected takes one.
                text.MaxLength = 8;
                text.Select(1, 2);
                Clipboard.SetText("wxyz");
                UI.Send(text, WM_PASTE, Point.Empty);
                // Selected "yp" is replaced by all of wxyz, since 8 - 6 + 2 leaves room for four.
                Assert.Equal("xwxyzqrs", text.Text);
                text.Select(0, 1);
                Clipboard.SetText("klmn");
                UI.Send(text, WM_PASTE, Point.Empty);
                // Only k of klmn fits, since 8 - 8 + 1 is one, and it replaces the selected x.
                Assert.Equal("kwxyzqrs", text.Text);

                // Text shorter than MinLength sets HasError and leaves TextValue null rather than
                // holding the short text.
                text.MinLength = 3;
                text.Text = "ab";
                Assert.True(text.HasError);
                Assert.Equal("文本小于最小长度3", text.ErrorMessage);
                Assert.Null(text.TextValue);

                // The pattern is tested against the whole text: the hyphen fails ^[a-z]+$, while
                // four letters pass and also meet MinLength 3.
                text.FixCharsPattern = "^[a-z]+$";
                text.Text = "abc-";
                Assert.True(text.HasError);
                text.Text = "abcd";
                Assert.False(text.HasError);
                Assert.Equal("abcd", text.TextValue);

                // With IsMustInput on, empty text is an error of its own, with a message that
                // differs from the length one.
                text.IsMustInput = true;
                text.Text = "";
                Assert.True(text.HasError);
                Assert.Equal("必须输入项目", text.ErrorMessage);

                text.IsMustInput = false;
                // With TextFormat ">" the letters come back in TextValue as they were set.
                text.TextFormat = ">";
                text.Text = "efg";
                Assert.Equal("efg", text.TextValue);
                using (C_TextBox amount = new C_TextBox { TextFormat = "N2" })
                {
                    // A number is formatted into TextValue; the box keeps what was typed.
                    amount.Text = "1234.5";
                    Assert.Equal(1234.5m.ToString("N2"), amount.TextValue);
                    Assert.Equal("1234.5", amount.Text);
                }
                form.Close();
            });
        }

        [Fact]
        public void Job08_InputColours()
        {
            UI.Run(delegate
            {
                C_TextBox text = new C_TextBox { BackgroundColor = Color.Azure };
                Combo combo = new Combo { BackgroundColor = Color.Azure };
                C_Label label = new C_Label();
                DKGroupBox group = new DKGroupBox();
                Form form = FormWith(text, combo, label, group);

                // An empty required box turns yellow; once it has text it returns to its
                // BackgroundColor, and HasError overrides both with red.
                text.IsMustInput = true;
                combo.IsMustInput = true;
                Assert.Equal(new[] { Color.Yellow, Color.Yellow }, new[] { text.BackColor, combo.BackColor });
                text.Text = "x";
                combo.Text = "x";
                Assert.Equal(new[] { Color.Azure, Color.Azure }, new[] { text.BackColor, combo.BackColor });
                text.HasError = true;
                combo.HasError = true;
                Assert.Equal(new[] { Color.Red, Color.Red }, new[] { text.BackColor, combo.BackColor });
                // ReadOnly takes the system control colour even while HasError is still set.
                text.ReadOnly = true;
                Assert.Equal(SystemColors.Control, text.BackColor);

                // For a label and a group box, IsMustInput holds the fore colour at
                // FORECOLOR_LABEL_MUSTINPUT, so an assigned Blue is ignored; once it is off, an
                // assigned colour sticks again.
                label.IsMustInput = true;
                group.IsMustInput = true;
                label.ForeColor = Color.Blue;
                group.ForeColor = Color.Blue;
                Assert.Equal(new[] { ControlsConst.FORECOLOR_LABEL_MUSTINPUT, ControlsConst.FORECOLOR_LABEL_MUSTINPUT }, new[] { label.ForeColor, group.ForeColor });
                label.IsMustInput = false;
                label.ForeColor = Color.Blue;
                Assert.Equal(Color.Blue, label.ForeColor);
                form.Close();
            });
        }

        [Fact]
        public void Job09_CodeInput()
        {
            UI.Run(delegate
            {
                C_TXT_Code code = new C_TXT_Code();
                Form form = FormWith(code);
                // Letters are upper-cased and the hyphen and underscore dropped as they are typed;
                // assigning Text filters the same way and drops the dot.
                UI.Type(code, "ab-1_c");
                Assert.Equal("AB1C", code.Text);
                code.Text = "X.Y";
                Assert.Equal("XY", code.Text);
                form.Close();
            });
        }

        [Fact]
        public void Job10_BarCodeInput()
        {
            UI.Run(delegate
            {
                C_TXT_BarCode code = new C_TXT_BarCode();
                Form form = FormWith(code);
                // The space and the hyphen are dropped and the letters upper-cased, leaving only
                // digits and letters.
                UI.Type(code, "4 9a-z");
                Assert.Equal("49AZ", code.Text);
                form.Close();
            });
        }

        [Fact]
        public void Job11_NumberInput()
        {
            UI.Run(delegate
            {
                // Number gives four integer and two decimal digits, so the largest value is
                // 9999.99.
                C_TXT_Digital number = new C_TXT_Digital { Number = new Point(4, 2) };
                C_TextBox other = new C_TextBox();
                Form form = FormWith(number, other);

                // While focused the box keeps the typed text; leaving adds the thousands comma and
                // pads to two decimals, and focusing again removes the comma but keeps the
                // decimals.
                UI.Type(number, "1234.5");
                Assert.Equal("1234.5", number.Text);
                other.Focus();
                UI.Pump();
                Assert.Equal("1,234.50", number.Text);
                Assert.Equal(1234.5m, number.DataValue);

                number.Focus();
                UI.Pump();
                Assert.Equal("1234.50", number.Text);
                other.Focus();
                UI.Pump();

                // A value above the range is clamped to the largest that four integer and two
                // decimal digits allow.
                number.DataValue = 20000m;
                Assert.Equal("9,999.99", number.Text);
                Assert.Equal(9999.99m, number.DataValue);
                form.Close();
            });
        }

        [Fact]
        public void Job11_NumberRules()
        {
            UI.Run(delegate
            {
                // This box is never placed on a form, so its rules take effect on Text assignment
                // alone.
                C_TXT_Digital number = new C_TXT_Digital();

                // MaxValue and MinValue narrow the range that Number gives; AllowNegative drops the sign.
                number.Number = new Point(3, 1);
                // 800 is cut to MaxValue 500 and shown with the one decimal that Number asks for.
                number.MaxValue = 500m;
                number.Text = "800";
                Assert.Equal("500.0", number.Text);
                number.MinValue = -20m;
                number.Text = "-75";
                Assert.Equal("-20.0", number.Text);
                // With AllowNegative off, -7 keeps its digit and loses its sign.
                number.AllowNegative = false;
                number.Text = "-7";
                Assert.Equal(7m, number.DataValue);

                // HasComma and ShowDecimal change only the display.
                number.InitControl();
                // After InitControl, 123456.5 is no longer cut to the earlier MaxValue of 500.
                number.HasComma = false;
                number.Number = new Point(6, 2);
                number.Text = "123456.5";
                Assert.Equal("123456.50", number.Text);
                // ShowDecimal off shows the value as entered, without padding to two decimals.
                number.ShowDecimal = false;
                number.Text = "123456.5";
                Assert.Equal("123456.5", number.Text);

                // AllowZero off turns a zero into an error; empty text has no value.
                number.AllowZero = false;
                number.Text = "0";
                Assert.True(number.HasError);
                Assert.Equal("不能输入零", number.ErrorMessage);
                number.Text = "";
                Assert.Null(number.DataValue);
                Assert.False(number.HasError);

                // Signs and points are kept once: "1.2.3" keeps its first point, a later minus goes.
                number.AllowNegative = true;
                number.Text = "-1.2.3-";
                Assert.Equal(-1.23m, number.DataValue);
            });
        }

        [Fact]
        public void Job12_DropDownTextBox()
        {
            UI.Run(delegate
            {
                // The data source is set before the box is placed on a form.
                C_TXT_DropDownList drop = new C_TXT_DropDownList { DisplayMember = "NAME", ValueMember = "CODE", DataSource = Fruits("Apple", "Banana", "Cherry", "Apricot") };
                C_TextBox other = new C_TextBox();
                Form form = FormWith(drop, other);
                // lstPrompt is the prompt list the box shows below itself; the test reads it
                // directly.
                ListBox prompt = drop.lstPrompt;

                // Typing "ap" keeps Apple and Apricot, so the match ignores case, and the list
                // opens just below the box.
                UI.Type(drop, "ap");
                Assert.True(prompt.Visible);
                Assert.Equal(new Point(drop.Left, drop.Bottom), prompt.Location);
                Assert.Equal(new[] { "Apple", "Apricot" }, Items(prompt));
                // Down moves to the second match and Enter takes it, setting the text and the
                // matching CODE value and hiding the list.
                UI.Key(Keys.Down);
                UI.Key(Keys.Enter);
                Assert.Equal("Apricot", drop.Text);
                Assert.Equal("4", drop.SelectedValue);
                Assert.False(prompt.Visible);
                // With the list closed, Enter leaves it closed and moves on as Tab does (SendKeys
                // needs a window manager to reach the next box, so only the list is checked).
                bool opened = false;
                prompt.VisibleChanged += (s, e) => opened |= prompt.Visible;
                UI.Key(Keys.Enter);
                Assert.False(opened);
                drop.Focus();
                UI.Pump();

                // Escape clears the text and sets SelectedValue to the empty string.
                UI.Key(Keys.Escape);
                Assert.Equal("", drop.Text);
                Assert.Equal("", drop.SelectedValue);

                // "an" matches only Banana, which contains it but does not begin with it, so
                // matching is not limited to the start of a name; the pointer moves over the item
                // before the click.
                UI.Type(drop, "an");
                Rectangle item = prompt.GetItemRectangle(0);
                UI.Move(prompt, new Point(item.X + 5, item.Y + 3));
                UI.Click(prompt, new Point(item.X + 5, item.Y + 3));
                Assert.Equal("Banana", drop.Text);
                Assert.Equal("2", drop.SelectedValue);
                UI.Key(Keys.Delete);
                Assert.Equal("", drop.Text);

                // Setting SelectedValue finds the row by CODE and shows its NAME.
                drop.SelectedValue = "3";
                Assert.Equal("Cherry", drop.Text);

                // DropDownOnly: text matching nothing is cleared on leave; a match replaces it.
                UI.Type(drop, "zz");
                other.Focus();
                UI.Pump();
                Assert.Equal("", drop.Text);
                // Here the value is null, unlike the empty string that Escape leaves.
                Assert.Null(drop.SelectedValue);
                // "ch" is completed to the full name Cherry when focus leaves.
                UI.Type(drop, "ch");
                other.Focus();
                UI.Pump();
                Assert.Equal("Cherry", drop.Text);

                drop.Text = "";
                // With AllowSpace off, a typed space is dropped.
                drop.AllowSpace = false;
                UI.Type(drop, "b a");
                Assert.Equal("ba", drop.Text);
                form.Close();
            });
        }

        [Fact]
        public void Job12_FilterTextWithQuotesBracketsAndPerCent()
        {
            UI.Run(delegate
            {
                C_TXT_DropDownList drop = new C_TXT_DropDownList { DisplayMember = "NAME", ValueMember = "CODE" };
                Form form = FormWith(drop);
                // Here the data source is set after the box is shown.
                drop.DataSource = Fruits("O'Neil", "a[b", "x]y", "5%", "*star", "plain");
                // Each character is typed alone and must match only the one name that contains it
                // literally, so none of them acts as a wildcard or breaks the filtering.
                foreach (string typed in new[] { "'", "[", "]", "%", "*" })
                {
                    drop.Text = "";
                    UI.Type(drop, typed);
                    // The expected list is picked by the typed character's position in the same
                    // array of characters.
                    Assert.Equal(new[] { new[] { "O'Neil" }, new[] { "a[b" }, new[] { "x]y" }, new[] { "5%" }, new[] { "*star" } }[Array.IndexOf(new[] { "'", "[", "]", "%", "*" }, typed)], Items(drop.lstPrompt));
                }
                form.Close();
            });
        }

        /// <summary>
        /// Reads items as the display text the list shows, via GetItemText, so bound rows compare
        /// as their NAME; the cast throws for a ListControl that is not a ListBox.
        /// </summary>
        internal static string[] Items(ListControl list)
        {
            return ((ListBox)list).Items.Cast<object>().Select(i => list.GetItemText(i)).ToArray();
        }
    }
}
