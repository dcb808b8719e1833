/*
 * Builds the parameter objects for the remaining settings of one measurement: detector, sweep,
 * gating, bandwidths, preamp, IF gain, spans and three intermodulation frequency arrays. The
 * constructor turns the measurement node, and an optional alias node, into sense and diagnostic
 * SCPI prefixes, and then calls CreateDataObjects. CreateDataObjects gives each parameter its key,
 * limits, default and save/recall level, and starts most of them at their default value. It then
 * calls SetOtherScpiCommands with the main prefixes, and again with the alias prefixes when they
 * exist, so six parameters are bound under both command trees. The internal preamp pair gets SCPI
 * paths only when IoUtils reports that the preamp is available.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Orfs;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// Derives from StateFactoryBase and passes its own name to the base constructor; all of its
    /// state lives in the private parameter fields below, which are created once per instance.
    /// </summary>
    [DesignerCategory("")]
    public class OrfsOtherParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Dictionary handed in through the constructor and kept for the lifetime of the instance.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// SCPI prefixes are built once in the constructor. Sense prefixes start with the optional
        /// [:SENSe] keyword and diagnostic prefixes start with :DIAGnostic.
        /// </summary>
        private string _senseMeasNode;
        /// <summary>
        /// The two alias prefixes are either both null or both set, because both come from the same
        /// measAliasNode argument; CreateDataObjects tests them together before the second binding
        /// pass.
        /// </summary>
        private string _senseMeasAliasNode;
        private string _diagMeasNode;
        private string _diagMeasAliasNode;

        #region Data Members

        /// <summary>
        /// Enum parameter whose allowed choices are exactly the two members added in
        /// CreateDataObjects; its SCPI path is bound in SetOtherScpiCommands.
        /// </summary>
        private IEnumParameter m_detector;

        /// <summary>
        /// Auto flag paired with the detector choice and bound to the :DETector:AUTO path next to
        /// it.
        /// </summary>
        private IBooleanParameter m_detectorAuto;

        /// <summary>
        /// Sweep time, limited to 1 ms through 10 s, with a 20 ms default.
        /// </summary>
        private ITimeParameter m_sweepTime;

        private IBooleanParameter m_sweepTimeAuto;

        /// <summary>
        /// Point count limited to 1..10000, default 801; it is kept out of save/recall and reached
        /// through the diagnostic tree.
        /// </summary>
        private IIntParameter m_dtdSweptPoints;

        /// <summary>
        /// Average type and its auto flag are the only pair saved at the Full level; most other
        /// settings use the Measurement level.
        /// </summary>
        private IEnumParameter m_vbwAvgType;

        private IBooleanParameter m_vbwAvgTypeAuto;

        /// <summary>
        /// Start frequency, default 933.4 MHz within 0..100 GHz, kept out of save/recall.
        /// </summary>
        private IFrequencyParameter m_sweptStartFrequency;

        /// <summary>
        /// Gate delay, length and source get a default and a value. Gate control and polarity get
        /// only a key and a default. None of the gate settings assigns SaveRecallType.
        /// </summary>
        private ITimeParameter m_gateDelay;

        private ITimeParameter m_gateLength;

        private IEnumParameter m_gateSource;

        private IEnumParameter m_gateControl;

        private IEnumParameter m_gatePolarity;

        /// <summary>
        /// Two UI time helpers that get only a key and are kept out of save/recall.
        /// </summary>
        private ITimeParameter m_gateDelayReferenceUI;

        private ITimeParameter m_gateMinFastUI;

        /// <summary>
        /// Resolution and video bandwidths each pair with an auto flag, and the VBW/RBW ratio pairs
        /// with its own auto flag; all six default to auto on.
        /// </summary>
        private IFrequencyParameter m_resBw;

        private IBooleanParameter m_resBwAuto;

        private IFrequencyParameter m_videoBw;

        private IBooleanParameter m_videoBwAuto;

        private IDoubleParameter m_vbwRbwRatio;

        private IBooleanParameter m_vbwRbwRatioAuto;

        /// <summary>
        /// The preamp flag and its band are bound to SCPI only when the preamp is reported
        /// available.
        /// </summary>
        private IBooleanParameter m_internalPreamp;

        private IEnumParameter m_internalPreampBand;

        /// <summary>
        /// Span and virtual span share the same limits; only span is saved and recalled.
        /// </summary>
        private IFrequencyParameter m_span;

        private IFrequencyParameter m_virtualSpan;

        private IFrequencyParameter m_centerFrequencyOffset;

        /// <summary>
        /// IF gain auto flag and the IF gain state it pairs with.
        /// </summary>
        private IBooleanParameter m_ifGainAuto;

        private IBooleanParameter m_ifGainState;

        private IEnumParameter m_burstSyncType;

        /// <summary>
        /// List of intermodulation frequencies; its elements are typed by a FrequencyParameter.
        /// </summary>
        private IListParameter m_interModFreqList;

        /// <summary>
        /// Three fixed ten-element frequency arrays that are configured identically.
        /// </summary>
        private IFrequencyParameterArray m_interModFreqArray;

        private IFrequencyParameterArray m_interMod3rdOrderFreqArray;

        private IFrequencyParameterArray m_interMod5thOrderFreqArray;

        #endregion

        /// <summary>
        /// Builds the prefixes before calling CreateDataObjects, which reads them. For example,
        /// measNode "M" with a null alias gives "[:SENSe]:M" and ":DIAGnostic:M", with both alias
        /// prefixes null, so only one binding pass runs.
        /// </summary>
        public OrfsOtherParamStateFactory(string measNode, string measAliasNode, IDataDictionary dic)
            : base("OrfsOtherParamStateFactory")
        {
            m_data = dic;
            // In SCPI syntax the square brackets mark SENSe as an optional keyword, so paths built
            // on this prefix match with or without it.
            string senseMeasTreeNode = "[:SENSe]:";
            string diagnosticsMeasTreeNode = ":DIAGnostic:";

            _senseMeasNode = senseMeasTreeNode + measNode;
            _diagMeasNode = diagnosticsMeasTreeNode + measNode;

            // The null test matters because in C# null + string gives just the string. Without it
            // a null alias would become "[:SENSe]:", which is not null, and a second set of paths
            // would be bound under that bare prefix.
            _senseMeasAliasNode = measAliasNode == null ? null : senseMeasTreeNode + measAliasNode;
            _diagMeasAliasNode = measAliasNode == null ? null : diagnosticsMeasTreeNode + measAliasNode;

            // Must stay last. SetOtherScpiCommands concatenates the prefix fields, and a prefix
            // still null at that point would silently produce paths with no measurement node.
            CreateDataObjects();
        }

        /// <summary>
        /// Runs once, from the constructor. The region assigns every parameter field before any
        /// binding call, so no field is null when it reaches SetScpiCommand.
        /// </summary>
        private void CreateDataObjects()
        {
            #region Data Object Initialization
            // Starts with no members; the two Members.Add calls below define the full set of
            // choices.
            m_detector = new EnumParameter<Detector>(false, (EnumDisplayNameDelegate)null);

            // Each member pairs the enum value with a display name and a SCPI mnemonic. Uppercase
            // letters in the mnemonic mark the short form that SCPI also accepts, such as AVER for
            // AVERage.
            m_detector.Members.Add(new EnumMemberInfo(Detector.Average, "Average", "AVERage", 1, true, true));

            m_detector.Members.Add(new EnumMemberInfo(Detector.PosPeak, "Peak", "POSitive", 2, true, true));

            // Default and value are both Average, so the parameter starts at its default.
            m_detector.DefaultValue = Detector.Average;

             m_detector.DisabledErrorMessage = "";

             m_detector.FormatProvider = null;

             m_detector.Key = "Detector";

             m_detector.Value = Detector.Average;

             m_detector.WrapAround = true;

             m_detector.SaveRecallType = SaveRecallLevel.Measurement;

            // Detector auto starts on, and its formatted text "On" is set to match.
            m_detectorAuto = new BooleanParameter();

            m_detectorAuto.AllowReentrantCalls = false;

            m_detectorAuto.CustomerVisible = true;

            m_detectorAuto.DefaultValue = true;

            m_detectorAuto.Value = true;

            m_detectorAuto.DisabledErrorMessage = "";

            m_detectorAuto.FormatProvider = null;

             m_detectorAuto.FormattedValue = "On";

             m_detectorAuto.Key = "Detector Auto";

             m_detectorAuto.SaveRecallType = SaveRecallLevel.Measurement;

            // The 0.02 s default lies inside the 1e-3..10 s limits set just below.
            m_sweepTime = new TimeParameter();

             m_sweepTime.DefaultValue = (Double)0.02;

             m_sweepTime.DisplayName = "Sweep Time";

             m_sweepTime.FormatString = "{0:A5}s";

             m_sweepTime.MaxValue = (Double)10;

             m_sweepTime.MinValue = (Double)1e-3;

             m_sweepTime.Key = "Sweep Time";

             // Value is copied from DefaultValue, so this line must come after the DefaultValue
             // assignment. Moved above it, Value would take whatever default the TimeParameter
             // started with.
             m_sweepTime.Value = m_sweepTime.DefaultValue;

             m_sweepTime.SaveRecallType = SaveRecallLevel.Measurement;

            m_sweepTimeAuto = new BooleanParameter();

             m_sweepTimeAuto.DefaultValue = true;

             m_sweepTimeAuto.Key = "Sweep Time Auto";

             m_sweepTimeAuto.Value = m_sweepTimeAuto.DefaultValue;

             m_sweepTimeAuto.SaveRecallType = SaveRecallLevel.Measurement;

            // 801 lies inside the 1..10000 limits; SaveRecallLevel.None keeps this count out of
            // saved state.
            m_dtdSweptPoints = new IntParameter();

             m_dtdSweptPoints.DefaultValue = 801;

             m_dtdSweptPoints.FormatString = "{0:G}";

             m_dtdSweptPoints.Key = "DtdSweptPoints";

             m_dtdSweptPoints.MaxValue = 10000;

             m_dtdSweptPoints.MinValue = 1;

             m_dtdSweptPoints.Value = m_dtdSweptPoints.DefaultValue;

             m_dtdSweptPoints.SaveRecallType = SaveRecallLevel.None;

            // No members are added here, unlike the detector, so the choices come from how
            // EnumParameter handles ModAverage.
            m_vbwAvgType = new EnumParameter<ModAverage>(true, (EnumDisplayNameDelegate)null);

             m_vbwAvgType.DefaultValue = ModAverage.ReplaceAverage;

             m_vbwAvgType.DisabledErrorMessage = "";

             m_vbwAvgType.FormatProvider = null;

             m_vbwAvgType.Key = "VbwAvgType";

             m_vbwAvgType.Value = m_vbwAvgType.DefaultValue;

             m_vbwAvgType.SaveRecallType = SaveRecallLevel.Full;

            m_vbwAvgTypeAuto = new BooleanParameter();

             m_vbwAvgTypeAuto.DefaultValue = true;

             m_vbwAvgTypeAuto.Key = "VbwAvgTypeAuto";

             m_vbwAvgTypeAuto.Value = m_vbwAvgTypeAuto.DefaultValue;

             m_vbwAvgTypeAuto.SaveRecallType = SaveRecallLevel.Full;

            // The default 933400000 Hz lies inside the 0..1e11 Hz limits.
            m_sweptStartFrequency = new FrequencyParameter();

             m_sweptStartFrequency.Key = "SweptStartFrequency";

             m_sweptStartFrequency.MaxValue = (Double)100000000000;

             m_sweptStartFrequency.MinValue = (Double)0;

             m_sweptStartFrequency.DefaultValue = (Double)933400000;

             m_sweptStartFrequency.Value = m_sweptStartFrequency.DefaultValue;

             m_sweptStartFrequency.SaveRecallType = SaveRecallLevel.None;

            // The default delay lies inside the 0..100 s limits. The relative accuracy of 4 uses
            // the same 4 as the A4 format string.
            m_gateDelay = new TimeParameter();

             m_gateDelay.Key = "OrfsGateDelay";

             m_gateDelay.DisplayName = "Gate Delay";

             m_gateDelay.FormatString = "{0:A4}s";

             m_gateDelay.DefaultValue = (Double)0.004945984615384616;

             m_gateDelay.MinValue = (Double)0;

             m_gateDelay.MaxValue = (Double)100;

            m_gateDelay.Accuracy = new RelativeAccuracy(4);

             m_gateDelay.Value = m_gateDelay.DefaultValue;

            // Default 0.000166154 s lies inside the 1e-7..5 s limits, with accuracy 4 to match its
            // A4 format.
            m_gateLength = new TimeParameter();

             m_gateLength.Key = "OrfsGateLength";

             m_gateLength.DisplayName = "Gate Length";

             m_gateLength.FormatString = "{0:A4}s";

             m_gateLength.DefaultValue = (Double)0.000166154;

             m_gateLength.MinValue = (Double)0.1e-6;

             m_gateLength.MaxValue = (Double)5;

            m_gateLength.Accuracy = new RelativeAccuracy(4);

             m_gateLength.Value = m_gateLength.DefaultValue;

             m_gateLength.RpgTicksPerRevolution = 48;

            // Gate source starts at RfBurst, and its value is set to that default.
            m_gateSource = new EnumParameter<TriggerSource>(true, (EnumDisplayNameDelegate)null);

             m_gateSource.Key = "OrfsGateSource";

             m_gateSource.DefaultValue = TriggerSource.RfBurst;

             m_gateSource.Value = m_gateSource.DefaultValue;

            // Only the key and default are assigned for gate control and polarity; their Value is
            // left as constructed.
            m_gateControl = new EnumParameter<GateControl>(true, (EnumDisplayNameDelegate)null);

             m_gateControl.Key = "OrfsGateControl";

             m_gateControl.DefaultValue = GateControl.Edge;

            m_gatePolarity = new EnumParameter<Slope>(true, (EnumDisplayNameDelegate)null);

             m_gatePolarity.Key = "OrfsGatePolarity";

             m_gatePolarity.DefaultValue = Slope.Positive;

            // These two helpers receive no limits or defaults in this method.
            m_gateDelayReferenceUI = new TimeParameter();

             m_gateDelayReferenceUI.Key = "GateDelayReferenceUI";

             m_gateDelayReferenceUI.SaveRecallType = SaveRecallLevel.None;

            m_gateMinFastUI = new TimeParameter();

             m_gateMinFastUI.Key = "GateMinFastUI";

             m_gateMinFastUI.SaveRecallType = SaveRecallLevel.None;

            // Default 30000 Hz within 1 Hz..8 MHz. Video bandwidth below uses the same default but
            // allows up to 50 MHz.
            m_resBw = new FrequencyParameter();

             m_resBw.DefaultValue = (Double)30000;

             m_resBw.FormatString = "{0:A5}Hz";

             m_resBw.MaxValue = (Double)8000000;

             m_resBw.MinValue = (Double)1;

             m_resBw.Key = "Resolution Band Width";

             m_resBw.SaveRecallType = SaveRecallLevel.Measurement;

             m_resBw.DisplayName = "Res BW";

             m_resBw.Value = m_resBw.DefaultValue;

            m_resBwAuto = new BooleanParameter();

             m_resBwAuto.DefaultValue = true;

             m_resBwAuto.Key = "ResBwAuto";

             m_resBwAuto.SaveRecallType = SaveRecallLevel.Measurement;

             m_resBwAuto.Value = m_resBwAuto.DefaultValue;

            m_videoBw = new FrequencyParameter();

             m_videoBw.DefaultValue = (Double)30000;

             m_videoBw.FormatString = "{0:A5}Hz";

             m_videoBw.Key = "Video Bandwidth";

             m_videoBw.MaxValue = (Double)50000000;

             m_videoBw.MinValue = (Double)1;

             m_videoBw.SaveRecallType = SaveRecallLevel.Measurement;

             m_videoBw.DisplayName = "Video BW";

             m_videoBw.Value = m_videoBw.DefaultValue;

            m_videoBwAuto = new BooleanParameter();

             m_videoBwAuto.DefaultValue = true;

             m_videoBwAuto.Key = "VideoBwAuto";

             m_videoBwAuto.SaveRecallType = SaveRecallLevel.Measurement;

             m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;

            // Default ratio 1 within 1e-5..3e6. Under standard .NET formatting, {0:F5} shows it as
            // 1.00000.
            m_vbwRbwRatio = new DoubleParameter();

             m_vbwRbwRatio.DefaultValue = 1;

             m_vbwRbwRatio.Key = "VbwRbwRatio";

             m_vbwRbwRatio.MaxValue = (Double)3000000;

             m_vbwRbwRatio.MinValue = 1e-5;

             m_vbwRbwRatio.SaveRecallType = SaveRecallLevel.Measurement;

             m_vbwRbwRatio.DisplayName = "VBW/RBW Ratio";

             m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;

             m_vbwRbwRatio.FormatString = "{0:F5}";

            m_vbwRbwRatioAuto = new BooleanParameter();

             m_vbwRbwRatioAuto.DefaultValue = true;

             m_vbwRbwRatioAuto.Key = "VbwRbwRatioAuto";

             m_vbwRbwRatioAuto.SaveRecallType = SaveRecallLevel.Measurement;

             m_vbwRbwRatioAuto.Value = m_vbwRbwRatioAuto.DefaultValue;

            // The disabled message comes from the application resources and can be shown when the
            // preamp is unavailable.
            m_internalPreamp = new BooleanParameter();

             m_internalPreamp.Key = "Internal Preamp";

             m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InternalPreampNotAvailable);

             m_internalPreamp.FormattedValue = "Off";

             m_internalPreamp.SaveRecallType = SaveRecallLevel.Measurement;

             m_internalPreamp.DefaultValue = false;

             m_internalPreamp.Value = m_internalPreamp.DefaultValue;

            // Band starts Low and is not saved or recalled, unlike the preamp flag above it.
            m_internalPreampBand = new EnumParameter<PreampBand>(true, (EnumDisplayNameDelegate)null);

             m_internalPreampBand.Key = "Internal Preamp Band";

             m_internalPreampBand.DefaultValue = PreampBand.Low;

             m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;

             m_internalPreampBand.SaveRecallType = SaveRecallLevel.None;

            // IF gain auto defaults on, while the IF gain state below defaults off.
            m_ifGainAuto = new BooleanParameter();

             m_ifGainAuto.AllowReentrantCalls = false;

             m_ifGainAuto.CustomerVisible = true;

             m_ifGainAuto.DisabledErrorMessage = "";

             m_ifGainAuto.DisplayName = "";

             m_ifGainAuto.FormatProvider = null;

             m_ifGainAuto.FormattedValue = "Off";

             m_ifGainAuto.Key = "IFGainAuto";

             m_ifGainAuto.SaveRecallType = SaveRecallLevel.Measurement;

             m_ifGainAuto.DefaultValue = true;

             m_ifGainAuto.Value = m_ifGainAuto.DefaultValue;

             m_ifGainAuto.WrapAround = true;

            m_ifGainState = new BooleanParameter();

             m_ifGainState.Key = "IFGain";

             m_ifGainState.DefaultValue = false;

             m_ifGainState.Value = m_ifGainState.DefaultValue;

             m_ifGainState.SaveRecallType = SaveRecallLevel.Measurement;

            // Burst sync starts at Wake and is saved at the Measurement level.
            m_burstSyncType = new EnumParameter<GsmBurstSyncType>(true, (EnumDisplayNameDelegate)null);

             m_burstSyncType.Key = "Burst Sync";

             m_burstSyncType.DefaultValue = GsmBurstSyncType.Wake;

             m_burstSyncType.Value = m_burstSyncType.DefaultValue;

             m_burstSyncType.SaveRecallType = SaveRecallLevel.Measurement;

            // MinValue equals DefaultValue, so span starts on its lower limit and can only grow,
            // up to 100 MHz.
            m_span = new FrequencyParameter();

             m_span.DisplayName = "Span";

             m_span.FormatString = "{0:A5}Hz";

             m_span.FormattedValue = "3.6 MHz";

             m_span.Key = "Span";

             m_span.MaxValue = (Double)100000000;

             m_span.MinValue = (Double)3600000;

             m_span.DefaultValue = (Double)3600000;

             m_span.Value = m_span.DefaultValue;

             m_span.SaveRecallType = SaveRecallLevel.Full;

            // Same 3.6..100 MHz limits as span, but SaveRecallLevel.None keeps it out of saved
            // state.
            m_virtualSpan = new FrequencyParameter();

             m_virtualSpan.DisplayName = "Virtual Span";

             m_virtualSpan.FormatString = "{0:A5}Hz";

             m_virtualSpan.FormattedValue = "3.6 MHz";

             m_virtualSpan.Key = "VirtualSpan";

             m_virtualSpan.MaxValue = (Double)100000000;

             m_virtualSpan.MinValue = (Double)3600000;

             m_virtualSpan.DefaultValue = (Double)3600000;

             m_virtualSpan.Value = m_virtualSpan.DefaultValue;

             m_virtualSpan.SaveRecallType = SaveRecallLevel.None;

            // The limits are symmetric at ±100 MHz, and the 0 Hz default sits at their midpoint.
            m_centerFrequencyOffset = new FrequencyParameter();

             m_centerFrequencyOffset.DisplayName = "CenterFrequencyOffset";

             m_centerFrequencyOffset.FormatString = "{0:A5}Hz";

             m_centerFrequencyOffset.FormattedValue = "0.0 Hz";

             m_centerFrequencyOffset.Key = "CenterFrequencyOffset";

             m_centerFrequencyOffset.MaxValue = (Double)100000000;

             m_centerFrequencyOffset.MinValue = (Double)(-100000000);

             m_centerFrequencyOffset.DefaultValue = (Double)0;

             m_centerFrequencyOffset.Value = m_centerFrequencyOffset.DefaultValue;

             m_centerFrequencyOffset.SaveRecallType = SaveRecallLevel.None;

            // Size must be set before the loop, because the loop bound reads it and the indexer
            // reaches only existing elements. The array-level limits of 100 kHz..2 GHz are
            // repeated on each element.
            m_interModFreqArray = new FrequencyParameterArray();

             m_interModFreqArray.CustomerVisible = true;

             m_interModFreqArray.DefaultValue = (Double)935200000;

             m_interModFreqArray.DisabledErrorMessage = "";

             m_interModFreqArray.Key = "InterModFreqArray";

             m_interModFreqArray.MaximumValue = (Double)2000000000;

             m_interModFreqArray.MinimumValue = (Double)100000;

             m_interModFreqArray.SaveRecallType = SaveRecallLevel.None;

             m_interModFreqArray.Size = 10;

            // Each element gets the same settings. Only Key differs: the index text "0" through
            // "9".
            for (Int32 i = 0; i < m_interModFreqArray.Size; i++)
            {
                 m_interModFreqArray[i].Accuracy = AccuracyFactory.Fixed(8);

                 m_interModFreqArray[i].CustomerVisible = true;

                 // Element default 600000 Hz lies inside the per-element limits of 100 kHz..2 GHz
                 // set below.
                 m_interModFreqArray[i].DefaultValue = (Double)600000;

                 m_interModFreqArray[i].DisplayName = "";

                 m_interModFreqArray[i].DynamicMax = null;

                 m_interModFreqArray[i].DynamicMin = null;

                 m_interModFreqArray[i].EntryQuantizer = null;

                 m_interModFreqArray[i].FormatString = "{0:A8}Hz";

                 m_interModFreqArray[i].FormattedValue = "1.000 MHz";

                 m_interModFreqArray[i].Key = i.ToString();

                 m_interModFreqArray[i].MaxValue = (Double)2000000000;

                 m_interModFreqArray[i].MinValue = (Double)100000;

                 m_interModFreqArray[i].NanAllowed = false;

                 // Both providers are LinearSequenceProvider instances, built with 10000 for
                 // RpgProvider and 200000 for StepProvider.
                 m_interModFreqArray[i].RpgProvider = new LinearSequenceProvider((Double)10000);

                 m_interModFreqArray[i].StepProvider = new LinearSequenceProvider((Double)200000);

                 m_interModFreqArray[i].Value = m_interModFreqArray[i].DefaultValue;
            }

            // The list holds at most 10000 entries and is saved at the Measurement level; only
            // DefaultValue is assigned, not Value.
            m_interModFreqList = new ListParameter();

             m_interModFreqList.CustomerVisible = true;

             m_interModFreqList.DisabledErrorMessage = "";

             m_interModFreqList.DisplayName = "";

             m_interModFreqList.FormatProvider = null;

             m_interModFreqList.FormattedValue = "ListValue";

             m_interModFreqList.Key = "InterModFreqList";

             m_interModFreqList.MaxLength = 10000;

             m_interModFreqList.MaxLengthErrorMessage = "";

             m_interModFreqList.SaveRecallType = SaveRecallLevel.Measurement;

             // Each list element is typed by a fresh FrequencyParameter that keeps that type's own
             // limits, because none are set here.
             m_interModFreqList.ElementType = new FrequencyParameter();

             m_interModFreqList.DefaultValue = new ListValue(0d);

            // Configured exactly like m_interModFreqArray: ten elements, each keyed by its index
            // and starting at 600000 Hz.
            m_interMod3rdOrderFreqArray = new FrequencyParameterArray();

             m_interMod3rdOrderFreqArray.CustomerVisible = true;

             m_interMod3rdOrderFreqArray.DefaultValue = (Double)935200000;

             m_interMod3rdOrderFreqArray.DisabledErrorMessage = "";

             m_interMod3rdOrderFreqArray.Key = "InterMod3rdOrderFreqArray";

             m_interMod3rdOrderFreqArray.MaximumValue = (Double)2000000000;

             m_interMod3rdOrderFreqArray.MinimumValue = (Double)100000;

             m_interMod3rdOrderFreqArray.SaveRecallType = SaveRecallLevel.None;

             m_interMod3rdOrderFreqArray.Size = 10;

            for (Int32 i = 0; i < m_interMod3rdOrderFreqArray.Size; i++)
            {
                 m_interMod3rdOrderFreqArray[i].Accuracy = AccuracyFactory.Fixed(8);

                 m_interMod3rdOrderFreqArray[i].CustomerVisible = true;

                 m_interMod3rdOrderFreqArray[i].DefaultValue = (Double)600000;

                 m_interMod3rdOrderFreqArray[i].DisplayName = "";

                 m_interMod3rdOrderFreqArray[i].DynamicMax = null;

                 m_interMod3rdOrderFreqArray[i].DynamicMin = null;

                 m_interMod3rdOrderFreqArray[i].EntryQuantizer = null;

                 m_interMod3rdOrderFreqArray[i].FormatString = "{0:A8}Hz";

                 m_interMod3rdOrderFreqArray[i].FormattedValue = "1.000 MHz";

                 m_interMod3rdOrderFreqArray[i].Key = i.ToString();

                 m_interMod3rdOrderFreqArray[i].MaxValue = (Double)2000000000;

                 m_interMod3rdOrderFreqArray[i].MinValue = (Double)100000;

                 m_interMod3rdOrderFreqArray[i].NanAllowed = false;

                 m_interMod3rdOrderFreqArray[i].RpgProvider = new LinearSequenceProvider((Double)10000);

                 m_interMod3rdOrderFreqArray[i].StepProvider = new LinearSequenceProvider((Double)200000);

                 m_interMod3rdOrderFreqArray[i].Value = m_interMod3rdOrderFreqArray[i].DefaultValue;
            }

            // Same configuration again for the third array, so a change to one array's limits
            // would have to be repeated in all three.
            m_interMod5thOrderFreqArray = new FrequencyParameterArray();

             m_interMod5thOrderFreqArray.CustomerVisible = true;

             m_interMod5thOrderFreqArray.DefaultValue = (Double)935200000;

             m_interMod5thOrderFreqArray.DisabledErrorMessage = "";

             m_interMod5thOrderFreqArray.Key = "InterMod5thOrderFreqArray";

             m_interMod5thOrderFreqArray.MaximumValue = (Double)2000000000;

             m_interMod5thOrderFreqArray.MinimumValue = (Double)100000;

             m_interMod5thOrderFreqArray.SaveRecallType = SaveRecallLevel.None;

             m_interMod5thOrderFreqArray.Size = 10;

            for (Int32 i = 0; i < m_interMod5thOrderFreqArray.Size; i++)
            {
                 m_interMod5thOrderFreqArray[i].Accuracy = AccuracyFactory.Fixed(8);

                 m_interMod5thOrderFreqArray[i].CustomerVisible = true;

                 m_interMod5thOrderFreqArray[i].DefaultValue = (Double)600000;

                 m_interMod5thOrderFreqArray[i].DisplayName = "";

                 m_interMod5thOrderFreqArray[i].DynamicMax = null;

                 m_interMod5thOrderFreqArray[i].DynamicMin = null;

                 m_interMod5thOrderFreqArray[i].EntryQuantizer = null;

                 m_interMod5thOrderFreqArray[i].FormatString = "{0:A8}Hz";

                 m_interMod5thOrderFreqArray[i].FormattedValue = "1.000 MHz";

                 m_interMod5thOrderFreqArray[i].Key = i.ToString();

                 m_interMod5thOrderFreqArray[i].MaxValue = (Double)2000000000;

                 m_interMod5thOrderFreqArray[i].MinValue = (Double)100000;

                 m_interMod5thOrderFreqArray[i].NanAllowed = false;

                 m_interMod5thOrderFreqArray[i].RpgProvider = new LinearSequenceProvider((Double)10000);

                 m_interMod5thOrderFreqArray[i].StepProvider = new LinearSequenceProvider((Double)200000);

                 m_interMod5thOrderFreqArray[i].Value = m_interMod5thOrderFreqArray[i].DefaultValue;
            }

            #endregion


            //set scpi commands
            SetOtherScpiCommands(_senseMeasNode, _diagMeasNode);

            // Runs the same six bindings a second time under the alias prefixes, passing the same
            // parameter instances.
            if (_senseMeasAliasNode != null && _diagMeasAliasNode != null)
            {
                SetOtherScpiCommands(_senseMeasAliasNode, _diagMeasAliasNode);
            }


            // The preamp pair is bound under fixed ScpiStrings paths rather than the measurement
            // prefixes, so it is bound once even when an alias exists.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
        }

        /// <summary>
        /// Binds six parameters. Detector, detector auto and the list go under the sense prefix,
        /// and the other three go under the diagnostic prefix. For example, sense "[:SENSe]:M"
        /// gives "[:SENSe]:M:DETector[:FUNCtion]", where FUNCtion is optional.
        /// </summary>
        private void SetOtherScpiCommands(string senseMeasNode, string diagMeasNode)
        {
            SetScpiCommand(m_detector, (senseMeasNode + ":DETector[:FUNCtion]"));
            SetScpiCommand(m_detectorAuto, (senseMeasNode + ":DETector:AUTO"));
            SetScpiCommand(m_dtdSweptPoints, (diagMeasNode + ":MODulation:SWEep:POINts"));
            SetScpiCommand(m_vbwAvgType, (diagMeasNode + ":MODulation:VAVErage:TYPE"));
            SetScpiCommand(m_vbwAvgTypeAuto, (diagMeasNode + ":MODulation:VAVErage:TYPE:AUTO"));
            // The list is the only binding here that passes the two extra Boolean arguments.
            SetScpiCommand(m_interModFreqList, (senseMeasNode + ":LIST:IMPRoducts"), false, true);
        }
    }
}
