/*
 * Wraps the EqualizerAdaptationConstant double from the data dictionary as a dependency node, with
 * no superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EqualizerAdaptationConstantDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_equalizerAdaptationConstant;

        public EqualizerAdaptationConstantDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("EqualizerAdaptationConstant"), data)
        {
            m_equalizerAdaptationConstant = data.SafeGet<IDoubleParameter>("EqualizerAdaptationConstant");
        }
    }
}
