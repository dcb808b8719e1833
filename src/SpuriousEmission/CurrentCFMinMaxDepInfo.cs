/*
 * Recomputes the center-frequency limits and the per-range frequency limits of the spurious
 * emission measurement whenever the base class reports new CF clip limits. CurrentCFMinMaxChanged
 * reads its parameters from the shared data dictionary and the platform database. For RF input it
 * shifts the clip limits and the default CF by the frequency offset, and for RF input port 2 it
 * picks a per-port default. For EXM input it moves the offset between the two offset parameters.
 * It then bounds every range array, rederives each range's center, span and offset-shifted UI
 * values, and finally clamps and syncs the center-frequency pair.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.SystemInternal;
using ScpiOut = Keysight.Ccl.Api.UI.Scpi;
using SdfData = Keysight.SA.Data;
using BriroDor.Graph.DrawEngine.Wpf;        
using LegacyActiveProperty = Keysight.SA.Data.LegacyActiveProperty;
using ActiveDatabase = Keysight.SA.Data.ActiveDatabase;
using System.Runtime.ExceptionServices;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Class to handle the active CF Min/Max limits
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// clipMin and clipMax are value parameters, so the shifts below change only the limits
        /// computed in this call, not the caller's values.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            var cfUi = _dic.SafeGet<SdfData.InputFreqSetParameter>("Center Frequency UI");
            var cf = _dic.SafeGet<SdfData.IFrequencyParameter>("Center Frequency");
            var freqOffset = _dic.SafeGet<SdfData.IFrequencyParameter>("Frequency Offset");
            var freqOffsetRf = _dic.SafeGet<SdfData.IFrequencyParameter>("Frequency Offset RF");
            var startFreqCf = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var stopFreqCf = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            var startFreqUi = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStartFrequencyUIArray);
            var stopFreqUi = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStopFrequencyUIArray);
            var centerFreqUi = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeCenterFrequencyArray);
            var centerFreq2Ui = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray);
            var freqSpan = _dic.SafeGet<SdfData.IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeSpanArray);
            var inputPort = _dic.SafeGet<SdfData.IEnumParameter>("Input Port");
            var rfInputPort = _dic.SafeGet<SdfData.IEnumParameter>("RF Input Port");

            var dsExtender = InstrumentServiceProvider.GetService<ISystemDataService>();
            var pdb = dsExtender.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            var adb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // Starting default CF. For RF input it is shifted by the offset, for RF input port 2
            // it is replaced by a port default, and for EXM input it is replaced by a hardware
            // midpoint.
            double defaultCF = (double)pdb["CFDefault"];

            if (inputPort.Value.Equals(BriroDor.Types.SignalInput.Rf))
            {
                // A nonzero value here is an offset parked by the EXM branch below. It is moved
                // back into Frequency Offset and cleared, so only one of the two parameters holds
                // the offset.
                if (freqOffsetRf.Value != 0.0)
                {
                    ////if converter is on, CF Output will have the same approach as that of normal RF input
                    ////so ideally, it should go to the else part. still this check is kept for safety, 
                    ////if converter is on, the freq offset rf value will be always 0.0 and converter state will be one always.
                    freqOffset.Enabled = true;
                    freqOffset.Value = freqOffsetRf.Value;
                    freqOffsetRf.Value = 0.0;
                }

                // Limits and default move into the offset domain. For example, clip limits of 10
                // MHz to 26.5 GHz with a 1 GHz offset become 1.01 GHz to 27.5 GHz.
                clipMax += freqOffset.Value;
                clipMin += freqOffset.Value;
                defaultCF += freqOffset.Value;
            }

            // True only when the input is RF and RF input port 2 is selected. Each availability
            // flag below is ANDed with it, so none of them can be true otherwise.
            bool isRfInput = inputPort.Value.Equals(BriroDor.Types.SignalInput.Rf) &&
                             rfInputPort.Value.Equals(BriroDor.Types.RfInputPort.RfInput2);

            bool ravAvail = (bool)pdb["RFInput2_75ohm_Available"] && isRfInput;
            bool presellAvail = (bool)pdb["RF Preselector Avail"] && isRfInput;
            bool rfIn2mmWaveAvail = (bool)pdb["RFInput2mmWaveAvailable"] && isRfInput;

            if (isRfInput)
            {
                // The first available option wins, in this order. Each default already includes
                // the offset and replaces the one computed above.
                if (ravAvail)
                {
                    defaultCF = (double)pdb["RF2_75ohm_CFDefault"] + freqOffset.Value;
                }
                else if (presellAvail)
                {
                    defaultCF = (double)pdb["RFPreselPort2CFDef"] + freqOffset.Value;
                }
                else if (rfIn2mmWaveAvail)
                {
                    defaultCF = (double)pdb["RF2InputmmWaveCFDefault"] + freqOffset.Value;
                }
                else
                {
                    // When no option matches, an exception is published rather than thrown, and
                    // defaultCF keeps the offset-shifted platform default.
                    MessageLogger.Instance.PublishException(
                        new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                // A UI center frequency above the shifted maximum is set to half that maximum
                // before the new limits are applied below.
                if (cfUi.Value > clipMax)
                {
                    cfUi.Value = clipMax / 2;
                }
            }

            // The EXM default is the midpoint of the hardware limits, so 1 GHz and 3 GHz give 2
            // GHz. A nonzero offset is parked in Frequency Offset RF and Frequency Offset is
            // zeroed; the RF branch above reverses this on return to RF input.
            if (inputPort.Value.Equals(BriroDor.Types.SignalInput.Exm))
            {
                // When the CF input port is EXM the input freq limits come from the spurious
                // and there should be no freq offset.
                var minMaxMinHwValue = (double)adb["ExmCfHwMin"];
                var minMaxMaxHwValue = (double)adb["ExmCfHwMax"];
                defaultCF = (minMaxMinHwValue + minMaxMaxHwValue) / 2.0;
                if (freqOffset.Value != 0.0)
                {
                    freqOffsetRf.Value = freqOffset.Value;
                }
                freqOffset.Value = 0.0;
            }

            // Start values may run from clipMin up to c_MinSpan below clipMax, and stop values
            // from half a c_MinSpan above clipMin up to clipMax. The CF arrays and the UI arrays
            // get identical bounds.
            double minStart = clipMin;
            double minStop = clipMax - SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            // pick the stop freq to be large enough to allow the Stop >= Start check to pass AND 
            // large enough to accomodate both the stop and frequency offsets
            double maxStart = clipMin + (SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2.0);
            double maxStop = clipMax;

            FreqAdjUtilities.SafeSetMinMaxValue(startFreqCf, minStart, minStop);
            FreqAdjUtilities.SafeSetMinMaxValue(stopFreqCf, maxStart, maxStop);
            FreqAdjUtilities.SafeSetMinMaxValue(startFreqUi, minStart, minStop);
            FreqAdjUtilities.SafeSetMinMaxValue(stopFreqUi, maxStart, maxStop);

            // Range centers stay half a c_MinSpan inside the clip limits on both sides, while
            // spans may reach the full clip width, clipMax - clipMin.
            FreqAdjUtilities.SafeSetMinMaxValue(centerFreqUi,
                clipMin + (SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2.0),
                clipMax - (SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2.0));
            FreqAdjUtilities.SafeSetMinMaxValue(centerFreq2Ui,
                clipMin + (SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2.0),
                clipMax - (SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2.0));
            FreqAdjUtilities.SafeSetMinMaxValue(freqSpan,
                SpuriousEmissionRangeParamStateFactory.c_RangeSpanMin, clipMax - clipMin);

            // Derived values come from the CF start/stop arrays. For example, start 1 GHz, stop 2
            // GHz and offset 100 MHz give center 1.5 GHz, span 1 GHz, UI start 1.1 GHz, UI stop
            // 2.1 GHz and second center 1.6 GHz. On EXM input the offset is already 0 here, so the
            // UI and CF values match.
            for (int rangeNum = 0; rangeNum < startFreqCf.Size; rangeNum++)
            {
                centerFreqUi[rangeNum].Value = (startFreqCf[rangeNum].Value + stopFreqCf[rangeNum].Value) / 2.0;
                freqSpan[rangeNum].Value = stopFreqCf[rangeNum].Value - startFreqCf[rangeNum].Value;

                startFreqUi[rangeNum].Value = startFreqCf[rangeNum].Value + freqOffset.Value;
                stopFreqUi[rangeNum].Value = stopFreqCf[rangeNum].Value + freqOffset.Value;
                centerFreq2Ui[rangeNum].Value = centerFreqUi[rangeNum].Value + freqOffset.Value;
            }

            // clip min and max value for Center Freq
            clipMax -= 5.0;
            // The center frequency keeps 5.0 inside each clip edge, so shifted limits of 1.01 GHz
            // to 27.5 GHz allow 1.01 GHz + 5.0 up to 27.5 GHz - 5.0.
            clipMin += 5.0;

            cfUi.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(cfUi, clipMin, clipMax);
            cfUi.DefaultValue = defaultCF;

            // do not set default and restore these two for 'non Get/Set key'
            // to avoid making the bar thick
            cf.DefaultValue = (defaultCF - freqOffset.Value);
            // Center Frequency holds the offset-free value, so UI 1.1 GHz with a 100 MHz offset
            // gives 1.0 GHz; its default likewise drops the offset from defaultCF.
            cf.Value = cfUi.Value - freqOffset.Value;
        }
    }
}
