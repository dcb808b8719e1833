/*
 * Wraps the TMCCState boolean as a dependency node with no superiors or Adjust. EVMRestartDepInfo
 * lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class EVMTMCCDepInfo : DataObjDepInfo
    {
        #region Constructors

        public EVMTMCCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TMCCState"), data)
        {
        }

        #endregion
    }
}
