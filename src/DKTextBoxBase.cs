/*
 * Text box base that filters and validates its text. Typed characters and pasted text pass through
 * RejectChar, which deletes every match of the reject pattern, and through LimitLength, which
 * trims them to the room left under MaxLength. Every text change then runs SetText: it strips
 * rejected characters again, checks the result with CheckText, stores passing text in TextValue
 * (formatted as a number when TextFormat applies), and writes the stripped text back if it
 * differs. IsSetText marks that write-back so that OnTextChanged raises TextChanged only once.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class DKTextBoxBase : DKTextBox
    {
        private int _minLength              = 0;
        private string _rejectCharsPattern  = null;
        private string _fixCharsPattern     = null;
        private string _errorMessage        = null;
        /// <summary>
        /// Holds the validated text, which is null whenever the last SetText failed CheckText.
        /// </summary>
        private string _textValue           = null;
        private string _fixPatternMessage   = null;
        private string _textFormat          = null;
        private bool _textNullable          = false;
        /// <summary>
        /// When false, the setters of RejectChars, FixChars and FixPatternMessage ignore new
        /// values.
        /// </summary>
        private bool _allowCharsPattern     = true;

        #region 公开属性
        [Description("获取或设置限制输入的字符")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        protected virtual string RejectChars
        {
            set 
            {
                if (!_allowCharsPattern)
                    return;

                if (_rejectCharsPattern != value)
                {
                    _rejectCharsPattern = value;

                    // A new pattern reruns SetText on the current text, so existing text is
                    // stripped and checked at once.
                    SetText(this.Text);
                }
            }
            get { return _rejectCharsPattern; }
        }

        [Description("获取或设置允许输入的字符")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        protected virtual string FixChars
        {
            set 
            {
                if (!_allowCharsPattern)
                    return;

                if (_fixCharsPattern != value)
                {
                    _fixCharsPattern = value;

                    SetText(this.Text);
                }
            }
            get { return _fixCharsPattern; }
        }

        [Description("获取或设置允许输入的最小长度")]
        [Category("CustomerEx")]
        [DefaultValue(0)]
        public int MinLength
        {
            set 
            {
                if (_minLength != value)
                {
                    _minLength = value;

                    SetText(this.Text);
                }
            }
            get { return _minLength; }
        }

        [Description("获取校验未通过时的错误消息")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            set
            {
                _errorMessage = value;
            }
            get { return _errorMessage; }
        }

        [Description("获取或设置文本格式的要求信息")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        protected virtual string FixPatternMessage
        {
            set 
            {
                if (!_allowCharsPattern)
                    return;

                _fixPatternMessage = value;
            }
            get { return _fixPatternMessage; }
        }

        [Description("获取或设置文本格式化信息")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public virtual string TextFormat
        {
            set
            {
                if (_textFormat != value)
                {
                    _textFormat = value;
                    SetText(this.Text);
                }
            }
            get { return _textFormat; }
        }

        [Description("获取通过校验的文本")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public virtual string TextValue
        {
            set
            {
                _textValue = value;
            }
            get { return _textValue ; }
        }

        [Description("获取或设置文本是否可以为空(无效)")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public virtual bool TextNullable
        {
            set
            {
                _textNullable = value;
            }
            get { return _textNullable; }
        }

        /// <summary>
        /// When false, the WM_CHAR and WM_PASTE messages handled here don't reach the base window
        /// procedure.
        /// </summary>
        protected virtual bool ContinueWndProc { get; set; }

        /// <summary>
        /// This is true from SetText's write-back until OnTextChanged has handled the change it
        /// causes.
        /// </summary>
        protected virtual bool IsSetText { get; set; }
        #endregion

        protected virtual bool AllowCharsPattern
        {
            set
            {
                this._allowCharsPattern = value;
            }
            get
            {
                return _allowCharsPattern;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public DKTextBoxBase()
            : base()
        {
            InitializeComponent();

            // 初始化
            this.Text = string.Empty;

            ContinueWndProc = false;
        }

        #region 虚拟重写函数
        protected virtual string RejectChar(string text)
        {
            if ((string.IsNullOrEmpty(text)) ||
                (string.IsNullOrEmpty(_rejectCharsPattern)))
            {
                return text;
            }

            // Every match is removed: with the pattern [^0-9a-zA-Z], "ab-1 2" becomes "ab12".
            return Regex.Replace(text, _rejectCharsPattern, string.Empty);
        }

        protected virtual bool CheckText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // IsMustInput decides whether empty text is an error or passes.
                if (this.IsMustInput)
                {
                    this.HasError = true;
                    this.ErrorMessage = "必须输入项目";
                    return false;
                }
                else
                {
                    this.HasError = false;
                    this.ErrorMessage = string.Empty;
                    return true;
                }
            }

            // A MinLength of 0 or less turns the length check off.
            if ((0 < _minLength) &&
                (text.Length < _minLength))
            {
                this.HasError = true;
                this.ErrorMessage = "文本小于最小长度" + MinLength;
                return false;
            }

            if (!string.IsNullOrEmpty(_fixCharsPattern))
            {
                // IsMatch succeeds when the pattern matches anywhere in the text, so an unanchored
                // pattern such as [a-zA-Z0-9] needs only one matching character.
                if (!Regex.IsMatch(text, _fixCharsPattern))
                {
                    this.HasError = true;
                    this.ErrorMessage = _fixPatternMessage;
                    return false;
                }
            }


            this.HasError = false;
            this.ErrorMessage = string.Empty;

            return true;
        }

        protected virtual bool SetText(string text)
        {
            // TextValue is cleared first, so it stays null when the check fails.
            this._textValue = null;

            // 去除禁止字符
            text = this.RejectChar(text);

            // 文本格式检查
            if (this.CheckText(text))
            {
                this._textValue = text;

                if ((!string.IsNullOrEmpty(this._textFormat) && (!string.IsNullOrEmpty(text))))
                {
                    // A number is formatted by TextFormat, so "N2" gives 1234.5 as "1,234.50";
                    // other text, and the box itself, keep the text as typed.
                    decimal number;
                    if (decimal.TryParse(text, out number))
                    {
                        this._textValue = number.ToString(this._textFormat);
                    }
                }
            }

            // The write-back does not depend on the check: stripped text is written back even when
            // it fails. True is returned only when the text needed no change.
            if (this.Text != text)
            {
                IsSetText = true;

                // The assignment raises TextChanged itself, so the caller does not raise it again.
                this.Text = text;

                return false;
            }

            return true;
        }

        protected string LimitLength(string input)
        {
            // A MaxLength of 0 or less means no limit is applied here.
            if ((this.MaxLength <= 0) ||
                (string.IsNullOrEmpty(input)))
            {
                return input;
            }

            // 获取当前文字长度
            int len = this.Text.Length;
            int inputLen = input.Length;
            int selectLen = 0;

            // Selected text will be replaced by the input, so its length counts as free room.
            // Example: MaxLength 10 with 8 characters, 3 of them selected, leaves 10 - (8 - 3) =
            // 5.
            if (!string.IsNullOrEmpty(this.Text))
            {
                selectLen = this.SelectionLength;
            }

            // 算出剩下的输入长度
            int enableInput = this.MaxLength - (len - selectLen);

            if (enableInput <= 0)
            {
                // Returns null when there is no room, so nothing is typed or pasted.
                return null;
            }

            if (inputLen <= enableInput)
            {
                return input;
            }

            // Otherwise the input is cut to the room left, so in the example above a 7-character
            // paste keeps its first 5 characters.
            return input.Substring(0, enableInput);
        }
        #endregion

        #region 系统重写函数
        protected override void WndProc(ref Message message)
        {
            const int WM_CHAR = 0x0102;
            const int WM_PASTE = 0x0302;
            if (message.Msg == WM_CHAR)
            {
                // WParam carries the character code of WM_CHAR.
                KeyPressEventArgs e = new KeyPressEventArgs((char)message.WParam.ToInt32());

                this.OnChar(e);

                // 只有继续模式才需要基类的函数继续执行拷贝工作
                if (e.Handled)
                {
                    // OnChar marks a character handled after inserting it itself, so the base does
                    // not insert it again unless ContinueWndProc is set. Control characters such
                    // as backspace come back unhandled and reach the base.
                    if (!ContinueWndProc)
                    {
                        return;
                    }
                }
            }
            else if (message.Msg == WM_PASTE)
            {
                // Pasting is done by OnPaste, and the base sees WM_PASTE only when ContinueWndProc
                // is set.
                this.OnPaste(EventArgs.Empty);

                if (!ContinueWndProc)
                {
                    return;
                }
            }

            base.WndProc(ref message);
        }

        protected virtual void OnChar(KeyPressEventArgs e)
        {
            if ((!this.Enabled) ||
                (this.ReadOnly) ||
                (char.IsControl(e.KeyChar)))
            {
                return;
            }

            // The character is stripped before the length limit is applied, so a rejected key
            // never uses up room.
            string input = this.LimitLength(this.RejectChar(e.KeyChar.ToString()));

            // A rejected character types nothing, so the selected text stays.
            if (!string.IsNullOrEmpty(input))
            {
                // Inserting through SelectedText replaces the selection and raises TextChanged,
                // which runs SetText on the new text.
                this.SelectedText = input;
            }

            e.Handled = true;

        }

        protected virtual void OnPaste(EventArgs e)
        {
            if ((!this.Enabled) ||
                (this.ReadOnly))
            {
                return;
            }

            // 获取剪切板里的数据
            object data = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            // Unicode text is tried first, then plain text; with neither, there is nothing to
            // paste.
            if (data == null)
            {
                data = Clipboard.GetDataObject().GetData(DataFormats.Text);

                if (data == null)
                {
                    return;
                }
            }

            // Pasted text gets the same stripping and length limit as typed text, so a paste
            // longer than the room is cut rather than refused.
            string input = this.LimitLength(this.RejectChar(data.ToString()));

            if (!string.IsNullOrEmpty(input))
            {
                this.SelectedText = input;
            }

        }

        protected virtual void VerifyText()
        {
            // Reruns the full strip, check and write-back on the current text.
            this.SetText(this.Text);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // An ordinary change goes through SetText, and the event is raised here only when
            // SetText left the text unchanged, because a write-back raises its own nested
            // TextChanged.
            if (!this.IsSetText)
            {
                if (this.SetText(this.Text))
                {
                    base.OnTextChanged(e);
                }
            }
            else
            {
                // This is the nested call from SetText's write-back, which raises the event for
                // the final text.
                base.OnTextChanged(e);
            }

            // The flag is cleared after either path, so the next user change is checked again.
            this.IsSetText = false;
            
        }
        #endregion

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
