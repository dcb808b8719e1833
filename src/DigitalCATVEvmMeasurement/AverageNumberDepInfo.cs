/*
 * Wraps the Average Number integer from the data dictionary as a dependency node, with no
 * superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class AverageNumberDepInfo : DataObjDepInfo
    {
        IIntParameter m_avgNum;

        public AverageNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        {
            m_avgNum = data.SafeGet<IIntParameter>("Average Number");
        }   
    }
}
