/*
 * Keeps the allowed ranges of the start, stop and center frequency parameters, both hardware and
 * UI, inside the clip limits held in the active database. Adjust runs LimitFreq, which reads those
 * limits and may swap in the external-mixing limits for mmWave input. On RF input 2 with a
 * preselector it also resets values on preset. Zero span lets start and stop use the full range;
 * otherwise the top of start and the bottom of stop are pulled in by the minimum non-zero span,
 * and the center range by half of it. UI ranges add the frequency offset to hardware limits, so
 * the hardware limits are set first.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps;

public class FreqMaxMinDepInfo : DependencyInfo
{
    private IBooleanParameter _zeroSpan;
    private IFrequencyParameter _startFreq;
    private IFrequencyParameter _startFreqUI;
    private IFrequencyParameter _cfUI;
    private IFrequencyParameter _freqOff;
    private IFrequencyParameter _stopFreq;
    private IFrequencyParameter _stopFreqUI;
    private System.Collections.Hashtable _pdb;
    private IDataDictionary _data;
    private IEnumParameter _inputPort;
    private IEnumParameter _RfInputPort;

    /// <summary>
    /// Required parameters are read with the indexer and cast, while the platform database and both
    /// port enums come through SafeGet. The whole dictionary is kept for the active-database lookup
    /// and the utility calls in LimitFreq.
    /// </summary>
    public FreqMaxMinDepInfo(IDataDictionary info) : base(_superiors)
    {
        _zeroSpan = (IBooleanParameter)info["ZeroSpanBoolean"];
        _startFreq = (IFrequencyParameter)info["Start Frequency"];
        _startFreqUI = (IFrequencyParameter)info["Start Frequency UI"];
        _cfUI = (IFrequencyParameter)info["Center Frequency UI"];
        _stopFreq = (IFrequencyParameter)info["Stop Frequency"];
        _stopFreqUI = (IFrequencyParameter)info["Stop Frequency UI"];
        _freqOff = (IFrequencyParameter)info["Frequency Offset"];
        _pdb = info.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        _inputPort = info.SafeGet<IEnumParameter>("Input Port");
        _RfInputPort = info.SafeGet<IEnumParameter>("RF Input Port");
        _data = info;

    }

    public override void Adjust()
    {
        LimitFreq();
    }

    /// <summary>
    /// Passed to the base constructor. A static field initializer runs before any instance
    /// constructor, so the array is filled when base(_superiors) reads it.
    /// </summary>
    static Type[] _superiors = {
        typeof(ZeroSpanDepInfo),
        typeof(PresetEventDepInfo),
        typeof(ExtMixFreqLimitDepInfo),
        typeof(InputPortDepInfo)
    };

    internal void LimitFreq()
    {
        double LimitMaxValue;
        double LimitMinValue;

        // get values that depend upon the calibration boundaries
        var db = _data.SafeGet<ActiveDatabase>("ActiveDB");
        LimitMaxValue = (double)db["CurrentCfHwClipMax"];
        LimitMinValue = (double)db["CurrentCfHwClipMin"];

        var rfinput2 = _RfInputPort.Value.Equals(RfInputPort.Input2);
        var prsl = (bool)_pdb["RF Preselector Avail"];
        var input1_75ohm = (bool)_pdb["RFInput2_75ohm_Available"];
        var wg = (bool)_pdb["RFInput2mmWaveAvailable"];
        if (rfinput2)
        {
            if (prsl)
            {
                // Start and stop values return to their defaults only when the change came from a
                // preset. The center UI default below is written on every pass with input 2 and a
                // preselector.
                if (_dependencyResolver.Instigator is PresetEventDepInfo) // preset...
                {
                    _startFreq.Value = _startFreq.DefaultValue;
                    _stopFreq.Value = _stopFreq.DefaultValue;
                    _startFreqUI.Value = _startFreqUI.DefaultValue;
                    _stopFreqUI.Value = _stopFreqUI.DefaultValue;
                }
                _cfUI.Value = (double)_pdb["RFPreselPort2CFDef"];
            }
            else if (!input1_75ohm && !wg)
            {
                // Reached only when input 2 is selected and the preselector, 75 ohm and mmWave
                // flags from the platform database are all false.
                AssertUtil.DebugAssert("FreqDepInfo() Could not determine the RF-Input2 port selected.");
            }
        }
        // Runs after the RF input 2 block and before any range is set, so every range below uses
        // the external-mixing limits.
        if (_inputPort.Value.Equals(SignalInput.mmWave))
        {
            LimitMaxValue = (double)db["ExmCfHwClipMax"];
            LimitMinValue = (double)db["ExmCfHwClipMin"];
        }

        double nonZeroSpanMin;
        if (_zeroSpan.Value)
        {
            FreqAdjUtilities.SafeSetMinMaxValue(_startFreq, LimitMinValue, LimitMaxValue);
            FreqAdjUtilities.SafeSetMinMaxValue(_stopFreq, LimitMinValue, LimitMaxValue);
            // With an offset of zero or above, the per-port center UI limits shift up by the
            // offset, while UI start and stop keep the hardware minimum and add the offset only to
            // the maximum. With limits 10 and 3e9 and offset 1e6, center UI runs from 1,000,010 to
            // 3,001,000,000 and start UI from 10 to 3,001,000,000.
            if (_freqOff.Value >= 0)
            {
                ((InputFreqSetParameter)_cfUI).GetFreqParm(_inputPort.Value).MaxValue = LimitMaxValue + _freqOff.Value;
                ((InputFreqSetParameter)_cfUI).GetFreqParm(_inputPort.Value).MinValue = LimitMinValue + _freqOff.Value;
                // Reads the start and stop limits set just above, so it must come after them.
                FreqAdjUtilities.SafeSetMinMaxValue(_startFreqUI, _startFreq.MinValue, _startFreq.MaxValue + _freqOff.Value);
                FreqAdjUtilities.SafeSetMinMaxValue(_stopFreqUI, _stopFreq.MinValue, _stopFreq.MaxValue + _freqOff.Value);
            }
            else if (_freqOff.Value < 0)
            {
                // With a negative offset, the center minimum comes from the database minimum
                // shifted by the offset. UI minimums drop by the offset and UI maximums equal the
                // hardware maximums.
                FreqAdjUtilities.OffsetMinValueFromDbMin(_cfUI, _pdb, _freqOff.Value, _data);
                FreqAdjUtilities.OffsetMaxValue(_cfUI, _data, 0);
                _startFreqUI.MinValue = _stopFreq.MinValue + _freqOff.Value;
                _stopFreqUI.MinValue = _stopFreq.MinValue + _freqOff.Value;
                _startFreqUI.MaxValue = _startFreq.MaxValue;
                _stopFreqUI.MaxValue = _stopFreq.MaxValue;
            }
        }
        else
        {
            // Example: limits 10 and 3e9 with a non-zero-span minimum of 10 give start 10 to
            // 2,999,999,990, stop 20 to 3e9 and a center pad of 5. The lowest start and the
            // highest stop each leave room for the minimum span.
            nonZeroSpanMin = DepInfoUtility.GetNonZeroSpanMin(_data);
            double cfPad = nonZeroSpanMin / 2;

            FreqAdjUtilities.SafeSetMinMaxValue(_startFreq, LimitMinValue, LimitMaxValue - nonZeroSpanMin);
            FreqAdjUtilities.SafeSetMinMaxValue(_stopFreq, LimitMinValue + nonZeroSpanMin, LimitMaxValue);
            // Center limits shift by the offset and then move inward by the pad. The minimum is
            // afterwards also passed through OffsetMinValueFromDbMin with the offset plus the pad.
            if (_freqOff.Value >= 0)
            {
                ((InputFreqSetParameter)_cfUI).GetFreqParm(_inputPort.Value).MaxValue = LimitMaxValue + _freqOff.Value - cfPad;
                ((InputFreqSetParameter)_cfUI).GetFreqParm(_inputPort.Value).MinValue = LimitMinValue + _freqOff.Value + cfPad;
                FreqAdjUtilities.SafeSetMinMaxValue(_startFreqUI, _startFreq.MinValue, _startFreq.MaxValue + _freqOff.Value);
                FreqAdjUtilities.SafeSetMinMaxValue(_stopFreqUI, _stopFreq.MinValue, _stopFreq.MaxValue + _freqOff.Value);
                FreqAdjUtilities.OffsetMinValueFromDbMin(_cfUI, _pdb, _freqOff.Value + cfPad, _data);
            }
            else if (_freqOff.Value < 0)
            {
                FreqAdjUtilities.OffsetMinValueFromDbMin(_cfUI, _pdb, _freqOff.Value + cfPad, _data);
                FreqAdjUtilities.OffsetMaxValueFromDbMax(_cfUI, _pdb, cfPad, _data);
                _stopFreqUI.MinValue = _stopFreq.MinValue + _freqOff.Value;
                _startFreqUI.MinValue = _startFreq.MinValue + _freqOff.Value;
                _startFreqUI.MaxValue = _startFreq.MaxValue;
                _stopFreqUI.MaxValue = _stopFreq.MaxValue;
            }
        }
    }
}
