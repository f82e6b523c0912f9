/*
 * A date picker used as a grid's in-cell editor. For the editing-control contract it exposes its
 * Text as the formatted value, takes font and colours from the cell style, and keeps the row index
 * and owning grid it is given. It holds back only navigation keys. When its value changes it marks
 * itself changed and tells the grid the current cell is dirty, so the grid must set
 * EditingControlDataGridView before any value change reaches OnValueChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    ///  DataGridView.C_DateTimePicker
    /// </summary>
    public class C_DGV_DateTimePicker : C_DateTimePicker, IDataGridViewEditingControl
    {
        /// <summary>
        /// DataGridView,用于执行NotifyCurrentCellDirty方法
        /// </summary>
        private DataGridView _dataGridView;
        private int _rowIndex;
        /// <summary>
        /// Set by OnValueChanged and exposed as EditingControlValueChanged, through which the grid
        /// can read and reset it.
        /// </summary>
        private bool _isValueChanged = false;

        public C_DGV_DateTimePicker()
            : base()
        {
        }

        /// <summary>
        /// EditingControlFormattedValue
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                // The text, not the picker's Value, is what the grid receives as the edited
                // formatted value.
                return this.Text;

            }
            set
            {
                // A value that is not a string arrives as null through the as cast.
                this.Text = value as String;
            }
        }

        /// <summary>
        /// EditingControlRowIndex
        /// </summary>
        [DefaultValue(0)]
        public int EditingControlRowIndex
        {
            get
            {
                return _rowIndex;

            }
            set
            {
                _rowIndex = value;
            }
        }

        /// <summary>
        /// RepositionEditingControlOnValueChange
        /// </summary>
        [DefaultValue(false)]
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // Always false: a value change never asks the grid to move the editor.
                return false;
            }
        }

        /// <summary>
        /// EditingControlDataGridView
        /// </summary>
        [DefaultValue(null)]
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return _dataGridView;
            }
            set
            {
                _dataGridView = value;
            }
        }

        /// <summary>
        /// 是否该控件的值是否已经改变
        /// </summary>
        [DefaultValue(false)]
        public bool EditingControlValueChanged
        {
            get
            {
                return _isValueChanged;
            }
            set
            {
                _isValueChanged = value;
            }
        }

        /// <summary>
        /// Cursor
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get
            {
                return this.Cursor;
            }
        }

        /// <summary>
        /// 获取已格式化的值
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Ignores context and returns the current Text.
            return this.EditingControlFormattedValue;
        }

        /// <summary>
        /// ApplyCellStyleToEditingControl
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and the two colours are taken from the cell style; alignment and
            // padding are not applied.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        ///  EditingControlWantsInputKey
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="dataGridViewWantsInputKey"></param>
        /// <returns></returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Only navigation keys are kept by the picker, Left and Right moving between the date's
            // fields; all others, including Tab and Enter, are left to the grid.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Up:
                case Keys.Down:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        ///  PrepareEditingControlForEdit
        /// </summary>
        /// <param name="selectAll"></param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // selectAll is ignored; the picker is only given focus.
            this.Select();
        }

        /// <summary>
        /// OnValueChanged
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            // The flag is set before NotifyCurrentCellDirty so the grid sees a changed editor when
            // it reacts, and base.OnValueChanged runs last, raising ValueChanged after the grid
            // has been told.
            _isValueChanged = true;
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
