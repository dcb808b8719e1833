/*
 * Sets up the X-axis display parameters for several views of the measurement and gives each one a
 * SCPI command path. View 2 has a carrier-or-frequency axis type. View 4 has a time-or-distance
 * axis type. The trace windows each get a reference value, a scale per division, a reference
 * position and an auto-scaling flag. The constructor keeps the data dictionary, then runs
 * InitializeDataObjects to set keys, ranges, defaults, steppers, formats and display names on the
 * field objects, and then SetScpis to pass those same objects to the base class command calls.
 * Each parameter is therefore fully configured before it is bound to a command.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// The XScaleParamsState is the State associated with Meas Setup/X Axis display functions.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        #region Private Fields

        private IDataDictionary m_data;
        /// <summary>
        /// One shared instance of 10 serves as both RpgProvider and StepProvider for all eight
        /// subcarrier reference and scale parameters. Replacing it here changes the stepping of all
        /// of them at once.
        /// </summary>
        private ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10);
        private SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();
        /// <summary>
        /// Shared fixed accuracy of 1 for the frequency, subcarrier and distance parameters. The
        /// two time parameters each build their own Fixed(8) instead.
        /// </summary>
        private FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);
        /// <summary>
        /// Axis unit choice for view 2, bound to its TYPE command. Its members Carrier and Freq are
        /// added in InitializeDataObjects.
        /// </summary>
        private IEnumParameter m_XScaleType = new EnumParameter<XScaleType>(false, (EnumDisplayNameDelegate)null);
        /// <summary>
        /// Axis unit choice for view 4, Time or Distance, bound to the TYPE command under VIEW4.
        /// </summary>
        private IEnumParameter m_XScaleTypeForCirView = new EnumParameter<XScaleTypeForCIR>(false, (EnumDisplayNameDelegate)null);
        /// <summary>
        /// View 2 keeps two separate reference/scale pairs, one in hertz here and one in subcarrier
        /// units below. Each pair is addressed by its own branch of the command tree.
        /// </summary>
        private IFrequencyParameter m_XRefValueMERVsFreq = new FrequencyParameter();
        private IFrequencyParameter m_XScaleDivMERVsFreq = new FrequencyParameter();
        private IDoubleParameter m_XRefValueMERVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivMERVsSubcarr = new DoubleParameter();
        /// <summary>
        /// Each window gets its own reference position object with identical members, so positions
        /// set in one window do not carry into another.
        /// </summary>
        private IEnumParameter m_XRefPositionMERVsSubcarr = new EnumParameter<XRefPosition>(false, (EnumDisplayNameDelegate)null);
        private IBooleanParameter m_XAutoScalingMERVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValueAmpVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivAmpVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionAmpVsSubcarr = new EnumParameter<XRefPosition>(false, (EnumDisplayNameDelegate)null);
        private IBooleanParameter m_XAutoScalingAmpVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValuePhaseVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivPhaseVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionPhaseVsSubcarr = new EnumParameter<XRefPosition>(false, (EnumDisplayNameDelegate)null);
        private IBooleanParameter m_XAutoScalingPhaseVsSubcarr = new BooleanParameter();
        private IDoubleParameter m_XRefValueGDVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivGDVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionGDVsSubcarr = new EnumParameter<XRefPosition>(false, (EnumDisplayNameDelegate)null);
        private IBooleanParameter m_XAutoScalingGDVsSubcarr = new BooleanParameter();
        /// <summary>
        /// Time-axis reference and scale for view 4, in seconds. The distance pair below has its
        /// limits derived from these by the factor 3e8.
        /// </summary>
        private ITimeParameter m_XRefValueAmpVsTime = new TimeParameter();
        private ITimeParameter m_XScaleDivAmpVsTime = new TimeParameter();
        private IEnumParameter m_XRefPositionAmpVsTime = new EnumParameter<XRefPosition>(false, (EnumDisplayNameDelegate)null);
        private IBooleanParameter m_XAutoScalingAmpVsTime = new BooleanParameter();
        private IDoubleParameter m_XRefValueErrVsDistance = new DoubleParameter();
        private IDoubleParameter m_XScaleDivErrVsDistance = new DoubleParameter();
        private IFrequencyParameter Span = new FrequencyParameter();

        #endregion

        /// <summary>
        /// The XScaleParamsState is the State associated with Meas Setup/X Axis display functions.
        /// </summary>
        /// <param name="data">IDataDictionary to use.</param>
        public XScaleParamsStateFactory(IDataDictionary data) : base("XScaleParamsStateFactory")
        {
            m_data = data;

            // Values must be in place before SetScpis binds the commands. Both methods work on the
            // field objects created by the initializers above.
            InitializeDataObjects();
            SetScpis();
        }

        #region Private Methods

        /// <summary>
        /// Initialize all the data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // The mixed-case strings follow the SCPI long/short form convention, so CARRier also
            // accepts CARR and FREQuency accepts FREQ. The fourth argument numbers the members 0
            // and 1 in the order they are added.
            m_XScaleType.Key = "XScaleType";
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Carrier, XScaleType.Carrier.ToString(), "CARRier", 0, true, true));
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Freq, XScaleType.Freq.ToString(), "FREQuency", 1, true, true));
            // DefaultValue is assigned before Value in every block, so each parameter starts at
            // its own default.
            m_XScaleType.DefaultValue = XScaleType.Carrier;
            m_XScaleType.Value = XScaleType.Carrier;

            m_XScaleTypeForCirView.Key = "XScaleTypeForCirView";
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Time, XScaleTypeForCIR.Time.ToString(), "TIME", 0, true, true));
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Distance, XScaleTypeForCIR.Distance.ToString(), "DISTance", 1, true, true));
            m_XScaleTypeForCirView.DefaultValue = XScaleTypeForCIR.Time;
            m_XScaleTypeForCirView.Value = XScaleTypeForCIR.Time;

            // Range is 0 to 3000000000 Hz. The knob moves in 10000 Hz steps and the step keys in
            // 1000000 Hz steps. Unlike the subcarrier values, it gets fresh step provider
            // instances of its own.
            m_XRefValueMERVsFreq.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueMERVsFreq.Key = "XRefValueMERVsFreq";
            m_XRefValueMERVsFreq.MinValue = 0;
            m_XRefValueMERVsFreq.MaxValue = 3000000000;
            m_XRefValueMERVsFreq.DefaultValue = 713142857;
            m_XRefValueMERVsFreq.Value = m_XRefValueMERVsFreq.DefaultValue;
            m_XRefValueMERVsFreq.RpgProvider = new ConstantStepProvider(10000);
            m_XRefValueMERVsFreq.StepProvider = new ConstantStepProvider(1000000);
            m_XRefValueMERVsFreq.FormatString = "{0:A7} Hz";
            m_XRefValueMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsFreq.DisplayName = "X Ref";

            // Scale per division runs from 1 Hz to 500000000 Hz with a default of 1000000 Hz. Knob
            // and step use two separate ThreePPDStepProvider instances.
            m_XScaleDivMERVsFreq.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivMERVsFreq.Key = "XScaleDivMERVsFreq";
            m_XScaleDivMERVsFreq.MinValue = 1;
            m_XScaleDivMERVsFreq.MaxValue = 500000000;
            m_XScaleDivMERVsFreq.DefaultValue = 1000000;
            m_XScaleDivMERVsFreq.Value = m_XScaleDivMERVsFreq.DefaultValue;
            m_XScaleDivMERVsFreq.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.FormatString = "{0:A7} Hz";
            m_XScaleDivMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsFreq.DisplayName = "X Scale/Div";

            // Subcarrier reference spans 0 to 40000 with a default of 0. The F1 format keeps one
            // decimal, so 0 shows as 0.0, and the text subcarr is attached as a suffix.
            m_XRefValueMERVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueMERVsSubcarr.Key = "XRefValueMERVsSubcarr";
            m_XRefValueMERVsSubcarr.MinValue = 0;
            m_XRefValueMERVsSubcarr.MaxValue = 40000;
            m_XRefValueMERVsSubcarr.DefaultValue = 0;
            m_XRefValueMERVsSubcarr.Value = m_XRefValueMERVsSubcarr.DefaultValue;
            m_XRefValueMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueMERVsSubcarr.DisplayName = "X Ref";

            // Scale per division is limited to 1..4000, a tenth of the reference maximum. Its
            // default 681.6 formats under F1 as 681.6.
            m_XScaleDivMERVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivMERVsSubcarr.Key = "XScaleDivMERVsSubcarr";
            m_XScaleDivMERVsSubcarr.MinValue = 1;
            m_XScaleDivMERVsSubcarr.MaxValue = 4000;
            m_XScaleDivMERVsSubcarr.DefaultValue = 681.600000;
            m_XScaleDivMERVsSubcarr.Value = m_XScaleDivMERVsSubcarr.DefaultValue;
            m_XScaleDivMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivMERVsSubcarr.DisplayName = "X Scale/Div";

            // Reference position members are indexed 0 to 2 as Left, Center and Right. Subcarrier
            // windows default to Left.
            m_XRefPositionMERVsSubcarr.Key = "XRefPositionMERVsSubcarr";
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionMERVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionMERVsSubcarr.Value = m_XRefPositionMERVsSubcarr.DefaultValue;

            // Auto-scaling starts on. Its save/recall type is UserInformational, while the numeric
            // value parameters use Normal.
            m_XAutoScalingMERVsSubcarr.Key = "XAutoScalingMERVsSubcarr";
            m_XAutoScalingMERVsSubcarr.DefaultValue = true;
            m_XAutoScalingMERVsSubcarr.Value = m_XAutoScalingMERVsSubcarr.DefaultValue;
            m_XAutoScalingMERVsSubcarr.SaveRecallType = SaveRecallProperties.UserInformational;



            // The amplitude-vs-subcarrier block repeats the view 2 subcarrier settings exactly:
            // same range, default 0, shared steppers, F1 format and suffix.
            m_XRefValueAmpVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueAmpVsSubcarr.Key = "XRefValueAmpVsSubcarr";
            m_XRefValueAmpVsSubcarr.MinValue = 0;
            m_XRefValueAmpVsSubcarr.MaxValue = 40000;
            m_XRefValueAmpVsSubcarr.DefaultValue = 0;
            m_XRefValueAmpVsSubcarr.Value = m_XRefValueAmpVsSubcarr.DefaultValue;
            m_XRefValueAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueAmpVsSubcarr.DisplayName = "X Ref";

            // Same 1..4000 limits and 681.6 default as the view 2 subcarrier scale.
            m_XScaleDivAmpVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivAmpVsSubcarr.Key = "XScaleDivAmpVsSubcarr";
            m_XScaleDivAmpVsSubcarr.MinValue = 1;
            m_XScaleDivAmpVsSubcarr.MaxValue = 4000;
            m_XScaleDivAmpVsSubcarr.DefaultValue = 681.600000;
            m_XScaleDivAmpVsSubcarr.Value = m_XScaleDivAmpVsSubcarr.DefaultValue;
            m_XScaleDivAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivAmpVsSubcarr.DisplayName = "X Scale/Div";

            // Separate reference position for the amplitude window, default Left.
            m_XRefPositionAmpVsSubcarr.Key = "XRefPositionAmpVsSubcarr";
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionAmpVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionAmpVsSubcarr.Value = m_XRefPositionAmpVsSubcarr.DefaultValue;

            m_XAutoScalingAmpVsSubcarr.Key = "XAutoScalingAmpVsSubcarr";
            m_XAutoScalingAmpVsSubcarr.DefaultValue = true;
            m_XAutoScalingAmpVsSubcarr.Value = m_XAutoScalingAmpVsSubcarr.DefaultValue;
            m_XAutoScalingAmpVsSubcarr.SaveRecallType = SaveRecallProperties.UserInformational;

            // The phase window repeats the same subcarrier reference settings, 0..40000 with a
            // default of 0.
            m_XRefValuePhaseVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValuePhaseVsSubcarr.Key = "XRefValuePhaseVsSubcarr";
            m_XRefValuePhaseVsSubcarr.MinValue = 0;
            m_XRefValuePhaseVsSubcarr.MaxValue = 40000;
            m_XRefValuePhaseVsSubcarr.DefaultValue = 0;
            m_XRefValuePhaseVsSubcarr.Value = m_XRefValuePhaseVsSubcarr.DefaultValue;
            m_XRefValuePhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePhaseVsSubcarr.DisplayName = "X Ref";


            // Phase scale uses the same 1..4000 limits and 681.6 default.
            m_XScaleDivPhaseVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivPhaseVsSubcarr.Key = "XScaleDivPhaseVsSubcarr";
            m_XScaleDivPhaseVsSubcarr.MinValue = 1;
            m_XScaleDivPhaseVsSubcarr.MaxValue = 4000;
            m_XScaleDivPhaseVsSubcarr.DefaultValue = 681.600000;
            m_XScaleDivPhaseVsSubcarr.Value = m_XScaleDivPhaseVsSubcarr.DefaultValue;
            m_XScaleDivPhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPhaseVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionPhaseVsSubcarr.Key = "XRefPositionPhaseVsSubcarr";
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionPhaseVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionPhaseVsSubcarr.Value = m_XRefPositionPhaseVsSubcarr.DefaultValue;

            m_XAutoScalingPhaseVsSubcarr.Key = "XAutoScalingPhaseVsSubcarr";
            m_XAutoScalingPhaseVsSubcarr.DefaultValue = true;
            m_XAutoScalingPhaseVsSubcarr.Value = m_XAutoScalingPhaseVsSubcarr.DefaultValue;
            m_XAutoScalingPhaseVsSubcarr.SaveRecallType = SaveRecallProperties.UserInformational;

            // Group delay reference uses the same 0..40000 range and default 0 as the other
            // subcarrier windows.
            m_XRefValueGDVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueGDVsSubcarr.Key = "XRefValueGDVsSubcarr";
            m_XRefValueGDVsSubcarr.MinValue = 0;
            m_XRefValueGDVsSubcarr.MaxValue = 40000;
            m_XRefValueGDVsSubcarr.DefaultValue = 0;
            m_XRefValueGDVsSubcarr.Value = m_XRefValueGDVsSubcarr.DefaultValue;
            m_XRefValueGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.StepProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueGDVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivGDVsSubcarr.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivGDVsSubcarr.Key = "XScaleDivGDVsSubcarr";
            m_XScaleDivGDVsSubcarr.MinValue = 1;
            m_XScaleDivGDVsSubcarr.MaxValue = 4000;
            // Unlike the other three subcarrier scales, which default to 681.6, this one defaults
            // to 681.5.
            m_XScaleDivGDVsSubcarr.DefaultValue = 681.500000;
            m_XScaleDivGDVsSubcarr.Value = m_XScaleDivGDVsSubcarr.DefaultValue;
            m_XScaleDivGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivGDVsSubcarr.StepProvider = m_ConstantStepProvider10;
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
            m_XAutoScalingGDVsSubcarr.SaveRecallType = SaveRecallProperties.UserInformational;

            // Time reference spans -20 to 20 seconds. The knob step is 0.00001 s and the key step
            // 0.00005 s. The A4 format is followed by s with no space, whereas the distance values
            // append a suffix with a leading space.
            m_XRefValueAmpVsTime.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueAmpVsTime.Key = "XRefValueAmpVsTime";
            m_XRefValueAmpVsTime.MinValue = -20;
            m_XRefValueAmpVsTime.MaxValue = 20;
            m_XRefValueAmpVsTime.DefaultValue = 0;
            m_XRefValueAmpVsTime.Value = m_XRefValueAmpVsTime.DefaultValue;
            m_XRefValueAmpVsTime.RpgProvider = new ConstantStepProvider(0.00001);
            m_XRefValueAmpVsTime.StepProvider = new ConstantStepProvider(0.00005);
            m_XRefValueAmpVsTime.FormatString = "{0:A4}s";
            m_XRefValueAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XRefValueAmpVsTime.DisplayName = "X Ref";

            m_XScaleDivAmpVsTime.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivAmpVsTime.Key = "XScaleDivAmpVsTime";
            // Time scale per division runs from 0.00000005 s to 1 s with a default of 0.0000001 s,
            // using the time-specific Fixed(8) accuracy.
            m_XScaleDivAmpVsTime.MinValue = 0.00000005;
            m_XScaleDivAmpVsTime.MaxValue = 1;
            m_XScaleDivAmpVsTime.DefaultValue = 0.0000001;
            m_XScaleDivAmpVsTime.Value = m_XScaleDivAmpVsTime.DefaultValue;
            m_XScaleDivAmpVsTime.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.FormatString = "{0:A4}s";
            m_XScaleDivAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XScaleDivAmpVsTime.DisplayName = "X Scale/Div";

            // Each distance limit is the matching time value times 3e8. The -20..20 s range gives
            // -6000000000..6000000000, and the 0.00001 s and 0.00005 s steps give about 3000 and
            // 15000. No FormatString is set here, only the " m" suffix.
            m_XRefValueErrVsDistance.SaveRecallType = SaveRecallProperties.Normal;
            m_XRefValueErrVsDistance.Key = "XRefValueAmpVsDistance";
            m_XRefValueErrVsDistance.MinValue = -6000000000;
            m_XRefValueErrVsDistance.MaxValue = 6000000000;
            m_XRefValueErrVsDistance.DefaultValue = 0;
            m_XRefValueErrVsDistance.Value = m_XRefValueErrVsDistance.DefaultValue;
            m_XRefValueErrVsDistance.RpgProvider = new ConstantStepProvider(3000.0000000000005);
            m_XRefValueErrVsDistance.StepProvider = new ConstantStepProvider(15000);
            m_XRefValueErrVsDistance.Accuracy = m_FixedAccuracy1;
            m_XRefValueErrVsDistance.FormattedValueSuffix = " m";
            m_XRefValueErrVsDistance.DisplayName = "X Ref";

            m_XScaleDivErrVsDistance.SaveRecallType = SaveRecallProperties.Normal;
            m_XScaleDivErrVsDistance.Key = "XScaleDivAmpVsDistance";
            // The minimum per division is 15 m. The default is the time default times 3e8, 30 m.
            m_XScaleDivErrVsDistance.MinValue = 15;
            // The upper limit 300000000 equals the time scale maximum of 1 s times 3e8. The 15
            // minimum likewise equals 0.00000005 s times 3e8.
            m_XScaleDivErrVsDistance.MaxValue = 300000000;
            m_XScaleDivErrVsDistance.DefaultValue = 3e8 * 0.0000001;
            m_XScaleDivErrVsDistance.Value = m_XScaleDivErrVsDistance.DefaultValue;
            m_XScaleDivErrVsDistance.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsDistance.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsDistance.Accuracy = m_FixedAccuracy1;
            m_XScaleDivErrVsDistance.FormattedValueSuffix = " m";
            m_XScaleDivErrVsDistance.DisplayName = "X Scale/Div";

            // The time-axis reference position defaults to Center, whereas every subcarrier window
            // defaults to Left.
            m_XRefPositionAmpVsTime.Key = "XRefPositionAmpVsTime";
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionAmpVsTime.DefaultValue = XRefPosition.Center;
            m_XRefPositionAmpVsTime.Value = m_XRefPositionAmpVsTime.DefaultValue;

            // View 4 auto-scaling starts on, with the same UserInformational save/recall type as
            // the other coupling flags.
            m_XAutoScalingAmpVsTime.Key = "XAutoScalingAmpVsTime";
            m_XAutoScalingAmpVsTime.DefaultValue = true;
            m_XAutoScalingAmpVsTime.Value = m_XAutoScalingAmpVsTime.DefaultValue;
            m_XAutoScalingAmpVsTime.SaveRecallType = SaveRecallProperties.UserInformational;

        }

        /// <summary>
        /// Set the right command for each parameter.
        /// </summary>
        private void SetScpis()
        {
            // Square-bracketed nodes are optional in SCPI. A bare ...:TRACe:X:RLEVel under VIEW2
            // therefore reaches the subcarrier reference, while the frequency reference needs the
            // explicit :FREQuency node.
            SetScpiCommand(m_XScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:TYPE");
            SetScpiCommand(m_XRefValueMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:PDIVision");
            // The subcarrier pair sits behind the optional [:CARRier] node, making it the default
            // branch of the view 2 X scale.
            SetScpiCommand(m_XRefValueMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:PDIVision");
            // View 2 has a single reference position and a single coupling command, with no
            // carrier or frequency node. These two settings belong to the subcarrier group.
            SetScpiCommand(m_XRefPositionMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");

            // View 3 puts amplitude in window 1, phase in window 2 and group delay in window 3,
            // each with its own four commands.
            SetScpiCommand(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");

            // These aliases bind VIEW5 paths to the same amplitude parameter objects. Commands on
            // either view read and write one shared set of values rather than separate state.
            SetScpiCommandAlias(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle");


            // Phase-vs-subcarrier parameters are bound to window 2 of view 3.
            SetScpiCommand(m_XRefValuePhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");

            // Group delay parameters are bound to window 3 of view 3.
            SetScpiCommand(m_XRefValueGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");

            // View 4 mirrors the view 2 layout. Time sits behind the optional [:TIME] node as the
            // default branch, while distance needs the explicit :DISTance node. A single RPOSition
            // and COUPle pair is bound, to the time-axis parameters.
            SetScpiCommand(m_XRefValueAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:RLEVel");
            SetScpiCommand(m_XScaleDivAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:PDIVision");
            SetScpiCommand(m_XRefPositionAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");

            SetScpiCommand(m_XRefValueErrVsDistance, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:RLEVel");
            SetScpiCommand(m_XScaleDivErrVsDistance, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:PDIVision");
            // The view 4 axis type is bound last, under VIEW4 window 1, alongside the time and
            // distance scale commands.
            SetScpiCommand(m_XScaleTypeForCirView, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:TYPE");
        }

        #endregion
    }
}
