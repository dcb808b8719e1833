using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// EVM reference type participates only as a restart trigger.
    /// </summary>
    public class EvmReferenceTypeDepInfo : DataObjDepInfo
    {
        IEnumParameter m_evmReferenceType;

        public EvmReferenceTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("EvmReferenceType"), data)
        {
            m_evmReferenceType = data.SafeGet<IEnumParameter>("EvmReferenceType");
        }
    }
}
