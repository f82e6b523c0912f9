/*
 * A checked list box whose entries are meant to be CheckedBoxListItem objects, each holding its
 * own Checked state that is kept equal to the list's check state in both directions. OnItemCheck
 * copies the list's new state onto the item, and the item writes its state back through
 * SetItemCheckState, so either side can be changed first. SelectedValues and SelectedArray read
 * the Value of every checked item. With CanMoveItem on, a left press on one row and release on
 * another moves the first row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class C_CheckedListBox : CheckedListBox
    {
        /// <summary>
        /// Check state of the row grabbed on mouse down, reapplied after the row is moved.
        /// </summary>
        CheckState _selectedItemCheckState = CheckState.Unchecked;

        /// <summary>
        /// Row grabbed by a left press; OnMouseUp resets it to null.
        /// </summary>
        object _selectedItem = null;

        private System.ComponentModel.IContainer components = null;

        #region 属性

        [System.ComponentModel.DefaultValue(false)]
        public bool CanMoveItem
        {
            get { return _canMoveItem; }
            set { _canMoveItem = value; }
        }

        bool _canMoveItem = false;

        #endregion

        #region 构造方法

        public C_CheckedListBox()
        {
            InitializeComponent();
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 获取选择项的值的数组
        /// </summary>
        public object[] SelectedValues
        {
            get
            {
                List<object> keys = new List<object>();
                // Each checked entry is cast to CheckedBoxListItem, so any other checked object
                // makes this throw InvalidCastException.
                foreach (CheckedBoxListItem item in this.CheckedItems)
                {
                    keys.Add(item.Value);
                }
                return keys.ToArray();
            }
            set
            {
                // A null assignment is ignored and leaves the current checks. An empty array
                // clears them all.
                if (value != null)
                {
                    this.SetItemCheck(value);
                }
            }
        }

        [System.ComponentModel.Description("获取或者设定选中的项目的集合.例如返回\"1,2,3\"")]
        public string SelectedArray
        {
            get
            {
                string array = "";
                foreach (CheckedBoxListItem item in CheckedItems)
                {
                    array = array + "," + item.Value;
                }

                // Drops the leading comma, so values 1, 2 and 3 build ",1,2,3" and return "1,2,3".
                // With no checked items the result stays empty.
                if (array.Length > 0)
                    array = array.Substring(1);

                return array;
            }
        }

        public void Add(CheckedBoxListItem item)
        {
            // The item must be in Items before ParentControl is set, because that setter looks up
            // the item's index to push its Checked state into the list.
            this.Items.Add(item);
            item.ParentControl = this;
        }

        public void ClearItemCheck()
        {
            for (int i = Items.Count - 1; 0 <= i; i--)
            {
                this.SetItemCheckState(i, CheckState.Unchecked);
                CheckedBoxListItem item = this.Items[i] as CheckedBoxListItem;
                if (item == null) continue;

                item.Checked = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// 选择全部条目
        /// </summary>
        public void AllItemCheck()
        {
            for (int i = Items.Count - 1; 0 <= i; i--)
            {
                this.SetItemCheckState(i, CheckState.Checked);
                CheckedBoxListItem item = this.Items[i] as CheckedBoxListItem;
                if (item == null) continue;

                item.Checked = CheckState.Checked;
            }
        }

        #endregion


        /// <summary>
        /// Clears every check, then checks the matching item for each wanted value. It compares
        /// with ToString, so the int 1 matches a Value of "1". The search runs from the last row
        /// and stops at the first hit, so when two items share a value only the lower one is
        /// checked. A null entry or a null item Value throws NullReferenceException.
        /// </summary>
        protected void SetItemCheck(object[] selectedValues)
        {
            this.ClearItemCheck();

            for (int i = 0; i < selectedValues.Length; i++)
            {
                for (int j = this.Items.Count - 1; 0 <= j; j--)
                {
                    CheckedBoxListItem item = this.Items[j] as CheckedBoxListItem;
                    if (item == null) continue;

                    if (selectedValues[i].ToString().Equals(item.Value.ToString()))
                    {
                        this.SetItemCheckState(j, CheckState.Checked);
                        item.Checked = CheckState.Checked;
                        break;
                    }
                }
            }
        }

        #region 事件函数

        private void CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (this.Items[e.Index] is CheckedBoxListItem)
            {
                CheckedBoxListItem item = (CheckedBoxListItem)this.Items[e.Index];

                item.Checked = e.NewValue;
            }
        }

        /// <summary>
        /// When the item already holds the new state, as when the item itself called
        /// SetItemCheckState, this returns before base.OnItemCheck. The ItemCheck event is then not
        /// raised.
        /// </summary>
        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            if (this.Items[e.Index] is CheckedBoxListItem)
            {
                CheckedBoxListItem item = (CheckedBoxListItem)this.Items[e.Index];

                if (item.Checked == e.NewValue)
                {
                    return;
                }

                // Handlers run first and may change e.NewValue; the item then takes the value they
                // leave.
                base.OnItemCheck(e);

                item.Checked = e.NewValue;
            }
            else
            {
                base.OnItemCheck(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only a left press on a row starts a drag. The row and its check state are saved for
            // OnMouseUp.
            if (0 <= this.SelectedIndex && e.Button == MouseButtons.Left)
            {
                _selectedItem = this.SelectedItem;
                _selectedItemCheckState = this.GetItemCheckState(this.SelectedIndex);

                this.ClearSelected();
                this.SelectedItem = _selectedItem;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_selectedItem != null)
            {
                if (_selectedItem == this.SelectedItem)
                {

                }
                else
                {
                    // The row moves only when the release lands on a different row and CanMoveItem
                    // is on. The recorded check state is then reapplied, because a removed and
                    // reinserted entry does not keep its check.
                    if (0 <= this.SelectedIndex && this.CanMoveItem)
                    {
                        this.Items.Remove(_selectedItem);
                        this.Items.Insert(this.SelectedIndex, _selectedItem);

                        this.SetItemCheckState(this.SelectedIndex - 1, _selectedItemCheckState);
                    }
                }
                // The drag source is kept only until its button is released.
                _selectedItem = null;
            }
        }


        #endregion

        #region 清理所有正在使用的资源。

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
