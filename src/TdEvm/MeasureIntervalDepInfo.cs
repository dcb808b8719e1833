/*
 * Wraps an integer parameter in the DataObjDepInfo base; the class adds no state or behavior of
 * its own.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdEvm
{
    public class MeasureIntervalDepInfo : DataObjDepInfo
    {
        public MeasureIntervalDepInfo(IIntParameter measureInterval)
            : base(measureInterval)
        {
        }
    }
}
