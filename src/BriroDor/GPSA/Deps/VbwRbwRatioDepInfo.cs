/*
 * Sets the video-to-resolution bandwidth ratio whenever its inputs change, and picks a display
 * precision for it. When the ratio mode flag is true, Adjust derives the ratio from the traces
 * that are updating with trace math off: it reads the detector that DetectorRule picks from them,
 * then checks the EMC standard, zero span and max/min hold trace types. Source tracking instead
 * forces the ratio to 1.0. A wide bandwidth change first swaps the ratio with a stored copy,
 * whatever the mode. Every path ends in AdjustStringFormat, so the format always matches the new
 * value.
 */
using System;
using Common.DR;
using BriroDor.GPSA.Deps;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    public class VbwRbwRatioDepInfo : DataObjDepInfo
    {
        // Data items
        private IBooleanParameter _vbwRbwMode;
        private IEnumParameterArray _traceTypes;   // Data item 0
        private IEnumParameterArray _detType;   // Data item 1
        private IEnumParameterArray _traceMath;   // Data item 2
        private IBooleanParameterArray _traceUpdate;// Data item 3
        /// <summary>
        /// Per-trace flag that is true only when the trace is updating and its trace math is OFF;
        /// Adjust rebuilds it, and IsTraceModeMaxHorMinH reads the result.
        /// </summary>
        private bool[] _traceUpdateNoMath;
        /// <summary>
        /// Scratch array of the detector for each trace, refilled on each automatic pass before it
        /// is passed to DetectorRule.
        /// </summary>
        private Detector[] _detArray;
        private IDoubleParameter _vbwRbwRatio;
        private IBooleanParameter _zeroSpan;
        private IEnumParameter _emcStd;
        private IBooleanParameter _escTrackingEnabled;
        /// <summary>
        /// Holds the other ratio for the wide bandwidth swap in Adjust; it is fetched with
        /// SafeGetIfExists rather than SafeGet.
        /// </summary>
        private IDoubleParameter _rbwVbwRatioSaved;

        /// <summary>
        /// Types handed to the base constructor together with the ratio parameter and the data
        /// dictionary.
        /// </summary>
        private static Type[] _sups = new Type[] {typeof(DetectorDepInfo),
                                                      typeof(VbwRbwRatioModeDepInfo),
                                                      typeof(TraceTypeDepInfo),
                                                      typeof(TraceUpdateDepInfo),
                                                      typeof(TraceMathTypeDepInfo),
                                                      typeof(SpanDepInfo),
                                                      typeof(EmcStandardDepInfo),
                                                      typeof(BriroDor.Measurements.EscTrackingEnabledDepInfo),
                                                      typeof(DetectorOrderingShimDepInfo)};

        public VbwRbwRatioDepInfo(IDataDictionary info)
            : base(info["Video Bandwidth Resolution Bandwidth Ratio"], info, _sups)
        {
            // The base constructor stores the "Video Bandwidth Resolution Bandwidth Ratio" entry
            // in _externalObj; this is the same object typed as a double parameter.
            _vbwRbwRatio = (IDoubleParameter)_externalObj;
            _vbwRbwMode = info.SafeGet<IBooleanParameter>("VbwRbwRatioMode");
            _traceTypes = info.SafeGet<IEnumParameterArray>("Trace Type");
            _detType = info.SafeGet<IEnumParameterArray>("Detector");
            _traceUpdate = info.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceMath = info.SafeGet<IEnumParameterArray>("TraceMathType");
            _zeroSpan = info.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
            // Both scratch arrays take their length from the trace type array, so each trace index
            // maps to one slot.
            _traceUpdateNoMath = new bool[_traceTypes.Size];
            _detArray = new Detector[_traceTypes.Size];
            _escTrackingEnabled = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _rbwVbwRatioSaved = _data.SafeGetIfExists<IDoubleParameter>("RbwVbwRatioSavedWbw");
        }

        public override void FirstChange()
        {
            // The first change clears the mode flag, so later Adjust passes leave the ratio at
            // whatever value it now holds and only reformat it.
            _vbwRbwMode.Value = false;
            AdjustStringFormat();
        }

        public override void Adjust()
        {
            // VBW Resets when WBW on or off, fix in real-time
            if (WideBandwidthDepInfo.HasWideBandwidthChanged(this.Instigator, _data))
            {
                // Swaps the current and stored ratios: with current 3.0 and stored 1.0, the result
                // is current 1.0 and stored 3.0, so toggling wide bandwidth again restores 3.0.
                double newRbwVbwRatio = _rbwVbwRatioSaved.Value;
                _rbwVbwRatioSaved.Value = _vbwRbwRatio.Value;
                _vbwRbwRatio.Value = newRbwVbwRatio;
            }

            // When the mode flag is false, the value is left untouched and only its format is
            // refreshed at the end.
            if (_vbwRbwMode.Value.Equals(true))
            {
                // Added check for source tracking
                if (_escTrackingEnabled.Value.Equals(true))
                {
                    // Source tracking wins over every detector rule and returns early, so the
                    // trace scan below is skipped.
                    _externalObj.Value = 1.0;
                    AdjustStringFormat();
                    return;
                }
                bool atLeastOneTraceSet = false;
                for (int index = 0; index < _traceTypes.Size; index++)
                {
                    // A trace counts only if it is updating and its trace math is OFF;
                    // atLeastOneTraceSet becomes true once any trace qualifies.
                    _traceUpdateNoMath[index] = _traceUpdate[index].Value;
                    if (((TraceMathMode)_traceMath[index].Value) != TraceMathMode.OFF)
                    {
                        _traceUpdateNoMath[index] = false;
                    }
                    atLeastOneTraceSet |= _traceUpdateNoMath[index];
                }
                if (atLeastOneTraceSet)
                {
                    // _detArray was sized from _traceTypes.Size, so this loop relies on _detType
                    // having no more entries than that.
                    for (int index = 0; index < _detType.Size; index++)
                    {
                        _detArray[index] = (Detector)(_detType[index].Value);
                    }
                    // The chosen detector drives the checks below; they are tested in order and
                    // the first match sets the ratio.
                    Detector lowNumDet = DetectorRule.LowestNumberedDetector(_traceUpdateNoMath, _detArray);
                    // Example: average log with any EMC standard other than OFF gives 10.0, but
                    // average log with the EMC standard OFF falls through to the max/min hold
                    // check and otherwise to 1.0.
                    if (lowNumDet == Detector.AV_LOG && ((EmcStandard)_emcStd.Value != EmcStandard.OFF))
                    {
                        _externalObj.Value = 10.0;
                    }
                    else if (lowNumDet == Detector.NEG_PEAK)
                    {
                        _externalObj.Value = 1.0;
                    }
                    else if (lowNumDet == Detector.NONE)
                    {
                        _externalObj.Value = 1.0;
                    }
                    else if (lowNumDet == Detector.PLUS_POS_PEAK && !_zeroSpan.Value)
                    {
                        // Positive peak gives 0.1 when span is non-zero and 10.0 in zero span.
                        _externalObj.Value = 0.1;
                    }
                    else if (lowNumDet == Detector.PLUS_POS_PEAK && _zeroSpan.Value)
                    {
                        _externalObj.Value = 10.0;
                    }
                    else if (lowNumDet == Detector.RMS || lowNumDet == Detector.VOLTAGE_AV || lowNumDet == Detector.SAMPLE)
                    {
                        _externalObj.Value = 10.0;
                    }
                    else if (IsTraceModeMaxHorMinH())
                    {
                        _externalObj.Value = 10.0;
                    }
                    else
                    {
                        _externalObj.Value = 1.0;
                    }
                }
                else
                {
                    // No trace is updating with math off, so the ratio falls back to 1.0.
                    _externalObj.Value = 1.0;
                }
            }
            // Reformats in both modes, since the ratio may have changed through the swap even when
            // the mode is off.
            AdjustStringFormat();
        }

        private bool IsTraceModeMaxHorMinH()
        {
            bool retVal = false;
            // Scans the first six trace entries; because `|` binds tighter than `&&`, a match
            // needs the trace to count and its type to be either max hold or min hold.
            for (int index = 0; index < 6; index++)
            {
                if ((_traceUpdateNoMath[index]) &&
                        ((TraceType)_traceTypes[index].Value == TraceType.MAX_HOLD) |
                        ((TraceType)_traceTypes[index].Value == TraceType.MIN_HOLD))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        private bool IsAveragingOn()
        {
            bool retVal = false;
            for (int index = 0; index < 6; index++)
            {
                if (_traceUpdateNoMath[index])
                {
                    retVal = true;
                }
            }
            if (!retVal)
            {
                return false;
            }

            bool atLeastOneTraceNonWrite = false;
            for (int index = 0; index < 6; index++)
            {
                if ((_traceUpdateNoMath[index]) &&
                        ((TraceType)_traceTypes[index].Value != TraceType.WRITE))
                {
                    atLeastOneTraceNonWrite = true;
                }
            }
            if (retVal && !atLeastOneTraceNonWrite)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Picks the number of decimal places from the magnitude, so small ratios still show a
        /// significant digit: 10.0 shows as F1, 0.05 as F2, 0.005 as F3.
        /// </summary>
        private void AdjustStringFormat()
        {
            if ((double)_externalObj.Value > 0.1)
            {
                _externalObj.FormatString = "{0:F1}";
            }
            else if ((double)_externalObj.Value < 0.1 && (double)_externalObj.Value >= 0.01)
            {
                _externalObj.FormatString = "{0:F2}";
            }
            else if ((double)_externalObj.Value < 0.01 && (double)_externalObj.Value >= 0.001)
            {
                _externalObj.FormatString = "{0:F3}";
            }
            else if ((double)_externalObj.Value < 0.001 && (double)_externalObj.Value >= 0.0001)
            {
                _externalObj.FormatString = "{0:F4}";
            }
            else if ((double)_externalObj.Value < 0.0001)
            {
                _externalObj.FormatString = "{0:F5}";
            }
        }
    }
}
