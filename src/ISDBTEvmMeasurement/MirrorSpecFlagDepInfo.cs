/*
 * Wraps the MirrorSpectrum enum parameter as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class MirrorSpecFlagDepInfo : DataObjDepInfo
    {
        #region Constructors

        public MirrorSpecFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("MirrorSpectrum"), data)
        {
        }
        #endregion
    }
}
