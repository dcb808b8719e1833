/*
 * Wraps the PayloadType enum, not a boolean, from the data dictionary as a dependency node, with
 * no superiors listed and no overrides.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class BERPayloadFlagDepInfo : DataObjDepInfo
    {
        IEnumParameter m_payloadType;

        public BERPayloadFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PayloadType"), data)
        {
            m_payloadType = data.SafeGet<IEnumParameter>("PayloadType");
        }
    }
}
