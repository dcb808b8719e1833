/*
 * Assigns fixed short codes 1 through 4 to four numeric types.
 */
using System;

namespace BriroDor.Measurements.Pulse
{
    internal enum NumberType : short
    {
        Int16 = 1,
        Int32 = 2,
        Single = 3,
        Double = 4,
    }
}
