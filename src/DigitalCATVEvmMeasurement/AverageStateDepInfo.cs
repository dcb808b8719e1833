/*
 * Wraps the Average State boolean from the data dictionary as a dependency node, with no superiors
 * listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class AverageStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_avgState;

        public AverageStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        {
            m_avgState = data.SafeGet<IBooleanParameter>("Average State");
        }   
    }
}
