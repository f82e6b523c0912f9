/*
 * Converts DNumber values, which carry integer X and Y, to and from text. It also converts them to
 * an InstanceDescriptor that names DNumber's two-int constructor, for designers and property
 * grids. Text is split on the culture's list separator and each part is parsed with the int
 * converter; exactly two parts are required. GetProperties and CreateInstance let a property grid
 * show X and Y as sub-properties and rebuild the value from edited entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 转换器 - DNumber转换
    /// </summary>
    public class DNumberConverter : TypeConverter
    {
        // 整个类是一个转换器
        // TypeConverter 提供将一种类型的属性转换为另一种类型的基础


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are the only source type added beyond what the base converter accepts.
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            // 能否由 sourceType 转换为 目标属性类型
            // 能由string 类型 转换为 DNumber 
            // 还有由 DNumber的实例转换为 InstanceDescriptor 类型的属性 ：保证属性可以拥有自定义属性编辑器
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor lets a designer write the value out as a constructor call.
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
            // 能否将目标类型的属性转换为 InstanceDescriptor
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        // 实现由String类型向 DNumber的转换
        // 也只处理 string 类型的转换
        {
            string valueString = value as string;

            if (valueString == null)
            // 如果不是string类型 交给基类转换
            {
                // Non-string input goes to the base converter, which throws for types it cannot
                // handle.
                return base.ConvertFrom(context, culture, value);
            }

            // 则说明要转换的是string类型
            string stringVal = valueString.Trim();

            if (stringVal.Length == 0)
            // 空的字符串不用转换
            {
                // Empty or whitespace-only text gives null rather than a DNumber.
                return null;
            }

            // 请求为空，获取当前文化特征
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }

            // 考虑到文化的不同，取出默认的分割字符
            // 保证不同的文化应用程序，看到自己的文化格式
            char ch = culture.TextInfo.ListSeparator[0];
            // Only the first character of the list separator is used. For example, with "," the
            // text "3,4" splits into "3" and "4", giving X 3 and Y 4.
            string[] texts = stringVal.Split(new char[] { ch });
            // Every part is parsed before the count is checked, so "1,x,3" fails in the int
            // converter, while "1,2,3" reaches the ArgumentException.
            int[] values = new int[texts.Length];

            // 取类型转换器
            TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
            // 类型转换器
            for (int i = 0; i < values.Length; i++)
            {
                // 将字符串转换为 int的需要的格式
                values[i] = (int)intConverter.ConvertFromString(context, culture, texts[i]);
            }


            // DNumber 需要 X 和 Y 的参数，需要的数组长度正好是2
            if (values.Length == 2)
            {
                // 返回转换过的 值
                return new DNumber(values[0], values[1]);
            }

            // 其他数量都存在异常
            // 抛出异常参数
            throw new ArgumentException("TextParseFailedFormat");
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        // 返回对象类型
        {

            // 如果条件属性类型无效
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }


            // 再判断 值类型
            if (value is DNumber)
            {
                // 根据值的类型转换为
                // 1. string
                // 先判断目标类型
                if (destinationType == typeof(string))
                {
                    DNumber number = (DNumber)value;

                    if (culture == null)
                    {
                        culture = CultureInfo.CurrentCulture;
                    }

                    // Parts are joined with the separator plus a space, so X 3 and Y 4 become "3,
                    // 4" under a comma separator.
                    string separator = culture.TextInfo.ListSeparator + " ";
                    TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                    string[] texts = new string[2];

                    // 将 X Y 转换为 string
                    texts[0] = intConverter.ConvertToString(context, culture, number.X);
                    texts[1] = intConverter.ConvertToString(context, culture, number.Y);

                    return string.Join(separator, texts);
                }

                // 2. InstanceDescriptor
                if (destinationType == typeof(InstanceDescriptor))
                {
                    DNumber number = (DNumber)value;

                    // 返回类型类型的 构造函数
                    ConstructorInfo constructor = typeof(DNumber).GetConstructor(new Type[] { typeof(int), typeof(int) });

                    if (constructor != null)
                    {
                        // 返回一些信息
                        //  DNumber类型的构造函数
                        //  X 值
                        //  Y 值
                        //  表示该属性类型 可以作为自定义属性 可以被编辑器 编辑
                        return new InstanceDescriptor(constructor, new object[] { number.X, number.Y });
                    }
                }
            }


            // Every other source and target combination is left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // 判断是否为空
            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }


            // 取字典中的
            //  X 参数
            //  Y 参数

            object x = propertyValues["X"];
            // Entries are looked up by the property names X and Y. Both must be boxed ints,
            // otherwise an ArgumentException is thrown.
            object y = propertyValues["Y"];


            // 如果参数不为 null 且 两个参数类型均为 int
            if ((x != null && y != null) && ((x is int) && (y is int)))
            {
                // 就返回 一个 新的 DNumber对象
                return new DNumber((int)x, (int)y);
            }

            // 否则 抛出异常
            throw new ArgumentException("PropertyValueInvalidEntry");
        }

        /// <summary>
        /// Returning true tells a property grid to rebuild the value through CreateInstance after a
        /// sub-property changes.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // DNumber 能通过自定义属性类型创建实例

            // 由 CreateInstance 创建
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        // 取得指定字符串对应的集合
        // 用于提供类型
        {
            // 获取指定类型 DNumber 的指定属性
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(DNumber), attributes);
            // 根据指定的字符顺序进行排序
            return properties.Sort(new string[] { "X", "Y" });
        }

        /// <summary>
        /// Returning true makes the value expandable into the properties listed by GetProperties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // 返回不同的 属性类型  如DNumber.X DNumber.Y
            // 支持 用 custom properties ( 可以认为 GetProperties 是用于提供类型的)
            return true;
        }
    }
}
