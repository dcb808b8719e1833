/*
 * Wraps the measurement interval as the node that the chip, IQ and X-scale nodes list as a
 * superior.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class MeasIntervalDepInfo : DataObjDepInfo
    {
        public MeasIntervalDepInfo(IIntParameter measInterval)
            : base(measInterval)
        {
        }
    }
}
