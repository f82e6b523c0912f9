/*
 * Tests C_DataGridView's column types on a shown form. A check box column keeps its rows and its
 * three-state header in step and ignores clicks when read-only. Editor columns format values, open
 * their editors, and write typed input back to the bound DataTable in the column's type. Grid adds
 * only the given columns, shows the form, binds the table and pumps messages before returning.
 * Centre gives the click point for a cell rectangle.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class GridTests
    {
        /// <summary>
        /// A caller's date cell, edited with the library's date editor.
        /// </summary>
        private class DateCell : DataGridViewCell
        {
            /// <summary>
            /// A plain DataGridViewCell, not a text box cell, whose edit type is the library's date
            /// editor; the date test adds a column of these to the grid.
            /// </summary>
            public override Type EditType
            {
                get { return typeof(C_DGV_DateTimePicker); }
            }

            public override Type FormattedValueType
            {
                // Declares string as the formatted type, so the grid can format this cell's
                // values.
                get { return typeof(string); }
            }
        }

        private static C_DataGridView Grid(DataTable table, params DataGridViewColumn[] columns)
        {
            // Columns are not generated and there is no new-row line, so the grid shows only the
            // given columns and one row per table row.
            C_DataGridView grid = new C_DataGridView { AutoGenerateColumns = false, AllowUserToAddRows = false, Size = new Size(600, 200) };
            grid.Columns.AddRange(columns);
            Form form = new Form { ClientSize = new Size(620, 220) };
            form.Controls.Add(grid);
            UI.Show(form);
            // Binding happens after the form is shown, and a 100 ms pump follows before the grid
            // is handed back.
            grid.DataSource = table;
            UI.Pump(100);
            return grid;
        }

        private static Point Centre(Rectangle r)
        {
            // Integer division rounds down. For example, a rectangle at (10, 20) with size 30×11
            // gives (25, 25).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void Job22_CheckBoxColumn()
        {
            UI.Run(delegate
            {
                DataTable table = new DataTable();
                table.Columns.Add("SEL", typeof(bool));
                table.Rows.Add(false);
                table.Rows.Add(false);
                table.Rows.Add(false);
                C_DGV_Column_CheckBox column = new C_DGV_Column_CheckBox { Name = "SEL", DataPropertyName = "SEL" };
                C_DataGridView grid = Grid(table, column);
                // Row index -1 is the column header, whose centre is the header box.
                Rectangle header = grid.GetCellDisplayRectangle(0, -1, false);
                Func<int, Point> cell = row => Centre(grid.GetCellDisplayRectangle(0, row, false));
                Func<object[]> values = () => table.Rows.Cast<DataRow>().Select(r => r["SEL"]).ToArray();

                // A click on the box toggles that row once and commits it, whichever order the grid
                // raises the click and the content click in; the header follows the rows.
                UI.Click(grid, cell(0));
                // One row checked out of three puts the header in Indeterminate; all three checked
                // gives Checked, and none gives Unchecked.
                Assert.Equal(new object[] { true, false, false }, values());
                Assert.Equal(CheckState.Indeterminate, column.HeaderCellEx.CheckedAllState);
                UI.Click(grid, cell(1));
                UI.Click(grid, cell(2));
                Assert.Equal(new object[] { true, true, true }, values());
                Assert.Equal(CheckState.Checked, column.HeaderCellEx.CheckedAllState);
                UI.Click(grid, cell(1));
                Assert.Equal(new object[] { true, false, true }, values());
                Assert.Equal(CheckState.Indeterminate, column.HeaderCellEx.CheckedAllState);

                // The header box checks every row from mixed, and unchecks them from checked.
                UI.Click(grid, Centre(header));
                Assert.Equal(new object[] { true, true, true }, values());
                // IsCheckedAll reports true once every row is checked.
                Assert.True(column.IsCheckedAll);
                UI.Click(grid, Centre(header));
                Assert.Equal(new object[] { false, false, false }, values());
                Assert.Equal(CheckState.Unchecked, column.HeaderCellEx.CheckedAllState);

                // A read-only column ignores clicks on both the rows and the header, so all values
                // stay false.
                column.ReadOnly = true;
                UI.Click(grid, cell(0));
                UI.Click(grid, Centre(header));
                Assert.Equal(new object[] { false, false, false }, values());
                grid.FindForm().Close();
            });
        }

        [Fact]
        public void Job23_GridColumnsWithEditors()
        {
            UI.Run(delegate
            {
                DataTable fruits = new DataTable();
                fruits.Columns.Add("CODE");
                fruits.Columns.Add("NAME");
                fruits.Rows.Add("1", "Apple");
                fruits.Rows.Add("2", "Banana");

                DataTable table = new DataTable();
                table.Columns.Add("CODE");
                table.Columns.Add("AMOUNT", typeof(double));
                table.Columns.Add("FRUIT");
                table.Columns.Add("PICK");
                table.Columns.Add("BAR");
                table.Columns.Add("DAY", typeof(DateTime));
                table.Rows.Add("ab", 1234.5, "1", "", "", new DateTime(2026, 1, 2));

                // Column indexes are CODE 0, AMOUNT 1, FRUIT 2, PICK 3 and BAR 4; DAY has no
                // column until the date test adds one.
                C_DataGridView grid = Grid(table,
                    new C_DGV_Column_Code { DataPropertyName = "CODE", MaxInputLength = 4 },
                    new C_DGV_Column_Digital { DataPropertyName = "AMOUNT", Number = new Point(5, 2), MaxValue = 99999.99m, MinValue = -99999.99m },
                    new C_DGV_Column_ListBoxComboBox { DataPropertyName = "FRUIT", DataSource = fruits, DisplayMember = "NAME", ValueMember = "CODE" },
                    new C_DGV_Column_DropDownList { DataPropertyName = "PICK", DataSource = fruits, DisplayMember = "NAME", ValueMember = "CODE" },
                    new DataGridViewColumn(new C_DGV_Cell_BarCode()) { DataPropertyName = "BAR" });
                table.Rows[0]["DAY"] = new DateTime(2026, 1, 2);

                // AMOUNT 1234.5 is formatted with a group separator and the column's two decimals.
                // FRUIT code "1" is shown through the lookup as its name.
                Assert.Equal("1,234.50", grid.Rows[0].Cells[1].FormattedValue);
                Assert.Equal("Apple", grid.Rows[0].Cells[2].FormattedValue);

                table.Rows[0]["AMOUNT"] = DBNull.Value;
                table.Rows[0]["FRUIT"] = "9";
                // DBNull formats as an empty string, while a code that is missing from the lookup
                // formats as null.
                Assert.Equal("", grid.Rows[0].Cells[1].FormattedValue);
                Assert.Null(grid.Rows[0].Cells[2].FormattedValue);

                // A cell with its own lookup shows the new row's empty value as blank and edits
                // with its own items.
                DataTable vegetables = TextInputTests.Fruits("Leek", "Kale");
                // The cell template gets its own lookup table, separate from the column's fruits.
                C_DGV_Cell_ListBoxComboBox own = (C_DGV_Cell_ListBoxComboBox)grid.Columns[2].CellTemplate;
                own.DataSource = vegetables;
                own.DisplayMember = "NAME";
                own.ValueMember = "CODE";
                grid.AllowUserToAddRows = true;
                // With the new-row line on, row 1 is that line, and its lookup cell formats as
                // null.
                Assert.Null(grid.Rows[1].Cells[2].FormattedValue);
                Control made = null;
                // The ?? keeps only the first control added, which is the editing control created
                // by BeginEdit.
                grid.ControlAdded += (s, e) => made = made ?? e.Control;
                grid.CurrentCell = grid.Rows[1].Cells[2];
                grid.BeginEdit(false);
                Assert.Equal(new[] { "Leek", "Kale" }, TextInputTests.Items(((C_DGV_ListBoxComboBox)made).ListBox));
                grid.CancelEdit();
                grid.AllowUserToAddRows = false;

                // Mono's DataGridViewTextBoxCell puts its own text box in place of the editor of any
                // cell derived from it, so the editors are checked as the grid uses them: a user's
                // edit marks the value changed and the formatted value is what they show.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(false);
                // The code column's MaxInputLength of 4 is carried to the editing text box's
                // MaxLength.
                Assert.Equal(4, ((TextBoxBase)grid.EditingControl).MaxLength);
                foreach (Control editor in new Control[] { new C_DGV_Code(), new C_DGV_BarCode(), new C_DGV_Digital(), new C_DGV_DropDownList(), new C_DGV_ListBoxComboBox() })
                {
                    // Each editor is attached to the grid and the form by hand, and typing into it
                    // must mark the value changed and report its text as the formatted value.
                    IDataGridViewEditingControl editing = (IDataGridViewEditingControl)editor;
                    editing.EditingControlDataGridView = grid;
                    grid.FindForm().Controls.Add(editor);
                    UI.Type(editor, "ab1");
                    Assert.True(editing.EditingControlValueChanged, editor.GetType().Name);
                    Assert.Equal(editor.Text, editing.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));
                }

                grid.EndEdit();

                // Typed into a cell, the number is stored in the column's type and the display text
                // as its code.
                grid.DataError += (s, e) => { throw e.Exception; };
                // The DataError handler rethrows, so a failed conversion fails the test instead of
                // being handled silently by the grid.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                grid.BeginEdit(true);
                UI.Type(grid.EditingControl, "77");
                grid.EndEdit();
                // The typed "77" is parsed into the column's double type.
                Assert.Equal(77.0, table.Rows[0]["AMOUNT"]);
                grid.CurrentCell = grid.Rows[0].Cells[2];
                grid.BeginEdit(true);
                UI.Type(grid.EditingControl, "Banana");
                grid.EndEdit();
                // Typing the display name Banana stores its code, "2", in the row.
                Assert.Equal("2", table.Rows[0]["FRUIT"]);

                // The date editor opens in a cell that is not a text box cell.
                DataGridViewColumn day = new DataGridViewColumn(new DateCell()) { DataPropertyName = "DAY", ValueType = typeof(DateTime) };
                // The new column is added last, so day.Index gives the cell to edit.
                grid.Columns.Add(day);
                grid.CurrentCell = grid.Rows[0].Cells[day.Index];
                grid.BeginEdit(false);
                // The grid must open the cell's own editor type, not replace it.
                C_DGV_DateTimePicker picker = Assert.IsType<C_DGV_DateTimePicker>(grid.EditingControl);
                picker.Value = new DateTime(2026, 3, 4);
                Assert.True(picker.EditingControlValueChanged);
                grid.EndEdit();
                // Only the date part is compared.
                Assert.Equal(new DateTime(2026, 3, 4), ((DateTime)table.Rows[0]["DAY"]).Date);
                grid.FindForm().Close();
            });
        }
    }
}
