/*
 * Extends a checked list box so that a click toggles an item's check state. Checked items can be
 * read back as lists or as joined strings of their display texts and bound values. Items can be
 * checked by index, by item reference or by bound value. Every path that changes a state reads the
 * item's state before the base handling and again after it, and raises ItemChecked only when the
 * two differ: SetItemCheckState, a space key press, a mouse-up or a reflected list box
 * notification. All bound-value readers go through GetItemValue, which gives null until the
 * control has a data manager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;


namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// CheckedListBox控件扩展类
    /// </summary>
    public class C_CheckedListBoxEx : DKCheckedListBox
    {
        /// <summary>
        /// Win32 list box notification codes, compared in WmReflectCommand with the high word of
        /// the command's WParam.
        /// </summary>
        private const int LBN_SELCHANGE = 1;
        private const int LBN_DBLCLK = 2;

        public C_CheckedListBoxEx()
        {
            // The components container is created before the default is set; CheckOnClick true
            // makes a single click toggle the item instead of only selecting it.
            InitializeComponent();
            
            //默认值
            CheckOnClick = true;
        }

        #region
        //DataSource
        public new object DataSource
        {
            // DataSource, DisplayMember and ValueMember are redeclared with new and forward to the
            // base unchanged, so reading or writing them here or through a base reference gives
            // the same result.
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }
        //DisplayMember
        public new string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
            }
        }
        //ValueMember
        public new string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
            }
        }
        //SelectedArray
        [Description("获取或者设定选中的项目的集合.例如返回\"1,2,3\"")]
        public string SelectedArray
        {
            // Each value is prefixed with a comma and the first character is then dropped: checked
            // values 1, 2 and 3 give ",1,2,3" and then "1,2,3"; with nothing checked the result is
            // the empty string.
            get
            {
                string totalStr = "";
                // A CheckedBoxListItem gives its Value, and a bound item the value of ValueMember.
                foreach (object item in CheckedItems)
                {
                    CheckedBoxListItem listItem = item as CheckedBoxListItem;
                    totalStr = totalStr + "," + (listItem != null ? listItem.Value : GetItemValue(item));
                }
                if (totalStr.Length > 0)
                {
                    totalStr = totalStr.Substring(1);
                }
                return totalStr;
            }
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// 获取Item的Value成员的值
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public virtual object GetItemValue(object item)
        {
            // Values exist only for a bound list: with no data manager every item's value is null,
            // and the value readers and SetItemCheckedByValue all see that null.
            if (DataManager != null)
            {
                // A null ValueMember is treated as empty, and only the part after the last dot is
                // used as the property name, so a ValueMember of "Orders.Id" reads the item's Id
                // property.
                string valuePath = ValueMember ?? string.Empty;

                int i = valuePath.LastIndexOf(".");
                if (i != -1)
                {
                    valuePath = valuePath.Substring(i + 1);
                }

                return FilterItemOnProperty(item, valuePath);
            }
            return null;
        }

        /// <summary>
        /// 获取已选项目的文本值集合
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetCheckedTexts()
        {
            List<string> list = new List<string>();
            foreach (var item in CheckedItems)
            {
                list.Add(GetItemText(item));
            }
            return list;
        }

        /// <summary>
        /// 获取已选项目的值集合
        /// </summary>
        /// <returns></returns>
        public virtual List<object> GetCheckedValues()
        {
            List<object> list = new List<object>();
            foreach (var item in CheckedItems)
            {
                // Each value comes from GetItemValue, so on an unbound list the result holds one
                // null for each checked item.
                list.Add(GetItemValue(item));
            }
            return list;
        }

        /// <summary>
        /// 获取已选项目的文本值
        /// </summary>
        /// <returns></returns>
        public virtual string GetCheckedText()
        {
            // The separator is added only once the builder is non-empty, so a leading item with an
            // empty text adds nothing and the next item is written with no separator before it.
            StringBuilder text = new StringBuilder();
            foreach (var item in CheckedItems)
            {
                if (text.Length != 0)
                {
                    text.Append(ControlsConst.MULTIPLE_TEXT_SEPARATOR + GetItemText(item));
                }
                else
                {
                    text.Append(GetItemText(item));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// 获取已选项目的值
        /// </summary>
        /// <returns></returns>
        public virtual string GetCheckedValue()
        {
            // Joins in the same way as GetCheckedText; a null value appends nothing when it comes
            // first and only the separator after that.
            StringBuilder text = new StringBuilder();
            foreach (var item in CheckedItems)
            {
                if (text.Length != 0)
                {
                    text.Append(ControlsConst.MULTIPLE_VALUE_SEPARATOR + GetItemValue(item));
                }
                else
                {
                    text.Append(GetItemValue(item));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// 全选或者全部取消
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetAllItemChecked(bool value)
        {
            // Goes through this class's SetItemChecked, so ItemChecked is raised once for each
            // item whose state actually changes.
            for (int i = 0; i < Items.Count; i++)
            {
                SetItemChecked(i, value);
            }
        }

        /// <summary>
        /// 批量设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="indexs"></param>
        /// <param name="value"></param>
        public virtual void SetItemsChecked(int[] indexs, bool value)
        {
            // Indices are applied in array order; an index outside the list makes the base
            // SetItemCheckState throw, and the earlier indices stay changed.
            foreach (int item in indexs)
            {
                SetItemChecked(item, value);
            }
        }

        /// <summary>
        /// 设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        public virtual void SetItemCheckedByItem(object item, bool value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                object theItem = Items[i];
                // Matching uses reference equality on object, so a boxed number or an equal but
                // distinct string never matches; only the first match changes, and an item not in
                // the list changes nothing.
                if (theItem == item)
                {
                    SetItemChecked(i, value);
                    return;
                }
            }
        }

        /// <summary>
        /// 批量设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="items"></param>
        /// <param name="value"></param>
        public virtual void SetItemsCheckedByItem(object[] items, bool value)
        {
            foreach (object item in items)
            {
                SetItemCheckedByItem(item, value);
            }
        }

        /// <summary>
        /// 设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="itemValue"></param>
        /// <param name="value"></param>
        public virtual void SetItemCheckedByValue(object itemValue, bool value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Compares each item's bound value with object.Equals and changes only the first
                // match. On an unbound list every value is null, so a null itemValue changes the
                // first item and any other value changes nothing.
                object theItem = GetItemValue(Items[i]);
                if (object.Equals(theItem, itemValue))
                {
                    SetItemChecked(i, value);
                    return;
                }
            }
        }

        /// <summary>
        /// 批量设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="value"></param>
        public virtual void SetItemsCheckedByValue(object[] itemValues, bool value)
        {
            foreach (object item in itemValues)
            {
                SetItemCheckedByValue(item, value);
            }
        }

        /// <summary>
        /// 设置项的值为勾选或者非勾选状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public new void SetItemChecked(int index, bool value)
        {
            // Declared with new, so it runs only when called through this type; a call through a
            // base-type reference reaches the base method and raises no ItemChecked.
            SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);
        }

        /// <summary>
        /// 设置项的值的状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public new void SetItemCheckState(int index, CheckState value)
        {
            // The old state is read before the base call so the event arguments carry index, new
            // state and old state; setting an item to the state it already has raises nothing.
            CheckState cs = GetItemCheckState(index);

            base.SetItemCheckState(index, value);

            if (value != cs)
            {
                ItemCheckEventArgs e = new ItemCheckEventArgs(index, value, cs);
                OnItemChecked(e);
            }
        }
        #endregion

        #region 事件
        public delegate void ItemCheckedEventHandler(object sender, ItemCheckEventArgs e);

        /// <summary>
        /// Delegate behind the ItemChecked event; the add and remove accessors combine into it, and
        /// OnItemChecked invokes it on the calling thread.
        /// </summary>
        private ItemCheckedEventHandler _onItemChecked;

        public event ItemCheckedEventHandler ItemChecked
        {
            add
            {
                _onItemChecked += value;
            }
            remove
            {
                _onItemChecked -= value;
            }
        }

        /// <summary>
        /// 事件触发
        /// </summary>
        /// <param name="ice"></param>
        protected virtual void OnItemChecked(ItemCheckEventArgs ice)
        {
            if (_onItemChecked != null)
            {
                _onItemChecked(this, ice);
            }
        }

        /// <summary>
        /// 重定义键盘按键动作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // A space press can change the selected item's state inside the base handler, so the
            // state is sampled around it; with SelectionMode None, or any other key, the press
            // goes straight to the base.
            if (e.KeyChar == ' ' && SelectionMode != SelectionMode.None)
            {
                int index = SelectedIndex;
                // With no item selected (index -1) there is nothing to compare, so the press is
                // only passed on.
                if (index < 0 || index >= Items.Count)
                {
                    base.OnKeyPress(e);
                    return;
                }
                CheckState currentValue = GetItemCheckState(index);

                base.OnKeyPress(e);
                CheckState newValue = GetItemCheckState(index);
                if (newValue != currentValue)
                {
                    ItemCheckEventArgs itemCheckEventArgs = new ItemCheckEventArgs(index, newValue, currentValue);
                    OnItemChecked(itemCheckEventArgs);
                }

            }
            else
            {
                base.OnKeyPress(e);
            }


        }

        /// <summary>
        /// 鼠标弹起事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Where the click toggles the item while the mouse-up is handled (as on Mono, which
            // sends no WmReflectCommand), the state is compared before and after to raise
            // ItemChecked.
            int index = IndexFromPoint(e.Location);
            // A point outside every item gives a negative index, and the mouse-up is passed on
            // without comparing states.
            if (index < 0 || index >= Items.Count)
            {
                base.OnMouseUp(e);
                return;
            }
            CheckState currentValue = GetItemCheckState(index);
            base.OnMouseUp(e);
            CheckState newValue = GetItemCheckState(index);
            if (newValue != currentValue)
            {
                OnItemChecked(new ItemCheckEventArgs(index, newValue, currentValue));
            }
        }

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="m"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WmReflectCommand(ref Message m)
        {
            // The notification code is the high word of WParam: a WParam of 0x00010005 has code 1,
            // which is LBN_SELCHANGE.
            int code = (int)m.WParam;
            code = (code >> 16) & 0xFFFF;
            switch (code)
            {
                case LBN_DBLCLK:
                case LBN_SELCHANGE:
                    {
                        // The selected item's state is sampled before and after the base handling
                        // only for these two notifications; all other codes pass straight through.
                        int index = SelectedIndex;
                        if (index < 0 || index >= Items.Count)
                        {
                            base.WmReflectCommand(ref m);

                            return;
                        }
                        CheckState currentValue = GetItemCheckState(index);
                        base.WmReflectCommand(ref m);
                        CheckState newValue = GetItemCheckState(index);
                        if (newValue != currentValue)
                        {
                            ItemCheckEventArgs itemCheckEventArgs = new ItemCheckEventArgs(index, newValue, currentValue);
                            OnItemChecked(itemCheckEventArgs);
                        }
                    }
                    break;
                default:
                    base.WmReflectCommand(ref m);
                    break;
            }
        }

        #endregion



        #region Code By VS

        /// <summary>
        /// Container created in InitializeComponent and disposed with the control when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
