/*
 * Shows a title label followed by two check boxes, one for the true choice and one for the false
 * choice, and reports which of them are ticked as numeric codes. Changing the title or either
 * check box's text calls AdjustControl to re-lay out the children, and so does every size change
 * of the control. AdjustControl puts the label at the top-left corner and the check boxes after
 * it, separated by ControlsConst.CONTROLSPACE. SelectedValues reads the two Checked states live;
 * it does not cache them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 一组二个复选框+标题的显示是、否。
    /// </summary>
    public partial class C_StatusCheckBox : UserControl
    {
        /// <summary>
        /// 默认构造函数。
        /// </summary>
        public C_StatusCheckBox()
        {
            InitializeComponent();
        }

        #region 公共属性

        /// <summary>
        /// 获取或者设定标签的内容。
        /// </summary>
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
                // New text can change the label's width, and both check boxes are positioned from
                // that width, so the layout is redone at once.
                this.AdjustControl();
            }
        }

        /// <summary>
        /// 获取或者设定第一个复选框的文本内容。
        /// </summary>
        [Description("获取或者设定第一个复选框的文本内容。")]
        public string TrueText
        {
            get
            {
                return chkTrue.Text;
            }
            set
            {
                chkTrue.Text = value;
                this.AdjustControl();
            }
        }

        /// <summary>
        /// 获取或者设定第二个复选框的文本内容。
        /// </summary>
        [Description("获取或者设定第二个复选框的文本内容。")]
        public string FalseText
        {
            get
            {
                return chkFalse.Text;
            }
            set
            {
                chkFalse.Text = value;
                this.AdjustControl();
            }
        }

        /// <summary>
        /// 获取或者设定标签的对齐方式。
        /// </summary>
        [Description("获取或者设定标签的对齐方式。")]
        [DefaultValue(ContentAlignment.MiddleRight)]
        [Localizable(true)]
        public ContentAlignment TitleAlign
        {
            get
            {
                return this.lblTitle.TextAlign;
            }
            set
            {
                this.lblTitle.TextAlign = value;
            }
        }

        /// <summary>
        /// 获取或者设定选中的项目。
        /// </summary>
        [Description("获取或者设定选中的项目。")]
        public object[] SelectedValues
        {
            get
            {
                // The four check states map to codes: only the true box gives {1}, only the false
                // box gives {0}, both give {1, 0} with 1 first, and neither gives an empty array,
                // never null.
                if (chkTrue.Checked && !chkFalse.Checked)
                {
                    // true
                    return new object[] { 1 };
                }
                else if (!chkTrue.Checked && chkFalse.Checked)
                {
                    // false
                    return new object[] { 0 };
                }
                else if (chkTrue.Checked && chkFalse.Checked)
                {
                    // true + false
                    return new object[] { 1, 0 };
                }
                else
                {
                    // 都未选中
                    return new object[] { };
                }
            }
        }

        #endregion 公共属性

        #region 公共方法

        /// <summary>
        /// 设置控件的字体。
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
                // The child controls are assigned the same font explicitly, so the title and both
                // boxes always change together with the control's own font.
                this.lblTitle.Font = value;
                this.chkTrue.Font = value;
                this.chkFalse.Font = value;
            }
        }

        /// <summary>
        /// 清除复选框选择状态。
        /// </summary>
        public void ClearItemCheck()
        {
            // After this call, SelectedValues returns an empty array.
            this.chkTrue.Checked = false;
            this.chkFalse.Checked = false;
        }

        /// <summary>
        /// 全选复选框选择状态。
        /// </summary>
        public void AllItemCheck()
        {
            // After this call, SelectedValues returns {1, 0}.
            this.chkTrue.Checked = true;
            this.chkFalse.Checked = true;
        }

        #endregion 公共方法

        #region 保护方法

        /// <summary>
        /// 调整控件。
        /// </summary>
        protected void AdjustControl()
        {
            // 初始化标签位置。
            this.lblTitle.Location = new Point(0, 0);

            // 是
            this.chkTrue.Location = new System.Drawing.Point(this.lblTitle.Width + ControlsConst.CONTROLSPACE, 0);
            // The true box is sized before the false box is placed, because the false box's X
            // position reads chkTrue.Width. With a control width of 124 and a label width of 35,
            // this width is 89 minus CONTROLSPACE.
            this.chkTrue.Size = new System.Drawing.Size(this.Width - this.lblTitle.Width - ControlsConst.CONTROLSPACE, this.Height);

            // 否
            this.chkFalse.Location = new System.Drawing.Point(this.lblTitle.Width + chkTrue.Width + ControlsConst.CONTROLSPACE, 0);
            this.chkFalse.Size = new System.Drawing.Size(this.Width - this.lblTitle.Width - ControlsConst.CONTROLSPACE, this.Height);
        }

        #endregion 保护方法

        #region 私有事件

        /// <summary>
        /// 控件大小改变。
        /// </summary>
        private void C_StatusCheckBox_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the check boxes fitted to the control's new width and height whenever it is
            // resized.
            this.AdjustControl();
        }

        #endregion 私有事件
    }
}
