/*
 * Registers a span parameter as a dependency object, adding no behavior beyond the base class.
 */
using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TotalSpanDepInfo : DataObjDepInfo
    {
        public TotalSpanDepInfo(IFrequencyParameter span) : base(span)
        {

        }
    }
}
