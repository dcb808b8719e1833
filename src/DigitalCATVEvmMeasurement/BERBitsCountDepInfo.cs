/*
 * Wraps the BitsCountBERTarget entry, a double parameter, from the data dictionary as a dependency
 * node, with no superiors listed and no overrides.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class BERBitsCountDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_berBitsCount;

        public BERBitsCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("BitsCountBERTarget"), data)
        {
            m_berBitsCount = data.SafeGet<IDoubleParameter>("BitsCountBERTarget");
        }
    }
}
