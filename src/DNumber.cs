namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 限制数字输入类型
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    [TypeConverter(typeof(DNumberConverter))]
    public struct DNumber
    {
        #region "内部变数"

        /// <summary>
        /// 数值的横坐标
        /// </summary>
        private int _x;

        /// <summary>
        /// 数值的纵坐标
        /// </summary>
        private int _y;
        #endregion "内部变数"

        /// <summary>
        /// Represents an uninitialized C_TXT_Digital.Number
        /// </summary>
        public static readonly DNumber Empty = default(DNumber);

        #region "属性设定"

        /// <summary>
        /// Gets or sets the X by the project
        /// </summary>
        /// <returns>the number of the X.</returns>
        public int X
        {
            get { return this._x; }
            set
            {
                // Negative digit counts are stored as 0, both here and in the constructor.
                if (value > 0)
                {
                    this._x = value;
                }
                else
                {
                    this._x = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Y by the project
        /// </summary>
        /// <returns>the number of the Y.</returns>
        public int Y
        {
            get { return this._y; }
            set
            {
                if (value > 0)
                {
                    this._y = value;
                }
                else
                {
                    this._y = 0;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether is empty.
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // Empty means both X and Y are 0. That matches default(DNumber), and ToDecimal
                // then returns 0.
                return this._x == 0 && this._y == 0;
            }
        }
        #endregion "属性设定"

        #region "重载"

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">obj.</param>
        /// <returns>Is Equals.</returns>
        public override bool Equals(object obj)
        {
            if (obj is DNumber)
            {
                DNumber dNumber = (DNumber)obj;
                return (dNumber.X == this._x) && (dNumber.Y == this._y);
            }

            return false;
        }

        /// <summary>
        ///  Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash Code.</returns>
        public override int GetHashCode()
        {
            // Swapped pairs such as (2,3) and (3,2) give the same hash. Equals still tells them
            // apart.
            return (this._x ^ this._y);
        }

        /// <summary>
        /// Tests whether two C_TXT_Digital.Number objects are not equal.
        /// </summary>
        /// <param name="left">The DNumber that is to the left of the inequality operator.</param>
        /// <param name="right">The DNumber that is to the right of the inequality operator.</param>
        /// <returns>Not Equals.</returns>
        public static bool operator !=(DNumber left, DNumber right)
        {
            return (left.X != right.X) || (left.Y != right.Y);
        }

        /// <summary>
        /// Tests whether two C_TXT_Digital.Number objects are equal.
        /// </summary>
        /// <param name="left">The DNumber that is to the left of the equals sign.</param>
        /// <param name="right">The DNumber that is to the right of the equals sign.</param>
        /// <returns>Is Equals.</returns>
        public static bool operator ==(DNumber left, DNumber right)
        {
            return (left.X == right.X) && (left.Y == right.Y);
        }
        #endregion "重载"

        #region "构造函数"

        /// <summary>
        ///  Initializes a new instance of the C_TXT_Digital.Number class using
        /// the specified coordinates.
        /// </summary>
        /// <param name="x">X.</param>
        /// <param name="y">Y.</param>
        public DNumber(int x, int y)
        {
            if (x > 0)
            {
                this._x = x;
            }
            else
            {
                this._x = 0;
            }

            if (y > 0)
            {
                this._y = y;
            }
            else
            {
                this._y = 0;
            }
        }

        /// <summary>
        /// 转换为decimal类型
        /// </summary>
        /// <returns>DNumber转换成decimal。</returns>
        public decimal ToDecimal()
        {
            if (!this.IsEmpty)
            {
                string format = null;
                if (this._x > 0)
                {
                    // Each digit position becomes a 9. For example, X=3 and Y=2 give "999.99". X=0
                    // and Y=2 give "0.99".
                    format = string.Empty.PadLeft(this._x, '9');
                }
                else
                {
                    format = "0";
                }

                if (this._y > 0)
                {
                    format += ".".PadRight(this._y + 1, '9');
                }

                // The '.' here is a decimal point in every culture, so the invariant culture reads
                // it.
                return Convert.ToDecimal(format, CultureInfo.InvariantCulture);
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Converts the C_TXT_Digital.Number object to a C_TXT_Digital.Number object.
        /// </summary>
        /// <param name="p">Point类型。</param>
        /// <returns>DNumber类型的字符串</returns>
        public static decimal ToDecimal(Point p)
        {
            // This does the same for a Point. C_TXT_Digital uses this overload for its Number
            // property. Negative coordinates count as missing digits here rather than being
            // clamped first.
            if (!p.IsEmpty)
            {
                string format = null;
                if (p.X > 0)
                {
                    format = string.Empty.PadLeft(p.X, '9');
                }
                else
                {
                    format = "0";
                }

                if (p.Y > 0)
                {
                    format += ".".PadRight(p.Y + 1, '9');
                }

                return Convert.ToDecimal(format, CultureInfo.InvariantCulture);
            }
            return decimal.Zero;
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>DNumber类型的字符串</returns>
        public override string ToString()
        {
            return "{X=" + this.X.ToString(CultureInfo.CurrentCulture) + ",Y=" + this.Y.ToString(CultureInfo.CurrentCulture) + "}";
        }
        #endregion "构造函数"
    }
}
