/*
 * Binds the boolean parameter Tdscdma Cdp Fast Algorithm to the dependency base class, with no
 * Adjust override of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class TdscdmaCdpFastAlgorithmDepInfo : DataObjDepInfo
    {
        public TdscdmaCdpFastAlgorithmDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Tdscdma Cdp Fast Algorithm"), data)
        {
        }

    }
}
