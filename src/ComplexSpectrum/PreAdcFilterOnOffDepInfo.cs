/*
 * Registers the pre-ADC filter on/off flag with the resolver as a plain dependency; the pre-ADC
 * bandwidth dependency lists it as a superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("SPEC_PreAdcFilterState"),
            data)
        {
        }
    }
}
