/*
 * Turns a text box into a type-ahead picker over a DataTable. Typing filters the rows whose
 * display column contains the typed text and shows them in a ListBox, which the control creates on
 * demand and places in its parent's or grandparent's controls. KeyDown records the caret and the
 * text, and KeyUp compares against them to decide whether to refilter, move through the list,
 * commit a row, clear, or tab away. Hovering over the list records the row under the pointer in
 * _selectedItem, and MouseUp, Enter and Leave read it to fill Text and the selected value. On
 * Leave, with DropDownOnly set, text that matches no row is cleared.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.Library;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 下拉输入文本框控件
    /// </summary>
    public partial class C_TXT_DropDownList : DKTextBoxBase
    {
        /// <summary>
        /// Holds the table returned by SetFilter, not the caller's table. FillPrompt and Leave set
        /// a RowFilter on its DefaultView, and that filter stays in place between calls.
        /// </summary>
        private DataTable _dataSource;
        /// <summary>
        /// The prompt list is created lazily by the lstPrompt getter, and only once the control has
        /// a parent. It stays null until then, which is why most callers test it for null.
        /// </summary>
        public ListBox _lstShowChoice = null;
        private Color _lstForeColor = Color.Gray;
        private Color _lstBackColor = Color.Snow;
        private bool _allowSpace = true;
        private bool _dropDownOnly = true;
        /// <summary>
        /// Caret position and text captured on KeyDown. KeyUp restores the caret after arrow keys
        /// and skips refiltering when the text is unchanged.
        /// </summary>
        public int _originalLocation = 0;
        public string _originalText = "";
        /// <summary>
        /// Set by KeyDown and cleared by KeyUp, so KeyUp only acts on key presses that began while
        /// this control received key events.
        /// </summary>
        public bool _isKeyDown = false;
        private string _displayMember;
        private string _valueMember;
        /// <summary>
        /// Starts as an empty string and is set from the chosen row's value column. Escape or
        /// Delete reset it to an empty string, and Leave sets it to null when no row matches.
        /// </summary>
        private object _selectedValue = "";
        /// <summary>
        /// Last row picked by hovering or by refiltering, usually a DataRowView. MouseUp and Leave
        /// use it to decide which row to commit.
        /// </summary>
        private object _selectedItem = "";
        private bool _IsOnlyShowValid = true;
        private bool _isSetPosition = true;

        public C_TXT_DropDownList()
        {
            InitializeComponent();

            IsSetPosition = false;
            // Both constructors attach the same four handlers to the text box's own events, so the
            // list behaviour follows focus, keys and double-clicks.
            this.Leave += new EventHandler(dkDropDownList_Leave);
            this.KeyDown += new KeyEventHandler(dkDropDownList_KeyDown);
            this.KeyUp += new KeyEventHandler(dkDropDownList_KeyUp);
            this.DoubleClick += new EventHandler(dkDropDownList_DoubleClick);
        }

        public C_TXT_DropDownList(IContainer container)
        {
            // Registering with the container lets the container dispose this control along with
            // its other components.
            container.Add(this);
            InitializeComponent();

            this.Leave += new EventHandler(dkDropDownList_Leave);
            this.KeyDown += new KeyEventHandler(dkDropDownList_KeyDown);
            this.KeyUp += new KeyEventHandler(dkDropDownList_KeyUp);
            this.DoubleClick += new EventHandler(dkDropDownList_DoubleClick);
        }     
        #region Property
        /// <summary>
        /// 设定或者取得本控件的数据源
        /// </summary>
        [Description("设定或者取得本控件的数据源")]
        public DataTable DataSource
        {
            get { return _dataSource; }
            set
            {
                // A DataTable passes through SetFilter, which returns a fresh table built from its
                // DefaultView, so later filtering touches that copy. Null passes through
                // unchanged.
                _dataSource = (DataTable)SetFilter(value);
                ListBox lstPrompt = this.lstPrompt;
                if (lstPrompt != null)
                {
                    // Reading lstPrompt creates the list when the control has a parent. Without a
                    // parent the new table is only stored, and it reaches the list later through
                    // FillPrompt.
                    SetParentBySummary();
                    lstPrompt.DataSource = _dataSource;
                    lstPrompt.DisplayMember = _displayMember;
                    lstPrompt.ValueMember = _valueMember;
                }
            }
        }
        /// <summary>
        /// 设定或者获取控件是否可以输入空格
        /// </summary>
        [Description("设定或者获取控件是否可以输入空格"), DefaultValue(true)]
        public bool AllowSpace
        {
            get { return _allowSpace; }
            set { _allowSpace = value; }
        }
        /// <summary>
        /// 设定或者获取控件是否只能从下拉选项中选择值
        /// </summary>
        [Description("设定或者获取控件是否只能从下拉选项中选择值"), DefaultValue(true)]
        public bool DropDownOnly
        {
            get { return _dropDownOnly; }
            set { _dropDownOnly = value; }
        }
        /// <summary>
        /// 指示要为下拉选择项显示的属性
        /// </summary>
        [Description("指示要为下拉选择项显示的属性")]
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }
        /// <summary>
        /// 指示要为下拉选择项实际值的属性
        /// </summary>
        [Description("指示要为下拉选择项实际值的属性")]
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }
        /// <summary>
        /// 取得和设定与控件关联的值，即valueMember对应的值
        /// </summary>
        [Description("取得和设定与控件关联的值，即valueMember对应的值")]
        public object SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                this._selectedValue = value;
                // Concatenating with an empty string turns null into an empty string, so both null
                // and empty clear the displayed text.
                if (string.IsNullOrEmpty("" + value))
                {
                    this.Text = string.Empty;
                }
                if (this._selectedValue != null && this._selectedValue.ToString() != ""
                     && this.DataSource != null)
                {
                    DataTable result = this.DataSource.Copy();
                    // Single quotes in the value are doubled so the Select expression stays a
                    // single literal; for example, a'b becomes 'a''b'.
                    DataRow[] rows = result.Select(this.ValueMember.ToUpper() + " = '" + this._selectedValue.ToString().Replace("'", "''") + "'");
                    // Text changes only when exactly one row matches; with no match or several,
                    // the previous text stays. The as String cast yields null when the display
                    // column does not hold a string.
                    if (rows.Length == 1)
                    {
                        this.Text = rows[0][this.DisplayMember] as String;
                    }
                }
            }
        }
        [DefaultValue(true)]
        public bool IsSetPosition
        {
            get { return _isSetPosition; }
            set { _isSetPosition = value; }
        }
        /// <summary>
        /// 设置设置控件是否只显示有效数据
        /// </summary>
        [Description("设置控件是否只显示有效数据。")]
        [DefaultValue(true)]
        public bool IsOnlyShowValid
        {
            get { return _IsOnlyShowValid; }
            set { _IsOnlyShowValid = value; }
        }
        /// <summary>
        /// 取得提示用的窗体
        /// </summary>
        public ListBox lstPrompt
        {
            get
            {         
                 // Creates the list the first time it is read while the control has a parent,
                 // sized to the control's width and placed just under it. Without a parent it
                 // returns null and tries again on the next read.
                 if(_lstShowChoice == null
                     && this.Parent != null ){
                          _lstShowChoice = new ListBox();
                          _lstShowChoice.Visible = false;
                          _lstShowChoice.Left = this.Left;
                          _lstShowChoice.Top = this.Bottom;
                          _lstShowChoice.Width = this.Width;
                          _lstShowChoice.TabStop = false;
                          _lstShowChoice.Sorted = true;
                          _lstShowChoice.ForeColor = _lstForeColor;
                          _lstShowChoice.BackColor = _lstBackColor;
                         _lstShowChoice.BorderStyle = BorderStyle.FixedSingle;
                          // The members are given here too, for a data source set before the list
                          // could be made.
                          _lstShowChoice.DisplayMember = _displayMember;
                          _lstShowChoice.ValueMember = _valueMember;
                          IsSetPosition = false;//用于判断是否设置父容器的位置 防止无限添加父容器造成拖放窗口导致程序抛错

                          // When the list would run past the parent's bottom edge it is flipped
                          // above the text box. For example, with Top 200 and a list Height of 96,
                          // Top becomes 200 - 96 + 8 = 112, overlapping the box by 8 pixels.
                          if (_lstShowChoice.Bottom > this.Parent.Height)
                          {
                              _lstShowChoice.Top = this.Top - _lstShowChoice.Height + 8;
                          }

                          // IsSetPosition was set to false just above, so this branch runs and the
                          // list joins the parent's controls.
                          if (!IsSetPosition)
                          {
                              this.Parent.Controls.Add(_lstShowChoice);
                              this.Parent.ResumeLayout(false);     
                          }
                          
                          // Hovering records the row under the pointer, and releasing the button
                          // commits that row.
                          _lstShowChoice.MouseUp += new MouseEventHandler(lstBox_MouseUp);
                          _lstShowChoice.MouseMove += new MouseEventHandler(lstBox_MouseMove);

                        // Keeps the list drawn above sibling controls that overlap its area.
                        _lstShowChoice.BringToFront();
                }
                return _lstShowChoice;
            }
        }
        /// <summary>
        /// 取得和设定弹出的选择下拉选项前景色
        /// </summary>
        [Description("取得和设定弹出的选择下拉选项前景色")]
        public Color PromptForeColor
        {
            get { return _lstForeColor; }
            set
            {
                _lstForeColor = value;
                // Reading lstPrompt here may create the list as a side effect of setting the
                // colour.
                ListBox lstPrompt = this.lstPrompt;
                SetParentBySummary();
                if (lstPrompt != null)
                {
                    lstPrompt.ForeColor = _lstForeColor;
                }
            }
        }
        /// <summary>
        /// 取得和设定弹出的选择下拉选项背景色
        /// </summary>
        [Description("取得和设定弹出的选择下拉选项背景色")]
        public Color PromptBackColor
        {
            get { return _lstBackColor; }
            set
            {
                _lstBackColor = value;
                ListBox lstPrompt = this.lstPrompt;
                if (lstPrompt != null)
                {
                    SetParentBySummary();
                    lstPrompt.BackColor = _lstBackColor;
                }
            }
        }
        #endregion
        /// <summary>
        /// 选择项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Commits the row last recorded by MouseMove. An item that is not a DataRowView leaves
            // Text unchanged, but the caret still moves to the end and focus returns to the text
            // box.
            if (this._selectedItem != null)
            {
                DataRowView tmpItem = this._selectedItem as DataRowView;
                if (tmpItem != null)
                {
                    this.Text = tmpItem[this._displayMember].ToString();
                    // Stored as a string here, as in the Enter branch.
                    this._selectedValue = tmpItem[this._valueMember].ToString();
                }
                this.SelectionStart = this.Text.Length;
                this.Focus();
            }
        }
        /// <summary>
        /// 选择项选择发送到控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstBox_MouseMove(object sender, MouseEventArgs e)
        {
            ListBox lst = (ListBox)sender;
            Point p = new Point(e.X, e.Y);
            // IndexFromPoint gives -1 over empty space below the last item, so only real items
            // change the selection.
            int index = lst.IndexFromPoint(p);

            if (index >= 0)
            {
                lst.SelectedIndex = index;
                _selectedItem = lst.SelectedItem;
            }
        }
        /// <summary>
        /// 控件键盘按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dkDropDownList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is left to KeyUp, which moves on when the list is closed.
            if (_lstShowChoice != null && e.KeyCode != Keys.Enter)
            {
                // Only a list that already exists is shown here; creating it is left to KeyUp's
                // read of lstPrompt.
                _lstShowChoice.Visible = true;
            }
            _originalLocation = this.SelectionStart;
            _isKeyDown = true;

            _originalText = this.Text;
        }
        /// <summary>
        /// 控件键盘弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dkDropDownList_KeyUp(object sender, KeyEventArgs e)
        {
            if (!_isKeyDown)
                return;
            _isKeyDown = false;
            // Reading lstPrompt may create the list on the first key release after the control
            // gets a parent.
            ListBox lstPrompt = this.lstPrompt;
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    if ((lstPrompt != null) && !this.Multiline)
                    {
                        // Up at index 0 goes to -1, which clears the selection; Down stops at the
                        // last item.
                        if ((e.KeyCode == Keys.Up) && (lstPrompt.SelectedIndex > -1))
                        {

                            lstPrompt.SelectedIndex--;
                        }
                        else if ((e.KeyCode == Keys.Down) && (lstPrompt.SelectedIndex < (lstPrompt.Items.Count - 1)))
                        {

                            lstPrompt.SelectedIndex++;
                        }
                        // The arrow keys also move the text caret, so it is put back where KeyDown
                        // found it.
                        this.SelectionStart = _originalLocation;                       

                        if (!lstPrompt.Visible)
                        {
                            if (lstPrompt.Width != this.Width)
                                lstPrompt.Width = this.Width;
                            lstPrompt.Visible = true;
                        }
                    }
                    break;
                // Escape, like Delete below, clears both the text and the stored value and hides
                // the list.
                case Keys.Escape:
                    Text = string.Empty;
                    this._selectedValue = string.Empty;
                    if (lstPrompt != null && lstPrompt.Visible)
                    {
                        lstPrompt.Hide();
                    }
                    break;
                case Keys.Enter:        
                    if ((lstPrompt == null) || this.Multiline)
                        break;
                    if (!lstPrompt.Visible)
                    {
                        // With the list closed, Enter is turned into a Tab key so focus moves to
                        // the next control.
                        SendKeys.Send("{TAB}");
                    }
                    else
                    {
                        if (lstPrompt.SelectedIndex > -1)
                        {
                            DataRowView tmpItem = lstPrompt.SelectedItem as DataRowView;
                            if (tmpItem != null)
                            {
                                this.Text = tmpItem[this._displayMember].ToString();
                                this._selectedValue = tmpItem[this._valueMember].ToString();
                            }
                        }
                        // The caret goes to the end and the whole text is selected before the list
                        // is hidden.
                        this.SelectionStart = Text.Length;
                        this.SelectAll();
                        lstPrompt.Hide();
                    }
                    break;
                case Keys.Delete:
                    Text = string.Empty;
                    this._selectedValue = string.Empty;
                    if (lstPrompt != null && lstPrompt.Visible)
                    {
                        lstPrompt.Hide();
                    }
                    break;
                default:
                    // All other keys go through here. For example, with AllowSpace false, typing c
                    // into "a b" with the caret at 3 gives "a bc" and caret 4. Stripping spaces
                    // yields "abc", which differs from the saved "a b", so Text becomes "abc" and
                    // the caret is clamped to 3.
                    string textValue = Text;
                    if (!AllowSpace)
                    {
                        textValue = Text.Replace(" ", "");
                    }

                    int newLocation = this.SelectionStart;
                    // Keys that leave the text as KeyDown saw it, such as Home or Shift, change
                    // nothing here.
                    if (textValue != _originalText)
                    {
                        Text = textValue;
                        if ((newLocation) > Text.Length)
                        {
                            newLocation = Text.Length;
                        }

                        this.SelectionStart = newLocation;

                        if (lstPrompt != null)
                        {
                            FillPrompt(textValue);
                            if (!lstPrompt.Visible)
                            {
                                if (lstPrompt.Width != this.Width)
                                    lstPrompt.Width = this.Width;
                                lstPrompt.Visible = true;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 填充选项
        /// </summary>
        /// <param name="searchText"></param>
        private void FillPrompt(String searchText)
        {
            ListBox lstPrompt = this.lstPrompt;
            if (lstPrompt != null && _dataSource != null)
            {
                SetParentBySummary();
                //将输入文本中的通配符替换
                string filterStyle = DisplayMember + " LIKE '%" + Utility.SelectFilterLike(Text).Replace("*", "[*]") + "%'";             
                // The '%' on both sides makes this a contains-match on the display column, and the
                // pattern comes from the current Text rather than the parameter.
                _dataSource.DefaultView.RowFilter = filterStyle;
                // ToTable copies the filtered rows into a new table, so the list shows a snapshot
                // while the full table keeps all its rows.
                DataTable result = _dataSource.DefaultView.ToTable();
                lstPrompt.DataSource = result;
                lstPrompt.Refresh();
                // Resetting _selectedItem from the rebound list means a row from the previous
                // binding is not committed later.
                _selectedItem = lstPrompt.SelectedItem;
            }
        }
        /// <summary>
        /// 控件的失去焦点后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dkDropDownList_Leave(object sender, EventArgs e)
        {
            // Reading lstPrompt may create the list even while focus is leaving.
            ListBox lstPrompt = this.lstPrompt;
            // 只能从下拉示项中选择
            if (DropDownOnly && _dataSource != null)
            {
                //将输入文本中的通配符替换
                string filterStyle = DisplayMember + " LIKE '%" + Utility.SelectFilterLike(Text).Replace("*", "[*]") + "%'";
                _dataSource.DefaultView.RowFilter = filterStyle;
                DataTable result = _dataSource.DefaultView.ToTable();

                // When rows match, the text is replaced only if the list is still visible,
                // preferring the hovered row and falling back to the first match. Otherwise the
                // typed text is kept.
                if (result.Rows.Count > 0)
                {
                    // 如果提示窗口在表示说明有 关键字匹配的选项
                    // 需要判断是否点击过下拉窗体选择项
                    DataRowView tmpItem = this._selectedItem as DataRowView;
                   // 如果还显示该窗体，但用户并没有点击下拉选项
                        if (lstPrompt != null && lstPrompt.Visible)
                        {
                            // 但却选项不为空
                            if (tmpItem != null)
                            {
                                Text = "" + tmpItem[DisplayMember];
                                _selectedValue = "" + tmpItem[ValueMember];
                            }
                            else
                            {
                                Text = "" + result.Rows[0][DisplayMember];
                                // This branch stores the raw column value, while the hovered-row
                                // branch stores it as a string.
                                _selectedValue = result.Rows[0][ValueMember];
                            }
                        }
                }
                else
                {
                    // No row contains the text, so the entry is cleared and the value becomes
                    // null.
                    Text = "";
                    _selectedValue = null;
                }
            }
            lstPrompt = this.lstPrompt;
            // 隐藏 已出现的下拉框
            if (lstPrompt != null)
            {
                // The list is hidden whether or not DropDownOnly applied.
                lstPrompt.Visible = false;
            }
        }
        /// <summary>
        /// 双击鼠标显示选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dkDropDownList_DoubleClick(object sender, EventArgs e)
        {
            // Double-click refills the list from the current text, then moves it into position and
            // shows it, but not on a read-only or disabled box.
            if (this.ReadOnly || !this.Enabled)
                return;
            ListBox lstPrompt = this.lstPrompt;
            FillPrompt(Text);
            if (lstPrompt != null && !lstPrompt.Visible)
            {
                SetParentBySummary();
                if (lstPrompt.Width != this.Width)
                    lstPrompt.Width = this.Width;
                lstPrompt.Visible = true;
            }
        }
        /// <summary>
        /// 设置数据过滤
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        protected Object SetFilter(Object dataSource)
        {
            //数据源
            if (dataSource is BindingSource)
            {
                BindingSource bindingSource = (BindingSource)dataSource;
                if (_IsOnlyShowValid)
                {
                }
                // A BindingSource is returned as is.
                dataSource = bindingSource;
            }
            //数据表
            else if (dataSource is DataTable)
            {
                DataTable dataTable = (DataTable)dataSource;
                if (_IsOnlyShowValid)
                {
                }
                // A DataTable comes back as a new table holding the rows its DefaultView currently
                // exposes, so a RowFilter already on the caller's view narrows what the control
                // gets.
                dataSource = dataTable.DefaultView.ToTable();
            }
            return dataSource;
        }

        /// <summary>
        /// Moves the list just below the text box. When a grandparent exists, it converts the
        /// position to the grandparent's coordinates and moves the list into the grandparent's
        /// controls, so the parent does not clip it. For example, a text box at Left 10, Bottom 30
        /// in a parent at (100, 50) puts the list at (110, 80). Adding the list to another Controls
        /// collection removes it from the one it was in.
        /// </summary>
        private void SetParentBySummary()
        {
            if (this.Parent != null)
            {
                _lstShowChoice.Left = this.Left;
                _lstShowChoice.Top = this.Bottom;

                Control parent = this.Parent.Parent;
                if (parent != null)
                {
                    _lstShowChoice.Left += this.Parent.Left;
                    _lstShowChoice.Top += this.Parent.Top;
                    parent.Controls.Add(_lstShowChoice);
                    parent.ResumeLayout(false);
                    _lstShowChoice.BringToFront();
               }
            }
        }
    }
}
