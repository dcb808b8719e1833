/*
 * Registers "YRefPosition" with the dependency framework; YScaleRefLevelRfFFTDepInfo lists it as a
 * superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YScaleRefPosRfFFTDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfFFTDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
        {
        }
    }
}
