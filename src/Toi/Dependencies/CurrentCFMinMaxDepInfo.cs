/*
 * Recomputes the centre frequency limits, the defaults and the dependent span and tone ranges
 * whenever the base class reports new min and max limits for the current input. The platform
 * database supplies the defaults and absolute maximum, and the data dictionary supplies the
 * parameters. For RF input, the clip range and default are shifted by the frequency offset, and
 * the default is chosen per RF port. The UI centre frequency is then clamped and copied to the
 * hardware centre frequency with the offset removed. Span and tone limits, and the hardware tone
 * values, are derived last from the final clip range.
 */
using System;
using System.Collections;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Toi.Dependencies
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic) :
         base(dic) { }

        /// <summary>
        /// Sets CF values min and max as well as DefaultCF.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter ui = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IEnumParameter input = _dic.SafeGet<IEnumParameter>("Input Port");
            Hashtable phh = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase adb = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double def = (double)phh["CFDefault"];
            double max = (double)phh["FreqMax"];
            double btFreqOffset = 0;
            IFrequencyParameter offset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IEnumParameter selectedRFInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");

            // The lower limit is raised to at least 10, so a reported minimum of 0 becomes 10
            // before any offset is added.
            clipMin = Math.Max(10, clipMin);
            btFreqOffset = offset.Value;
            def = (double)phh["CFDefault"];
            max = (double)phh["FreqMax"];

            // On RF input, limits and default move by the offset, so the UI works in
            // offset-shifted frequencies. For example, a clipMax of 26.5e9 with a 1e6 offset
            // becomes 26.501e9.
            if (input.Value.Equals(SignalInput.RFInput))
            {
                 clipMin += btFreqOffset;
                 clipMax += btFreqOffset;
                 def += btFreqOffset;
            }

            // Each of the three availability flags below is true only when RF port 2 is selected
            // and the platform reports that hardware.
            var is_RF_port_selected = input.Value.Equals(SignalInput.RFInput) && selectedRFInputPort.Value.Equals(RfInputPort.Rf2);
            var is_RF2_75ohms_available = (bool)phh["RFInput2_75ohm_Available"] && is_RF_port_selected;
            var is_RFPreselector_available = (bool)phh["RF Preselector Avail"] && is_RF_port_selected;
            var is_RF2_mmWave_available = (bool)phh["RFInput2mmWaveAvailable"] && is_RF_port_selected;

            // The port 2 default is picked in priority order: 75 ohm first, then preselector, then
            // mmWave. If none is present, an exception is published and def keeps the
            // offset-shifted platform default.
            if (is_RF_port_selected)
            {
                if (is_RF2_75ohms_available)
                {
                    def = (double)phh["RF2_75ohm_CFDefault"] + btFreqOffset;
                }
                else if (is_RFPreselector_available)
                {
                    def = (double)phh["RFPreselPort2CFDef"] + btFreqOffset;
                }
                else if (is_RF2_mmWave_available)
                {
                    def = (double)phh["RF2InputmmWaveCFDefault"] + btFreqOffset;
                }
                else
                {
                    MessageLogger.Instance.PublishException(new InvalidOperationException(
                        "The selected RF Input Port is not valid. Could not set center frequency."));
                }             
                // On port 2, a UI value above the new maximum is moved to half of clipMax. For
                // example, with clipMax 20e9 it becomes 10e9.
                if (ui.Value > clipMax)
                {
                    ui.Value = clipMax / 2;
                }
            }

            // For EXM input, the default is the midpoint of the EXM hardware range, with no offset
            // added. The RF centre frequency's limits and value are shifted down by the offset,
            // and then the offset is cleared. For example, RF CF 1e9 with a 1e8 offset becomes
            // 9e8, and the offset becomes 0.
            if (input.Value.Equals(SignalInput.EXM))
            {
                double midVal = ((double)adb["ExmCfHwMin"] + (double)adb["ExmCfHwMax"]) / 2;
                def = midVal;
                var rfFreqParam = ui.GetFreqParm(SignalInput.RFInput);
                var rfCfCurrentValue = rfFreqParam.Value;
                FreqAdjUtilities.SafeSetMinMaxValue(rfFreqParam, rfFreqParam.MinValue - btFreqOffset, rfFreqParam.MaxValue - btFreqOffset);
                rfFreqParam.Value = rfCfCurrentValue - btFreqOffset;
                offset.Value = 0.0;
            }

            ui.Refresh();

            // This is captured before the new limits are applied, because applying them can change
            // ui.Value and would hide whether the CF was above the new maximum.
            var v = (ui.Value > clipMax ? true : false);
            FreqAdjUtilities.SafeSetMinMaxValue(ui, clipMin, clipMax);
            // Only for RF input on a port other than 2, and only when the CF was above the new
            // maximum. If the span fits, the CF is capped so that its upper span edge lands on max
            // plus the offset. For example, with max 26.5e9, span 1e9 and offset 0, the cap is
            // 26e9. Otherwise, if the CF sits at its limit and its upper edge overshoots, the span
            // drops to 10.
            if (input.Value.Equals(SignalInput.RFInput) && !selectedRFInputPort.Value.Equals(RfInputPort.Rf2) && v)
            {
                if (span.Value <= max && ui.Value > max - span.Value / 2 + offset.Value)
                {
                    ui.Value = max - span.Value / 2 + offset.Value;
                }
                else if (ui.Value == ui.MaxValue && (ui.Value - offset.Value + span.Value / 2) > ui.MaxValue)
                {
                    span.Value = 10.0;
                }
            }
            
            // The UI default includes the offset, while the hardware CF default and value remove
            // it. For example, def 1.1e9 with offset 1e8 gives a hardware default of 1e9.
            ui.DefaultValue = def;
            cf.DefaultValue = (def - offset.Value);
            cf.Value = ui.Value - offset.Value;
            // The span may cover the whole clip range plus 10. For example, a clip range of 10 to
            // 26.5e9 gives a maximum span of 26.5e9.
            FreqAdjUtilities.SafeSetMinMaxValue(span, 10, clipMax - clipMin + 10);

            //tone cf range depends on span and cf
            IFrequencyParameter up = _dic.SafeGet<IFrequencyParameter>("Upper Tone");
            IFrequencyParameter lo = _dic.SafeGet<IFrequencyParameter>("Lower Tone");

            // The lower tone stops 1000 below clipMax and the upper tone starts 1 above clipMin,
            // so a valid lower-below-upper pair always fits in the range.
            FreqAdjUtilities.SafeSetMinMaxValue(lo, clipMin, clipMax - 1000);
            FreqAdjUtilities.SafeSetMinMaxValue(up, (clipMin + 1), clipMax);

            IFrequencyParameter upHw = _dic.SafeGet<IFrequencyParameter>("Upper Tone HW");
            IFrequencyParameter loHw = _dic.SafeGet<IFrequencyParameter>("Lower Tone HW");
            // The hardware tones are kept equal to the user tones minus the frequency offset.
            upHw.Value = up.Value - offset.Value;
            loHw.Value = lo.Value - offset.Value;
        }
    }
}
