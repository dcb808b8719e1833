/*
 * Wraps the OutofBandFilteringFlag boolean as a dependency node with no superiors or Adjust.
 * EVMRestartDepInfo lists it among its superiors.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class OutofBandFilteringDepInfo : DataObjDepInfo
    {
        #region Constructors

        public OutofBandFilteringDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag"), data)
        {
        }

        #endregion
    }
}
