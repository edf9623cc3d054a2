using System;
using System.Reflection;
using Quabelix.TreeDetailParaItems;
using Xunit;

namespace Quabelix.Tests
{
    /// <summary>
    /// The input rules the parameter items apply before a save (_checkinput, one item per family).
    /// Their reads and writes go through the tunnel adapters, which need WPF, so only the rules run
    /// here.
    /// </summary>
    public class ParamItemTests
    {
        private static bool _check(Type item, string text)
        {
            TreeDetailParaItem tdpi = (TreeDetailParaItem)Activator.CreateInstance(item);
            tdpi.TextValue = text;
            return (bool)item.GetMethod("_checkinput", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tdpi, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        [Theory]
        // counter limits 1-65000
        [InlineData(typeof(TDPI_0CounterLimit), "1", true)]
        [InlineData(typeof(TDPI_0CounterLimit), "65000", true)]
        [InlineData(typeof(TDPI_0CounterLimit), "0", false)]
        [InlineData(typeof(TDPI_0CounterLimit), "65001", false)]
        // analog values -32766..32767
        [InlineData(typeof(TDPI_ScaledUpperValue), "-32766", true)]
        [InlineData(typeof(TDPI_ScaledUpperValue), "32767", true)]
        [InlineData(typeof(TDPI_ScaledUpperValue), "-32767", false)]
        // delays 0-9999
        [InlineData(typeof(TDPI_StandbyOnDelay), "0", true)]
        [InlineData(typeof(TDPI_StandbyOnDelay), "9999", true)]
        [InlineData(typeof(TDPI_StandbyOnDelay), "10000", false)]
        [InlineData(typeof(TDPI_StandbyOnDelay), "-1", false)]
        // 8-channel masks 0x00-0xFF, written with the 0x prefix
        [InlineData(typeof(TDPI_0_7HoldStateforFieldbusIdle), "0x00", true)]
        [InlineData(typeof(TDPI_0_7HoldStateforFieldbusIdle), "0xFF", true)]
        [InlineData(typeof(TDPI_0_7HoldStateforFieldbusIdle), "FF", false)]
        public void CheckInputRange(Type item, string text, bool ok)
        {
            Assert.Equal(ok, _check(item, text));
        }

        [Theory]
        [InlineData(typeof(TDPI_0CounterLimit), "")]
        [InlineData(typeof(TDPI_StandbyOnDelay), "abc")]
        public void CheckInput_EmptyOrNonNumericFieldThrows(Type item, string text)
        {
            Assert.Throws<FormatException>(() => _check(item, text));
        }
    }
}
