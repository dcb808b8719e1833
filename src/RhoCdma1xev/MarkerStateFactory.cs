/*
 * Builds the marker parameters and marker actions for a Rho CDMA 1xEV measurement and registers
 * SCPI headers for them under two command roots. The constructor takes the measurement's SCPI
 * extender and creates the parameter objects. It then creates the immediate actions and stores
 * them in a hashtable that callers can read. Next it stores the main and alias SCPI names, and
 * only then runs Initialize. Initialize sets keys, sizes, defaults and limits for each of the
 * twelve markers and binds the peak-search actions to methods on the same measurement. It finishes
 * by calling SetupScpiCommands, which reads the stored names to build every header.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Holds the marker state for one measurement as parameter arrays sized to MARKER_NUM, plus
    /// named immediate actions that run marker searches on that measurement.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerStateFactory : StateFactoryBase
    {
        // Constants
        private const int MARKER_NUM = 12;

        // private fields
        private IBooleanParameterArray m_ContinuousPeakSearch;
        /// <summary>
        /// Single flag, not an array; Initialize gives it the default false and the formatted value
        /// "Off".
        /// </summary>
        private IBooleanParameter m_IsAnyMarkerOn;
        private IDoubleParameterArray m_MarkerAbsXArray;
        private IDoubleParameterArray m_MarkerChip;
        private IBooleanParameter m_MarkerCoupling;
        private IIntParameter m_SelectedMarker;
        /// <summary>
        /// The fake center frequency and fake span are pinned in Initialize, because each has min,
        /// max and default set to the same number.
        /// </summary>
        private IDoubleParameter m_fakeCenterFreq;
        /// <summary>
        /// Integer array whose default is derived from the MarkerTrace enum default in Initialize;
        /// SCPI is registered for it with a null header.
        /// </summary>
        private IIntParameterArray m_fakeMarkerTraceArray;
        private IDoubleParameter m_fakeSpan;
        private IBooleanParameterArray m_isMarkerFctnOnArray;
        private IIntParameterArray m_MarkerRefArray;
        private IBooleanParameterArray m_MarkerStateArray;
        private IEnumParameterArray m_MarkerTrace;
        private IEnumParameterArray m_MarkerType;
        private IDoubleParameterArray m_MarkerXArray;
        private IDoubleParameterArray m_MarkerXIndexArray;
        private IDoubleParameterArray m_MarkerYArray;
        /// <summary>
        /// Source of the SCPI extender in the constructor and target of every peak-search callback
        /// bound in Initialize.
        /// </summary>
        private readonly RhoCdma1xevMeasurement m_theMeas;
        /// <summary>
        /// Set in the constructor before Initialize runs, so SetupScpiCommands can splice these
        /// names into the ":CALCulate:&lt;name&gt;:MARKer" headers.
        /// </summary>
        protected string m_ScpiAliasName;
        protected string m_ScpiName;

        /// <summary>
        /// Each action is created in InitializeImmediateActions and also stored in
        /// m_ImmediateActionTable under a string key; AllOff is the only one marked as non-array.
        /// </summary>
        private ImmediateAction m_MarkerAllOff;
        private ImmediateAction m_MarkerMax;
        private ImmediateAction m_MarkerMin;
        private ImmediateAction m_MarkerNext;
        private ImmediateAction m_MarkerNextHigher;
        private ImmediateAction m_MarkerNextLeft;
        private ImmediateAction m_MarkerNextLower;
        private ImmediateAction m_MarkerNextRight;
        private ImmediateAction m_MarkerPkToPk;

        /// <summary>
        /// Keeps track of the IIM Actions in the Marker State Factory
        /// </summary>
        private readonly Hashtable m_ImmediateActionTable = new Hashtable();

        /// <summary>
        /// Returns the live table rather than a copy, so callers see, and can change, the same
        /// action objects the factory registered with SCPI.
        /// </summary>
        public Hashtable ImmediateActionTable
        {
            // Keys are the strings added in InitializeImmediateActions, such as "PeakSearchAction"
            // or "AllOffAction", and each value is an ImmediateAction.
            get { return m_ImmediateActionTable; }
        }

        /// <summary>
        /// Construction
        /// </summary>
        public MarkerStateFactory(RhoCdma1xevMeasurement theMeas, String scpiName, String scpiAliasName)
            : base("MarkerStateFactory")
        {
            // Save off the measurement
            m_theMeas = theMeas;

            // save off the Scpi Extender
            _scpiExtender = theMeas.ScpiExtender;

            // Create the data objects in the Block
            InitializeDataObjects();

            // Create the IIM Actions
            InitializeImmediateActions();

            // Set up the name of the measurement
            m_ScpiName = scpiName;
            // The order of these steps matters. The extender and both names must be set before
            // Initialize, because Initialize registers SCPI through _scpiExtender and ends with
            // SetupScpiCommands, which reads m_ScpiName and m_ScpiAliasName. InitializeDataObjects
            // and InitializeImmediateActions must also run first, since Initialize assigns
            // properties on those objects.
            m_ScpiAliasName = scpiAliasName;

            // Initialize the marker data objects
            Initialize();
        }

        /// <summary>
        /// Calls all of the initialization for the Marker State Block
        /// </summary>
        private void Initialize()
        {
            // Array-level settings come first (key, size, default, save/recall). The loop below
            // then sets each of the MARKER_NUM elements one by one.
            m_MarkerAbsXArray.Key = "MarkerAbsX";
            m_MarkerAbsXArray.Size = MARKER_NUM;
            m_MarkerAbsXArray.CustomerVisible = true;
            m_MarkerAbsXArray.DefaultValue = 0.0;
            m_MarkerAbsXArray.DisabledErrorMessage = "";
            m_MarkerAbsXArray.SaveRecallType = SaveRecall.AllChannel;
            // Array-level limits for chips are left unbounded. Each element gets
            // double.MinValue..double.MaxValue in the loop, and NaN is allowed per element.
            m_MarkerChip.DefaultValue = 0.0;
            m_MarkerChip.MaximumValue = double.PositiveInfinity;
            m_MarkerChip.MinimumValue = double.NegativeInfinity;
            m_MarkerChip.Key = "MarkerChip";
            m_MarkerChip.Size = MARKER_NUM;
            // Array-level min and max are both 0.0 here, and each element gets its own limits of
            // Double.MinValue..Double.MaxValue in the loop below.
            m_MarkerXArray.DefaultValue = 0.0;
            m_MarkerXArray.MaximumValue = 0.0;
            m_MarkerXArray.MinimumValue = 0.0;
            m_MarkerXArray.Key = "MarkerXValue";
            m_MarkerXArray.Size = MARKER_NUM;
            m_MarkerXArray.SaveRecallType = SaveRecall.AllChannel;
            m_MarkerXIndexArray.DefaultValue = 0.0;
            m_MarkerXIndexArray.MaximumValue = double.PositiveInfinity;
            m_MarkerXIndexArray.MinimumValue = double.NegativeInfinity;
            m_MarkerXIndexArray.Key = "MarkerXPosition";
            m_MarkerXIndexArray.Size = MARKER_NUM;
            m_MarkerXIndexArray.CustomerVisible = true;
            m_MarkerXIndexArray.DisabledErrorMessage = "";
            m_MarkerXIndexArray.SaveRecallType = SaveRecall.AllChannel;
            // The selected marker is one-based, from 1 to MARKER_NUM (12). Its value, default and
            // formatted text all start at marker 1.
            m_SelectedMarker.DefaultValue = 1;
            m_SelectedMarker.DisabledErrorMessage = "";
            m_SelectedMarker.FormatString = "{0:D}";
            m_SelectedMarker.FormattedValue = "1";
            m_SelectedMarker.MaxValue = MARKER_NUM;
            m_SelectedMarker.MinValue = 1;
            m_SelectedMarker.Key = "SelectedMarker";
            m_SelectedMarker.Value = 1;
            m_SelectedMarker.SaveRecallType = SaveRecall.AllChannel;
            m_MarkerYArray.Key = "MarkerYValue";
            m_MarkerYArray.Size = MARKER_NUM;
            m_MarkerRefArray.DefaultValue = 1;
            m_MarkerRefArray.MaximumValue = MARKER_NUM;
            m_MarkerRefArray.MinimumValue = 1;
            m_MarkerRefArray.Key = "ReferenceTo";
            m_MarkerRefArray.Size = MARKER_NUM;
            m_MarkerRefArray.SaveRecallType = SaveRecall.AllChannel;
            m_MarkerStateArray.DefaultValue = false;
            m_MarkerStateArray.Key = "MarkerState";
            m_MarkerStateArray.Size = MARKER_NUM;
            m_MarkerStateArray.SaveRecallType = SaveRecall.AllChannel;
            // A single boolean with wraparound, saved per channel, that starts false with the
            // formatted value "Off".
            m_IsAnyMarkerOn.Key = "IsAnyMarkerOn";
            m_IsAnyMarkerOn.DefaultValue = false; // State doesn't change, we can do an override here
            m_IsAnyMarkerOn.CustomerVisible = true;
            m_IsAnyMarkerOn.DisabledErrorMessage = "";
            m_IsAnyMarkerOn.DisplayName = "";
            m_IsAnyMarkerOn.FormatProvider = null;
            m_IsAnyMarkerOn.FormattedValue = "Off";
            m_IsAnyMarkerOn.Key = "IsAnyMarkerOn";
            m_IsAnyMarkerOn.SaveRecallType = SaveRecall.AllChannel;
            m_IsAnyMarkerOn.Value = false;
            m_IsAnyMarkerOn.WrapAround = true;
            // Marker coupling is one non-array flag that starts off. It has the same save/recall
            // and wraparound settings as IsAnyMarkerOn.
            m_MarkerCoupling.Key = "CoupleMarkers";
            m_MarkerCoupling.DefaultValue = false;
            m_MarkerCoupling.Value = false;
            m_MarkerCoupling.AllowReentrantCalls = true; // This doesn't change device state, so we want to always be responsive
            m_MarkerCoupling.CustomerVisible = true;
            m_MarkerCoupling.DisabledErrorMessage = "";
            m_MarkerCoupling.DisplayName = "";
            m_MarkerCoupling.FormatProvider = null;
            m_MarkerCoupling.FormattedValue = "Off";
            m_MarkerCoupling.SaveRecallType = SaveRecall.AllChannel;
            m_MarkerCoupling.WrapAround = true;
            // Continuous peak search is per marker but uses SaveRecall.None, unlike the other
            // marker arrays here, which use AllChannel.
            m_ContinuousPeakSearch.Key = "ContinuousPeakSearch";
            m_ContinuousPeakSearch.DefaultValue = false;
            m_ContinuousPeakSearch.Size = MARKER_NUM;
            m_ContinuousPeakSearch.CustomerVisible = true;
            m_ContinuousPeakSearch.DefaultValue = false;
            m_ContinuousPeakSearch.DisabledErrorMessage = "";
            m_ContinuousPeakSearch.SaveRecallType = SaveRecall.None;

            // Create the enum parameter arrays
            m_MarkerType = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.On, true);
            // The enum arrays are created here rather than in InitializeDataObjects. They must
            // exist before the loop below indexes them, with markers defaulting to MarkerType.On
            // on the Evm trace.
            m_MarkerType.Size = MARKER_NUM;
            m_MarkerType.Key = "MarkerTypeEnum";
            m_MarkerType.SaveRecallType = SaveRecall.AllChannel;
            m_MarkerTrace = EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.Evm, true);
            m_MarkerTrace.Size = MARKER_NUM;
            m_MarkerTrace.Key = "MarkerTraceEnum";
            m_MarkerTrace.SaveRecallType = SaveRecall.AllChannel;

            // SetUp Object Specific Array Items
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Element keys are the zero-based index as text, so marker 1 has key "0" and
                // marker 12 has key "11".
                m_MarkerType[i].Key = i.ToString();
                m_MarkerType[i].AllowReentrantCalls = true;
                m_MarkerType[i].DefaultValue = MarkerType.On;
                m_MarkerType[i].Value = MarkerType.On;
                m_MarkerTrace[i].DefaultValue = MarkerTrace.Evm;
                m_MarkerTrace[i].Value = MarkerTrace.Evm;
                m_MarkerTrace[i].Key = i.ToString();
                m_MarkerTrace[i].AllowReentrantCalls = true;
                m_MarkerRefArray[i].Key = i.ToString();
                m_MarkerRefArray[i].AllowReentrantCalls = true;
                // Reference markers step by 1 from both the step key and the knob (RPG), and stay
                // within 1..MARKER_NUM.
                m_MarkerRefArray[i].StepProvider = new LinearSequenceProvider(1);
                m_MarkerRefArray[i].RpgProvider = new LinearSequenceProvider(1);
                m_MarkerRefArray[i].MinValue = 1;
                m_MarkerRefArray[i].MaxValue = MARKER_NUM;
                // Loop back on itself by default
                if (i == MARKER_NUM - 1)
                {
                    // The last marker refers back to marker 1, which closes the ring. With
                    // MARKER_NUM 12, index 11 (marker 12) gets reference 1.
                    m_MarkerRefArray[i].DefaultValue = 1;
                    m_MarkerRefArray[i].Value = 1;
                }
                else
                {
                    // Each other marker refers to the next one in one-based numbering. For
                    // example, index 0 (marker 1) gets 0 + 2 = 2, and index 10 (marker 11) gets
                    // 12.
                    m_MarkerRefArray[i].DefaultValue = i + 2;
                    m_MarkerRefArray[i].Value = i + 2;
                }
                m_MarkerStateArray[i].DefaultValue = false;
                m_MarkerStateArray[i].Value = false;
                m_MarkerStateArray[i].Key = i.ToString();
                m_MarkerStateArray[i].AllowReentrantCalls = true;
                m_ContinuousPeakSearch[i].DefaultValue = false;
                m_ContinuousPeakSearch[i].Value = false;

                // One-based number used only for the chip display name. For example, i = 0 gives
                // "Marker 1".
                int markerDisplayIndex = i + 1;
                // X values start as NaN, which NanAllowed permits. The element limits span all
                // finite doubles, and each step or knob tick moves by 1.0.
                m_MarkerXArray[i].NanAllowed = true;
                m_MarkerXArray[i].FormattedValueSuffix = "";
                m_MarkerXArray[i].DefaultValue = Double.NaN;
                m_MarkerXArray[i].MaxValue = Double.MaxValue;
                m_MarkerXArray[i].MinValue = Double.MinValue;
                m_MarkerXArray[i].StepProvider = new ConstantStepProvider(1.0);
                m_MarkerXArray[i].RpgProvider = new ConstantStepProvider(1.0);
                m_MarkerXArray[i].Key = i.ToString();
                // The display name has no space ("Marker1"), while the chip array below uses
                // "Marker " plus the index ("Marker 1").
                m_MarkerXArray[i].DisplayName = "Marker" + (i + 1);
                m_MarkerXArray[i].AllowReentrantCalls = true;
                m_MarkerXArray[i].FormatString = "{0:A5}";
                m_MarkerAbsXArray[i].NanAllowed = true;
                m_MarkerAbsXArray[i].Key = i.ToString();
                m_MarkerAbsXArray[i].DefaultValue = Double.NaN;
                m_MarkerAbsXArray[i].MinValue = Double.MinValue;
                m_MarkerAbsXArray[i].MaxValue = Double.MaxValue;
                m_MarkerAbsXArray[i].AllowReentrantCalls = true;
                m_MarkerAbsXArray[i].StepProvider = new ConstantStepProvider(1.0);
                m_MarkerAbsXArray[i].RpgProvider = new ConstantStepProvider(1.0);
                m_MarkerChip[i].DisplayName = "Marker " + markerDisplayIndex;
                m_MarkerChip[i].FormatString = "{0:F2}";
                m_MarkerChip[i].FormattedValueSuffix = "chips";
                m_MarkerChip[i].MaxValue = double.MaxValue;
                m_MarkerChip[i].MinValue = double.MinValue;
                // The knob is set to 50 ticks per revolution, and each tick steps the chip value
                // by 1.0. The value is shown with two decimals and the suffix "chips".
                m_MarkerChip[i].RpgTicksPerRevolution = 50;
                m_MarkerChip[i].RpgProvider = new ConstantStepProvider(1.0);
                m_MarkerChip[i].NanAllowed = true;
                m_MarkerChip[i].DefaultValue = 0.0;
                m_MarkerChip[i].StepProvider = new ConstantStepProvider(1.0);
                // The X position array follows the same pattern as the X values: a NaN default,
                // unbounded finite limits and a step of 1.0.
                m_MarkerXIndexArray[i].NanAllowed = true;
                m_MarkerXIndexArray[i].Key = i.ToString();
                m_MarkerXIndexArray[i].DisplayName = "Marker" + (i + 1);
                m_MarkerXIndexArray[i].DefaultValue = Double.NaN;
                m_MarkerXIndexArray[i].MaxValue = Double.MaxValue;
                m_MarkerXIndexArray[i].MinValue = Double.MinValue;
                m_MarkerXIndexArray[i].StepProvider = new ConstantStepProvider(1.0);
                m_MarkerXIndexArray[i].RpgProvider = new ConstantStepProvider(1.0);
                m_MarkerXIndexArray[i].AllowReentrantCalls = true;
                // Y values get no step or knob provider. SetupScpiCommands registers only a query
                // for them.
                m_MarkerYArray[i].NanAllowed = true;
                m_MarkerYArray[i].DefaultValue = Double.NaN;
                m_MarkerYArray[i].FormatString = "{0:A5}";
                m_MarkerYArray[i].MaxValue = Double.MaxValue;
                m_MarkerYArray[i].MinValue = Double.MinValue;
                m_MarkerYArray[i].AllowReentrantCalls = true;
            }

            // Registers both command and query with a null header, the same as for
            // m_MarkerAbsXArray in SetupScpiCommands.
            m_fakeMarkerTraceArray.Key = "FakeMarkerTrace";
            _scpiExtender.SetArrayScpiCommand(m_fakeMarkerTraceArray, null, false);
            _scpiExtender.SetArrayScpiQuery(m_fakeMarkerTraceArray, null, false);
            m_fakeMarkerTraceArray.CustomerVisible = true;
            m_fakeMarkerTraceArray.DefaultValue = 0;
            m_fakeMarkerTraceArray.DisabledErrorMessage = "";
            m_fakeMarkerTraceArray.MaximumValue = Int32.MaxValue;
            m_fakeMarkerTraceArray.MinimumValue = Int32.MinValue;
            m_fakeMarkerTraceArray.SaveRecallType = SaveRecall.AllChannel;
            // Size and SaveRecallType are each assigned twice in this block. The later values,
            // MARKER_NUM and SaveRecall.None, are the ones that stay in effect.
            m_fakeMarkerTraceArray.Size = 0;
            m_fakeMarkerTraceArray.Key = "FakeMarkerTrace";
            m_fakeMarkerTraceArray.Size = MARKER_NUM;
            // The default is the integer value of the MarkerTrace array default (Evm), plus one.
            // This cast reads m_MarkerTrace, so it depends on that array having been created
            // above.
            m_fakeMarkerTraceArray.DefaultValue = (Int32) (MarkerTrace) m_MarkerTrace.DefaultValue + 1;
            m_fakeMarkerTraceArray.SaveRecallType = SaveRecall.None;
            m_isMarkerFctnOnArray.Key = "RhoWcdmaIsMarkerFctnOn";
            m_isMarkerFctnOnArray.Size = MARKER_NUM;
            m_isMarkerFctnOnArray.DefaultValue = false;
            _scpiExtender.SetArrayScpiCommand(m_isMarkerFctnOnArray, null, false);
            _scpiExtender.SetArrayScpiQuery(m_isMarkerFctnOnArray, null, false);
            m_isMarkerFctnOnArray.CustomerVisible = true;
            m_isMarkerFctnOnArray.DisabledErrorMessage = "";
            m_isMarkerFctnOnArray.SaveRecallType = SaveRecall.AllChannel;
            // Pinned at 25: the default, max and min are all 25, NaN is not allowed, and it is not
            // saved or recalled.
            m_fakeCenterFreq.Key = "RhoWcdmaFakeCenterFreq";
            m_fakeCenterFreq.CustomerVisible = true;
            m_fakeCenterFreq.DisabledErrorMessage = "";
            m_fakeCenterFreq.DisplayName = "";
            m_fakeCenterFreq.DynamicMax = null;
            m_fakeCenterFreq.DynamicMin = null;
            m_fakeCenterFreq.EntryQuantizer = null;
            m_fakeCenterFreq.FormatString = "{0:E5}";
            m_fakeCenterFreq.FormattedValue = "0.00000E+00";
            m_fakeCenterFreq.NanAllowed = false;
            _scpiExtender.SetScpiCommand(m_fakeCenterFreq, null);
            _scpiExtender.SetScpiQuery(m_fakeCenterFreq, null);
            m_fakeCenterFreq.DefaultValue = 25;
            m_fakeCenterFreq.MaxValue = 25;
            m_fakeCenterFreq.MinValue = 25;
            m_fakeCenterFreq.SaveRecallType = SaveRecall.None;
            // Pinned at 50 in the same way as the fake center frequency: the default, min and max
            // are all 50, and save/recall is None.
            m_fakeSpan.Key = "RhoWcdmaFakeSpan";
            m_fakeSpan.DefaultValue = 50;
            m_fakeSpan.MaxValue = 50;
            m_fakeSpan.MinValue = 50;
            m_fakeSpan.SaveRecallType = SaveRecall.None;
            m_fakeSpan.CustomerVisible = true;
            m_fakeSpan.DisabledErrorMessage = "";
            m_fakeSpan.DisplayName = "";
            m_fakeSpan.DynamicMax = null;
            m_fakeSpan.DynamicMin = null;
            m_fakeSpan.EntryQuantizer = null;
            m_fakeSpan.FormatString = "{0:E5}";
            m_fakeSpan.FormattedValue = "0.00000E+00";
            m_fakeSpan.NanAllowed = false;
            _scpiExtender.SetScpiCommand(m_fakeSpan, null);
            _scpiExtender.SetScpiQuery(m_fakeSpan, null);
            // Binds each search action to the matching measurement method through
            // PeakSearchDelegate, which passes along the marker number. The actions must already
            // exist, which is why InitializeImmediateActions runs before Initialize.
            m_MarkerMax.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerMax);
            m_MarkerNextLower.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextLower);
            m_MarkerNextHigher.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextHigher);
            m_MarkerNextLeft.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextLeft);
            m_MarkerNextRight.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextRight);
            m_MarkerMin.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerMin);
            // SetupScpiCommands follows, because it registers headers against the objects
            // configured above.
            m_MarkerPkToPk.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerPkToPk);

            // This must be called after DataObject initialization
            SetupScpiCommands();
        }

        /// <summary>
        /// Initializes the parameters by creating new objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // Creates only the fixed-type parameters. The two enum arrays are built in Initialize
            // through EnumParameterArray.EasyCreateEnumParameterArray.
            m_IsAnyMarkerOn = new BooleanParameter();
            m_MarkerChip = new DoubleParameterArray();
            // The absolute X array is a RelativeAmplitudeParameterArray held through the
            // IDoubleParameterArray interface.
            m_MarkerAbsXArray = new RelativeAmplitudeParameterArray();
            m_MarkerXArray = new DoubleParameterArray();
            m_MarkerXIndexArray = new DoubleParameterArray();
            m_SelectedMarker = new IntParameter();
            m_MarkerYArray = new DoubleParameterArray();
            m_MarkerRefArray = new IntParameterArray();
            m_MarkerStateArray = new BooleanParameterArray();
            m_MarkerCoupling = new BooleanParameter();
            m_ContinuousPeakSearch = new BooleanParameterArray();
            m_fakeMarkerTraceArray = new IntParameterArray();
            m_isMarkerFctnOnArray = new BooleanParameterArray();
            m_fakeCenterFreq = new DoubleParameter();
            m_fakeSpan = new DoubleParameter();
        }

        /// <summary>
        /// Create all of the IIM Actions
        /// </summary>
        private void InitializeImmediateActions()
        {
            // Each action is added under a distinct key. Hashtable.Add throws on a duplicate key,
            // so running this method twice on the same instance would throw.
            m_MarkerMax = new ImmediateAction();
            m_MarkerMax.IsArray = true;
            m_ImmediateActionTable.Add("PeakSearchAction", m_MarkerMax);
            m_MarkerMin = new ImmediateAction();
            m_MarkerMin.IsArray = true;
            m_ImmediateActionTable.Add("MinSearchAction", m_MarkerMin);
            m_MarkerNext = new ImmediateAction();
            m_MarkerNext.IsArray = true;
            m_ImmediateActionTable.Add("NextPeakAction", m_MarkerNext);
            m_MarkerNextLower = new ImmediateAction();
            m_MarkerNextLower.IsArray = true;
            m_ImmediateActionTable.Add("NextLower", m_MarkerNextLower);
            m_MarkerNextHigher = new ImmediateAction();
            m_MarkerNextHigher.IsArray = true;
            m_ImmediateActionTable.Add("NextHigher", m_MarkerNextHigher);
            m_MarkerNextLeft = new ImmediateAction();
            m_MarkerNextLeft.IsArray = true;
            m_ImmediateActionTable.Add("NextPeakLeftAction", m_MarkerNextLeft);
            m_MarkerNextRight = new ImmediateAction();
            m_MarkerNextRight.IsArray = true;
            m_ImmediateActionTable.Add("NextPeakRightAction", m_MarkerNextRight);
            m_MarkerPkToPk = new ImmediateAction();
            m_MarkerPkToPk.IsArray = true;
            m_ImmediateActionTable.Add("PeakToPeakAction", m_MarkerPkToPk);
            m_MarkerAllOff = new ImmediateAction();
            // All Off acts on every marker at once, so it is the only action not flagged as an
            // array. Its header below uses empty brackets.
            m_MarkerAllOff.IsArray = false;
            m_ImmediateActionTable.Add("AllOffAction", m_MarkerAllOff);
        }

        /// <summary>
        /// Sets up the marker SCPI commands and their aliases
        /// </summary>
        private void SetupScpiCommands()
        {
            // Absolute X is registered with null headers and gets no alias below, unlike the other
            // marker arrays.
            _scpiExtender.SetArrayScpiCommand(m_MarkerAbsXArray, null, false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerAbsXArray, null, false);
            // Concatenation makes the header "CALCulate:RHO:MARKer<12>:X". The bracketed
            // MARKER_NUM is the upper bound on the marker index in the header.
            _scpiExtender.SetArrayScpiCommand(m_MarkerXArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerXArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerChip, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:CHIP", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerChip, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:CHIP", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerXIndexArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X:POSition", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerXIndexArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X:POSition", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerType, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:MODE", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerType, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:MODE", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerTrace, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:TRACe", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerTrace, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:TRACe", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerRefArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:REFerence", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerRefArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:REFerence", false);
            _scpiExtender.SetArrayScpiCommand(m_MarkerStateArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:STATe", false);
            _scpiExtender.SetArrayScpiQuery(m_MarkerStateArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:STATe", false);
            // Coupling is a single parameter, so it uses the non-array calls and empty brackets,
            // "MARKer<>".
            _scpiExtender.SetScpiCommand(m_MarkerCoupling, ":CALCulate:RHO:MARKer<>:COUPle[:STATe]");
            _scpiExtender.SetScpiQuery(m_MarkerCoupling, ":CALCulate:RHO:MARKer<>:COUPle[:STATe]");
            // Y is registered only as a query, with no matching SetArrayScpiCommand.
            _scpiExtender.SetArrayScpiQuery(m_MarkerYArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:Y", false);
            // Setup the strings based on the passed in settings
            var scpi = ":CALCulate:" + m_ScpiName + ":MARKer<" + MARKER_NUM + ">";
            // Set up the Immediate Action command strings
            _scpiExtender.SetImmediateActionCommand(m_MarkerMax, scpi + ":MAXimum");
            // Action headers use the caller-supplied m_ScpiName rather than the fixed RHO. For
            // example, a name "RHO" would give ":CALCulate:RHO:MARKer<12>:MINimum".
            _scpiExtender.SetImmediateActionCommand(m_MarkerMin, scpi + ":MINimum");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNext, scpi + ":MAXimum:NEXT");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNextLeft, scpi + ":MAXimum:LEFT");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNextRight, scpi + ":MAXimum:RIGHt");
            _scpiExtender.SetImmediateActionCommand(m_MarkerPkToPk, scpi + ":PTPeak");
            // All Off uses empty brackets because it is not an array action; see IsArray = false
            // in InitializeImmediateActions.
            _scpiExtender.SetImmediateActionCommand(m_MarkerAllOff, ":CALCulate:" + m_ScpiName + ":MARKer<>:AOFF");

            // Setup the alias strings based on the passed in settings
            var scpiAlias = ":CALCulate:" + m_ScpiAliasName + ":MARKer<" + MARKER_NUM + ">";

            // Set up all of the Aliases
            _scpiExtender.SetArrayScpiAlias(m_MarkerXArray, scpiAlias + ":X", true, true, false);
            // Each alias passes true, true, false. The alias for Y below passes false as its first
            // flag, matching Y having only a query.
            _scpiExtender.SetArrayScpiAlias(m_MarkerChip, scpiAlias + ":CHIP", true, true, false);
            _scpiExtender.SetArrayScpiAlias(m_MarkerXIndexArray, scpiAlias + ":X:POSition", true, true, false);
            _scpiExtender.SetArrayScpiAlias(m_MarkerType, scpiAlias + ":MODE", true, true, false);
            _scpiExtender.SetArrayScpiAlias(m_MarkerTrace, scpiAlias + ":TRACe", true, true, false);
            _scpiExtender.SetArrayScpiAlias(m_MarkerRefArray, scpiAlias + ":REFerence", true, true, false);
            _scpiExtender.SetArrayScpiAlias(m_MarkerStateArray, scpiAlias + ":STATe", true, true, false);
            // The coupling alias goes through SetScpiAlias with empty brackets, matching its
            // non-array registration above.
            _scpiExtender.SetScpiAlias(m_MarkerCoupling, ":CALCulate:" + m_ScpiAliasName + ":MARKer<>:COUPle[:STATe]", true, true);
            _scpiExtender.SetArrayScpiAlias(m_MarkerYArray, scpiAlias + ":Y", false, true, false);

            // Now do the same for all of the alias'ed Immediate Actions
            _scpiExtender.SetImmediateActionCommand(m_MarkerMax, scpiAlias + ":MAXimum");
            // Each action is registered a second time under the alias root, so the same action
            // object answers to both header families.
            _scpiExtender.SetImmediateActionCommand(m_MarkerMin, scpiAlias + ":MINimum");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNext, scpiAlias + ":MAXimum:NEXT");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNextLeft, scpiAlias + ":MAXimum:LEFT");
            _scpiExtender.SetImmediateActionCommand(m_MarkerNextRight, scpiAlias + ":MAXimum:RIGHt");
            _scpiExtender.SetImmediateActionCommand(m_MarkerPkToPk, scpiAlias + ":PTPeak");
            _scpiExtender.SetImmediateActionCommand(m_MarkerAllOff, ":CALCulate:" + m_ScpiAliasName + ":MARKer<>:AOFF");
        }

        /// <summary>
        /// Callback shape for the search actions. The int is the marker number that the action
        /// passes to the measurement method bound in Initialize.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);
    }
}
