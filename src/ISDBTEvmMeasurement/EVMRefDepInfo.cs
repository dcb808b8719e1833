/*
 * Wraps the EVMRef enum parameter as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class EVMRefDepInfo : DataObjDepInfo
    {
        #region Constructors

        public EVMRefDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("EVMRef"), data)
        {
        }
        #endregion
    }
}
