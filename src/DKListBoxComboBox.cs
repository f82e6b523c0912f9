/*
 * Combo box with a filterable list drop-down bound to a DataTable. Typing filters the table's
 * default view to rows whose display text contains the input. Up and Down walk the list while it
 * stays open, and Enter or leaving the control commits a choice into the text. Any key down opens
 * the drop-down, picking an item writes its text and closes it, and moving or resizing the control
 * or its form closes it too. Several handlers detach SelectedIndexChanged or TextChanged around
 * their own writes, so that writing text and changing the selection don't trigger each other.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.Library;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class DKListBoxComboBox : PopupComboBox
    {
        private C_ListBox _listBox              = null;
        private ListControlContainer _containerControl = null;
        /// <summary>
        /// When true, Enter or leaving the control replaces free text with a matching item, or
        /// clears it if no item matches; see ResetSelectedValue.
        /// </summary>
        private bool _dropDownOnly              = true;
        /// <summary>
        /// This flag is true only while base.ShowDropDown runs, and ResetSelectedValue returns at
        /// once while it is set.
        /// </summary>
        private bool _isDropDownShowing         = false;
        /// <summary>
        /// This gate for HideDropDown is false while Up and Down move the selection, so nothing
        /// closes the drop-down in the middle of a move.
        /// </summary>
        private bool _isDropDownClose           = true;
        /// <summary>
        /// This flag is set on the first ShowDropDown, so the owning form's handlers are attached
        /// at most once.
        /// </summary>
        private bool _isSetting                 = false;
        /// <summary>
        /// Holds the form the handlers were attached to, so Dispose can detach them; it stays null
        /// when no Form ancestor was found.
        /// </summary>
        private Form _form                      = null;

        private System.ComponentModel.IContainer components = null;

        public DKListBoxComboBox()
        {
            InitializeComponent();

            this._listBox = new C_ListBox();
            this._containerControl = new ListControlContainer();
            _containerControl.Controls.Add(this._listBox);
            _containerControl.Padding = new Padding(0, 0, 0, 12);
            this._listBox.Dock = DockStyle.Fill;
            this._listBox.IntegralHeight = false;
            this.DropDownControl = _containerControl;
            this.dropDown.Resizable = true;
            // The drop-down neither takes focus on opening nor closes by itself, so typing
            // continues in the box and closing is left to HideDropDown.
            this.dropDown.FocusOnOpen = false;
            this.dropDown.AutoClose = false;
            this.dropDown.Opening += new System.ComponentModel.CancelEventHandler(dropDown_Opening);
            this.dropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
            this._listBox.SelectedIndexChanged += new EventHandler(ListBox_SelectedIndexChanged);
            this.Leave += new System.EventHandler(DKListBoxComboBox_Leave);
            this.KeyDown += new KeyEventHandler(DKListBoxComboBox_KeyDown);
            this.TextChanged += new EventHandler(DKListBoxComboBox_TextChanged);
            this.KeyUp += new KeyEventHandler(DKListBoxComboBox_KeyUp);
            this.LocationChanged += new EventHandler(DKListBoxComboBox_LocationChanged);
            this.SizeChanged += new EventHandler(DKListBoxComboBox_SizeChanged);
        }

        private void ShowCbDropDown()
        {
            this.ShowDropDown();
        }

        private void HideCbDropDown()
        {
            this.HideDropDown();
        }

        public DataTable DataSource
        {
            set { this._listBox.DataSource = value; }
            get
            {
                // Yields null when the list's source is not a DataTable.
                return this._listBox.DataSource as DataTable;
            }
        }

        public string DisplayMember
        {
            set { this._listBox.DisplayMember = value; }
            get { return this._listBox.DisplayMember; }
        }

        public string ValueMember
        {
            set { this._listBox.ValueMember = value; }
            get { return this._listBox.ValueMember; }
        }

        [Description("设定或者获取控件是否只能从下拉选项中选择值")]
        [DefaultValue(true)]
        public bool DropDownOnly
        {
            set { this._dropDownOnly = value; }
            get
            {
                return this._dropDownOnly;
                
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBox.ObjectCollection Items
        {
            get
            {
                return this._listBox.Items;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public C_ListBox ListBox
        {
            get
            {
                return this._listBox;
            }
        }

        public object SelectedValue 
        {
            set 
            {
                // Clears the filter, the selection and the text first, so a row hidden by the
                // current filter can still be selected. Setting null leaves the box empty with
                // nothing selected.
                this.SetDataSource(null);

                if (value != null)
                {
                    // SetDataSource has attached SelectedIndexChanged again, so this selection
                    // writes the item's text into the box through ListBox_SelectedIndexChanged.
                    this._listBox.SelectedValue = value;
                }
            }
            get 
            {
                return this._listBox.SelectedValue;
            }
        }

        /// <summary>
        /// 需要设定此属性的时候，首先要确保ValueMember、DisplayMember、数据源都设定了，否则体验不到满意的效果
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // This raises TextChanged, which filters the list by the new text through
                // SetDataSource.
                base.Text = value;

                // 执行列表框选择项目变更时的动作
                this.ListBox_SelectedIndexChanged(this, null);
            }
        }

        private void dropDown_Opening(object sender, CancelEventArgs e)
        {
        }

        private void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }


        private void DKListBoxComboBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Each edit refilters the list; an empty text removes the filter and clears the
                // selection.
                this.SetDataSource(this.Text);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DKListBoxComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The index is read before any change, and -1 means no selection.
                int selectedIndex = ListBox.SelectedIndex;
                int listItemsCount = ListBox.Items.Count;

                switch (e.KeyCode)
                {
                    case Keys.Up:
                        {
                            if (listItemsCount > 0)
                            {
                                // Moving up wraps through "no selection": with 3 items, 0 goes to
                                // -1 and -1 goes to 2.
                                selectedIndex -= 1;
                                if (selectedIndex < -1)
                                {
                                    selectedIndex = listItemsCount - 1;
                                }

                                // HideDropDown is held off and the selection handler is detached
                                // while the index moves, so the item text isn't written into the
                                // box and the drop-down stays open.
                                _isDropDownClose = false;

                                this._listBox.SelectedIndexChanged -= new System.EventHandler(this.ListBox_SelectedIndexChanged);

                                if (selectedIndex == -1)
                                {
                                    ListBox.ClearSelected();
                                }
                                else
                                {
                                    ListBox.SelectedIndex = selectedIndex;
                                }

                                this._listBox.SelectedIndexChanged += new System.EventHandler(this.ListBox_SelectedIndexChanged);

                                _isDropDownClose = true;
                            }
                            break;
                        }
                    case Keys.Down:
                        {
                            if (listItemsCount > 0)
                            {
                                // Moving down wraps the other way: with 3 items, 2 goes to -1 and
                                // -1 goes to 0.
                                selectedIndex += 1;
                                if (selectedIndex >= listItemsCount)
                                {
                                    selectedIndex = -1;
                                }

                                _isDropDownClose = false;

                                this._listBox.SelectedIndexChanged -= new System.EventHandler(this.ListBox_SelectedIndexChanged);

                                if (selectedIndex == -1)
                                {
                                    _listBox.ClearSelected();
                                    _listBox.SelectedItem = null;
                                }
                                else
                                {
                                    _listBox.SelectedIndex = selectedIndex;
                                }

                                this._listBox.SelectedIndexChanged += new System.EventHandler(this.ListBox_SelectedIndexChanged);

                                _isDropDownClose = true;
                            }
                            break;
                        }
                    case Keys.Escape:
                        {
                            break;
                        }
                    case Keys.Return:
                        {
                            // Enter commits the current choice into the text, as leaving the
                            // control does.
                            ResetSelectedValue();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DKListBoxComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Any key down asks for the drop-down; ShowDropDown returns at once when it is
                // already visible or the control is disabled.
                this.ShowCbDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void form_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Hides the drop-down, then repaints the control that raised the event.
                this.HideCbDropDown();

                Control control = sender as Control;
                if (null != control)
                {
                    control.Refresh();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void form_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // The drop-down is its own top-level window, so it is closed when the form moves
                // rather than left at the old place.
                this.HideCbDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void form_Deactivate(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void form_Activated(object sender, EventArgs e)
        {
            try
            {
                // Since AutoClose is off, reactivating the form closes a drop-down that was left
                // open.
                this.HideCbDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DKListBoxComboBox_Leave(object sender, EventArgs e)
        {
            try
            {
                // Leaving commits the choice: the selected item's text, or in drop-down-only mode
                // the first matching item, or empty.
                ResetSelectedValue();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_listBox.SelectedItem == null)
                {
                    // This is assigned with TextChanged attached, so SetDataSource also removes
                    // the filter and clears the selection.
                    base.Text = string.Empty;
                }
                else
                {
                    // TextChanged is detached so that writing the chosen item's text doesn't
                    // refilter the list by that text.
                    this.TextChanged -= DKListBoxComboBox_TextChanged;
                    base.Text = _listBox.GetItemText(_listBox.SelectedItem);
                    this.TextChanged += DKListBoxComboBox_TextChanged;
                }
                
               this.SelectionStart = this.Text.Length;
                
                // HideDropDown does nothing while Up or Down is moving the selection.
                this.HideDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DKListBoxComboBox_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                HideCbDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DKListBoxComboBox_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                HideCbDropDown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 公开函数
        public override void ShowDropDown()
        {
            // Returns when the control is disabled or the drop-down is already open, so repeated
            // key downs don't reopen it.
            if (!this.Enabled || dropDown.Visible)
                return;

            // The owning form's events are attached only once per control, on the first showing,
            // so the handlers are never added twice, and detached when the control is disposed.
            if (!_isSetting)
            {
                _isSetting = true;

                Control control = this.Parent;
                // Walks up the parents to the nearest Form. If none is found on the first showing,
                // _isSetting still becomes true, so no form handlers are attached on later
                // showings either.
                while ((null != control) && !(control is Form))
                {
                    control = control.Parent;
                }

                Form form = control as Form;
                if (form != null)
                {
                    _form = form;
                    form.LocationChanged += new EventHandler(form_LocationChanged);
                    form.SizeChanged += new EventHandler(form_SizeChanged);
                    form.Deactivate += new EventHandler(form_Deactivate);
                    form.Activated += new EventHandler(form_Activated);
                }
            }

            // The flag brackets the base call, so a ResetSelectedValue raised meanwhile, for
            // example from Leave, leaves the text alone.
            _isDropDownShowing = true;

            base.ShowDropDown();

            _isDropDownShowing = false;

            // The caret and selection are saved before Focus and restored after it, so focusing
            // the box doesn't change where the user was typing.
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;

            this.Focus();

            SelectionStart = selectionStart;
            SelectionLength = selectionLength;
        }

        public override void HideDropDown()
        {
            // Closes only when the drop-down is open and not held off by the Up and Down handling;
            // it calls the base hide, then closes and hides the drop-down itself.
            if (dropDown.Visible && _isDropDownClose)
            {
                base.HideDropDown();

                dropDown.Close();

                dropDown.Visible = false;
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            // The drop-down follows the control's width and keeps the list container's height.
            this.dropDown.Size = new System.Drawing.Size(this.Width, DropDownControl.Height);
            base.OnResize(e);
        }
        #endregion

        #region 内部函数
        internal void ResetSelectedValue()
        {
            // Returns while ShowDropDown is opening the drop-down.
            if (_isDropDownShowing)
                return;

            this.HideCbDropDown();

            // A selected item wins: its text replaces whatever was typed.
            if (_listBox.SelectedItem != null)
            {
                base.Text = _listBox.GetItemText(_listBox.SelectedItem);
                this.SelectionStart = this.Text.Length;
            }
            else
            {
                // In drop-down-only mode, free text is replaced by the first item whose text
                // contains it, whatever its case, as the row filter lists it, or cleared if no item
                // matches.
                if ((_dropDownOnly) &&
                    (!string.IsNullOrEmpty(this.Text)))
                {
                    bool isfind = false;
                    foreach (object item in _listBox.Items)
                    {
                        string text = _listBox.GetItemText(item);
                        if(text.IndexOf(this.Text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            base.Text = text;
                            _listBox.SelectedItem = item;
                            isfind = true;
                            break;
                        }
                    }

                    if (!isfind)
                    {
                        // No item contains the text, so the typed text is discarded; the
                        // TextChanged this raises also removes the filter.
                        base.Text = string.Empty;
                        _listBox.ClearSelected();
                    }

                    this.SelectionStart = this.Text.Length;
                }
            }
        }

        private void SetDataSource(string text)
        {
            // Filtering needs a DataTable source, and any other source leaves the list, the
            // selection and the text untouched.
            if (!(_listBox.DataSource is DataTable))
                return;

            // Removing a newly created delegate works because delegates compare by target and
            // method. While it is detached, selection changes caused by the new filter don't write
            // item text into the box.
            this._listBox.SelectedIndexChanged -= new System.EventHandler(this.ListBox_SelectedIndexChanged);

            DataTable table = _listBox.DataSource as DataTable;

            // A filter is built only when the text and both member names are set; otherwise the
            // filter is removed and all rows show.
            if ((!string.IsNullOrEmpty(text)) &&
                (!string.IsNullOrEmpty(_listBox.DisplayMember)) &&
                (!string.IsNullOrEmpty(_listBox.ValueMember)))
            {
                // Builds a DataView LIKE filter on the display column. Utility.SelectFilterLike is
                // applied to the text before it is placed between the quotes, and * is escaped.
                table.DefaultView.RowFilter = _listBox.DisplayMember + " LIKE '%" + Utility.SelectFilterLike(text).Replace("*", "[*]") + "%'";
            }
            else
            {
                table.DefaultView.RowFilter = null;
            }

            if (string.IsNullOrEmpty(text))
            {
                    // Empty text also clears the selection, and the text is written with
                    // TextChanged detached so this method isn't re-entered.
                    _listBox.ClearSelected();
                    _listBox.SelectedItem = null;
                    this.TextChanged -= DKListBoxComboBox_TextChanged;
                    base.Text = text;
                    this.TextChanged += DKListBoxComboBox_TextChanged;
            }

            this._listBox.SelectedIndexChanged += new System.EventHandler(this.ListBox_SelectedIndexChanged);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaching the form handlers leaves the form with no reference to this control, so it
            // raises no events into it after disposal.
            if (disposing && (_form != null))
            {
                _form.LocationChanged -= new EventHandler(form_LocationChanged);
                _form.SizeChanged -= new EventHandler(form_SizeChanged);
                _form.Deactivate -= new EventHandler(form_Deactivate);
                _form.Activated -= new EventHandler(form_Activated);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

}
