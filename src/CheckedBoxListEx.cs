/*
 * A user control that pairs a title label with a C_CheckedListBox and passes most of its surface
 * to the inner list. Its events attach handlers straight to that list, and the item, check and
 * selection members forward their calls. The label sits left of or above the list, and
 * AdjustControl places both again whenever the title text, the position setting or the control's
 * size changes. When DataSource holds a DataTable and both DisplayMember and ValueMember are set,
 * SetDataSourceItems rebuilds the items from the table, each one unchecked. Setting any of these
 * three runs it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class CheckedBoxListEx : UserControl
    {
        #region 枚举

        /// <summary>
        /// Where lblTitle sits relative to the list; AdjustControl handles both values.
        /// </summary>
        public enum LablePosition
        {
            Left,
            Top
        }

        #endregion

        /// <summary>
        /// 绑定数据源
        /// </summary>
        object _dataSource = null;

        /// <summary>
        /// 用于显示项目内容
        /// </summary>
        string _displayMember = string.Empty;

        /// <summary>
        /// 用于显示项目值
        /// </summary>
        string _valueMember = string.Empty;

        /// <summary>
        /// 标签的位置
        /// </summary>
        LablePosition _position = LablePosition.Left;

        /// <summary>
        /// Created in InitializeComponent, which the constructor calls first; every forwarding
        /// member below depends on checkedListBox existing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private C_CheckedListBox checkedListBox;

        #region 事件

        /// <summary>
        /// Handlers are attached to the inner list, so they receive that list, not this control, as
        /// sender.
        /// </summary>
        [Description("SelectedIndex的属性发生改变时发生。")]
        public event EventHandler SelectedIndexChange
        {
            add
            {
                this.checkedListBox.SelectedIndexChanged += value;
            }
            remove
            {
                this.checkedListBox.SelectedIndexChanged -= value;
            }
        }

        [Description("SelectedValue的属性发生改变时发生。")]
        public event EventHandler SelectedValueChanged
        {
            add
            {
                this.checkedListBox.SelectedValueChanged += value;
            }
            remove
            {
                this.checkedListBox.SelectedValueChanged -= value;
            }
        }

        [Description("在鼠标捕获更改后发生。")]
        public event EventHandler MouseCaptureChanged
        {
            add
            {
                this.checkedListBox.MouseCaptureChanged += value;
            }
            remove
            {
                this.checkedListBox.MouseCaptureChanged -= value;
            }
        }

        /// <summary>
        /// C_CheckedListBox does not raise this when the item's own state already equals the new
        /// one, so handlers do not see checks pushed from CheckedBoxListItem.
        /// </summary>
        [Description("指示某项的选中状态将要更改。直到事件发生后，该值才会更新。")]
        public event ItemCheckEventHandler ItemCheck
        {
            add
            {
                this.checkedListBox.ItemCheck += value;
            }
            remove
            {
                this.checkedListBox.ItemCheck -= value;
            }
        }

        #endregion

        #region 属性

        [Description("获取或者设定标签的内容。")]
        public string Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
                // The label is AutoSize, so its width follows the new text and the list has to be
                // placed again.
                AdjustControl();
            }
        }

        [Description("获取或者设定标签的对齐方式。")]
        [DefaultValue(ContentAlignment.MiddleRight), Localizable(true)]
        public ContentAlignment TitleAlign
        {
            get { return this.lblTitle.TextAlign; }
            set { this.lblTitle.TextAlign = value; }
        }

        /// <summary>
        /// Hides Control.Enabled. The setter enables or disables the label and the list and sets
        /// TabStop, but leaves the user control's own Enabled as it was. The getter reports the
        /// list's state.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return this.checkedListBox.Enabled;
            }
            set
            {
                this.lblTitle.Enabled = value;
                checkedListBox.Enabled = value;
                this.TabStop = value;
            }
        }

        [Description("获取或者设定选中的项目。")]

        public object[] SelectedValues
        {
            get
            {
                return checkedListBox.SelectedValues;
            }
            set
            {
                // The inner list ignores null. An array replaces all checks, matching items by the
                // ToString of their values.
                checkedListBox.SelectedValues = value;
            }
        }

        [Description("获取或者设定选中项目的SelectedIndex。")]
        public int SelectedIndex
        {
            get
            {
                return checkedListBox.SelectedIndex;
            }
            set
            {
                checkedListBox.SelectedIndex = value;
            }
        }

        [DefaultValue(""), RefreshProperties(RefreshProperties.Repaint),
        AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                // The value passes through SetFilter first, so a subclass can store something
                // other than what the caller gave; the getter returns the stored result.
                _dataSource = SetFilter(value);
                SetDataSourceItems();

            }
        }

        [ParenthesizePropertyName(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        RefreshProperties(RefreshProperties.All)]
        public ControlBindingsCollection DataBindings
        {
            // Bindings are added to the inner list, so bound property names are resolved on
            // C_CheckedListBox.
            get { return checkedListBox.DataBindings; }
        }

        [Description("获取或者设定控件项目显示内容。")]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, " +
         "System.Design,Version=2.0.0.0, Culture=neutral, " +
         "PublicKeyToken=b03f5f7f11d50a3a")]
        [DefaultValue(""), Editor("System.Windows.Forms.Design." +
         "DataMemberFieldEditor,System.Design, Version=2.0.0.0, " +
         "Culture=neutral,PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string DisplayMember
        {
            get
            {
                return _displayMember;
            }
            set
            {
                // Each member setter rebuilds the items, so the list fills once the last of the
                // three values arrives, in any order. Later changes rebuild it again and drop all
                // checks.
                _displayMember = value;
                SetDataSourceItems();
            }
        }

        [Description("获取或者设定控件项目值内容。")]
        [DefaultValue(""), Editor("System.Windows.Forms.Design." +
         "DataMemberFieldEditor, System.Design,Version=2.0.0.0, " +
         "Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueMember
        {
            get
            {
                return _valueMember;
            }
            set
            {
                _valueMember = value;
                SetDataSourceItems();
            }
        }

        /// <summary>
        /// Hides Control.Font so one assignment reaches this control, the label and the list
        /// together.
        /// </summary>
        public new Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.lblTitle.Font = value;
                this.checkedListBox.Font = value;
            }
        }

        [MergableProperty(false), DefaultValue(""), Editor(
         "System.Windows.Forms.Design.FormatStringEditor, " +
         "System.Design,Version=2.0.0.0, Culture=neutral, " +
         "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string FormatString
        {
            get
            {
                return checkedListBox.FormatString;
            }
            set
            {
                checkedListBox.FormatString = value;
            }
        }

        [Description("获取或者设定选中的项目的集合.例如返回\"1,2,3\"")]
        public string SelectedArray
        {
            get
            {
                string array = "";
                // Builds the same text as C_CheckedListBox.SelectedArray: checked values 4 and 7
                // give "4,7". A checked entry that is not a CheckedBoxListItem throws
                // InvalidCastException.
                foreach (CheckedBoxListItem item in CheckedItems)
                {
                    array = array + "," + item.Value;
                }

                if (array.Length > 0)
                    array = array.Substring(1);

                return array;
            }
        }

        [Description("获取或者设定控件项目。")]
        [Localizable(true),
         MergableProperty(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         Editor("System.Windows.Forms.Design." +
         "ListControlStringCollectionEditor,System.Design, " +
         "Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public new CheckedListBox.ObjectCollection Items
        {
            get
            {
                return checkedListBox.Items;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckedListBox.CheckedItemCollection CheckedItems
        {
            get
            {
                return checkedListBox.CheckedItems;
            }
        }


        [Description("获取或者设定控件的最小尺寸。")]
        public Size CheckedListBoxMinSize
        {
            // Applies only to the inner list. When AdjustControl asks for a smaller size, the list
            // raises it to this minimum.
            get { return this.checkedListBox.MinimumSize; }
            set { this.checkedListBox.MinimumSize = value; }
        }

        public LablePosition LablePositionValue
        {
            get
            {
                return _position;
            }
            set
            {
                // Moving the label needs an immediate relayout. A value outside the two enum
                // members matches neither branch of AdjustControl and leaves the layout as it was.
                _position = value;
                AdjustControl();
            }
        }
        #endregion

        #region 构造方法

        public CheckedBoxListEx()
        {
            InitializeComponent();
        }

        #endregion

        #region 方法

        /// <summary>
        /// Wrap bulk additions in BeginUpdate and EndUpdate so the inner list does not repaint
        /// until the end.
        /// </summary>
        public void BeginUpdate()
        {
            checkedListBox.BeginUpdate();
        }

        public void EndUpdate()
        {
            checkedListBox.EndUpdate();
        }

        public void Add(CheckedBoxListItem item)
        {
            // Goes through C_CheckedListBox.Add so the item's ParentControl is set and its Checked
            // state reaches the list. Adding through Items directly skips that.
            this.checkedListBox.Add(item);
        }

        public void Remove(CheckedBoxListItem item)
        {
            // Removes by reference. The removed item keeps its ParentControl, so later changes to
            // its Checked state find index -1 and stop there.
            this.checkedListBox.Items.Remove(item);
        }

        public void RemoveAll()
        {
            this.checkedListBox.Items.Clear();
        }

        public void ClearItemCheck()
        {
            this.checkedListBox.ClearItemCheck();
        }

        public void AllItemCheck()
        {
            this.checkedListBox.AllItemCheck();
        }

        public void SetSelected(int index, bool flg)
        {
            checkedListBox.SetSelected(index, flg);
        }

        public bool GetItemChecked(int index)
        {
            return checkedListBox.GetItemChecked(index);
        }

        /// <summary>
        /// 设置绑定数据源的过滤条件，此方法供子类进行扩展。
        /// </summary>
        /// <param name="dataSource">绑定的数据源。</param>
        /// <returns>绑定的数据源。</returns>
        protected virtual object SetFilter(object dataSource)
        {
            // Returning null here makes SetDataSourceItems do nothing and leaves the old items in
            // place.
            return dataSource;
        }

        /// <summary>
        /// Left position puts the label at the origin and the list to its right, using the rest of
        /// the width and the full height. For example, a 193-wide control with a 43-wide label
        /// gives the list x = 43 + CONTROLSPACE and width 150 - CONTROLSPACE. Top position puts the
        /// list below the label at full width and reduces its height the same way.
        /// </summary>
        protected void AdjustControl()
        {
            if (LablePositionValue == LablePosition.Left)
            {
                lblTitle.Location = new Point(0, 0);
                checkedListBox.Location = new Point(lblTitle.Width + ControlsConst.CONTROLSPACE, 0);
                checkedListBox.Size = new Size(this.Width - lblTitle.Width - ControlsConst.CONTROLSPACE, this.Height);
            }

            else if (LablePositionValue == LablePosition.Top)
            {
                lblTitle.Location = new Point(0, 0);
                checkedListBox.Location = new Point(0, lblTitle.Height + ControlsConst.CONTROLSPACE);
                checkedListBox.Size = new Size(this.Width, this.Height - lblTitle.Height - ControlsConst.CONTROLSPACE);
            }
        }

        protected virtual void SetDataSourceItems()
        {


            // All three values are required. A missing member, or a source that is not a
            // DataTable, leaves the current items untouched.
            if (_dataSource != null && !string.IsNullOrEmpty(_displayMember) && !string.IsNullOrEmpty(_valueMember))
            {
                if (_dataSource is DataTable)
                {
                    // The old items are removed first, so their checks are lost on every rebuild.
                    Items.Clear();
                    DataView view = ((DataTable)_dataSource).DefaultView;

                    // ToTable copies the rows of the table's default view, so that view's current
                    // RowFilter and Sort decide which rows appear and in what order.
                    DataTable table = view.ToTable();

                    this.BeginUpdate();

                    //添加选择项目
                    foreach (DataRow row in table.Rows)
                    {
                        // Every item starts unchecked. It is added through Add, so its
                        // ParentControl is set.
                        Add(new CheckedBoxListItem(row[DisplayMember].ToString(), CheckState.Unchecked, row[ValueMember]));
                    }

                    this.EndUpdate();

                }
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// Keeps the layout in step with every size change, including ones caused by docking or
        /// anchoring.
        /// </summary>
        private void CheckedBoxListEx_SizeChanged(object sender, EventArgs e)
        {
            AdjustControl();
        }

        private void CheckedBoxListEx_Leave(object sender, EventArgs e)
        {
            // Clears only the selection highlight when focus leaves; check states are not touched.
            this.checkedListBox.SelectedIndex = -1;
        }

        #endregion

        #region 清理所有正在使用的资源。

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.checkedListBox = new C_CheckedListBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Image = Resource.bg;
            this.lblTitle.Location = new System.Drawing.Point(3, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(43, 17);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkedListBox
            // 
            this.checkedListBox.FormattingEnabled = true;
            this.checkedListBox.Location = new System.Drawing.Point(52, 3);
            this.checkedListBox.Name = "checkedListBox";
            this.checkedListBox.SelectedValues = new object[0];
            this.checkedListBox.Size = new System.Drawing.Size(139, 94);
            this.checkedListBox.TabIndex = 1;
            // 
            // CheckedBoxListEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = Resource.bg;
            this.Controls.Add(this.checkedListBox);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CheckedBoxListEx";
            this.Size = new System.Drawing.Size(193, 98);
            this.Leave += new System.EventHandler(this.CheckedBoxListEx_Leave);
            this.SizeChanged += new System.EventHandler(this.CheckedBoxListEx_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
