/*
 * Status codes for a bit: normal is 0, the rest number 1 to 4.
 */
using System;
namespace Quabelix.Converter
{
    public enum Bit_status
    {
        normal = 0,
        time_overflow,
        circult_open,
        circult_short1,
        circult_short2,
    }
}
