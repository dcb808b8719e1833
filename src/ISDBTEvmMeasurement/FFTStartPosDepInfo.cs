/*
 * Wraps the FFTStartPos enum parameter as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class FFTStartPosDepInfo : DataObjDepInfo
    {
        #region Constructors

        public FFTStartPosDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("FFTStartPos"), data)
        {
        }
        #endregion
    }
}
