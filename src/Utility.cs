using System;
using System.Text;

namespace Brisalin.LANLEVO.PRD.Basics.Library
{
    /// <summary>
    /// 共通处理。
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 判断值是否为空（null 或 DBNull.Value）。
        /// </summary>
        /// <param name="value">判断的值。</param>
        /// <returns>为空时返回 true。</returns>
        public static bool IsNull(object value)
        {
            // DBNull.Value is a single instance, so the reference comparison catches database
            // nulls coming from data rows.
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// 转换输入的文字，使其可以放在 DataView 过滤条件 LIKE '%…%' 中。
        /// 单引号重复，[、] 和 % 放入方括号；* 不转换，由调用者处理。
        /// </summary>
        /// <param name="text">输入的文字。</param>
        /// <returns>转换后的文字。</returns>
        public static string SelectFilterLike(string text)
        {
            // null and empty input come back unchanged, so a null argument returns null.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                switch (c)
                {
                    // Doubling keeps the text inside the quoted filter literal, so O'Neil becomes
                    // O''Neil.
                    case '\'':
                        result.Append("''");
                        break;
                    case '[':
                    case ']':
                    case '%':
                        // A character inside brackets is literal in a LIKE pattern, so 5% becomes
                        // 5[%] and a[b becomes a[[]b.
                        result.Append('[').Append(c).Append(']');
                        break;
                    default:
                        result.Append(c);
                        break;
                }
            }

            return result.ToString();
        }
    }
}
