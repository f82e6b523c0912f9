using System.Drawing;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 常量。
    /// </summary>
    public class ControlsConst
    {
        /// <summary>
        /// 必輸入的Lable的色。
        /// </summary>
        public static readonly Color FORECOLOR_LABEL_MUSTINPUT = Color.FromArgb(155, 39, 39);

        /// <summary>
        /// 必須輸入的空字段Text的色。
        /// </summary>
        public static readonly Color BACKCOLOR_TEXT_MUSTINPUT_EMPT = Color.Yellow;

        /// <summary>
        /// 只读的空字段Text的色。
        /// </summary>
        public static readonly Color BACKCOLOR_TEXT_READONLY_EMPT = SystemColors.Control;

        /// <summary>
        /// 输入项目的字段Text的色。
        /// </summary>
        public static readonly Color BACKCOLOR_TEXT_DEFAULT = SystemColors.Window;

        /// <summary>
        /// 出错时的字段Text的色。
        /// </summary>
        public static readonly Color BACKCOLOR_TEXT_ERROR = Color.Red;

        /// <summary>
        /// 多选文本校内分割字符串。
        /// </summary>
        public const string MULTIPLE_TEXT_SEPARATOR = ";";

        /// <summary>
        /// 多选Value校内分割字符串。
        /// </summary>
        public const string MULTIPLE_VALUE_SEPARATOR = ",";

        /// <summary>
        /// 控件Margin的间距。
        /// </summary>
        public const int CONTROLSPACE = 6;

        /// <summary>
        /// 关闭标志：对应XP中窗口样式的顶端［▲］。
        /// </summary>
        public const string CLOSING_MARK = "▲";

        /// <summary>
        /// 开启标志：对应XP中窗口样式的顶端［▼］。
        /// </summary>
        public const string OPENING_MARK = "▼";

        /// <summary>
        /// 空格标志：对应XP中窗口样式的顶端［ ］。
        /// </summary>
        public const string SPACE_MARK = " ";

        /// <summary>
        ///日期格式:"yyyy/MM/dd HH:mm"。
        /// </summary>
        public const string DATETIME_FORMAT_YYYYMMDDHHMM = "yyyy/MM/dd HH:mm";

        /// <summary>
        /// 计数器计时时间间隔。
        /// </summary>
        public const int TIMER_INTERVAL = 1000;

        /// <summary>
        /// 剪切板格式。
        /// </summary>
        public const string CLIPBOARD_FORMAT = "DKDataGridView_InnerValue";

        /// <summary>
        /// 标识需要输入的表格的额背景色。
        /// </summary>
        public const string ALLOW_MODIFY_AREA_BACKGROUND_COLOR = "#FDE9D9";

        /// <summary>
        /// A new Font is created on every read, so each control that uses it holds its own
        /// instance.
        /// </summary>
        public static Font FONT_SYSTEM_DEFAULT
        {
            get
            {
                // GdiCharSet 134 is the Windows GB2312 character set, matching this font face.
                return new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            }
        }
    }
}
