namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System.Windows.Forms;

    /// <summary>
    /// 代码类型输入框，只能输入字母和数字
    /// </summary>
    public partial class C_TXT_Code : DKTextBoxBase
    {
        #region "构造函数"

        /// <summary>
        /// Initializes a new instance of the C_TXT_Code class. 
        /// Sets up the information of the C_TXT_Code class.
        /// </summary>
        public C_TXT_Code()
        {
            this.InitializeComponent();
            base.ImeMode = ImeMode.Off;
            // Only ASCII letters and digits are accepted. The IME is turned off and input is
            // forced to upper case, so codes are entered consistently.
            this.RejectChars = @"[^a-zA-Z0-9]";
            this.FixChars = @"[a-zA-Z0-9]";
            this.FixPatternMessage = "只能输入字母和数字";
            this.CharacterCasing = CharacterCasing.Upper;
        }

        #endregion "构造函数"
    }
}
