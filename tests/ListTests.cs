/*
 * Drives two checked-list controls and a two-box status control the way a user would, then checks
 * what they report. Each control is shown on its own form through UI, and the test clicks, keys or
 * sets its check state. It then asserts on the events raised, the joined checked texts and values,
 * and where the child controls sit. Every body runs inside UI.Run, so all windows share one
 * thread. FormWith must show the form before item rectangles or focus are used, and each test
 * closes its form at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Adds the control to a new form and returns the form after UI.Show has displayed it and
        /// pumped messages, so handles, layout and item rectangles exist when the test body starts.
        /// </summary>
        private static Form FormWith(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            return UI.Show(form);
        }

        /// <summary>
        /// Builds three rows with an int CODE and a text NAME column; bound with ValueMember CODE
        /// and DisplayMember NAME, checked values come back as the ints 1 to 3 and texts as A to C.
        /// </summary>
        private static DataTable Table()
        {
            DataTable table = new DataTable();
            table.Columns.Add("CODE", typeof(int));
            table.Columns.Add("NAME");
            table.Rows.Add(1, "A");
            table.Rows.Add(2, "B");
            table.Rows.Add(3, "C");
            return table;
        }

        /// <summary>
        /// Picks a point 5 pixels in from the item's left edge and halfway down it, so a click or
        /// drag lands inside that item rather than on its border; the list must already be laid
        /// out.
        /// </summary>
        private static Point ItemPoint(ListBox list, int index)
        {
            Rectangle item = list.GetItemRectangle(index);
            return new Point(item.X + 5, item.Y + item.Height / 2);
        }

        [Fact]
        public void Job15_CheckedListWithEvents()
        {
            UI.Run(delegate
            {
                C_CheckedListBoxEx list = new C_CheckedListBoxEx { Height = 100, DisplayMember = "NAME", ValueMember = "CODE" };
                Form form = FormWith(list);
                list.DataSource = Table();
                List<string> events = new List<string>();
                // Logs index, new state and the CheckedItems count read inside the handler; the
                // expected counts 1, 2 and 3 show the count already includes the change when the
                // event fires.
                list.ItemChecked += (s, e) => events.Add(e.Index + ":" + e.NewValue + ":" + list.CheckedItems.Count);

                UI.Click(list, ItemPoint(list, 1));
                list.SelectedIndex = 2;
                // Space acts on the selected item, index 2, as a user's key press would.
                UI.Key(Keys.Space, ' ');
                list.SetItemChecked(0, true);
                // Checking item 0 a second time changes nothing, and only three events are
                // expected, so an item that is already checked raises no further ItemChecked.
                list.SetItemChecked(0, true);
                Assert.Equal(new[] { "1:Checked:1", "2:Checked:2", "0:Checked:3" }, events);

                // Unchecking items 0 and 2 leaves only B; texts are joined with ';' while values
                // are joined with ','.
                list.SetItemsChecked(new[] { 0, 2 }, false);
                Assert.Equal("B", list.GetCheckedText());
                // Values are matched against CODE, and the joined results follow list order: 1,2,3
                // even though 3 was given first.
                list.SetItemsCheckedByValue(new object[] { 3, 1 }, true);
                Assert.Equal("A;B;C", list.GetCheckedText());
                Assert.Equal("1,2,3", list.GetCheckedValue());
                Assert.Equal("1,2,3", list.SelectedArray);
                list.SetItemCheckedByItem(list.Items[1], false);
                Assert.Equal(new object[] { 1, 3 }, list.GetCheckedValues());
                Assert.Equal(new[] { "A", "C" }, list.GetCheckedTexts());
                list.SetAllItemChecked(false);
                Assert.Equal("", list.GetCheckedText());

                // With the data source cleared, items are added by hand, and SelectedArray then
                // joins each CheckedBoxListItem's own value, here the strings 7 and 8.
                list.DataSource = null;
                list.Items.Add(new CheckedBoxListItem("x", CheckState.Unchecked, "7"));
                list.Items.Add(new CheckedBoxListItem("y", CheckState.Unchecked, "8"));
                list.SetAllItemChecked(true);
                Assert.Equal("7,8", list.SelectedArray);
                form.Close();
            });
        }

        [Fact]
        public void Job16_CheckedListWithItems()
        {
            UI.Run(delegate
            {
                CheckedBoxListEx box = new CheckedBoxListEx { Size = new Size(200, 100), Title = "Title" };
                Form form = FormWith(box);
                CheckedBoxListItem first = new CheckedBoxListItem("one", CheckState.Checked, 1);
                CheckedBoxListItem second = new CheckedBoxListItem("two", CheckState.Unchecked, 2);
                box.Add(first);
                box.Add(second);
                // The inner list and the title label are found among the box's own child controls;
                // Single throws if the box holds none or more than one of either.
                C_CheckedListBox list = box.Controls.OfType<C_CheckedListBox>().Single();
                Label title = box.Controls.OfType<Label>().Single();

                Assert.True(box.GetItemChecked(0));
                // Setting Checked on an item that was already added updates the box, and checking
                // through the inner list writes back to the item, so the two stay in step both
                // ways.
                second.Checked = CheckState.Checked;
                Assert.True(box.GetItemChecked(1));
                list.SetItemChecked(0, false);
                Assert.Equal(CheckState.Unchecked, first.Checked);
                Assert.Equal(new object[] { 2 }, box.SelectedValues);
                // The string "1" selects the item whose value is the int 1 and unchecks every
                // other item, so SelectedValues is a replacement, not an addition.
                box.SelectedValues = new object[] { "1" };
                Assert.Equal("1", box.SelectedArray);
                Assert.Equal(CheckState.Unchecked, second.Checked);
                box.AllItemCheck();
                Assert.Equal("1,2", box.SelectedArray);
                box.ClearItemCheck();
                Assert.Equal("", box.SelectedArray);

                // The title sits left of the list or above it.
                Assert.Equal(new Point(title.Width + 6, 0), list.Location);
                box.LablePositionValue = CheckedBoxListEx.LablePosition.Top;
                Assert.Equal(new Point(0, title.Height + 6), list.Location);
                // In the Top position the list spans the box's full width and follows later width
                // changes, as the resize to 260 shows.
                Assert.Equal(box.Width, list.Width);
                box.Width = 260;
                Assert.Equal(260, list.Width);
                using (CheckedBoxListEx fresh = new CheckedBoxListEx())
                {
                    // The designer writes no title alignment equal to the declared default.
                    Assert.False(TypeDescriptor.GetProperties(fresh)["TitleAlign"].ShouldSerializeValue(fresh));
                }

                // Dragging the first item onto the last takes it out and puts it back where the
                // selection then stands, which is just before the last.
                list.CanMoveItem = true;
                list.Items.Add(new CheckedBoxListItem("three", CheckState.Unchecked, 3));
                UI.Drag(list, ItemPoint(list, 0), ItemPoint(list, 2));
                Assert.Equal(new[] { "two", "one", "three" }, list.Items.Cast<object>().Select(i => i.ToString()));

                // ValueMember and DisplayMember are set before DataSource, so the binding uses
                // CODE and NAME from the start; bound rows still appear as CheckedBoxListItem
                // objects, as the cast further down shows.
                box.ValueMember = "CODE";
                box.DisplayMember = "NAME";
                box.DataSource = Table();
                Assert.Equal(new[] { "A", "B", "C" }, list.Items.Cast<object>().Select(i => i.ToString()));
                // The int 3 matches because Table declares CODE as int.
                box.SelectedValues = new object[] { 3 };
                Assert.Equal("3", box.SelectedArray);
                ((CheckedBoxListItem)list.Items[1]).Checked = CheckState.Checked;
                Assert.True(box.GetItemChecked(1));
                form.Close();
            });
        }

        [Fact]
        public void Job17_YesNoBoxes()
        {
            UI.Run(delegate
            {
                C_StatusCheckBox status = new C_StatusCheckBox();
                Form form = FormWith(status);
                // The two boxes are told apart only by their Text. SelectedValues reports 1 for
                // the box with text 是 and 0 for the one with 否, listing 1 before 0 when both are
                // checked.
                C_CheckBox yes = status.Controls.OfType<C_CheckBox>().Single(c => c.Text == "是");
                C_CheckBox no = status.Controls.OfType<C_CheckBox>().Single(c => c.Text == "否");
                C_Label title = status.Controls.OfType<C_Label>().Single();

                Assert.Empty(status.SelectedValues);
                yes.Checked = true;
                Assert.Equal(new object[] { 1 }, status.SelectedValues);
                no.Checked = true;
                Assert.Equal(new object[] { 1, 0 }, status.SelectedValues);
                yes.Checked = false;
                Assert.Equal(new object[] { 0 }, status.SelectedValues);
                status.AllItemCheck();
                Assert.Equal(new object[] { 1, 0 }, status.SelectedValues);
                status.ClearItemCheck();
                Assert.Empty(status.SelectedValues);

                // A longer title pushes the first box right to the title width plus a 6-pixel gap,
                // and a longer TrueText pushes the second box right by the first box's new width.
                status.Title = "A much longer title";
                Assert.Equal(title.Width + 6, yes.Left);
                status.TrueText = "Yes, certainly";
                Assert.Equal(title.Width + yes.Width + 6, no.Left);
                // Changing the height keeps the first box at the top edge, beside the title.
                status.Height = 40;
                Assert.Equal(new Point(title.Width + 6, 0), yes.Location);
                form.Close();
            });
        }
    }
}
