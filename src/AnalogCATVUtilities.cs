/*
 * Registers the analog CATV dependency entries with a DependencyResolver. For each of the
 * luminance, chroma and audio 1 carriers it adds four entries built from the data dictionary: auto
 * state, search range, search limit and frequency. It then adds one restart entry built from the
 * measurement. The constructor does nothing, so callers use the static method.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    public class AnalogCATVUtilities
    {
        public AnalogCATVUtilities()
        {
        }

        /// <summary>
        /// Each call builds thirteen new entry objects and passes each one to resolver.Add.
        /// </summary>
        public static void AddDependencyInfo(DependencyResolver resolver, BriroDor.InstInterfaces.IDataDictionary data, IMeasurement meas)
        {
            resolver.Add(new AnalogCATVLuminanceFreqAutoStateDepInfo(data));
            resolver.Add(new AnalogCATVLuminanceSearchRangeDepInfo(data));
            resolver.Add(new AnalogCATVLuminanceSearchLimitDepInfo(data));
            resolver.Add(new AnalogCATVLuminanceFreqDepInfo(data));
            resolver.Add(new AnalogCATVChromaFreqAutoStateDepInfo(data));
            resolver.Add(new AnalogCATVChromaSearchRangeDepInfo(data));
            resolver.Add(new AnalogCATVChromaSearchLimitDepInfo(data));
            resolver.Add(new AnalogCATVChromaFreqDepInfo(data));
            resolver.Add(new AnalogCATVAudio1FreqAutoStateDepInfo(data));
            resolver.Add(new AnalogCATVAudio1SearchRangeDepInfo(data));
            resolver.Add(new AnalogCATVAudio1SearchLimitDepInfo(data));
            resolver.Add(new AnalogCATVAudio1FreqDepInfo(data));
            resolver.Add(new AnalogCATVRestartDepInfo(meas));
        }
    }
}
