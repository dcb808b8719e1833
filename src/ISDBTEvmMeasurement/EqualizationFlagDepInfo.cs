/*
 * Wraps the BlindEqualizationFlag boolean as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class EqualizationFlagDepInfo : DataObjDepInfo
    {
        #region Constructors

        public EqualizationFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("BlindEqualizationFlag"), data)
        {
        }

        #endregion
    }
}
