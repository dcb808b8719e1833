/*
 * Wraps the Phase Noise Opt integer parameter as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class PhNoiseOptDepInfo : DataObjDepInfo
    {
        #region Constructors

        public PhNoiseOptDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data)
        {
        }
        #endregion
    }
}
