/*
 * Tests FormBase and its helpers. They cover how the form saves its size and location, how DoAsync
 * runs work on another thread while locking the form's controls, and the status strip properties.
 * They also cover control lookup, saving a grid's column layout, and DKMessageBox contents. Reopen
 * and GridForm create forms under a fixed Name so a new instance can read back what the previous
 * one stored when it closed. ShowMessage reads a modal message box's private fields through a
 * timer and then presses its first button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Subclass of DKComboBox with no added members, used as the combo box in the
        /// background-work test.
        /// </summary>
        private class Combo : DKComboBox
        {
        }

        private class Strip : DKToolStrip
        {
        }

        /// <summary>
        /// Single throws unless the form holds exactly one dkStatusStrip.
        /// </summary>
        private static dkStatusStrip StatusStrip(FormBase form)
        {
            return form.Controls.OfType<dkStatusStrip>().Single();
        }

        private static FormBase Reopen(string name)
        {
            // Each test reuses one name across instances, so the next Reopen sees the settings the
            // previous form saved when it closed.
            FormBase form = new FormBase { Name = name };
            UI.Show(form);
            return form;
        }

        [Fact]
        public void Job01_FormSizeAndLocation()
        {
            UI.Run(delegate
            {
                FormBase first = Reopen("Job01");
                first.Size = new Size(400, 300);
                first.Location = new Point(50, 60);
                first.Close();

                // The size and location set on the first form were stored when it closed and are
                // applied to the second form at show time.
                FormBase second = Reopen("Job01");
                Assert.Equal(new Size(400, 300), second.Size);
                Assert.Equal(new Point(50, 60), second.Location);

                // A fixed border never saves its size; a negative location comes back clamped to 0.
                second.FormBorderStyle = FormBorderStyle.FixedSingle;
                second.Size = new Size(250, 200);
                second.Location = new Point(-40, -30);
                second.Close();

                FormBase third = Reopen("Job01");
                // The 400×300 size is still the one saved by the first form, because the fixed
                // border stopped the second form from saving its own.
                Assert.Equal(new Size(400, 300), third.Size);
                Assert.Equal(new Point(0, 0), third.Location);
                third.Close();

                // The designer writes neither setting when it equals the declared default.
                using (DKForm fresh = new DKForm())
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(fresh);
                    Assert.False(properties["IsSaveFormSize"].ShouldSerializeValue(fresh));
                    Assert.False(properties["IsSaveFormLocation"].ShouldSerializeValue(fresh));
                }
            });
        }

        [Fact]
        public void Job02_BackgroundWork()
        {
            UI.Run(delegate
            {
                FormBase form = new FormBase();
                C_TextBox text = new C_TextBox();
                Combo combo = new Combo();
                C_Button button = new C_Button();
                C_CheckBox check = new C_CheckBox();
                C_RadioButton radio = new C_RadioButton();
                C_CheckedListBoxEx list = new C_CheckedListBoxEx();
                Strip strip = new Strip();
                ToolStripButton stripButton = new ToolStripButton("b");
                strip.Items.Add(stripButton);
                DKButtonTreeView tree = new DKButtonTreeView();
                Panel panel = new Panel();
                panel.Controls.AddRange(new Control[] { text, combo, button, check, radio, list, tree });
                form.Controls.Add(panel);
                form.Controls.Add(strip);
                form.StatusText = "working";
                UI.Show(form);
                // Starts as the UI thread, so if DoAsync ran the delegate on the calling thread,
                // the NotEqual check below would fail.
                Thread worker = Thread.CurrentThread;

                bool[] locked = null;
                string shown = null;
                ManualResetEvent seen = new ManualResetEvent(false);
                // Queued to the UI thread, this check can run only if DoAsync keeps dispatching
                // messages while the work waits. Otherwise the worker times out after 5 seconds
                // and locked stays null.
                form.BeginInvoke(new MethodInvoker(delegate
                {
                    // Close is attempted while the work is running; the form must still be visible
                    // afterwards, which is the first of the nine locked flags.
                    form.Close();
                    locked = new bool[]
                    {
                        form.Visible, text.ReadOnly, !combo.Enabled, !button.Enabled, !check.Enabled,
                        !radio.Enabled, !list.Enabled, !stripButton.Enabled, !tree.Enabled
                    };
                    // While busy, status item 1 shows an image and the StatusText set before
                    // showing; afterwards its image is cleared.
                    ToolStripItem status = StatusStrip(form).Items[1];
                    shown = status.Image != null ? status.Text : null;
                    seen.Set();
                }));

                object result = form.DoAsync(delegate
                {
                    // Waits until the UI-side check has run, so the check happens while the form
                    // is busy. The returned 42 comes back from DoAsync as an object.
                    seen.WaitOne(5000);
                    worker = Thread.CurrentThread;
                    return 42;
                });

                Assert.Equal(42, result);
                Assert.NotEqual(Thread.CurrentThread, worker);
                Assert.Equal(Enumerable.Repeat(true, 9), locked);
                Assert.Equal("working", shown);
                Assert.False(text.ReadOnly || !combo.Enabled || !button.Enabled || !check.Enabled || !radio.Enabled
                    || !list.Enabled || !stripButton.Enabled || !tree.Enabled);
                Assert.Null(StatusStrip(form).Items[1].Image);

                // The method's exception comes back on the caller's thread, and the form is unlocked.
                Assert.Throws<InvalidOperationException>(() => form.DoAsync(delegate { throw new InvalidOperationException(); }));
                // After the failing method, the controls are unlocked again, just as after a
                // successful run.
                Assert.False(text.ReadOnly);
                // With no work running, Close is accepted and the form is hidden.
                form.Close();
                Assert.False(form.Visible);
            });
        }

        [Fact]
        public void Job03_StatusStrip()
        {
            UI.Run(delegate
            {
                FormBase form = Reopen("Job03");
                dkStatusStrip strip = StatusStrip(form);

                // Item 0 holds the title, and SetProgressText writes into the same title.
                form.StatusStripTitle = "title";
                Assert.Equal("title", strip.Items[0].Text);
                form.SetProgressText("progress");
                Assert.Equal("progress", form.StatusStripTitle);

                // Item 2 is the clock. Hiding it empties its text; once shown again, after about a
                // second of message pumping it shows the current time to the minute.
                form.StatusTimerVisible = false;
                Assert.Equal(string.Empty, strip.Items[2].Text);
                form.StatusTimerVisible = true;
                UI.Pump(1100);
                Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd HH:mm"), strip.Items[2].Text);

                form.StatusStripTip = "tip";
                // The status tooltip is held in a private field, read through reflection to check
                // which text is bound to the strip.
                ToolTip tip = (ToolTip)typeof(FormBase).GetField("toolTipStatusStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal("tip", tip.GetToolTip(strip));

                // Hiding the strip removes it from Controls, and showing it puts it back at child
                // index 0.
                form.StatusStripVisible = false;
                Assert.DoesNotContain(strip, form.Controls.Cast<Control>());
                form.StatusStripVisible = true;
                Assert.Equal(0, form.Controls.GetChildIndex(strip));

                // Turning off the sizing grip also fixes the border and removes the maximize box.
                form.StatusSizingGrip = false;
                Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
                Assert.False(form.MaximizeBox || strip.SizingGrip);

                form.StatusBackColor = Color.Green;
                Assert.Equal(Color.Green, strip.BackColor);

                // Communication code may set the state from a worker thread.
                Control.CheckForIllegalCrossThreadCalls = true;
                // Illegal cross-thread calls are made to throw, so a direct control update from
                // the worker would be caught in error. The loop pumps messages so an update
                // marshalled to the UI thread can run while the worker is alive, and the flag is
                // reset afterwards.
                Exception error = null;
                Thread worker = new Thread(delegate ()
                {
                    try
                    {
                        strip.IsCommunicate = true;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
                worker.Start();
                while (worker.IsAlive)
                {
                    UI.Pump(10);
                }
                Control.CheckForIllegalCrossThreadCalls = false;
                Assert.Null(error);
                // While communicating, status item 1 shows an image.
                Assert.NotNull(strip.Items[1].Image);
                strip.IsCommunicate = false;
                form.Close();
            });
        }

        [Fact]
        public void Job04_FormHelpers()
        {
            UI.Run(delegate
            {
                FormBase form = new FormBase();
                Panel panel = new Panel();
                C_TextBox inner = new C_TextBox();
                panel.Controls.Add(inner);
                form.Controls.Add(panel);
                form.Controls.Add(new C_TextBox());
                form.Controls.Add(new C_TXT_Code());

                // Counts five controls: the panel, the text box inside it, the two boxes added to
                // the form and the form's status strip, so nested controls are included.
                Assert.Equal(5, form.GetControls().Length);
                // Filtering by C_TextBox finds the top-level box and the nested one; the
                // C_TXT_Code box is not among them.
                Control[] boxes = form.GetControls(typeof(C_TextBox));
                Assert.Equal(2, boxes.Length);
                Assert.Contains(inner, boxes);
                // Passing a container limits the search to that container's descendants, here only
                // the inner text box.
                Assert.Single(form.GetControls(panel));

                // Without a window manager the display neither maximizes nor minimizes a window, so
                // only the showing of a hidden form is checked here.
                UI.Show(form);
                form.Visible = false;
                // ActivateForm shows the hidden form again and leaves it in the normal window
                // state.
                form.ActivateForm();
                UI.Pump();
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                form.Close();
            });
        }

        [Fact]
        public void Job05_GridLayout()
        {
            UI.Run(delegate
            {
                FormBase first = GridForm();
                C_DataGridView grid = first.Controls.OfType<C_DataGridView>().Single();
                // The first form may get a layout stored by an earlier run: every column is set here.
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.Width = 100;
                    column.Visible = true;
                    column.Frozen = false;
                }
                // The stored layout records per column the width (C at 120), the visibility (B
                // hidden) and the frozen flag (A frozen).
                grid.Columns["C"].Width = 120;
                grid.Columns["B"].Visible = false;
                grid.Columns["A"].Frozen = true;
                first.Close();

                FormBase second = GridForm();
                grid = second.Controls.OfType<C_DataGridView>().Single();
                // The second grid, with the same form and grid names, must come back with exactly
                // that layout.
                Assert.Equal(new[] { 100, 100, 120 }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
                Assert.Equal(new[] { true, false, true }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Visible));
                Assert.Equal(new[] { true, false, false }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Frozen));
                second.Close();
            });
        }

        /// <summary>
        /// Builds a form and grid with fixed names and layout saving switched on, so each instance
        /// reads and writes the same stored settings.
        /// </summary>
        private static FormBase GridForm()
        {
            FormBase form = new FormBase { Name = "Job05" };
            C_DataGridView grid = new C_DataGridView { Name = "grid", IsSaveDataGridViewSetting = true };
            foreach (string name in new[] { "A", "B", "C" })
            {
                grid.Columns.Add(name, name);
            }
            form.Controls.Add(grid);
            UI.Show(form);
            return form;
        }

        [Fact]
        public void Job06_MessageBox()
        {
            UI.Run(delegate
            {
                Form owner = UI.Show(new Form { Text = "owner" });

                // Each row lists the text, buttons, default button, icon and result. Arguments are
                // filled into the message code's template, and a detail string is appended on its
                // own line. The result is what the first button gives, because ShowMessage presses
                // it.
                Assert.Equal(new object[] { "数据已修改，是否保存？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2, SystemIcons.Exclamation, DialogResult.Yes },
                    ShowMessage(() => DKMessageBox.ShowDialog(owner, DKMessageCode.WYN_CMN_S_002)));
                Assert.Equal(new object[] { "张三已保存。" + Environment.NewLine + "详细", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, SystemIcons.Asterisk, DialogResult.OK },
                    ShowMessage(() => DKMessageBox.ShowDialog(owner, "详细", DKMessageCode.I_CMN_S_002, "张三")));
                Assert.Equal(new object[] { "登录时发生错误。", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, SystemIcons.Hand, DialogResult.OK },
                    ShowMessage(() => DKMessageBox.ShowDialog(owner, DKMessageCode.E_CMN_C_001, "登录")));
                owner.Close();
            });
        }

        /// <summary>
        /// Shows a message box, reads what it shows, then presses its first button.
        /// </summary>
        private static object[] ShowMessage(Func<DialogResult> show)
        {
            object[] seen = new object[5];
            // ShowDialog blocks the caller, so a 200 ms timer, whose ticks still run inside the
            // dialog's message loop, polls for the box.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The box is found by its type name among the open forms; ticks return early until
                // it appears.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                {
                    return;
                }
                timer.Stop();
                // Reads the box's private fields by name through reflection.
                Func<string, object> field = name => box.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                seen[0] = field("msgbox_text");
                seen[1] = field("msgbox_buttons");
                seen[2] = field("msgbox_default");
                seen[3] = field("icon_image");
                ((Button[])field("buttons")).First(b => b != null).PerformClick();
            };
            timer.Start();
            // Blocks until the timer presses a button and closes the box, and the dialog's result
            // is stored last.
            seen[4] = show();
            timer.Dispose();
            return seen;
        }
    }
}
