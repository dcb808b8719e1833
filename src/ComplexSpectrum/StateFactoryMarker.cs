/*
 * Defines the complex-spectrum marker state: twelve-element parameter arrays for marker position,
 * value, mode, reference and band function, two single-value marker settings, two immediate
 * actions, and the step and knob providers the X and band values use. The constructor reads the
 * platform frequency limits and builds each array with element keys "0" to "11". It then registers
 * the all-off and zero-delta actions in the shared data dictionary and binds SCPI command strings
 * as its last step. Each provider keeps the data dictionary and looks up the selected marker,
 * trace type, span, sweep time or point count by key on every call, so steps follow the current
 * measurement settings. The display arrays copy their limits and formats from the matching base
 * arrays, so each base array must be filled before its display array.
 */
using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Every per-marker array below has Size 12, and its elements are keyed by their zero-based
    /// index as a string, while user-facing names and the selected-marker parameter count from 1.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryMarker : StateFactoryBase
    {
        /// <summary>
        /// Mode of each marker (Delta, Normal or Off), all Off at start; the zero-delta action
        /// reads and writes it through IsMarkerModeDelta and SetMarkerModeDelta.
        /// </summary>
        private IEnumParameterArray _MarkerMode;
        /// <summary>
        /// Trace each marker sits on; both X providers read it by key to choose between time-based
        /// and frequency-based steps.
        /// </summary>
        private IEnumParameterArray _MarkerTrace;
        private IBooleanParameterArray _MarkerState;
        /// <summary>
        /// One-based number of the marker each marker refers to, limited to 1 through 12.
        /// </summary>
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _IsRelativeTo;
        /// <summary>
        /// X value in frequency units, with a user-facing display name and knob and key step
        /// providers; the separate Abs array carries no display name or step providers.
        /// </summary>
        private ITimeFreqParameterArray _MarkerXValue;
        private ITimeFreqParameterArray _MarkerXValueAbs;
        private ITimeFreqParameterArray _MarkerXValueDisplay;
        /// <summary>
        /// X given as a point position rather than a frequency, stepped by 1 and shown as an
        /// integer.
        /// </summary>
        private IDoubleParameterArray _MarkerXPosition;
        private IDoubleParameterArray _MarkerXPositionAbs;
        private IDoubleParameterArray _MarkerXPositionDiff;
        private IDoubleParameterArray _MarkerYValue;
        private IDoubleParameterArray _MarkerIValue;
        private IDoubleParameterArray _MarkerQValue;
        private IDoubleParameterArray _MarkerYDisplayValue;
        /// <summary>
        /// Single, non-array action that clears markers; it is registered in the data dictionary as
        /// "AllOffAction" and bound to the AOFF command.
        /// </summary>
        private ImmediateAction _MarkerAllOff;
        private ImmediateAction _ZeroDelta;

        /// <summary>
        /// Band function per marker (Noise, Bpower, Bdensity or Off) with its span, left and right
        /// edges and result; each edge and span has a display twin copied from it.
        /// </summary>
        private IEnumParameterArray _MarkerFunctionType;
        private ITimeFreqParameterArray _MarkerFunctionBandWidth;
        private ITimeFreqParameterArray _MarkerFunctionBandWidthDisplay;
        private ITimeFreqParameterArray _MarkerFunctionBandLeft;
        private ITimeFreqParameterArray _MarkerFunctionBandLeftDisplay;
        private ITimeFreqParameterArray _MarkerFunctionBandRight;
        private ITimeFreqParameterArray _MarkerFunctionBandRightDisplay;
        private IDoubleParameterArray _MarkerFunctionResult;
        /// <summary>
        /// Phase per marker, seeded with Double.MaxValue rather than zero or NaN.
        /// </summary>
        private IDoubleParameterArray _MarkerPhase;

        /// <summary>
        /// One-based index of the current marker (1 to 12); the providers subtract 1 from it to
        /// index the per-marker arrays.
        /// </summary>
        private IIntParameter _SelectedMarker;
        private IBooleanParameter _MarkerCoupleState;
        private IBooleanParameter _MarkerConfigResolved;
        private BriroDor.Utils.ActiveIFDatabase _ActiveIFDB = null;

        /// <summary>
        /// Builds every parameter with its limits and defaults, wires the two actions into the data
        /// dictionary, and binds the SCPI commands last, so no command is bound to a field that is
        /// still null.
        /// </summary>
        public StateFactoryMarker(IDataDictionary data, ScpiExtender scpiExtender) : base("StateFactoryMarker")
        {
            _ActiveIFDB = data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");

            // Lookup limits
            double maxIBW = InfoBwUtils.GetAbsMaxInfoBW(data);
            // Platform frequency limits bound the band left and right edges below; they are read
            // once here, so each element keeps the limits in force when the factory is built.
            double maxFreq = InputFreqSetParameter.LookupPlatformAbsMaxFrequency(data);
            double minFreq = InputFreqSetParameter.LookupPlatformAbsMinFrequency(data);
            // The band span uses the platform maximum frequency as its upper limit and 0 as its
            // lower limit.
            double freqSpanMax = maxFreq; // no limits for the span of this app

            //----------------------------------X Axis Position description & formatting----------------------------
            _MarkerXValue = new TimeFreqParameterArray();
            // The loop below indexes elements 0 to 11, which matches this size.
            _MarkerXValue.Size = 12;
            _MarkerXValue.Key = "SPEC_MarkerXValue";
            _MarkerXValue.DefaultValue = 0.0;
            _MarkerXValue.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            // Element i gets key i.ToString() and display name "Marker i+1 X", so element 0 is
            // "Marker 1 X" and element 11 is "Marker 12 X".
            for (int i = 0; i < 12; i++)
            {
                _MarkerXValue[i].Key = i.ToString();
                _MarkerXValue[i].DisplayName = "Marker " + (i + 1) + " X";
                _MarkerXValue[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;

                _MarkerXValue[i].RpgTicksPerRevolution = _RpgRate;
                // Knob and key providers are separate objects per element, but all of them read
                // the same selected marker from the data dictionary, not the element index.
                _MarkerXValue[i].RpgProvider = new MarkerXRpgProvider(data);
                _MarkerXValue[i].StepProvider = new MarkerXStepProvider(data);

                // NanAllowed must be set before NaN is stored as the default and the current
                // value, so every marker starts with no numeric X.
                _MarkerXValue[i].NanAllowed = true;
                _MarkerXValue[i].DefaultValue = Double.NaN;
                _MarkerXValue[i].Value = Double.NaN;

                _MarkerXValue[i].FormatString = "{0:A15}Hz";
            }

            // Absolute X copy, bound below to a diagnostic command; it keeps the frequency unit,
            // knob rate and NaN start but has no display name, format or step providers.
            _MarkerXValueAbs = new TimeFreqParameterArray();
            _MarkerXValueAbs.Size = 12;
            _MarkerXValueAbs.Key = "SPEC_MarkerXValueAbs";
            _MarkerXValueAbs.DefaultValue = 0.0;
            _MarkerXValueAbs.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerXValueAbs[i].Key = i.ToString();

                _MarkerXValueAbs[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
                _MarkerXValueAbs[i].RpgTicksPerRevolution = _RpgRate;

                _MarkerXValueAbs[i].NanAllowed = true;
                _MarkerXValueAbs[i].DefaultValue = Double.NaN;
                _MarkerXValueAbs[i].Value = Double.NaN;
            }

            // The array-level default is copied from _MarkerXValue (0.0), while each element below
            // still gets NaN as its own default and value, as in the base array.
            _MarkerXValueDisplay = new TimeFreqParameterArray();
            _MarkerXValueDisplay.Size = 12;
            _MarkerXValueDisplay.Key = "SPEC_MarkerXValueDisplay";
            _MarkerXValueDisplay.DefaultValue = _MarkerXValue.DefaultValue;

            for (int i = 0; i < 12; i++)
            {
                _MarkerXValueDisplay[i].Key = i.ToString();
                _MarkerXValueDisplay[i].DisplayName = "Marker " + (i + 1) + " X";
                _MarkerXValueDisplay[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
                _MarkerXValueDisplay[i].RpgTicksPerRevolution = _RpgRate;
                _MarkerXValueDisplay[i].RpgProvider = new MarkerXRpgProvider(data);
                _MarkerXValueDisplay[i].StepProvider = new MarkerXStepProvider(data);

                _MarkerXValueDisplay[i].NanAllowed = true;
                _MarkerXValueDisplay[i].DefaultValue = Double.NaN;
                _MarkerXValueDisplay[i].Value = Double.NaN;

                _MarkerXValueDisplay[i].FormatString = "{0:A15}Hz";
            }
            //----------------------------------X Axis description and formatting----------------------------

            //----------------------------------X Axis Poistion Description and Formatting----------------------------
            _MarkerXPosition = new DoubleParameterArray();
            _MarkerXPosition.Key = "SPEC_MarkerXPosition"; // The API uses this
            _MarkerXPosition.Size = 12;
            _MarkerXPosition.DefaultValue = 0.0;
            _MarkerXPosition.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerXPosition[i].Key = i.ToString();

                _MarkerXPosition[i].NanAllowed = true;		// Mantis 12194 Add back the NAN for all markers so the SCPI query returns 9.91E+37 (NAN) during PT101
                _MarkerXPosition[i].DefaultValue = double.NaN;
                _MarkerXPosition[i].Value = double.NaN;
                _MarkerXPosition[i].FormatString = "{0:D}";
                // Each key step moves the position by exactly 1.0.
                _MarkerXPosition[i].StepProvider = new LinearSequenceProvider(1.0);
            }

            _MarkerXPositionAbs = new DoubleParameterArray();
            _MarkerXPositionAbs.Key = "SPEC_MarkerXPositionAbs"; // The API uses this
            _MarkerXPositionAbs.Size = 12;
            _MarkerXPositionAbs.DefaultValue = 0.0;
            _MarkerXPositionAbs.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerXPositionAbs[i].Key = i.ToString();
                _MarkerXPositionAbs[i].NanAllowed = true;
                _MarkerXPositionAbs[i].DefaultValue = double.NaN;
                _MarkerXPositionAbs[i].Value = double.NaN;
            }

            // Unlike the other X arrays, elements here do not allow NaN and start at 0.0.
            _MarkerXPositionDiff = new DoubleParameterArray();
            _MarkerXPositionDiff.Key = "SPEC_MarkerXPositionDiff";
            _MarkerXPositionDiff.Size = 12;
            _MarkerXPositionDiff.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerXPositionDiff[i].Key = i.ToString();
                // The chained assignment sets DefaultValue to 0.0 first and then copies that
                // result into Value.
                _MarkerXPositionDiff[i].Value = _MarkerXPositionDiff[i].DefaultValue = 0.0;
            }
            //----------------------------------Xaxis Position Description and Formatting----------------------------

            //----------------------------------Y Axis Description and Formatting----------------------------
            _MarkerYValue = new DoubleParameterArray();
            _MarkerYValue.Size = 12;
            _MarkerYValue.Key = "SPEC_MarkerYValue"; // The API uses this
            _MarkerYValue.DefaultValue = 0.0;
            _MarkerYValue.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerYValue[i].Key = i.ToString();
                _MarkerYValue[i].NanAllowed = true;
            }

            _MarkerIValue = new DoubleParameterArray();
            _MarkerIValue.Size = 12;
            _MarkerIValue.Key = "SPEC_MarkerIValue"; // The API uses this
            _MarkerIValue.DefaultValue = 0.0;
            _MarkerIValue.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerIValue[i].Key = i.ToString();
                _MarkerIValue[i].NanAllowed = true;
            }

            _MarkerQValue = new DoubleParameterArray();
            _MarkerQValue.Size = 12;
            _MarkerQValue.Key = "SPEC_MarkerQValue"; // The API uses this
            _MarkerQValue.DefaultValue = 0.0;
            _MarkerQValue.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerQValue[i].Key = i.ToString();
                _MarkerQValue[i].NanAllowed = true;
            }

            // Built as an amplitude array but held through the double-array interface like the
            // other Y values.
            _MarkerYDisplayValue = new AmplitudeParameterArray();
            _MarkerYDisplayValue.Size = 12;
            _MarkerYDisplayValue.Key = "SPEC_MarkerYDisplayValue"; // No API
            _MarkerYDisplayValue.DefaultValue = 0.0;
            _MarkerYDisplayValue.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerYDisplayValue[i].Key = i.ToString();
                _MarkerYDisplayValue[i].NanAllowed = true;
            }

            // Marker All Off SCPI command
            _MarkerAllOff = new ImmediateAction();
            _MarkerAllOff.CustomerVisible = true;
            _MarkerAllOff.DisabledErrorMessage = "";
            _MarkerAllOff.IsArray = false;
            // The lambda captures the data dictionary and runs DoMarkerAllOff only when the action
            // is invoked, not here.
            _MarkerAllOff.CallbackDelegate = new Action(() => MarkerImmediate.DoMarkerAllOff(data));
            data.Add("AllOffAction", _MarkerAllOff);

            // Marker Zero Delta action
            _ZeroDelta = new ImmediateAction();
            _ZeroDelta.CustomerVisible = true;
            _ZeroDelta.DisabledErrorMessage = "";
            _ZeroDelta.IsArray = false;

            // Create a keyMap to define the array object that will be used in the MarkerUtilities
            Dictionary <string, string> keyMap = new Dictionary<string,string>();
            keyMap.Add("SelectedMarker", "SPEC_SelectedMarker");
            keyMap.Add("MarkerRef", "SPEC_RelativeTo");
            keyMap.Add("MarkerMode", "SPEC_MarkerMode");
            keyMap.Add("MarkerX", "SPEC_MarkerXValue");

            // Create a delegate to determine if the marker being used is a delta marker. 
            MarkerUtilities.IsDeltaDelegate isMarkerModeDelta = new MarkerUtilities.IsDeltaDelegate(IsMarkerModeDelta);
            MarkerUtilities.SetDeltaDelegate setMarkerModeDelta = new MarkerUtilities.SetDeltaDelegate(SetMarkerModeDelta);

            // When invoked, the action calls ZeroDeltaMarker with the captured dictionary, keyMap
            // and both delegates.
            _ZeroDelta.CallbackDelegate = new Action(() => MarkerUtilities.ZeroDeltaMarker(data, keyMap, 
                isMarkerModeDelta, setMarkerModeDelta));
            data.Add("ZeroDeltaAction", _ZeroDelta);
            //----------------------------------Y Axis Description and Formatting----------------------------

            //----------------------------------Marker Mode Description and Formatting----------------------------
            EnumMemberInfoHashtable MarkerModeMembers = new EnumMemberInfoHashtable();
            // Only these three modes are offered, and each element below starts in Off.
            MarkerModeMembers.Add(EnumUtils.CreateEnumMemberInfo(eMarkerMode.Delta, true));
            MarkerModeMembers.Add(EnumUtils.CreateEnumMemberInfo(eMarkerMode.Normal, true));
            MarkerModeMembers.Add(EnumUtils.CreateEnumMemberInfo(eMarkerMode.Off, true));
            _MarkerMode = new EnumParameterArray<eMarkerMode>(MarkerModeMembers, true);
            _MarkerMode.Size = 12;
            _MarkerMode.Key = "SPEC_MarkerMode"; // The API uses this
            _MarkerMode.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerMode[i].Key = i.ToString();
                _MarkerMode[i].DefaultValue = eMarkerMode.Off;
                _MarkerMode[i].Value = eMarkerMode.Off;
            }

            _MarkerTrace = new EnumParameterArray();
            // The array is created from MarkerTraceType by the factory call, and the loop below
            // only assigns element keys.
            _MarkerTrace = EnumParameterArray<MarkerTraceType>.EasyCreateEnumParameterArray(MarkerTraceType.Spectrum, true);
            _MarkerTrace.Size = 12;
            _MarkerTrace.Key = "SPEC_MarkerTrace"; // The API uses this
            _MarkerTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerTrace[i].Key = i.ToString();
            }

            _RelativeTo = new IntParameterArray();
            _RelativeTo.Size = 12;
            _RelativeTo.Key = "SPEC_RelativeTo";
            // Limits are one-based marker numbers, so a reference of 0 or 13 is outside the range.
            _RelativeTo.MaximumValue = 12;
            _RelativeTo.MinimumValue = 1;
            _RelativeTo.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                // Each marker's default reference is the next marker, with the last one wrapping:
                // element 0 (marker 1) defaults to 2, element 10 (marker 11) to 12, and element 11
                // (marker 12) to 1.
                if (i == 11)
                {
                    _RelativeTo[i].DefaultValue = 1;
                    _RelativeTo[i].Value = 1;
                    _RelativeTo[i].StepProvider = new LinearSequenceProvider(1);
                }
                else
                {
                    _RelativeTo[i].DefaultValue = i + 2;
                    _RelativeTo[i].Value = i + 2;
                    _RelativeTo[i].StepProvider = new LinearSequenceProvider(1);
                }
                _RelativeTo[i].Key = i.ToString();
            }

            // Its key "SPEC_IsRelativeToMarker" differs from the field name, and lookups by key
            // must use this string.
            _IsRelativeTo = new BooleanParameterArray();
            _IsRelativeTo.Size = 12;
            _IsRelativeTo.Key = "SPEC_IsRelativeToMarker";
            _IsRelativeTo.DefaultValue = false;
            _IsRelativeTo.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _IsRelativeTo[i].Key = i.ToString();
            }

            // On/off flag per marker, all false at start.
            _MarkerState = new BooleanParameterArray();
            _MarkerState.Size = 12;
            _MarkerState.Key = "SPEC_MarkerState";
            _MarkerState.DefaultValue = false;
            _MarkerState.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerState[i].Key = i.ToString();
            }
            //----------------------------------Marker Mode and Couple Mode Description and Formatting---------------
            _MarkerCoupleState = new BooleanParameter();
            _MarkerCoupleState.Key = "SPEC_MarkerCoupleState";
            _MarkerCoupleState.DefaultValue = false;
            _MarkerCoupleState.Value = false;
            _MarkerCoupleState.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            //----------------------------------Marker Function Description and Formatting--------------------------
            EnumMemberInfoHashtable MarkerFunctionMembers = new EnumMemberInfoHashtable();
            MarkerFunctionMembers.Add(EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Noise, true));
            MarkerFunctionMembers.Add(EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Bpower, true));
            MarkerFunctionMembers.Add(EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Bdensity, true));
            MarkerFunctionMembers.Add(EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Off, true));
            _MarkerFunctionType = new EnumParameterArray<eBandFunctionType>(MarkerFunctionMembers, true);
            _MarkerFunctionType.Size = 12;
            _MarkerFunctionType.Key = "SPEC_MarkerFunctionType";
            _MarkerFunctionType.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionType[i].Key = i.ToString();
                _MarkerFunctionType[i].DefaultValue = eBandFunctionType.Off;
                _MarkerFunctionType[i].Value = _MarkerFunctionType[i].DefaultValue;
            }

            _MarkerFunctionBandWidth = new TimeFreqParameterArray();
            _MarkerFunctionBandWidth.Size = 12;
            _MarkerFunctionBandWidth.Key = "SPEC_MarkerFunctionBandWidth";
            _MarkerFunctionBandWidth.DefaultValue = 0.0;
            _MarkerFunctionBandWidth.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandWidth[i].Key = i.ToString();
                _MarkerFunctionBandWidth[i].DisplayName = "Band Span";
                _MarkerFunctionBandWidth[i].NanAllowed = true;
                _MarkerFunctionBandWidth[i].FormatString = "{0:A15}Hz";
                // Span may run from 0 up to the platform maximum frequency; key steps add or
                // subtract a tenth of the span, and knob steps depend on the acquired point count.
                _MarkerFunctionBandWidth[i].MaxValue = freqSpanMax;
                _MarkerFunctionBandWidth[i].MinValue = 0.0;
                _MarkerFunctionBandWidth[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandWidth[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandWidth[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
            }

            // Copies display name, NaN rule, format, limits and unit from the matching
            // _MarkerFunctionBandWidth element, which must already be configured; providers are
            // new objects rather than shared ones.
            _MarkerFunctionBandWidthDisplay = new TimeFreqParameterArray();
            _MarkerFunctionBandWidthDisplay.Size = 12;
            _MarkerFunctionBandWidthDisplay.Key = "SPEC_MarkerFunctionBandWidthDisplay";
            _MarkerFunctionBandWidthDisplay.DefaultValue = 0.0;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandWidthDisplay[i].Key = i.ToString();
                _MarkerFunctionBandWidthDisplay[i].DisplayName = _MarkerFunctionBandWidth[i].DisplayName;
                _MarkerFunctionBandWidthDisplay[i].NanAllowed = _MarkerFunctionBandWidth[i].NanAllowed;
                _MarkerFunctionBandWidthDisplay[i].FormatString = _MarkerFunctionBandWidth[i].FormatString;
                _MarkerFunctionBandWidthDisplay[i].MaxValue = _MarkerFunctionBandWidth[i].MaxValue;
                _MarkerFunctionBandWidthDisplay[i].MinValue = _MarkerFunctionBandWidth[i].MinValue;
                _MarkerFunctionBandWidthDisplay[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandWidthDisplay[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandWidthDisplay[i].InternalUnit = _MarkerFunctionBandWidth[i].InternalUnit;
            }

            _MarkerFunctionBandLeft = new TimeFreqParameterArray();
            _MarkerFunctionBandLeft.Size = 12;
            _MarkerFunctionBandLeft.Key = "SPEC_MarkerFunctionBandLeft";
            _MarkerFunctionBandLeft.DefaultValue = 0.0;
            _MarkerFunctionBandLeft.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandLeft[i].Key = i.ToString();
                _MarkerFunctionBandLeft[i].DisplayName = "Band Left";
                _MarkerFunctionBandLeft[i].NanAllowed = true;
                _MarkerFunctionBandLeft[i].FormatString = "{0:A15}Hz";
                // Left and right edges are bounded by the platform minimum and maximum frequency,
                // not by the span limits.
                _MarkerFunctionBandLeft[i].MaxValue = maxFreq;
                _MarkerFunctionBandLeft[i].MinValue = minFreq;
                _MarkerFunctionBandLeft[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandLeft[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandLeft[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
            }

            // Mirrors each configured left-edge element in the same way as the span display array.
            _MarkerFunctionBandLeftDisplay = new TimeFreqParameterArray();
            _MarkerFunctionBandLeftDisplay.Size = 12;
            _MarkerFunctionBandLeftDisplay.Key = "SPEC_MarkerFunctionBandLeftDisplay";
            _MarkerFunctionBandLeftDisplay.DefaultValue = 0.0;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandLeftDisplay[i].Key = i.ToString();
                _MarkerFunctionBandLeftDisplay[i].DisplayName = _MarkerFunctionBandLeft[i].DisplayName;
                _MarkerFunctionBandLeftDisplay[i].NanAllowed = _MarkerFunctionBandLeft[i].NanAllowed;
                _MarkerFunctionBandLeftDisplay[i].FormatString = _MarkerFunctionBandLeft[i].FormatString;
                _MarkerFunctionBandLeftDisplay[i].MaxValue = _MarkerFunctionBandLeft[i].MaxValue;
                _MarkerFunctionBandLeftDisplay[i].MinValue = _MarkerFunctionBandLeft[i].MinValue;
                _MarkerFunctionBandLeftDisplay[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandLeftDisplay[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandLeftDisplay[i].InternalUnit = _MarkerFunctionBandLeft[i].InternalUnit;
            }

            _MarkerFunctionBandRight = new TimeFreqParameterArray();
            _MarkerFunctionBandRight.Size = 12;
            _MarkerFunctionBandRight.Key = "SPEC_MarkerFunctionBandRight";
            _MarkerFunctionBandRight.DefaultValue = 0.0;
            _MarkerFunctionBandRight.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandRight[i].Key = i.ToString();
                _MarkerFunctionBandRight[i].DisplayName = "Band Right";
                _MarkerFunctionBandRight[i].NanAllowed = true;
                _MarkerFunctionBandRight[i].FormatString = "{0:A15}Hz";
                _MarkerFunctionBandRight[i].MaxValue = maxFreq;
                _MarkerFunctionBandRight[i].MinValue = minFreq;
                _MarkerFunctionBandRight[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandRight[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandRight[i].InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
            }

            // Mirrors each configured right-edge element in the same way as the span display
            // array.
            _MarkerFunctionBandRightDisplay = new TimeFreqParameterArray();
            _MarkerFunctionBandRightDisplay.Size = 12;
            _MarkerFunctionBandRightDisplay.Key = "SPEC_MarkerFunctionBandRightDisplay";
            _MarkerFunctionBandRightDisplay.DefaultValue = 0.0;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionBandRightDisplay[i].Key = i.ToString();
                _MarkerFunctionBandRightDisplay[i].DisplayName = _MarkerFunctionBandRight[i].DisplayName;
                _MarkerFunctionBandRightDisplay[i].NanAllowed = _MarkerFunctionBandRight[i].NanAllowed;
                _MarkerFunctionBandRightDisplay[i].FormatString = _MarkerFunctionBandRight[i].FormatString;
                _MarkerFunctionBandRightDisplay[i].MaxValue = _MarkerFunctionBandRight[i].MaxValue;
                _MarkerFunctionBandRightDisplay[i].MinValue = _MarkerFunctionBandRight[i].MinValue;
                _MarkerFunctionBandRightDisplay[i].StepProvider = new MarkerWidthStepProvider(data);
                _MarkerFunctionBandRightDisplay[i].RpgProvider = new MarkerBandRpgProvider(data);
                _MarkerFunctionBandRightDisplay[i].InternalUnit = _MarkerFunctionBandRight[i].InternalUnit;
            }

            // Result of the band function per marker; NaN is allowed, and no save-recall type is
            // set, unlike the band settings.
            _MarkerFunctionResult = new DoubleParameterArray();
            _MarkerFunctionResult.Size = 12;
            _MarkerFunctionResult.Key = "SPEC_MarkerFunctionResult";
            _MarkerFunctionResult.DefaultValue = 0.0;

            for (int i = 0; i < 12; i++)
            {
                _MarkerFunctionResult[i].Key = i.ToString();
                _MarkerFunctionResult[i].NanAllowed = true;
            }
            //----------------------------------Marker Function Description and Formatting--------------------------

            // Marker phase
            _MarkerPhase = new DoubleParameterArray();
            _MarkerPhase.Size = 12;
            _MarkerPhase.Key = "SPEC_MarkerPhase";
            _MarkerPhase.DefaultValue = 0.0;

            for (int i = 0; i < 12; i++)
            {
                _MarkerPhase[i].Key = i.ToString();
                _MarkerPhase[i].NanAllowed = true;
                // DefaultValue is set to Double.MaxValue first, and Value takes that same value.
                _MarkerPhase[i].Value = _MarkerPhase[i].DefaultValue = Double.MaxValue;
            }

            _SelectedMarker = new IntParameter();
            _SelectedMarker.Key = "SPEC_SelectedMarker";
            _SelectedMarker.AllowReentrantCalls = true;
            _SelectedMarker.DisabledErrorMessage = "";
            _SelectedMarker.FormatString = "{0:D}";
            // The formatted text "1" is set before Value, and both agree with the default of 1.
            _SelectedMarker.FormattedValue = "1";
            _SelectedMarker.MaxValue = 12;
            _SelectedMarker.MinValue = 1;
            _SelectedMarker.DefaultValue = 1;
            _SelectedMarker.Value = _SelectedMarker.DefaultValue;
            _SelectedMarker.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            // Single flag, false at start and saved with the instrument state.
            _MarkerConfigResolved = new BooleanParameter();
            _MarkerConfigResolved.Key = "SPEC_MarkerConfigResolved";
            _MarkerConfigResolved.DefaultValue = false;
            _MarkerConfigResolved.Value = false;
            _MarkerConfigResolved.SaveRecallType = Keysight.SA.Data.SaveRecallType.INSTR_STATE;

            // Called last, once every field it binds has been constructed.
            SetupScpiCommand(scpiExtender);
        }

        /// <summary>
        /// Binds each parameter to its SCPI path; per-marker arrays use the numbered skeleton, and
        /// the non-array action and couple flag use the empty-suffix form.
        /// </summary>
        protected void SetupScpiCommand(ScpiExtender scpiExtentender)
        {
            // Concatenation gives ":CALCulate:SPECtrum:MARKer<12>", so the X command becomes
            // ":CALCulate:SPECtrum:MARKer<12>:X".
            string skeleton = ":CALCulate:" + "SPECtrum" + ":MARKer<" + 12 + ">";
            // Gives ":CALCulate:SPECtrum:MARKer<>" for commands that are not per-marker.
            string skeleton2 = ":CALCulate:" + "SPECtrum" + ":MARKer<>";
            SetScpiCommand(_MarkerXValue, skeleton + ":X");
            // The absolute X and position arrays use literal diagnostic paths, not the skeleton.
            SetScpiCommand(_MarkerXValueAbs, ":DIAGnostic:SPECtrum:MARK<12>:ABS:X");

            SetScpiCommand(_MarkerXPosition, skeleton + ":X:POSition");
            SetScpiCommand(_MarkerXPositionAbs, ":DIAGnostic:SPECtrum:MARK<12>:ABS:X:POS");

            SetScpiCommand(_MarkerMode, skeleton + ":MODE");
            SetScpiCommand(_MarkerTrace, skeleton + ":TRACe");
            SetScpiCommand(_RelativeTo, skeleton + ":REFerence");
            SetScpiCommand(_MarkerState, skeleton + ":STATe");

            // Immediate actions are bound through the extender rather than SetScpiCommand.
            scpiExtentender.SetImmediateActionCommand(_MarkerAllOff, skeleton2 + ":AOFF");  //Marker All Off

            SetScpiCommand(_MarkerCoupleState, skeleton2 + ":COUPle[:STATe]");

            SetScpiCommand(_MarkerFunctionType, skeleton + ":FUNCtion");
            SetScpiCommand(_MarkerFunctionBandWidth, skeleton + ":FUNCtion:BAND:SPAN");
            SetScpiCommand(_MarkerFunctionBandLeft, skeleton + ":FUNCtion:BAND:LEFT");
            SetScpiCommand(_MarkerFunctionBandRight, skeleton + ":FUNCtion:BAND:RIGHt");
            SetScpiCommand(_MarkerFunctionResult, skeleton + ":FUNCtion:RESult");
            SetScpiCommand(_MarkerFunctionType, skeleton + ":FUNCtion");
        }

        /// <summary>
        /// Tests the element at selectedMkr as given, with no index shift; the value is cast to
        /// eMarkerMode before the comparison.
        /// </summary>
        static private bool IsMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr)
        {
            eMarkerMode currMkrMode = (eMarkerMode)markerModeArray[selectedMkr].Value;

            return (currMkrMode == eMarkerMode.Delta);
        }

        /// <summary>
        /// Writes Delta into the element at selectedMkr, again with the index used as given.
        /// </summary>
        static private void SetMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr)
        {
            markerModeArray[selectedMkr].Value = eMarkerMode.Delta;
        }

        /// <summary>
        /// Static initializers run before the first instance constructor, so every knob rate set in
        /// the constructor reads this value.
        /// </summary>
        static private int _RpgRate = 160; // Increment tick number for marker tuning knob

        /// <summary>
        /// Provider used to increment the Marker X value
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerXStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            /// <summary>
            /// Shared data dictionary, read on every call so the step uses the current selected
            /// marker, trace and span or sweep time.
            /// </summary>
            protected IDataDictionary _data;
            protected int _markerIndex;

            public MarkerXStepProvider(IDataDictionary state)
            {
                _data = state;
            }

            #region INumericStepProvider Members

            /// <summary>
            /// Returns curVal moved by stepCount tenths of the span or sweep time, depending on the
            /// selected marker's trace.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                double nextVal = 0.0;

                // Find the selected marker.
                IIntParameter markerSelected = _data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
                // The selected-marker value is one-based, so marker 1 becomes index 0.
                int selectedMarkerIndex = (int)markerSelected.Value;
                int index = selectedMarkerIndex - 1;

                // Error checking on the argument passed in.
                if ((index < 0) || (index > 12))
                {
                    // A selected value of 0 or below gives a negative index and falls back to
                    // element 0.
                    index = 0;
                }

                //Changing the X value by a key incrementor is the same as changing the X position by a key
                //incrementor if the marker is not at Spectrum or Spec Avg trace. Therefore, changing the X 
                // value by a key incrementor can be performed under Spectrum and Spectrum Average options. 

                // Retrieve the Marker Trace Type array and value for the marker being used.
                IEnumParameterArray markerTrace = _data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
                MarkerTraceType currMarkerTrace = (MarkerTraceType)markerTrace[index].Value;

                // A trace that is not Spectrum or Spec Avg gives a time axis, so steps use sweep
                // time; otherwise they use frequency span.
                if (!MarkerCommon.IsTraceSpecOrSpecAvg(currMarkerTrace))
                {
                    double sweepTime = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_SweepTime").Value;
                    // Example: sweep time 10 ms, stepCount -2, curVal 5 ms gives 5 - 2 × 1 ms = 3
                    // ms.
                    nextVal = curVal + stepCount * (sweepTime / 10.0);
                }
                else
                {
                    double span = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_Span").Value;
                    // Example: span 1 MHz, stepCount 3, curVal 100 MHz gives 100 + 3 × 0.1 = 100.3
                    // MHz.
                    nextVal = curVal + stepCount * (span / 10.0);
                }

                return nextVal;
            }
            #endregion
        }

        /// <summary>
        /// Provider used to increment the Marker X value by an RPG
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerXRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            /// <summary>
            /// Same dictionary lookup as the key step provider, but the increment per knob tick is
            /// the point spacing rather than a tenth of the span.
            /// </summary>
            protected IDataDictionary _data;
            protected int _markerIndex;

            public MarkerXRpgProvider(IDataDictionary state)
            {
                _data = state;
            }

            #region INumericStepProvider Members

            /// <summary>
            /// Returns curVal plus rpgTicks times the time or frequency spacing, chosen by the
            /// selected marker's trace.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgTicks)
            {
                double nextVal = 0.0;

                // Find the selected marker.
                IIntParameter markerSelected = _data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
                int selectedMarkerIndex = (int)markerSelected.Value;
                int index = selectedMarkerIndex - 1;

                // Error checking on the argument passed in.
                if ((index < 0) || (index > 12))
                {
                    // A selected value of 0 or below falls back to element 0, as in the key
                    // provider.
                    index = 0;
                }

                //Changing the X value by the RPG is the same as changing the X position by the RPG if the
                // marker is not at Spectrum or Spec Avg trace. Therefore, changing the X value by RPG
                // can be performed under Spectrum and Spectrum Average options.
                IEnumParameterArray markerTrace = _data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
                MarkerTraceType currMarkerTrace = (MarkerTraceType)markerTrace[index].Value;
                if (!MarkerCommon.IsTraceSpecOrSpecAvg(currMarkerTrace))
                {
                    // VSA Time Bucket # 18 
                    double deltaTime = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaTime").Value;
                    // Example: delta time 2 µs and 5 ticks move the value by 10 µs.
                    nextVal = curVal + rpgTicks * deltaTime;
                }
                else
                {
                    double deltaFreq = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq").Value;
                    // Example: delta frequency 1 kHz, rpgTicks -4, curVal 1 MHz gives 996 kHz.
                    nextVal = curVal + rpgTicks * deltaFreq;
                }

                return nextVal;
            }
            #endregion
        }

        /// <summary>
        /// Provider used to step the width of the band markers
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerWidthStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            /// <summary>
            /// Reads only the span, so the band step ignores the selected marker and its trace.
            /// </summary>
            protected IDataDictionary _data;
            protected int _markerIndex;

            public MarkerWidthStepProvider(IDataDictionary state)
            {
                _data = state;
            }

            #region INumericStepProvider Members

            /// <summary>
            /// Moves by exactly one tenth of the span per call; the size of stepCount is ignored.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                double nextVal = 0.0;
                double span = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_Span").Value;
                double delta = span / 10.0;

                // stepCount 3 and 1 both add one delta, while 0 or any negative count subtracts
                // one delta; with span 10 MHz each call moves by 1 MHz.
                if (stepCount > 0)
                {
                    nextVal = curVal + delta;
                }
                else
                {
                    nextVal = curVal - delta;
                }

                return nextVal;
            }
            #endregion
        }

        /// <summary>
        /// Provider used to step the width of the band markers by an RPG
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerBandRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            /// <summary>
            /// Dictionary from which the span and acquired point count are read on each call.
            /// </summary>
            protected IDataDictionary _data;
            protected int _markerIndex;

            public MarkerBandRpgProvider(IDataDictionary state)
            {
                _data = state;
            }

            #region INumericStepProvider Members
            /// <summary>
            /// Steps by rpgTicks times the spacing between acquired points over the span.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgTicks)
            {
                // Hardcoded default behavior for RPGs using linear step, if filters are not implemented.
                // Need to determine bandwidth and number of points in trace to correctly decide RPG increment/decrement value
                double span = (double)_data.SafeGet<IDoubleParameter>("SPEC_Used_Span").Value;
                // The point count is an int, but span is a double, so the division below is
                // floating-point; a count of 0 gives an infinite step, or NaN when rpgTicks is
                // also 0.
                int numPoints = _data.SafeGet<IIntParameter>("SPEC_ActualAcqPoints").Value;
                // Evaluated as (rpgTicks × span) / numPoints; example: span 10 MHz, 1001 points, 2
                // ticks gives an increase of about 19980 Hz.
                double nextVal = curVal + rpgTicks * span / numPoints;

                return nextVal;
            }
            #endregion
        }
    }
}
