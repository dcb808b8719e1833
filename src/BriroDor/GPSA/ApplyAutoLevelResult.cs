/*
 * Copies a finished auto-level result into a swept analyzer's parameter store. It picks the
 * internal preamp mode from the chosen signal path and the stop frequency, sets max mixer level to
 * -10, and then writes the reference level and both attenuations. Each parameter is looked up by
 * its string key.
 */
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.GPSA
{
    public static class ApplyAutoLevelResult
    {
        public static void ApplyToSweptSA(AutoLevelResults results, IDataDictionary state)
        {
            IEnumParameter preAmp = state.SafeGet<IEnumParameter>("Internal Preamp Mode");
            // Any path other than Normal or Preamp leaves the preamp mode as it was.
            if (results.SigPath == PathSpec.Normal)
            {
                preAmp.SetIfNeeded(PreampMode.Off);
            }
            else if(results.SigPath == PathSpec.Preamp)
            {
                var stopFreq = ((IParameter<double>)state.SafeGet<IFrequencyParameter>("Stop Frequency")).Value;
                // 3.6 GHz is the split between the low and high preamp bands in AutoLevelImpl's
                // master table. A stop frequency above it selects Preamp2.
                if (stopFreq > 3.6E9)
                {
                    preAmp.SetIfNeeded(PreampMode.Preamp2);
                }
                else
                {
                    preAmp.SetIfNeeded(PreampMode.Preamp1);
                }
            }
            
            state.SafeGet<IDoubleParameter>("Max Mixer Level").SetIfNeeded(-10.0);
            IAmplitudeParameter refLevel = state.SafeGet<IAmplitudeParameter>("YRefValue");
            refLevel.SetIfNeeded(results.ReferenceLevel);
            
            state.SafeGet<IParameter>("Mechanical Atten").SetIfNeeded(results.AttenSettings.MechAtten);
            state.SafeGet<IParameter>("Electrical Atten").SetIfNeeded(results.AttenSettings.ElecAtten);

        }

    }
}
