/*
 * Wraps the RBW/VBW ratio parameter as a dependency object that adds no logic beyond its base
 * class.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class RbwVbwRatioDepInfo : DataObjDepInfo
    {
        public RbwVbwRatioDepInfo(IDoubleParameter rbwVbwRatio)
            : base(rbwVbwRatio)
        {
        }
    }
}
