namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Basic TextBox
    /// </summary>
    public partial class C_TextBox : DKTextBoxBase
    {
        #region "属性"

        /// <summary>
        /// Gets or sets the reject chars pattern by the project
        /// 获取或设置限制输入的字符
        /// </summary>
        /// <returns>限制输入的字符。</returns>
        [Description("获取或设置限制输入的字符")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public virtual string RejectCharsPattern
        {
            // These properties pass straight through to the base RejectChars and FixChars patterns
            // so that the designer can show them under the CustomerEx category.
            get { return this.RejectChars; }
            set { this.RejectChars = value; }
        }

        /// <summary>
        /// Gets or sets the fix chars pattern by the project
        /// 获取或设置允许输入的字符
        /// </summary>
        /// <returns>允许输入的字符。</returns>
        [Description("获取或设置允许输入的字符")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public virtual string FixCharsPattern
        {
            get { return this.FixChars; }
            set { this.FixChars = value; }
        }
        #endregion "属性"

        #region "构造器"

        /// <summary>
        /// Initializes a new instance of the C_TextBox class. 
        /// Sets up the information of the C_TextBox class.</summary>
        public C_TextBox()
        {
            this.InitializeComponent();
            // The text starts empty. ContinueWndProc is set to false, following the existing
            // comment, to stop entered text from turning blue.
            base.Text = string.Empty;

            // 阻止输入的文字变蓝
            this.ContinueWndProc = false;
        }
        #endregion "构造器"
    }
}
