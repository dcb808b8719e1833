/*
 * Wraps the EqualizerFlag boolean from the data dictionary as a dependency node, with no superiors
 * listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EqualizerOnOffStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_equalizerOnOffState;

        public EqualizerOnOffStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("EqualizerFlag"), data)
        {
            m_equalizerOnOffState = data.SafeGet<IBooleanParameter>("EqualizerFlag");
        }
    }
}
