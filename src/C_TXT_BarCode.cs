/*
 * Text box for bar codes: it turns the IME off, sets upper-case character casing, and through the
 * base class strips every character that is not an ASCII letter or digit.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    // 条码文字输出控件
    public class C_TXT_BarCode : DKTextBoxBase
    {
        private System.ComponentModel.IContainer components = null;

        public C_TXT_BarCode()
            : base()
        {
            InitializeComponent();

            // 初始化
            this.Text = string.Empty;

            // 单字节输入
            this.ImeMode = ImeMode.Off;

            // 输入不可以的字符
            RejectChars = @"[^0-9a-zA-Z]";

            // 输入可以的字符
            FixChars    = @"[a-zA-Z0-9]";

            // 入力時の文字種制限に関するメッセージ
            FixPatternMessage = "";

            // 输入可以的字符是否可以允许
            AllowCharsPattern = false;

            // Upper
            CharacterCasing = CharacterCasing.Upper;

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
            this.components = new System.ComponentModel.Container();
        }
    }
}
