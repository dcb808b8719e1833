/*
 * Recomputes the center frequency, span and integration bandwidth limits, defaults and values for
 * channel power whenever the base class reports new current center-frequency clip limits.
 * Parameters and platform tables come from the shared data dictionary. On RF input the limits and
 * default are shifted by the frequency offset, and on RF port 2 a port-specific default is chosen
 * and span and CF are pulled inside the limit. The limits are then narrowed by 5 on each side and
 * applied to the UI center frequency. The result is copied, without the offset, into "Center
 * Frequency", and span and Integ BW are capped.
 */
namespace BriroDor.Measurements.ChannelPower
{
    using System.Collections;
    using BriroDor.InstInterfaces;
    using BriroDor.SystemInternal;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// This class implements minimum allowed current center frequency settings when certain measurements are on.
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the CurrentCFMinMaxDepInfo class
        /// </summary>
        /// <param name="dic">data dictionary.</param>
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// This is called when clipMinHz and clipMaxHz  are  changed
        /// </summary>
        /// <param name="clipMin">the min value of current CF</param>
        /// <param name="clipMax">the max value of current CF</param>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter currentCF = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter centerFreqM1 = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter spanParam = _dic.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter freqofsetParam = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter freqOffsetParamRF = _dic.SafeGet<IFrequencyParameter>("Frequency Offset RF");
            IEnumParameter baseBandParam = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter RFInputPortParam = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable platformDataBase = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double defaultCurrentCF = (double)platformDataBase["CFDefault"];
            double spanMaxInputCF = (double)platformDataBase["SpanMax"];

            if (baseBandParam.Value.Equals(SignalInput.RF))
            {
                // An offset held in the RF offset parameter is moved into the active offset and
                // cleared, so it is counted only once.
                if (freqOffsetParamRF.Value != 0.0)
                {
                    freqofsetParam.Enabled = true;
                    freqofsetParam.Value = freqOffsetParamRF.Value;
                    freqOffsetParamRF.Value = 0.0;
                }

                // The limits are expressed with the offset included; for example, a clipMax of
                // 3.6e9 with a 1e6 offset becomes 3.601e9.
                clipMax = clipMax + freqofsetParam.Value;
                clipMin = clipMin + freqofsetParam.Value;

                // Apply the frequency offset to the default CF as well.
                defaultCurrentCF = defaultCurrentCF + freqofsetParam.Value;
            }

            bool isRfInput = baseBandParam.Value.Equals(SignalInput.RF) && RFInputPortParam.Value.Equals(RfInputPort.RF2);
            bool isRFInput2_75ohmAvailable = ((bool)platformDataBase["RFInput2_75ohm_Available"]) && isRfInput;
            bool isRFPreselctorAvailable = ((bool)platformDataBase["RF Preselector Avail"]) && isRfInput;
            bool isRFInput2mmWavelAvailable = ((bool)platformDataBase["RFInput2mmWaveAvailable"]) && isRfInput;
            if (isRfInput)
            {
                // The order of these checks sets precedence: the 75 ohm default first, then the
                // preselector, then mm-wave. If none applies, an exception is published and the
                // offset-shifted CFDefault stays in use.
                if (isRFInput2_75ohmAvailable)
                {
                    defaultCurrentCF = (double)platformDataBase["RF2_75ohm_CFDefault"] + freqofsetParam.Value;
                }
                else if (isRFPreselctorAvailable)
                {
                    defaultCurrentCF = (double)platformDataBase["RFPreselPort2CFDef"] + freqofsetParam.Value;
                }
                else if (isRFInput2mmWavelAvailable)
                {
                    defaultCurrentCF = (double)platformDataBase["RF2InputmmWaveCFDefault"] + freqofsetParam.Value;
                }
                else
                {
                    MessageLogger.Instance.PublishException(
                        new System.InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));                   
                }

                // This strips the offset back off, so the maximum span on port 2 equals the raw
                // upper clip limit.
                spanMaxInputCF = clipMax - freqofsetParam.Value;

                if (spanParam.Value > spanMaxInputCF)
                {
                    spanParam.Value = spanMaxInputCF;
                }

                // This keeps the upper edge CF + span/2 within clipMax; with clipMax 3e9 and span
                // 1e9, CF is held at or below 2.5e9.
                if (currentCF.Value > clipMax - spanParam.Value / 2.0)
                {
                    currentCF.Value = clipMax - spanParam.Value / 2.0;
                }
            }

            // The CF default becomes the midpoint of the hardware range and the maximum span its
            // width. A nonzero offset is parked in the RF offset parameter and the active offset
            // is zeroed.
            if (baseBandParam.Value.Equals(SignalInput.External3RFIn))
            {
                double clipHWMin = (double)ActiveDB["ExmCfHwMin"];
                double clipHWMax = (double)ActiveDB["ExmCfHwMax"];

                defaultCurrentCF = (clipHWMin + clipHWMax) / 2.0;
                spanMaxInputCF = clipHWMax - clipHWMin;
                if (freqofsetParam.Value != 0.0)
                {
                    freqOffsetParamRF.Value = freqofsetParam.Value;
                }

                freqofsetParam.Value = 0.0;
            }

            // limit base band measurements to leave space for DC BLocks
            clipMax = clipMax - 5;
            clipMin = clipMin + 5;

            // Refresh runs before the comparison so the current value is read, and the comparison
            // runs before SafeSetMinMaxValue so it records whether CF was above the new maximum
            // before any clamping.
            currentCF.Refresh();
            bool AveValueIsGreater = currentCF.Value > clipMax;
            FreqAdjUtilities.SafeSetMinMaxValue(currentCF, clipMin, clipMax);

            // On RF input outside port 2 with CF over the maximum, CF is lowered so its upper edge
            // minus the offset fits in spanMaxInputCF. If that does not apply and CF is pinned at
            // its maximum with the edge still beyond it, span falls back to its minimum.
            if (baseBandParam.Value.Equals(SignalInput.RF) && !RFInputPortParam.Value.Equals(RfInputPort.RF2) && AveValueIsGreater)
            {
                if (spanParam.Value <= spanMaxInputCF && currentCF.Value > (spanMaxInputCF - (spanParam.Value / 2.0) + freqofsetParam.Value))
                {
                    currentCF.Value = spanMaxInputCF - (spanParam.Value / 2.0) + freqofsetParam.Value;
                }
                else if (currentCF.Value == currentCF.MaxValue && 
                    (currentCF.Value - freqofsetParam.Value + (spanParam.Value / 2.0)) > currentCF.MaxValue)
                {
                    spanParam.Value = spanParam.MinValue; // we should reset Span
                }
            }

            currentCF.DefaultValue = defaultCurrentCF;
            centerFreqM1.DefaultValue = defaultCurrentCF - freqofsetParam.Value;
            // "Center Frequency" holds the value without the offset; a UI CF of 1.001e9 with a 1e6
            // offset gives 1e9.
            centerFreqM1.Value = currentCF.Value - freqofsetParam.Value;

            // min of 100 hz for CHP.
            FreqAdjUtilities.SafeSetMinMaxValue(spanParam, 100, spanMaxInputCF);
            // Integ BW gets the same ceiling as span.
            IFrequencyParameter integBWParameter = _dic.SafeGet<IFrequencyParameter>("Integ BW");
            FreqAdjUtilities.SafeSetMaxValue(integBWParameter, spanMaxInputCF);
        }
    }
}
