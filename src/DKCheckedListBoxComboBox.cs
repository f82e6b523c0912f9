/*
 * Combo box whose drop-down is a checked list box: checking or unchecking items writes the list's
 * checked text into the box, and the user cannot type into it. The list is docked in a
 * ListControlContainer that serves as the resizable drop-down, and the data properties pass
 * straight through to the list. Each key press is marked handled except the one that follows
 * Ctrl+C, so the shown text can be copied but not edited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class DKCheckedListBoxComboBox : PopupComboBox
    {
        private C_CheckedListBoxEx _checkedListBox = null;
        /// <summary>
        /// ProcessCmdKey sets this flag when Ctrl+C arrives, and the next OnKeyPress reads and
        /// clears it, so only that one key press escapes being marked handled.
        /// </summary>
        private bool copy = false;

        private System.ComponentModel.IContainer components = null;

        public DKCheckedListBoxComboBox()
        {
            InitializeComponent();

            this._checkedListBox = new C_CheckedListBoxEx();
            ListControlContainer containerControl = new ListControlContainer();
            containerControl.Controls.Add(this._checkedListBox);
            containerControl.Padding = new Padding(0, 0, 0, 12);
            this._checkedListBox.Dock = DockStyle.Fill;
            // With IntegralHeight off, the docked list fills the container at any height instead
            // of snapping to whole rows.
            this._checkedListBox.IntegralHeight = false;
            this.DropDownControl = containerControl;
            this.dropDown.Resizable = true;

            _checkedListBox.ItemChecked += new C_CheckedListBoxEx.ItemCheckedEventHandler(CheckedListBox_ItemChecked);
            dropDown.Opening += new System.ComponentModel.CancelEventHandler(dropDown_Opening);
        }

        public object DataSource
        {
            set { this._checkedListBox.DataSource = value; }
            get
            {
                return this._checkedListBox.DataSource;
            }
        }

        public string DisplayMember
        {
            set { this._checkedListBox.DisplayMember = value; }
            get { return this._checkedListBox.DisplayMember; }
        }

        /// <summary>
        /// ValueMemberプロパティの値を取得します。
        /// </summary>
        /// <value>表示する要素の値を取得する、プロパティ名を指定した文字列。</value>
        public string ValueMember
        {
            set { this._checkedListBox.ValueMember = value; }
            get { return this._checkedListBox.ValueMember; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckedListBox.ObjectCollection Items
        {
            get
            {
                return this._checkedListBox.Items;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public C_CheckedListBoxEx CheckedListBox
        {
            get
            {
                return this._checkedListBox;
            }
        }

        /// <summary>
        /// Hides the inherited Text with a getter only, so code using this type cannot set the
        /// text; it changes only through CheckedListBox_ItemChecked.
        /// </summary>
        public string Text
        {
            get
            {
                return base.Text;
            }
        }

        private void CheckedListBox_ItemChecked(object sender, ItemCheckEventArgs e)
        {
            // The whole text is replaced with what GetCheckedText returns on each check change.
            base.Text = this._checkedListBox.GetCheckedText();
        }

        private void dropDown_Opening(object sender, CancelEventArgs e)
        {
            // Clears the list's highlight each time the drop-down opens, so no row stays
            // highlighted from the last opening.
            this._checkedListBox.ClearSelected();
        }

        protected override void OnResize(EventArgs e)
        {
            // The drop-down follows the control's width and keeps the list container's own height.
            this.dropDown.Size = new Size(this.Width, DropDownControl.Height);

            base.OnResize(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (copy)
            {
                copy = false;
            }
            else
            {
                // Marking the press handled keeps the base control from inserting the character.
                e.Handled = true;
            }
            
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+C reaches ProcessCmdKey before its key press does, so flagging it here lets
            // OnKeyPress pass that one press through.
            if (keyData == (Keys.C | Keys.Control))
            {
                copy = true;
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else
            {
                copy = false;
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
