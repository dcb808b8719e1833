/*
 * Builds the X-axis scale settings for four EVM display views (VIEW2 to VIEW5) and binds each
 * setting to a SCPI command path. The constructor keeps the supplied data dictionary, sets up
 * every parameter (key, range, default, step and knob behavior, formatting and display name), and
 * only then links the parameters to their SCPI paths. For each trace window there is a reference
 * value and a per-division scale, usually with a reference position and an auto-scaling flag. Two
 * enum parameters choose between alternative X units in VIEW2 and VIEW4. Several step providers
 * and one accuracy object are single instances shared by many parameters.
 */
#region Using Directives

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

#endregion Using Directives

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary> Manages view state for Analysis scale.</summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        #region Private Data Members

        /// <summary>
        /// Stored from the constructor argument; no other member shown here reads it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// One instance shared as the RPG (knob) provider for every subcarrier and MER-vs-time
        /// parameter, giving each the same constant step of 10.
        /// </summary>
        private ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10);
        /// <summary>
        /// Shared as the step provider for all subcarrier-axis and MER-vs-time parameters, unlike
        /// the ThreePPDStepProvider objects, which are created new for each parameter that uses
        /// them.
        /// </summary>
        private SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();
        /// <summary>
        /// Shared fixed accuracy applied to the frequency, subcarrier and distance parameters; the
        /// time parameters and MER-vs-time parameters each create their own accuracy objects
        /// instead.
        /// </summary>
        private FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);
        #endregion Private Data Members



        #region Data Objects
        /// <summary>
        /// Selects the VIEW2 X unit: subcarrier (Carrier) or frequency (Freq), which decides
        /// whether the MERVsSubcarr or MERVsFreq ref/scale pair is the one in effect.
        /// </summary>
        private IEnumParameter m_XScaleType = new EnumParameter<XScaleType>(false);
        /// <summary>
        /// Selects the VIEW4 X unit, Time or Distance, choosing between the AmpVsTime and
        /// AmpVsDistance ref/scale pairs; both pairs share that window's reference position and
        /// auto-scaling parameters.
        /// </summary>
        private IEnumParameter m_XScaleTypeForCirView = new EnumParameter<XScaleTypeForCIR>(false);
        /// <summary>
        /// The frequency-axis pair has no reference position or auto-scaling parameter of its own;
        /// VIEW2's RPOSition and COUPle paths are bound only to the subcarrier parameters.
        /// </summary>
        private IFrequencyParameter m_XRefValueMERVsFreq = new FrequencyParameter();
        private IFrequencyParameter m_XScaleDivMERVsFreq = new FrequencyParameter();
        /// <summary>
        /// Each subcarrier trace gets the same four-parameter set (ref value, scale/div, ref
        /// position, auto-scale), repeated for MER, amplitude, phase and GD with distinct keys.
        /// </summary>
        private IDoubleParameter m_XRefValueMERVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivMERVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionMERVsSubcarr = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingMERVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValueAmpVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivAmpVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionAmpVsSubcarr = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingAmpVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValuePhaseVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivPhaseVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionPhaseVsSubcarr = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingPhaseVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValueGDVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivGDVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionGDVsSubcarr = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingGDVsSubcarr = new BooleanParameter();
        /// <summary>
        /// Time and distance for the same VIEW4 window are held as separate parameters; the
        /// distance values are the time values multiplied by 3e8, as traced in the setup below.
        /// </summary>
        private ITimeParameter m_XRefValueAmpVsTime = new TimeParameter();
        private ITimeParameter m_XScaleDivAmpVsTime = new TimeParameter();
        private IEnumParameter m_XRefPositionAmpVsTime = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingAmpVsTime = new BooleanParameter();
        private IDoubleParameter m_XRefValueAmpVsDistance = new DoubleParameter();
        private IDoubleParameter m_XScaleDivAmpVsDistance = new DoubleParameter();
        /// <summary>
        /// MER-vs-time uses plain doubles rather than TimeParameter, so its values carry no unit
        /// suffix.
        /// </summary>
        private IDoubleParameter m_XRefValueMERVsTime = new DoubleParameter();
        private IDoubleParameter m_XScaleDivMERVsTime = new DoubleParameter();
        private IEnumParameter m_XRefPositionMERVsTime = new EnumParameter<XRefPosition>(false);
        private IBooleanParameter m_XAutoScalingMERVsTime = new BooleanParameter();
        #endregion Data Objects

        #region Construction and Setup

        /// <summary>
        /// The base class receives the factory's name string. The data is stored before any
        /// parameter is configured, and SCPI binding runs after every parameter already has its
        /// key, range and default.
        /// </summary>
        public XScaleParamsStateFactory(IDataDictionary data)
            : base("XScaleParamsStateFactory")
        {
            m_data = data;
            InitializeDataObjects();
            SetScpis();//SCPI linking must be last.
        }

        /// <summary>
        /// Configures every parameter in the same pattern: key first, then range, default, and
        /// Value copied from DefaultValue so each one starts at its default.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Enum members pass the value, a display name, a SCPI mnemonic in SCPI's mixed-case
            // form (for example "CARRier" accepts CARR or CARRIER), and a zero-based ordinal.
            m_XScaleType.Key = "XScaleType";
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Carrier, "Carrier", "CARRier", 0, true, true));
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Freq, "Freq", "FREQuency", 1, true, true));
            // Carrier is both default and starting value, so VIEW2 initially uses the subcarrier
            // ref/scale parameters.
            m_XScaleType.DefaultValue = XScaleType.Carrier;
            m_XScaleType.Value = XScaleType.Carrier;

            m_XScaleTypeForCirView.Key = "XScaleTypeForCirView";
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Time, "Time", "TIME", 0, true, true));
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Distance, "Distance", "DISTance", 1, true, true));
            m_XScaleTypeForCirView.DefaultValue = XScaleTypeForCIR.Time;
            m_XScaleTypeForCirView.Value = XScaleTypeForCIR.Time;

            // SaveRecallType 0 is used for every numeric ref/scale parameter, while the
            // auto-scaling flags use 22.
            m_XRefValueMERVsFreq.SaveRecallType = 0;
            m_XRefValueMERVsFreq.Key = "XRefValueMERVsFreq";
            m_XRefValueMERVsFreq.MinValue = 0;
            m_XRefValueMERVsFreq.MaxValue = 3E+9;
            // Default reference of 474000000 Hz lies inside the 0 to 3E+9 range set above.
            m_XRefValueMERVsFreq.DefaultValue = 474000000;
            m_XRefValueMERVsFreq.Value = m_XRefValueMERVsFreq.DefaultValue;
            // The knob moves the reference in 10e3 Hz steps while step keys move it by 1e6 Hz, so
            // for example one step up from the default gives 475000000.
            m_XRefValueMERVsFreq.RpgProvider = new ConstantStepProvider(10e3);
            m_XRefValueMERVsFreq.StepProvider = new ConstantStepProvider(1e6);
            m_XRefValueMERVsFreq.FormatString = "{0:A7} Hz";
            m_XRefValueMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsFreq.DisplayName = "X Ref";

            m_XScaleDivMERVsFreq.SaveRecallType = 0;
            m_XScaleDivMERVsFreq.Key = "XScaleDivMERVsFreq";
            // Scale per division ranges from 1 Hz to 500E6 Hz and starts at 1E6 Hz.
            m_XScaleDivMERVsFreq.MinValue = 1;
            m_XScaleDivMERVsFreq.MaxValue = 500E6;
            m_XScaleDivMERVsFreq.DefaultValue = 1E6;
            m_XScaleDivMERVsFreq.Value = m_XScaleDivMERVsFreq.DefaultValue;
            // Two separate ThreePPDStepProvider instances are created here rather than sharing
            // one, the same pattern as the time and distance scale parameters.
            m_XScaleDivMERVsFreq.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.FormatString = "{0:A7} Hz";
            m_XScaleDivMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsFreq.DisplayName = "X Scale/Div";

            // Subcarrier reference range is 0 to 40000, starting at 0; values show with one
            // decimal and the "subcarr" suffix.
            m_XRefValueMERVsSubcarr.SaveRecallType = 0;
            m_XRefValueMERVsSubcarr.Key = "XRefValueMERVsSubcarr";
            m_XRefValueMERVsSubcarr.MinValue = 0;
            m_XRefValueMERVsSubcarr.MaxValue = 40000;
            m_XRefValueMERVsSubcarr.DefaultValue = 0;
            m_XRefValueMERVsSubcarr.Value = m_XRefValueMERVsSubcarr.DefaultValue;
            // Knob changes use the shared constant step of 10; step keys use the shared
            // SixPPDStepProvider.
            m_XRefValueMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueMERVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueMERVsSubcarr.DisplayName = "X Ref";

            // Subcarrier scale is limited to 1 to 4000 per division, a tenth of the 40000
            // reference ceiling.
            m_XScaleDivMERVsSubcarr.SaveRecallType = 0;
            m_XScaleDivMERVsSubcarr.Key = "XScaleDivMERVsSubcarr";
            m_XScaleDivMERVsSubcarr.MinValue = 1;
            m_XScaleDivMERVsSubcarr.MaxValue = 4000;
            // Default evaluates as 213 × 0.8 = 170.4, which the "{0:F1}" format shows as 170.4
            // subcarr.
            m_XScaleDivMERVsSubcarr.DefaultValue = 213*0.8;
            m_XScaleDivMERVsSubcarr.Value = m_XScaleDivMERVsSubcarr.DefaultValue;
            m_XScaleDivMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivMERVsSubcarr.DisplayName = "X Scale/Div";

            // Reference position offers Left, Center and Right with ordinals 0 to 2; display names
            // come from the enum's ToString.
            m_XRefPositionMERVsSubcarr.Key = "XRefPositionMERVsSubcarr";
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            // Left is the default position for every trace except AmpVsTime, which starts at
            // Center.
            m_XRefPositionMERVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionMERVsSubcarr.Value = m_XRefPositionMERVsSubcarr.DefaultValue;

            // Auto-scaling starts on for every trace; the ref/scale values above keep their own
            // defaults whichever way this flag is set.
            m_XAutoScalingMERVsSubcarr.Key = "XAutoScalingMERVsSubcarr";
            m_XAutoScalingMERVsSubcarr.DefaultValue = true;
            m_XAutoScalingMERVsSubcarr.Value = m_XAutoScalingMERVsSubcarr.DefaultValue;
            m_XAutoScalingMERVsSubcarr.SaveRecallType = 22;

            // Same range, steps and formatting as the MER subcarrier reference, under its own key,
            // so each trace keeps an independent value.
            m_XRefValueAmpVsSubcarr.SaveRecallType = 0;
            m_XRefValueAmpVsSubcarr.Key = "XRefValueAmpVsSubcarr";
            m_XRefValueAmpVsSubcarr.MinValue = 0;
            m_XRefValueAmpVsSubcarr.MaxValue = 40000;
            m_XRefValueAmpVsSubcarr.DefaultValue = 0;
            m_XRefValueAmpVsSubcarr.Value = m_XRefValueAmpVsSubcarr.DefaultValue;
            m_XRefValueAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueAmpVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueAmpVsSubcarr.DisplayName = "X Ref";

            // Same scale range and default (170.4) as the MER subcarrier scale.
            m_XScaleDivAmpVsSubcarr.SaveRecallType = 0;
            m_XScaleDivAmpVsSubcarr.Key = "XScaleDivAmpVsSubcarr";
            m_XScaleDivAmpVsSubcarr.MinValue = 1;
            m_XScaleDivAmpVsSubcarr.MaxValue = 4000;
            m_XScaleDivAmpVsSubcarr.DefaultValue = 213*0.8;
            m_XScaleDivAmpVsSubcarr.Value = m_XScaleDivAmpVsSubcarr.DefaultValue;
            m_XScaleDivAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivAmpVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivAmpVsSubcarr.DisplayName = "X Scale/Div";

            // Amplitude-vs-subcarrier position, likewise defaulting to Left.
            m_XRefPositionAmpVsSubcarr.Key = "XRefPositionAmpVsSubcarr";
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionAmpVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionAmpVsSubcarr.Value = m_XRefPositionAmpVsSubcarr.DefaultValue;

            m_XAutoScalingAmpVsSubcarr.Key = "XAutoScalingAmpVsSubcarr";
            m_XAutoScalingAmpVsSubcarr.DefaultValue = true;
            m_XAutoScalingAmpVsSubcarr.Value = m_XAutoScalingAmpVsSubcarr.DefaultValue;
            m_XAutoScalingAmpVsSubcarr.SaveRecallType = 22;

            // Phase-vs-subcarrier reference, identical in range and format to the other subcarrier
            // references.
            m_XRefValuePhaseVsSubcarr.SaveRecallType = 0;
            m_XRefValuePhaseVsSubcarr.Key = "XRefValuePhaseVsSubcarr";
            m_XRefValuePhaseVsSubcarr.MinValue = 0;
            m_XRefValuePhaseVsSubcarr.MaxValue = 40000;
            m_XRefValuePhaseVsSubcarr.DefaultValue = 0;
            m_XRefValuePhaseVsSubcarr.Value = m_XRefValuePhaseVsSubcarr.DefaultValue;
            m_XRefValuePhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePhaseVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePhaseVsSubcarr.DisplayName = "X Ref";

            // Phase scale also defaults to 213 × 0.8 = 170.4.
            m_XScaleDivPhaseVsSubcarr.SaveRecallType = 0;
            m_XScaleDivPhaseVsSubcarr.Key = "XScaleDivPhaseVsSubcarr";
            m_XScaleDivPhaseVsSubcarr.MinValue = 1;
            m_XScaleDivPhaseVsSubcarr.MaxValue = 4000;
            m_XScaleDivPhaseVsSubcarr.DefaultValue = 213*0.8;
            m_XScaleDivPhaseVsSubcarr.Value = m_XScaleDivPhaseVsSubcarr.DefaultValue;
            m_XScaleDivPhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPhaseVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPhaseVsSubcarr.DisplayName = "X Scale/Div";

            // Phase-vs-subcarrier position, defaulting to Left.
            m_XRefPositionPhaseVsSubcarr.Key = "XRefPositionPhaseVsSubcarr";
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionPhaseVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionPhaseVsSubcarr.Value = m_XRefPositionPhaseVsSubcarr.DefaultValue;

            m_XAutoScalingPhaseVsSubcarr.Key = "XAutoScalingPhaseVsSubcarr";
            m_XAutoScalingPhaseVsSubcarr.DefaultValue = true;
            m_XAutoScalingPhaseVsSubcarr.Value = m_XAutoScalingPhaseVsSubcarr.DefaultValue;
            m_XAutoScalingPhaseVsSubcarr.SaveRecallType = 22;

            // Group-delay trace reference, configured like the other three subcarrier references.
            m_XRefValueGDVsSubcarr.SaveRecallType = 0;
            m_XRefValueGDVsSubcarr.Key = "XRefValueGDVsSubcarr";
            m_XRefValueGDVsSubcarr.MinValue = 0;
            m_XRefValueGDVsSubcarr.MaxValue = 40000;
            m_XRefValueGDVsSubcarr.DefaultValue = 0;
            m_XRefValueGDVsSubcarr.Value = m_XRefValueGDVsSubcarr.DefaultValue;
            m_XRefValueGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueGDVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueGDVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivGDVsSubcarr.SaveRecallType = 0;
            m_XScaleDivGDVsSubcarr.Key = "XScaleDivGDVsSubcarr";
            m_XScaleDivGDVsSubcarr.MinValue = 1;
            m_XScaleDivGDVsSubcarr.MaxValue = 4000;
            // Unlike the other subcarrier scales, this default subtracts 0.1: 213 × 0.8 − 0.1 =
            // 170.3, shown as 170.3 subcarr.
            m_XScaleDivGDVsSubcarr.DefaultValue = 213*0.8-0.1;
            m_XScaleDivGDVsSubcarr.Value = m_XScaleDivGDVsSubcarr.DefaultValue;
            m_XScaleDivGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivGDVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivGDVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionGDVsSubcarr.Key = "XRefPositionGDVsSubcarr";
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionGDVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionGDVsSubcarr.Value = m_XRefPositionGDVsSubcarr.DefaultValue;

            m_XAutoScalingGDVsSubcarr.Key = "XAutoScalingGDVsSubcarr";
            m_XAutoScalingGDVsSubcarr.DefaultValue = true;
            m_XAutoScalingGDVsSubcarr.Value = m_XAutoScalingGDVsSubcarr.DefaultValue;
            m_XAutoScalingGDVsSubcarr.SaveRecallType = 22;

            // Time reference allows −20 to 20 and starts at 0.
            m_XRefValueAmpVsTime.SaveRecallType = 0;
            m_XRefValueAmpVsTime.Key = "XRefValueAmpVsTime";
            m_XRefValueAmpVsTime.MinValue = -20;
            m_XRefValueAmpVsTime.MaxValue = 20;
            m_XRefValueAmpVsTime.DefaultValue = 0;
            m_XRefValueAmpVsTime.Value = m_XRefValueAmpVsTime.DefaultValue;
            // Knob steps are 10e-6 and key steps 50e-6; the distance reference below uses these
            // same steps multiplied by 3e8.
            m_XRefValueAmpVsTime.RpgProvider = new ConstantStepProvider(10e-6);
            m_XRefValueAmpVsTime.StepProvider = new ConstantStepProvider(50e-6);
            m_XRefValueAmpVsTime.FormatString = "{0:A4}s";
            // Creates its own Fixed(8) accuracy here instead of using the shared Fixed(1) object.
            m_XRefValueAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XRefValueAmpVsTime.DisplayName = "X Ref";

            // Time scale per division runs from 50e-9 to 1 and starts at 100e-9.
            m_XScaleDivAmpVsTime.SaveRecallType = 0;
            m_XScaleDivAmpVsTime.Key = "XScaleDivAmpVsTime";
            m_XScaleDivAmpVsTime.MinValue = 50e-9;
            m_XScaleDivAmpVsTime.MaxValue = 1;
            m_XScaleDivAmpVsTime.DefaultValue = 100e-9;
            m_XScaleDivAmpVsTime.Value = m_XScaleDivAmpVsTime.DefaultValue;
            m_XScaleDivAmpVsTime.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.FormatString = "{0:A4}s";
            m_XScaleDivAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XScaleDivAmpVsTime.DisplayName = "X Scale/Div";

            // Each distance limit is the matching time limit times 3e8: ±20 × 3e8 = ±6e9.
            m_XRefValueAmpVsDistance.SaveRecallType = 0;
            m_XRefValueAmpVsDistance.Key = "XRefValueAmpVsDistance";
            m_XRefValueAmpVsDistance.MinValue = -6e9;
            m_XRefValueAmpVsDistance.MaxValue = 6e9;
            m_XRefValueAmpVsDistance.DefaultValue = 0;
            m_XRefValueAmpVsDistance.Value = m_XRefValueAmpVsDistance.DefaultValue;
            // Knob step 3e8 × 10e-6 = 3000, mirroring the 10e-6 time knob step.
            m_XRefValueAmpVsDistance.RpgProvider = new ConstantStepProvider(3e8 * 10e-6);
            // Step key moves by 15000, which equals 3e8 × 50e-6, the time step-key size.
            m_XRefValueAmpVsDistance.StepProvider = new ConstantStepProvider(15000);
            // No FormatString is set for either distance parameter; only the " m" suffix is added.
            m_XRefValueAmpVsDistance.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsDistance.FormattedValueSuffix = " m";
            m_XRefValueAmpVsDistance.DisplayName = "X Ref";

            // Distance scale mirrors the time scale through the same 3e8 factor.
            m_XScaleDivAmpVsDistance.SaveRecallType = 0;
            m_XScaleDivAmpVsDistance.Key = "XScaleDivAmpVsDistance";
            // Minimum 15 equals 3e8 × 50e-9 and maximum 3e8 equals 3e8 × 1, matching the time
            // scale's limits.
            m_XScaleDivAmpVsDistance.MinValue = 15;
            m_XScaleDivAmpVsDistance.MaxValue = 3e8;
            // Default 3e8 × 100e-9 = 30, the distance counterpart of the 100e-9 time default.
            m_XScaleDivAmpVsDistance.DefaultValue = 3e8 * 100e-9;
            m_XScaleDivAmpVsDistance.Value = m_XScaleDivAmpVsDistance.DefaultValue;
            m_XScaleDivAmpVsDistance.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsDistance.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsDistance.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsDistance.FormattedValueSuffix = " m";
            m_XScaleDivAmpVsDistance.DisplayName = "X Scale/Div";

            // One position parameter serves both the time and distance units of VIEW4, since no
            // distance-specific position exists.
            m_XRefPositionAmpVsTime.Key = "XRefPositionAmpVsTime";
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            // Center is the default here, while every other reference position defaults to Left.
            m_XRefPositionAmpVsTime.DefaultValue = XRefPosition.Center;
            m_XRefPositionAmpVsTime.Value = m_XRefPositionAmpVsTime.DefaultValue;

            // Like the position, this single auto-scaling flag is shared by VIEW4's time and
            // distance units.
            m_XAutoScalingAmpVsTime.Key = "XAutoScalingAmpVsTime";
            m_XAutoScalingAmpVsTime.DefaultValue = true;
            m_XAutoScalingAmpVsTime.Value = m_XAutoScalingAmpVsTime.DefaultValue;
            m_XAutoScalingAmpVsTime.SaveRecallType = 22;

            // MER-vs-time reference ranges 0 to 5000 with two decimals and an empty suffix, so
            // values show as plain numbers.
            m_XRefValueMERVsTime.SaveRecallType = 0;
            m_XRefValueMERVsTime.Key = "XRefValueMERVsTime";
            m_XRefValueMERVsTime.MinValue = 0;
            m_XRefValueMERVsTime.MaxValue = 5000;
            m_XRefValueMERVsTime.DefaultValue = 0;
            m_XRefValueMERVsTime.Value = m_XRefValueMERVsTime.DefaultValue;
            m_XRefValueMERVsTime.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsTime.StepProvider = m_SixPPDStepProvider;
            m_XRefValueMERVsTime.FormatString = "{0:F2}";
            // Fixed(2) accuracy matches the two-decimal "{0:F2}" format used for this pair.
            m_XRefValueMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_XRefValueMERVsTime.FormattedValueSuffix = "";
            m_XRefValueMERVsTime.DisplayName = "X Ref";

            // Scale per division runs from 1 to 1000, starting at 100.
            m_XScaleDivMERVsTime.SaveRecallType = 0;
            m_XScaleDivMERVsTime.Key = "XScaleDivMERVsTime";
            m_XScaleDivMERVsTime.MinValue = 1;
            m_XScaleDivMERVsTime.MaxValue = 1000;
            m_XScaleDivMERVsTime.DefaultValue = 100;
            m_XScaleDivMERVsTime.Value = m_XScaleDivMERVsTime.DefaultValue;
            m_XScaleDivMERVsTime.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsTime.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsTime.FormatString = "{0:F2}";
            m_XScaleDivMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_XScaleDivMERVsTime.FormattedValueSuffix = "";
            m_XScaleDivMERVsTime.DisplayName = "X Scale/Div";

            // MER-vs-time position, defaulting to Left.
            m_XRefPositionMERVsTime.Key = "XRefPositionMERVsTime";
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionMERVsTime.DefaultValue = XRefPosition.Left;
            m_XRefPositionMERVsTime.Value = m_XRefPositionMERVsTime.DefaultValue;

            // MER-vs-time auto-scaling, on by default and using SaveRecallType 22 like the other
            // flags.
            m_XAutoScalingMERVsTime.Key = "XAutoScalingMERVsTime";
            m_XAutoScalingMERVsTime.DefaultValue = true;
            m_XAutoScalingMERVsTime.Value = m_XAutoScalingMERVsTime.DefaultValue;
            m_XAutoScalingMERVsTime.SaveRecallType = 22;
        }

        /// <summary>
        /// Binds each parameter to a SCPI path under :DISPlay:EVMTtwo. Bracketed nodes are optional
        /// in SCPI, so for example the subcarrier reference answers to both ...X:RLEVel and
        /// ...X:SCALe:CARRier:RLEVel.
        /// </summary>
        private void SetScpis()
        {
            // Inserted into every path, so all the commands built below share the same subsystem
            // node.
            string EvmType = "EVMTtwo";
            // MERVsSubcarr
            SetScpiCommand(m_XScaleType, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe]:TYPE");
            // The frequency pair needs the explicit FREQuency node, while the subcarrier pair's
            // CARRier node is optional, so bare X:RLEVel and X:PDIVision reach the subcarrier
            // values.
            SetScpiCommand(m_XRefValueMERVsFreq, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsFreq, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:PDIVision");
            SetScpiCommand(m_XRefValueMERVsSubcarr, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsSubcarr, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:PDIVision");
            // VIEW2's position and coupling paths are bound only to the subcarrier parameters, so
            // the frequency pair has no SCPI position or auto-scaling of its own.
            SetScpiCommand(m_XRefPositionMERVsSubcarr, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingMERVsSubcarr, ":DISPlay:" + EvmType + ":VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");
            // AmpVsSubcarr
            SetScpiCommand(m_XRefValueAmpVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            // AmpVsSubcarr, PhaseVsSubcarr and GDVsSubcarr sit in VIEW3 windows 1, 2 and 3, so
            // only the window number distinguishes their otherwise identical paths.
            SetScpiCommand(m_XScaleDivAmpVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionAmpVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAmpVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");
            // PhaseVsSubcarr
            SetScpiCommand(m_XRefValuePhaseVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            // Phase-vs-subcarrier scale, VIEW3 window 2.
            SetScpiCommand(m_XScaleDivPhaseVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPhaseVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingPhaseVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");
            // GDVsSubcarr
            SetScpiCommand(m_XRefValueGDVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
            // Group-delay scale, VIEW3 window 3.
            SetScpiCommand(m_XScaleDivGDVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionGDVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingGDVsSubcarr, ":DISPlay:" + EvmType + ":VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");
            // AmpVsTime
            SetScpiCommand(m_XRefValueAmpVsTime, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:RLEVel");
            // The TIME node is optional, so bare X:RLEVel and X:PDIVision in VIEW4 reach the time
            // parameters, while distance values need the explicit DISTance node.
            SetScpiCommand(m_XScaleDivAmpVsTime, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:PDIVision");
            // VIEW4's position and coupling paths carry no unit node, consistent with one position
            // and one flag serving both time and distance.
            SetScpiCommand(m_XRefPositionAmpVsTime, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAmpVsTime, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");
            // Distance reference, reached only through the required DISTance node.
            SetScpiCommand(m_XRefValueAmpVsDistance, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:RLEVel");
            // Distance scale per division, also requiring the DISTance node.
            SetScpiCommand(m_XScaleDivAmpVsDistance, ":DISPlay:" + EvmType + ":VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:PDIVision");
            // VIEW4's TYPE path selects between Time and Distance, parallel to VIEW2's TYPE path
            // bound to the Carrier/Freq enum.
            SetScpiCommand(m_XScaleTypeForCirView, ":DISPlay:"+EvmType+":VIEW4:WINDow1:TRACe:X[:SCALe]:TYPE");

            // MERVsTime
            SetScpiCommand(m_XRefValueMERVsTime, ":DISPlay:" + EvmType + ":VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel");
            // MER-vs-time scale, VIEW5 window 1.
            SetScpiCommand(m_XScaleDivMERVsTime, ":DISPlay:" + EvmType + ":VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision");
            // MER-vs-time reference position, VIEW5 window 1.
            SetScpiCommand(m_XRefPositionMERVsTime, ":DISPlay:" + EvmType + ":VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition");
            // Last binding; VIEW5 has no TYPE path because its X axis has a single unit.
            SetScpiCommand(m_XAutoScalingMERVsTime, ":DISPlay:"+EvmType+":VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle");
        }
        #endregion Construction and Setup

    }
}
