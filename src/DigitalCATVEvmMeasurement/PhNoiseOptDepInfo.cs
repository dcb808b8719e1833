/*
 * Wraps the integer Phase Noise Opt entry as a dependency node, with no superiors listed and no
 * overrides.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class PhNoiseOptDepInfo : DataObjDepInfo
    {
        public PhNoiseOptDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data)
        {
        }
    }
}
