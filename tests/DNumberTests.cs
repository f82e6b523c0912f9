/*
 * Checks DNumber's type converter and its decimal limit. The converter round-trips the text "X, Y"
 * and turns blank text into null. It rejects text with three parts and builds an
 * InstanceDescriptor that recreates the value. It creates instances from a property table that
 * must hold both X and Y, and it lists X and Y first among the properties. ToDecimal gives the
 * largest value with X integer digits and Y decimals: (3, 2) gives 999.99. A negative X gives no
 * integer digits, so (-1, 1) gives 0.9, and Empty gives 0.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    public class DNumberTests
    {
        [Fact]
        public void Job24_DesignerNumberType()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(DNumber));
            CultureInfo culture = CultureInfo.InvariantCulture;

            DNumber number = (DNumber)converter.ConvertFrom(null, culture, "3, 2");
            Assert.Equal(new DNumber(3, 2), number);
            Assert.Equal("3, 2", converter.ConvertTo(null, culture, number, typeof(string)));
            Assert.Null(converter.ConvertFrom(null, culture, "  "));
            Assert.Throws<System.ArgumentException>(() => converter.ConvertFrom(null, culture, "1, 2, 3"));

            InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(null, culture, number, typeof(InstanceDescriptor));
            Assert.Equal(number, descriptor.Invoke());

            Assert.Equal(new DNumber(4, 1), converter.CreateInstance(null, new Hashtable { { "X", 4 }, { "Y", 1 } }));
            Assert.Throws<System.ArgumentException>(() => converter.CreateInstance(null, new Hashtable { { "X", 4 } }));
            Assert.Equal(new[] { "X", "Y" }, converter.GetProperties(null, number, null).Cast<PropertyDescriptor>().Select(p => p.Name).Take(2));

            Assert.Equal(999.99m, number.ToDecimal());
            Assert.Equal(0.9m, new DNumber(-1, 1).ToDecimal());
            Assert.Equal(0m, DNumber.Empty.ToDecimal());

            // A culture with a decimal comma gives the same limits.
            CultureInfo current = CultureInfo.CurrentCulture;
            // The thread culture is switched to one with a decimal comma, and the finally block
            // restores it even when an assertion fails, so later tests run in the original
            // culture.
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(999.99m, number.ToDecimal());
                Assert.Equal(999.99m, DNumber.ToDecimal(new System.Drawing.Point(3, 2)));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = current;
            }
        }
    }
}
