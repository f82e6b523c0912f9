/*
 * Exercises the library's container controls on live forms: a collapsible group box, a tool strip
 * that locks its items during background work, a button-driven tree navigation panel and an image
 * button. Each test builds its controls inside UI.Run and shows the form. It then drives the
 * controls with simulated clicks, typing, keys or protected event methods, and checks the
 * resulting properties before closing the form. The group box test also checks how collapsing
 * moves the controls below it and how the box binds its radio buttons to a value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class ContainerTests
    {
        /// <summary>
        /// Derives from DKToolStrip and adds no members; the tool strip test creates this type
        /// instead of DKToolStrip itself.
        /// </summary>
        private class Strip : DKToolStrip
        {
        }

        [Fact]
        public void Job18_CollapsibleGroupBox()
        {
            UI.Run(delegate
            {
                Form form = new Form { ClientSize = new Size(300, 400) };
                // The height of 150 is the figure the collapse arithmetic below is checked
                // against.
                C_GroupBox group = new C_GroupBox { Text = "Search", Bounds = new Rectangle(10, 10, 200, 150) };
                C_RadioButton first = new C_RadioButton { Tag = "1", Top = 20 };
                C_RadioButton second = new C_RadioButton { Tag = "2", Top = 45 };
                group.Controls.Add(first);
                group.Controls.Add(second);
                Button below = new Button { Top = 200, Left = 10 };
                // The NotFollow tag marks a control that must keep its position when the group box
                // above it collapses; the test expects its Top to stay 230.
                Button fixedOne = new Button { Top = 230, Left = 10, Tag = "NotFollow" };
                form.Controls.AddRange(new Control[] { group, below, fixedOne });
                UI.Show(form);
                // While the box can expand and is open, its title carries a down arrow after a
                // space.
                Assert.Equal("Search ▼", group.Text);

                // The point at y 5 lies in the title strip, so this click toggles the box closed.
                UI.Click(group, new Point(20, 5));
                Assert.Equal("Search ▲", group.Text);
                // Collapsed, the box is one pixel taller than its font. For example, with a
                // 13-pixel font the height is 14, DifferenceHeight is 150 − 14 = 136, and the
                // button below moves from 200 up to 64.
                Assert.Equal(group.Font.Height + 1, group.Height);
                Assert.Equal(200 - group.DifferenceHeight, below.Top);
                Assert.Equal(150 - group.Font.Height - 1, group.DifferenceHeight);
                Assert.Equal(230, fixedOne.Top);

                // A second title click reverses the collapse: the height returns to 150 and the
                // button below moves back by the same difference.
                UI.Click(group, new Point(20, 5));
                Assert.Equal(150, group.Height);
                Assert.Equal(200, below.Top);
                Assert.Equal("Search ▼", group.Text);

                // A click below the title, or with CanExpand off, changes nothing.
                UI.Click(group, new Point(20, 60));
                // With CanExpand off, the title click is ignored and the height stays 150.
                group.CanExpand = false;
                UI.Click(group, new Point(20, 5));
                Assert.Equal(150, group.Height);

                // The second CloseExpand call checks that closing an already closed box is
                // harmless and leaves IsExpanding false.
                group.CloseExpand();
                group.CloseExpand();
                Assert.False(group.IsExpanding);
                // Turning IsExpand off removes the arrow from the title and leaves the height
                // alone. Turning it back on restores the up arrow that marked the collapsed state
                // earlier.
                group.IsExpand = false;
                Assert.Equal(150, group.Height);
                Assert.Equal("Search", group.Text);
                group.IsExpand = true;
                Assert.Equal("Search ▲", group.Text);

                // The int 2 selects the radio button whose Tag is "2". Reading the value back
                // gives that Tag string, not the int. Setting null leaves the current check
                // untouched.
                group.RadioBindingValue = 2;
                Assert.True(second.Checked);
                Assert.Equal("2", group.RadioBindingValue);
                group.RadioBindingValue = null;
                Assert.True(second.Checked);
                form.Close();
            });
        }

        [Fact]
        public void Job19_ToolStrip()
        {
            UI.Run(delegate
            {
                Strip strip = new Strip();
                ToolStripButton enabled = new ToolStripButton("a");
                ToolStripButton disabled = new ToolStripButton("b") { Enabled = false };
                ToolStripTextBox text = new ToolStripTextBox();
                ToolStripRefine refine = new ToolStripRefine();
                // The separator sits between the text box and the refine item, but the test checks
                // no state for it.
                strip.Items.AddRange(new ToolStripItem[] { enabled, disabled, text, new ToolStripSeparator(), refine });
                Form form = new Form();
                form.Controls.Add(strip);
                UI.Show(form);

                // BeginAsync disables every item and makes the text box read-only. EndAsync
                // restores each item's earlier state, so the button that was disabled beforehand
                // stays disabled.
                strip.BeginAsync();
                Assert.False(enabled.Enabled || disabled.Enabled || refine.Enabled);
                Assert.True(text.ReadOnly);
                strip.EndAsync();
                Assert.True(enabled.Enabled && refine.Enabled);
                Assert.False(disabled.Enabled || text.ReadOnly);

                List<string> fixedTexts = new List<string>();
                // The event's sender is the ToolStripRefine itself, and the handler records its
                // Text at the moment the text is fixed.
                refine.RefineTextFixed += (s, e) => fixedTexts.Add(((ToolStripRefine)s).Text);
                // The refine item's hosted control must hold exactly one TextBox and exactly one
                // Label, because Single throws otherwise.
                TextBox box = refine.Control.Controls.OfType<TextBox>().Single();
                UI.Type(box, "abc");
                // Enter fixes the typed text, and the event must fire exactly once, with "abc".
                UI.Key(Keys.Enter);
                Assert.Equal(new[] { "abc" }, fixedTexts);
                Assert.Equal("筛选", refine.Control.Controls.OfType<Label>().Single().Text);
                form.Close();
            });
        }

        [Fact]
        public void Job20_Navigation()
        {
            UI.Run(delegate
            {
                // Keys are menu ids passed to GetTreeViewNodes, and values are button captions;
                // the buttons keep the dictionary's order.
                DKButtonTreeView navigation = new DKButtonTreeView(new Dictionary<string, string> { { "S1", "Sales" }, { "S2", "Stock" }, { "S3", "Staff" } })
                {
                    Size = new Size(150, 300)
                };
                List<string> asked = new List<string>();
                // Builds a root named after the id with one child and one grandchild. The handler
                // logs each id so the test can see which menus were requested.
                navigation.GetTreeViewNodes += delegate (string id)
                {
                    asked.Add(id);
                    TreeNode root = new TreeNode(id);
                    root.Nodes.Add(id + "-child").Nodes.Add(id + "-leaf");
                    return root;
                };
                List<string> events = new List<string>();
                navigation.TreeViewDoubleClick += (s, e) => events.Add("double");
                navigation.TreeViewAfterCollapse += (s, e) => events.Add("collapse " + e.Node.ImageIndex);
                navigation.TreeViewAfterExpand += (s, e) => events.Add("expand " + e.Node.ImageIndex);
                Form form = new Form();
                form.Controls.Add(navigation);
                UI.Show(form);

                // The navigation control holds a single Panel containing the TreeView and one
                // Button per menu entry, and the buttons are ordered by TabIndex.
                Panel panel = navigation.Controls.OfType<Panel>().Single();
                TreeView tree = panel.Controls.OfType<TreeView>().Single();
                Button[] buttons = panel.Controls.OfType<Button>().OrderBy(b => b.TabIndex).ToArray();
                Assert.Equal(new[] { "Sales", "Stock", "Staff" }, buttons.Select(b => b.Text));
                // At show time only the first menu's tree is requested.
                Assert.Equal(new[] { "S1" }, asked);
                Assert.Equal("S1", tree.Nodes[0].Text);

                // Clicking the second button loads the S2 tree. Buttons up to and including the
                // selected one dock at the top and the rest at the bottom, so the tree starts
                // below two buttons of 28 pixels each.
                buttons[1].PerformClick();
                UI.Pump();
                Assert.Equal("S2", tree.Nodes[0].Text);
                Assert.Equal(new[] { "Top", "Top", "Bottom" }, buttons.Select(b => b.Dock.ToString()));
                Assert.Equal(2 * 28, tree.Top);

                events.Clear();
                // The after-collapse and after-expand handlers both see ImageIndex 2 on the node,
                // while once Collapse returns the node's index is 0.
                tree.Nodes[0].Collapse();
                Assert.Equal(0, tree.Nodes[0].ImageIndex);
                tree.Nodes[0].Expand();
                UI.DoubleClick(tree, new Point(tree.Nodes[0].Bounds.X + 5, tree.Nodes[0].Bounds.Y + 5));
                Assert.Equal(new[] { "collapse 2", "expand 2" }, events.Take(2));
                Assert.Contains("double", events);

                // Setting the menu again replaces the buttons.
                navigation.SetMenuDictionart(new Dictionary<string, string> { { "A", "Alpha" }, { "B", "Beta" } });
                // The old buttons are gone and the panel holds only the two new captions, in
                // dictionary order.
                Assert.Equal(new[] { "Alpha", "Beta" }, panel.Controls.OfType<Button>().OrderBy(b => b.TabIndex).Select(b => b.Text));
                form.Close();
            });
        }

        [Fact]
        public void Job21_ImageButton()
        {
            UI.Run(delegate
            {
                C_Button button = new C_Button();
                Form form = new Form();
                form.Controls.Add(button);
                UI.Show(form);
                // The colour of the pixel at (2, 2) in the background bitmap serves as a
                // fingerprint of which state image is shown.
                Func<Color> shown = () => ((Bitmap)button.BackgroundImage).GetPixel(2, 2);
                Color normal = shown();
                // OnMouseEnter and OnMouseLeave are protected, so they are invoked through
                // reflection on Control to simulate hovering without a real mouse.
                typeof(Control).GetMethod("OnMouseEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                Color hover = shown();
                typeof(Control).GetMethod("OnMouseLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                Assert.Equal(normal, shown());
                button.Enabled = false;
                Color disabled = shown();
                // Normal, hover and disabled must each draw a different colour, and leaving or
                // re-enabling the button returns it to the normal image.
                Assert.Equal(3, new[] { normal, hover, disabled }.Distinct().Count());
                button.Enabled = true;
                Assert.Equal(normal, shown());
                form.Close();
            });
        }
    }
}
