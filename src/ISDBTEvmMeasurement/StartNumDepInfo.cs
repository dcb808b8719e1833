/*
 * Wraps the StartCarrNum integer parameter as a dependency node with no superior types and no
 * Adjust of its own.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class StartNumDepInfo : DataObjDepInfo
    {
        #region Constructors

        public StartNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StartCarrNum"), data)
        {
        }
        #endregion
    }
}
