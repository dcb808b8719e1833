/*
 * Wraps the StopCarrNum integer parameter as a dependency node with no superior types and no
 * Adjust of its own.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class StopNumDepInfo : DataObjDepInfo
    {
        #region Constructors

        public StopNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"), data)
        {
        }
        #endregion
    }
}
