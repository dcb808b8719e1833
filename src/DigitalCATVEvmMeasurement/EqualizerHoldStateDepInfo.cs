/*
 * Wraps the EqualizerHoldFlag boolean from the data dictionary as a dependency node, with no
 * superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EqualizerHoldStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_equalizerHoldState;

        public EqualizerHoldStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("EqualizerHoldFlag"), data)
        {
            m_equalizerHoldState = data.SafeGet<IBooleanParameter>("EqualizerHoldFlag");
        }
    }
}
