/*
 * Wraps the EqualizerOutputFlag boolean from the data dictionary as a dependency node, with no
 * superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EqualizerOutputStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_equalizerOutputState;

        public EqualizerOutputStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("EqualizerOutputFlag"), data)
        {
            m_equalizerOutputState = data.SafeGet<IBooleanParameter>("EqualizerOutputFlag");
        }
    }
}
