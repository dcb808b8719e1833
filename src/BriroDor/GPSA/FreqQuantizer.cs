/*
 * Clips a hardware start, stop or center frequency entry against two limits, reading both fresh
 * from the shared state on each call. First, when electrical attenuation is on and no preset is
 * running, values above the electrical attenuator's maximum frequency are clamped and a
 * settings-conflict warning is posted. Then, when source tracking is enabled, the entry is clamped
 * into the frequency range the source can follow, after its offset and multiplier are undone, with
 * a data-out-of-range warning. Outside zero span the limits are narrowed so that start, center and
 * stop leave room for a minimum span.
 */
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;


namespace BriroDor.GPSA
{
    public class FreqQuantizer : INumericQuantizationProvider
    {
        private IDataDictionary m_state;
        private IBooleanParameter m_zeroSpan;
        private IBooleanParameter m_electAtten;
        private IBooleanParameter m_presetting;
        private WhichFreq m_whichFreq;
        

        public FreqQuantizer(IDataDictionary state, WhichFreq freq)
        {
            this.m_state = state;
            this.m_whichFreq = freq;
        }

        public double AdjustValue(double candidate)
        {
            // All parameters are looked up on every call rather than in the constructor, so the
            // quantizer sees their current values and the keys need to exist only by the time
            // AdjustValue runs.
            m_zeroSpan = m_state["ZeroSpanBoolean"] as IBooleanParameter;

            m_electAtten = m_state["Electrical Atten State"] as IBooleanParameter;
            m_presetting = m_state["Presetting"] as IBooleanParameter;

            Hashtable _platform = (Hashtable)m_state.SafeGet<Hashtable>("PlatformDatabase");

            double freqMax = (double)_platform["ElectricalAttenMaxFreq"];

            // Outside zero span, start must stay 10 Hz below the limit and center 5 Hz below it,
            // leaving room for the 10 Hz minimum span; stop gets the full limit. For example, with
            // a 3.6 GHz attenuator limit a start entry clips to 3.6 GHz minus 10 Hz.
            if (!m_zeroSpan.Value)
            {
                if (m_whichFreq == WhichFreq.startFreq)
                {
                    freqMax -= 10.0;
                }
                else if (m_whichFreq == WhichFreq.centerFreq)
                {
                    freqMax -= 5.0;
                }
            }

            //No warning message for frequncies not allowed with elect atten when presetting.
            if (((!m_presetting.Value && candidate > freqMax) && m_electAtten.Value))
            {
                IMessageService logger = InstrumentServiceProvider.GetService<IMessageService>();
                logger.PostWarningMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.ElectAttenFreqMaxClippedMessage));
                return freqMax;
            }

            var sourceTrackingEnabledParam = m_state.SafeGet<IBooleanParameter>("SourceTrackingEnabled") as IBooleanParameter;
            var measPresetState = m_state.SafeGet<IBooleanParameter>("MeasPresetState");

            bool doNotRunUseCase = false;
            // During a preset the source-tracking clip is skipped, unless MeasPresetState is true.
            if (m_presetting.Value && !measPresetState.Value)
            {
                doNotRunUseCase = true;
            }

            if (!doNotRunUseCase && sourceTrackingEnabledParam.Value)
            {               
                var intModDenominatorParam = m_state.SafeGet<IIntParameter>("SourceFreqMultiDenominator") as IIntParameter;
                var intModNumeratorParam = m_state.SafeGet<IIntParameter>("SourceFreqMultiNumerator") as IIntParameter;
                var frequencyOffsetParam = m_state.SafeGet<IFrequencyParameter>("SourceFreqOffset") as IFrequencyParameter;
                var frequencyOffsetStateParam = m_state.SafeGet<IBooleanParameter>("SourceFreqOffsetState") as IBooleanParameter;
                var maxFreqParam = m_state.SafeGet<IFrequencyParameter>("SourceControlMaxFrequency") as IFrequencyParameter;
                var minFreqParam = m_state.SafeGet<IFrequencyParameter>("SourceControlMinFrequency") as IFrequencyParameter;

                // The offset counts only when its state flag is on.
                var freqOffset = frequencyOffsetStateParam.Value ? frequencyOffsetParam.Value : 0;
                // Source limits are mapped into analyzer frequency by removing the offset and
                // inverting the numerator/denominator multiplier. For example, a 6 GHz source max
                // with the offset off, numerator 2 and denominator 1 gives 3 GHz. The double cast
                // makes the whole expression floating point, so the integer multiplier terms are
                // not truncated.
                var maxFreq = ((double)maxFreqParam.Value - freqOffset) * intModDenominatorParam.Value / intModNumeratorParam.Value;
                var minFreq = ((double)minFreqParam.Value - freqOffset) * intModDenominatorParam.Value / intModNumeratorParam.Value;

                // These are the same minimum-span margins as above, except that here stop also has
                // its minimum raised by 10 Hz, and center is narrowed by 5 Hz at both ends.
                if(!m_zeroSpan.Value)
                {
                    if (m_whichFreq == WhichFreq.startFreq)
                    {
                        maxFreq -= 10.0;
                    }
                    else if (m_whichFreq == WhichFreq.centerFreq)
                    {
                        maxFreq -= 5.0;
                        minFreq += 5.0;
                    }
                    else if (m_whichFreq == WhichFreq.stopFreq)
                    {
                        minFreq += 10.0;
                    }
                }
                
                // The below-minimum case is checked first, so if the margins leave minFreq above
                // maxFreq the result is minFreq.
                if (candidate < minFreq)
                {
                    IMessageService logger = InstrumentServiceProvider.GetService<IMessageService>();
                    logger.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, "Clipped to source max/min");
                    return minFreq;
                }
                if (candidate > maxFreq)
                {
                    IMessageService logger = InstrumentServiceProvider.GetService<IMessageService>();
                    logger.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, "Clipped to source max/min");
                    return maxFreq;
                }
            }
            // Values within all applicable limits pass through unchanged.
            return candidate;
        }
    }
}
