/*
 * Exposes the YRefPosition_RF enum as a dependency node with no superiors; the RF reference-level
 * node lists it as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("YRefPosition_RF"),
                data)
        {
		}
    }
}
