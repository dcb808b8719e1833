/*
 * Wraps the BERCountType enum from the data dictionary as a dependency node, with no superiors
 * listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class BERCountTypeDepInfo : DataObjDepInfo
    {
        IEnumParameter m_berCountType;

        public BERCountTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("BERCountType"), data)
        {
            m_berCountType = data.SafeGet<IEnumParameter>("BERCountType");
        }
    }
}
