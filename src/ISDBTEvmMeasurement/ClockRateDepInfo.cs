/*
 * Wraps the ClockRate frequency parameter as a dependency node with no superiors and no Adjust of
 * its own. EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class ClockRateDepInfo : DataObjDepInfo
    {
        #region Constructors

        public ClockRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("ClockRate"), data)
        {
        }
        #endregion
    }
}
