/*
 * Builds the parameters that describe each limit line for a measurement: type, margin, X offset
 * and expansion, interpolation, relative modes, point lists, thresholds and editor flags. The
 * constructor calls CreateParameters and then ConnectScpi, so every parameter exists before SCPI
 * commands are bound to it. The factory itself and a LimitSerializer are stored in the shared
 * state dictionary so other code can find them by key. The nested step providers read other state
 * entries each time they are asked for a step, so knob and step-key increments follow the current
 * sweep and scale settings. ResetLockouts is a static helper that turns off limit display and
 * testing when "AmpcorLLAllowed" is false.
 */
using System;
using System.Linq;
using System.ComponentModel;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.Physics;
using BriroDor.GPSA;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// Inherits from LimitParamFactoryBase, which supplies m_state, NumberOfLimits and the m_upper
    /// list array that this class fills in alongside its own lower lists.
    /// </summary>
    [DesignerCategory("")]
    public class GpsaLimitParamFactory : LimitParamFactoryBase
    {
        /// <summary>
        /// Built from _dirName in CreateParameters and also stored in state under
        /// "LimitSerializer", so it is reachable both here and through the dictionary.
        /// </summary>
        private LimitSerializer m_limitSerializer;

        private IEnumParameter m_xUnits;
        private IBooleanParameter m_limitWindow;
        private IEnumParameterArray m_limitType;
        private IBooleanParameterArray m_marginState;
        private IRelativeAmplitudeParameterArray m_marginVal;
        private ITimeFreqParameterArray m_xOffset;
        private ITimeFreqParameterArray m_expandX;
        private IListParameter m_description;
        private IListParameter m_comment;
        /// <summary>
        /// One flag per limit, sized by NumberOfLimits and set to false when the parameters are
        /// built.
        /// </summary>
        private bool[] m_offsetPending;
        private IEnumParameterArray m_controlInterpolate;
        private IEnumParameterArray m_amplitudeInterpolate;
        private IBooleanParameterArray m_relativeToCF;
        private IBooleanParameterArray m_relativeToRL;
        private IListParameterArray m_lower;
        private IAmplitudeParameterArray m_absoluteLimitAmpls;
        private IRelativeAmplitudeParameterArray m_relativeLimitAmpls;
        private IDoubleParameterArray m_firstConnected;
        private IAmplitudeParameterArray m_limitThreshold;
        private IBooleanParameterArray m_limitThresholdState;
        private IListParameterArray m_upperOriginal;
        private IListParameterArray m_lowerOriginal;
        private IBooleanParameter m_limitsTableEditorState;
        private IBooleanParameter m_changeXAxisUnitsCheckBoxChecked;
        /// <summary>
        /// Must be assigned before CreateParameters runs, because that method passes it to the
        /// LimitSerializer constructor.
        /// </summary>
        private string _dirName;

        public GpsaLimitParamFactory(IDataDictionary state, string measNode, string dirName)
            : base(state, measNode, 6)
        {
            // Set first so that CreateParameters, called on the next line, sees the directory name
            // when it builds the serializer.
            _dirName = dirName;
            CreateParameters(m_state, measNode);
            // Runs after CreateParameters because it binds commands to the parameter fields, which
            // are null until then; the node passed to GetScpiHeader is null here.
            ConnectScpi(null);
        }

        protected override void CreateParameters(IDataDictionary state, string measNode)
        {
            // The base call comes first because the loop further down indexes m_upper, which the
            // base is expected to have created.
            base.CreateParameters(state, measNode);

            // Default is Frequency; LimitXOffsetStepProvider reads this parameter by the key
            // "LimitXUnits" to choose between a frequency step and a time step.
            m_xUnits = new EnumParameter<EnumFreqTime>(true);
            m_xUnits.Key = "LimitXUnits";
            m_xUnits.DefaultValue = EnumFreqTime.Frequency;
            m_xUnits.SaveRecallType = SaveRecallType.State;

            m_limitWindow = new BooleanParameter();
            m_limitWindow.Key = "LimitWindow";
            m_limitWindow.Value = m_limitWindow.DefaultValue = false;

            m_limitType = new EnumParameterArray<LimitUpperLower>(null, true);
            m_limitType.Size = NumberOfLimits;
            m_limitType.Key = "LimitType";
            m_limitType.SaveRecallType = SaveRecallType.State;

            for (int i = 0; i < NumberOfLimits; i++)
            {
                m_limitType[i].Members = new EnumMemberInfoHashtable(typeof(LimitUpperLower));
                // Even indices default to Upper and odd indices to Lower, e.g. limits 0, 1, 2, 3
                // become Upper, Lower, Upper, Lower, so the limits alternate upper and lower.
                m_limitType[i].DefaultValue = (i & 1) == 1 ? LimitUpperLower.Lower : LimitUpperLower.Upper;
                m_limitType[i].Value = (i & 1) == 1 ? LimitUpperLower.Lower : LimitUpperLower.Upper;
            }


            m_marginState = new BooleanParameterArray();
            m_marginState.Size = NumberOfLimits;
            m_marginState.Key = "LimitMarginState";
            m_marginState.DefaultValue = false;
            m_marginState.SaveRecallType = SaveRecallType.State;

            m_marginVal = new RelativeAmplitudeParameterArray();
            m_marginVal.Size = NumberOfLimits;
            m_marginVal.Key = "LimitMarginVal";
            // Margin is bounded to plus or minus 40 dB and shown with two decimals; the default of
            // 0 lies inside that range.
            m_marginVal.MaximumValue = 40;
            m_marginVal.MinimumValue = -40;
            m_marginVal.DefaultValue = 0;
            m_marginVal.SaveRecallType = SaveRecallType.State;
            foreach (IRelativeAmplitudeParameter param in m_marginVal)
            {
                param.DisplayName = "Margin";
                param.FormatString = "{0:F2} dB";
                param.Accuracy = AccuracyFactory.Fixed(2);
            }

            m_offsetPending = new bool[NumberOfLimits];
            for (int i = 0; i < NumberOfLimits; i++)
            {
                m_offsetPending[i] = false;
            }
            // The array-level range is unbounded, but each element below is narrowed to plus or
            // minus 500e9, so the per-element limits are the ones that bind.
            m_xOffset = new TimeFreqParameterArray();
            m_xOffset.Size = NumberOfLimits;
            m_xOffset.Key = "LimitXOffset";
            m_xOffset.MaximumValue = double.PositiveInfinity;
            m_xOffset.MinimumValue = double.NegativeInfinity;
            m_xOffset.DefaultValue = 0;
            for (int i = 0; i < NumberOfLimits; i++)
            {
                ITimeFreqParameter param = m_xOffset[i];
                param.DisplayName = "X Offset";
                param.InternalUnit = TimeFrequencyUnit.Frequency;
                param.FormatString = "{0:A13}Hz";
                param.FrequencyAccuracy = AccuracyFactory.Complex(15, 0);
                param.MaxValue = 500e9;
                param.MinValue = -500e9;
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                // Step keys use a multiplier of 1 and the knob uses 0.1 at 24 ticks per
                // revolution, so one knob tick moves a tenth of a full step.
                param.StepProvider = new LimitXOffsetStepProvider(state, i, 1);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXOffsetStepProvider(state, i, .1);
            }

            // Expand X is configured like X offset, including the same step provider type tied to
            // the same limit index; only the format string differs, by a space before "Hz".
            m_expandX = new TimeFreqParameterArray();
            m_expandX.Size = NumberOfLimits;
            m_expandX.Key = "LimitExpandX";
            m_expandX.MaximumValue = double.PositiveInfinity;
            m_expandX.MinimumValue = double.NegativeInfinity;
            m_expandX.DefaultValue = 0;
            for (int i = 0; i < NumberOfLimits; i++)
            {
                ITimeFreqParameter param = m_expandX[i];
                param.DisplayName = "Expand X";
                param.InternalUnit = TimeFrequencyUnit.Frequency;
                param.FormatString = "{0:A13} Hz";
                param.FrequencyAccuracy = AccuracyFactory.Complex(15, 0);
                param.MaxValue = 500e9;
                param.MinValue = -500e9;
                param.TimeAccuracy = AccuracyFactory.Relative(6);
                param.StepProvider = new LimitXOffsetStepProvider(state, i, 1);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitXOffsetStepProvider(state, i, .1);
            }

            m_controlInterpolate = new EnumParameterArray<EnumLogLin>(null, true);
            m_controlInterpolate.Size = NumberOfLimits;
            m_controlInterpolate.Key = "LimitControlInterpolate";
            m_controlInterpolate.SaveRecallType = SaveRecallType.State;
            foreach (IEnumParameter param in m_controlInterpolate)
            {
                param.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin));
                // Control-axis interpolation defaults to Linear, while amplitude interpolation
                // below defaults to Log.
                param.Value = param.DefaultValue = EnumLogLin.Linear;
            }

            m_amplitudeInterpolate = new EnumParameterArray<EnumLogLin>(null, true);
            m_amplitudeInterpolate.Size = NumberOfLimits;
            m_amplitudeInterpolate.Key = "LimitAmplitudeInterpolate";
            m_amplitudeInterpolate.SaveRecallType = SaveRecallType.State;
            foreach (IEnumParameter param in m_amplitudeInterpolate)
            {
                param.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin));
                param.Value = param.DefaultValue = EnumLogLin.Log;
            }

            m_relativeToCF = new BooleanParameterArray();
            m_relativeToCF.Size = NumberOfLimits;
            m_relativeToCF.Key = "LimitRelToCF";
            m_relativeToCF.SaveRecallType = SaveRecallType.State;
            m_relativeToCF.DefaultValue = false;

            m_relativeToRL = new BooleanParameterArray();
            m_relativeToRL.Size = NumberOfLimits;
            m_relativeToRL.Key = "LimitRelToRL";
            m_relativeToRL.SaveRecallType = SaveRecallType.State;
            m_relativeToRL.DefaultValue = false;

            // Holds one description string per limit; MaxLength is NumberOfLimits and the default
            // is a list of six empty strings.
            m_description = new ListParameter();
            m_description.Key = "LimitDescription";
            m_description.SaveRecallType = SaveRecallType.State;
            IStringParameter descrip = new StringParameter();
            descrip.DisplayName = "Description";
            string minimum = "";
            descrip.Value = minimum;
            descrip.DefaultValue = minimum;
            m_description.ElementType = descrip;
            m_description.MaxLength = NumberOfLimits;
            m_description.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
            m_description.Value = m_description.DefaultValue;

            m_comment = new ListParameter();
            m_comment.Key = "LimitComment";
            m_comment.SaveRecallType = SaveRecallType.State;
            IStringParameter comment = new StringParameter();
            comment.DisplayName = "Comment";
            comment.Value = minimum;
            comment.DefaultValue = minimum;
            m_comment.ElementType = comment;
            m_comment.MaxLength = NumberOfLimits;
            m_comment.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
            m_comment.Value = m_comment.DefaultValue;

            // Registers the factory under "LimitParamFactory"; this happens before the parameters
            // that follow are created, so any lookup made during construction sees them still
            // unset.
            m_state.Add("LimitParamFactory", this);

            m_firstConnected = new DoubleParameterArray();
            m_firstConnected.Key = "LimitConnected";
            m_firstConnected.Size = NumberOfLimits;
            // Saved with StateAndData, like the amplitude and point-list arrays below, while most
            // other limit settings use State only.
            m_firstConnected.SaveRecallType = SaveRecallType.StateAndData;
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter param = m_firstConnected[i];
                param.Value = param.DefaultValue = 0;
            }

            m_relativeLimitAmpls = new RelativeAmplitudeParameterArray();
            m_relativeLimitAmpls.Size = NumberOfLimits;
            m_relativeLimitAmpls.Key = "LimitRelAmpls";
            // Relative limit amplitudes may range from -1000 to 1000 dB and default to 0.
            m_relativeLimitAmpls.MaximumValue = 1000;
            m_relativeLimitAmpls.MinimumValue = -1000;
            m_relativeLimitAmpls.DefaultValue = 0;
            m_relativeLimitAmpls.SaveRecallType = SaveRecallType.StateAndData;
            foreach (IRelativeAmplitudeParameter param in m_relativeLimitAmpls)
            {
                param.FormatString = "{0:F2} dB";
                param.Accuracy = AccuracyFactory.Fixed(2);
            }


            m_absoluteLimitAmpls = new AmplitudeParameterArray();
            m_absoluteLimitAmpls.Size = NumberOfLimits;
            m_absoluteLimitAmpls.Key = "LimitAbsAmpls";
            m_absoluteLimitAmpls.DefaultValue = 0;
            m_absoluteLimitAmpls.SaveRecallType = SaveRecallType.StateAndData;

            for (int i = 0; i < NumberOfLimits; i++)
            {
                // Each absolute amplitude element stores dBm internally and gets Y step providers
                // with multipliers 1 and 0.1, mirroring the X offset setup.
                IAmplitudeParameter param = m_absoluteLimitAmpls[i];
                param.FormatString = "{0:F2} dBm";
                param.Accuracy = AccuracyFactory.Fixed(2);
                param.InternalUnit = AntennaAmplitudeUnit.dBm;
                param.StepProvider = new LimitYOffsetStepProvider(state, i, 1);
                param.RpgTicksPerRevolution = 24;
                param.RpgProvider = new LimitYOffsetStepProvider(state, i, .1);
                param.MaxValue = 1000;
                param.MinValue = -1000;
            }


            m_lower = new ListParameterArray();
            m_lower.Size = NumberOfLimits;
            m_lower.Key = "LimitLower";
            m_lower.SaveRecallType = SaveRecallType.StateAndData;

            m_upperOriginal = new ListParameterArray();
            m_lowerOriginal = new ListParameterArray();
            m_upperOriginal.Size = NumberOfLimits;
            m_lowerOriginal.Size = NumberOfLimits;
            m_upperOriginal.Key = LimitParamNameString.UpperLimitOriginal;
            m_lowerOriginal.Key = LimitParamNameString.LowerLimitOriginal;
            m_upperOriginal.SaveRecallType = SaveRecallType.StateAndData;
            m_lowerOriginal.SaveRecallType = SaveRecallType.StateAndData;
            // For each limit, the absolute amplitude element becomes the element type of all four
            // point lists, each list is capped at 2000 points, and each starts empty.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                string displayName;
                IListParameter upper = m_upper[i];
                IListParameter lower = m_lower[i];
                // The original lists are separate objects from m_upper and m_lower; each gets the
                // same element type, length and default here.
                IListParameter upperOriginal = m_upperOriginal[i];
                IListParameter lowerOriginal = m_lowerOriginal[i];

                IAmplitudeParameter amplitude = m_absoluteLimitAmpls[i];
                // Same object as amplitude, typed as IParameter; upper and lower lists and their
                // originals therefore share one element template.
                IParameter amplitudeParam = amplitude;
                lowerOriginal.ElementType = lower.ElementType = amplitude;
                upperOriginal.ElementType = upper.ElementType = amplitudeParam;
                upper.MaxLength = lower.MaxLength = upperOriginal.MaxLength = lowerOriginal.MaxLength = 2000;
                upper.DefaultValue = lower.DefaultValue = new ListValue(new double[0]);
                upperOriginal.DefaultValue = lowerOriginal.DefaultValue = new ListValue(new double[0]);
                upper.Value = upper.DefaultValue;
                lower.Value = lower.DefaultValue;
                upperOriginal.Value = upperOriginal.DefaultValue;
                lowerOriginal.Value = lowerOriginal.DefaultValue;
                IListParameter upperAmplitude = upper;
                // Both the upper and lower lists get the display name "Amplitude".
                lower.DisplayName = displayName = "Amplitude";
                upperAmplitude.DisplayName = displayName;
            }

            // Created after the point lists exist and stored in state under "LimitSerializer".
            m_limitSerializer = new LimitSerializer(_dirName);
            m_state.Add("LimitSerializer", m_limitSerializer);

            m_limitsTableEditorState = new BooleanParameter();
            m_limitsTableEditorState.Key = "LimitsTableEditorState";
            m_limitsTableEditorState.DefaultValue = false;
            m_limitsTableEditorState.Value = false;

            m_changeXAxisUnitsCheckBoxChecked = new BooleanParameter();
            m_changeXAxisUnitsCheckBoxChecked.Key = "ChangeXAxisUnitsCheckBoxChecked";
            m_changeXAxisUnitsCheckBoxChecked.DefaultValue = false;
            m_changeXAxisUnitsCheckBoxChecked.Value = false;
            // Saved as a user preference rather than as measurement state, unlike the other limit
            // settings.
            m_changeXAxisUnitsCheckBoxChecked.SaveRecallType = SaveRecallType.UserPreference;

            m_limitThresholdState = new BooleanParameterArray();
            m_limitThresholdState.Size = NumberOfLimits;
            m_limitThresholdState.Key = "LimitThresholdState";
            m_limitThresholdState.DefaultValue = false;
            m_limitThresholdState.SaveRecallType = SaveRecallType.State;
            foreach (IBooleanParameter param in m_limitThresholdState)
            {
                param.DefaultValue = false;
                param.Value = false;
            }

            m_limitThreshold = new AmplitudeParameterArray();
            m_limitThreshold.Size = NumberOfLimits;
            m_limitThreshold.Key = "LimitThreshold";
            m_limitThreshold.MaximumValue = 200;
            m_limitThreshold.MinimumValue = -200;
            // The default of -200 sits at the bottom of the -200 to 200 range; each element
            // repeats that default and uses three fixed decimals.
            m_limitThreshold.DefaultValue = -200;
            m_limitThreshold.SaveRecallType = SaveRecallType.State;
            foreach (IAmplitudeParameter param in m_limitThreshold)
            {
                param.Accuracy = AccuracyFactory.Fixed(3);
                param.DefaultValue = -200;
                param.Value = -200;
            }
        }


        /// <summary>
        /// Returns at once when "AmpcorLLAllowed" is true; otherwise it forces limit display and
        /// limit test off and leaves them disabled. The unboxing cast throws if the entry is
        /// missing or not a bool.
        /// </summary>
        public static void ResetLockouts(IDataDictionary d)
        {
            bool safeAmpcorLimitLineAllowed = (bool)d["AmpcorLLAllowed"];
            if (safeAmpcorLimitLineAllowed)
                return;

            IBooleanParameterArray limitsDisplay = (IBooleanParameterArray)d["LimitDisplay"];
            // Walks a fixed six entries of "LimitDisplay", independent of NumberOfLimits.
            for (int i = 0; i < 6; i++)
            {
                // The value is written between enabling and disabling, so each display ends up
                // false and disabled; "LimitTest" below follows the same sequence.
                limitsDisplay[i].Enabled = true;
                limitsDisplay[i].Value = false;
                limitsDisplay[i].Enabled = false;
            }
            IBooleanParameter limitTest = (IBooleanParameter)d["LimitTest"];
            limitTest.Enabled = true;
            limitTest.Value = false;
            limitTest.Enabled = false;
        }

        // Send up the GPIB command for all parameters
        protected override void ConnectScpi(string measNode)
        {
            base.ConnectScpi(measNode);
            // Header for the per-limit commands; the remaining arguments to SetScpiCommand are
            // passed through to the base without interpretation here.
            string nodePath = GetScpiHeader(measNode);

            // Limit Line parameters
            SetScpiCommand((IParameterArray)m_limitType, nodePath + ":TYPE", true, true, false);
            // X units use a literal command path instead of nodePath, so this binding does not
            // depend on the measurement node.
            SetScpiCommand(m_xUnits, ":CALCulate:LLINe<>:CONTrol:DOMain", true, true);
            SetScpiCommand((IParameterArray)m_xOffset, nodePath + ":OFFSet:X", true, true, false);
            SetScpiCommand((IParameterArray)m_marginVal, nodePath + ":MARGin", true, true, false);
            SetScpiCommand((IParameterArray)m_marginState, nodePath + ":MARGin:STATe", true, true, false);
            SetScpiCommand((IParameterArray)m_controlInterpolate, nodePath + ":CONTrol:INTerpolate:TYPE", true, true, false);
            SetScpiCommand((IParameterArray)m_amplitudeInterpolate, nodePath + ":AMPLitude:INTerpolate:TYPE", true, true, false);
            // The two relative-mode arrays use the shorter overload with a single flag of false.
            SetScpiCommand((IParameterArray)m_relativeToCF, nodePath + ":FREQuency:CMODe:RELative", false);
            SetScpiCommand((IParameterArray)m_relativeToRL, nodePath + ":AMPLitude:CMODe:RELative", false);
        }

        /// <summary>
        /// Holds the keys used for the upper and lower original point-list arrays.
        /// </summary>
        [DesignerCategory("")]
        public class LimitParamNameString
        {
            public static readonly string UpperLimitOriginal = "Upper Limit Original";
            public static readonly string LowerLimitOriginal = "Lower Limit Original";
        }

        [DesignerCategory("")]
        public class LimitXOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            public LimitXOffsetStepProvider(IDataDictionary state, int limitIndex, double multiplier)
            {
                m_state = state;
                m_limitIndex = limitIndex;
                m_multiplier = multiplier;
            }

            /// <summary>
            /// NaN passes through unchanged. In frequency mode the base step is "Center Frequency
            /// Step"; otherwise it is a tenth of the sweep time of the trace named by LimitTrace
            /// for this limit. Example: step 1e6 Hz, multiplier 0.1, count 3 gives curVal + 300e3.
            /// </summary>
            public double GetNextValue(double curVal, int count)
            {
                if (double.IsNaN(curVal))
                    return curVal;

                EnumFreqTime limitXUnits = (EnumFreqTime)m_state.SafeGet<IEnumParameter>("LimitXUnits").Value;

                IIntParameterArray limitTrace = m_state.SafeGet<IIntParameterArray>("LimitTrace");
                // LimitTrace holds a one-based trace number, so subtracting 1 yields the index
                // into TraceSweepTime; a trace value of 1 reads element 0.
                int traceNum = limitTrace[m_limitIndex].Value - 1;

                double stepSize;
                double timeStep;

                if (limitXUnits != EnumFreqTime.Frequency)
                {
                    // Example: a sweep time of 0.02 s gives a base step of 0.002 s; with
                    // multiplier 1 and count -2 the result is curVal - 0.004.
                    timeStep = .1 * m_state.SafeGet<IDoubleParameterArray>("TraceSweepTime")[traceNum].Value;
                    stepSize = timeStep;
                }
                else
                {
                    double freqStep = m_state.SafeGet<IFrequencyParameter>("Center Frequency Step").Value;

                    stepSize = freqStep;
                    timeStep = stepSize;
                }

                // timeStep holds the base step from whichever branch ran, so the final step is
                // always the multiplier times that base value.
                stepSize = m_multiplier * timeStep;

                return curVal + count * stepSize;
            }

            private IDataDictionary m_state;
            private int m_limitIndex;
            private double m_multiplier;
        }

        [DesignerCategory("")]
        public class LimitYOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            public LimitYOffsetStepProvider(IDataDictionary state, int limitIndex, double multiplier)
            {
                m_state = state;
                // Looked up once at construction; if the entry is absent or not an
                // IStringParameter this stays null and the default per-division key is always
                // used.
                m_activeWindow = m_state["ActiveWindowName"] as IStringParameter;
                m_limitIndex = limitIndex;
                m_multiplier = multiplier;
            }

            /// <summary>
            /// On a Log scale the base step is the per-division value; on any other scale it is 1.
            /// Example: Log with 10 dB per division, multiplier 0.1, count 1 gives curVal + 1;
            /// non-log with multiplier 1, count 2 gives curVal + 2.
            /// </summary>
            public double GetNextValue(double curVal, int count)
            {
                if (double.IsNaN(curVal))
                    return curVal;

                // A direct cast, so it throws if "Y Scale Type" holds a different parameter type.
                ScaleTypeEnumParam scaleType = (ScaleTypeEnumParam)m_state["Y Scale Type"];
                string scaleParameter = "YScalePerDiv";
                // The window name is upper-cased before the substring test, so any casing of "pvt"
                // selects the PVT per-division key.
                if (m_activeWindow != null && m_activeWindow.Value.ToUpper().Contains("PVT"))
                {
                    scaleParameter = "PvtScalePerDivison";
                }
                double stepSize = m_multiplier * (scaleType.Value == ScaleType.Log ? m_state.SafeGet<IRelativeAmplitudeParameter>(scaleParameter).Value : 1);

                return curVal + count * stepSize;
            }

            private IDataDictionary m_state;
            private int m_limitIndex;
            private double m_multiplier;
            IStringParameter m_activeWindow;
        }
    }
}
