/*
 * Builds and configures the marker settings for a twelve-marker measurement. These are per-marker
 * parameter arrays (state, X, absolute X, X position, chip, Y, reference, type, trace, continuous
 * peak search), a few single parameters, and nine immediate search actions. The constructor
 * creates the objects, registers the actions in a string-keyed table and stores both SCPI names
 * before calling Initialize. Initialize sets keys, ranges, defaults and formatting, binds eight of
 * the actions to methods on the owning measurement, and then calls SetupScpiCommands.
 * SetupScpiCommands registers each parameter and action under a CALCulate path built from the
 * primary SCPI name and again under the alias name. Array indexes run 0 to 11, while marker
 * numbers run 1 to 12.
 */
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// MarkerStateFactory
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Marker count: sets the size of every per-marker array, bounds the selected marker and
        /// the reference values to 1..12, and is written into the SCPI paths as MARKer&lt;12&gt;.
        /// </summary>
        private const int MARKER_NUM = 12;
        /// <summary>
        /// Exposes the actions by string key, such as "PeakSearchAction" or "AllOffAction", so
        /// other code can fetch them without these fields. InitializeImmediateActions fills the
        /// table once, from the constructor.
        /// </summary>
        public System.Collections.Hashtable ImmediateActionTable {
            get { return m_ImmediateActionTable; }
        }

        /// <summary>
        /// Per-marker flags that start false for every marker and use NoSave, so save/recall does
        /// not keep them.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameterArray m_ContinuousPeakSearch;
        private Keysight.SA.Data.IBooleanParameter m_IsAnyMarkerOn;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerAbsXArray;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerChip;
        private Keysight.SA.Data.IBooleanParameter m_MarkerCoupling;
        /// <summary>
        /// One-based number of the marker that each marker refers to. The defaults chain each
        /// marker to the next one and wrap the last back to marker 1.
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_MarkerRefArray;
        private Keysight.SA.Data.IBooleanParameterArray m_MarkerStateArray;
        private Keysight.SA.Data.IEnumParameterArray m_MarkerTrace;
        private Keysight.SA.Data.IEnumParameterArray m_MarkerType;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerXArray;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerXIndexArray;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerYArray;
        /// <summary>
        /// One-based selected marker, limited to 1..MARKER_NUM and starting at 1, while the arrays
        /// are indexed from zero.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_SelectedMarker;
        /// <summary>
        /// Center frequency and span pinned at 25 and 50, because their minimum, maximum and
        /// default are equal. Neither is saved.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_fakeCenterFreq;
        /// <summary>
        /// Per-marker integer trace values whose default is one more than the integer value of the
        /// MarkerTrace default.
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_fakeMarkerTraceArray;
        private Keysight.SA.Data.IDoubleParameter m_fakeSpan;
        private Keysight.SA.Data.IBooleanParameterArray m_isMarkerFctnOnArray;
        /// <summary>
        /// Nine actions. The eight search actions are arrays (IsArray) and each calls a measurement
        /// method with a marker number; AllOff is not an array.
        /// </summary>
        private Keysight.SA.Data.ImmediateAction m_MarkerAllOff;
        private Keysight.SA.Data.ImmediateAction m_MarkerMax;
        private Keysight.SA.Data.ImmediateAction m_MarkerMin;
        private Keysight.SA.Data.ImmediateAction m_MarkerNext;
        private Keysight.SA.Data.ImmediateAction m_MarkerNextHigher;
        private Keysight.SA.Data.ImmediateAction m_MarkerNextLeft;
        private Keysight.SA.Data.ImmediateAction m_MarkerNextLower;
        private Keysight.SA.Data.ImmediateAction m_MarkerNextRight;
        private Keysight.SA.Data.ImmediateAction m_MarkerPkToPk;
        /// <summary>
        /// Owning measurement. It supplies the SCPI extender and the search methods that the
        /// actions call, so it is assigned before Initialize runs.
        /// </summary>
        private readonly RLRhoCdma1xevMeasurement m_theMeas;

        /// <summary>
        /// Hashtable.Add throws on a repeated key, so each action name can be registered only once
        /// per instance.
        /// </summary>
        private readonly System.Collections.Hashtable m_ImmediateActionTable = new System.Collections.Hashtable();

        /// <summary>
        /// SCPI subsystem names that SetupScpiCommands inserts after :CALCulate: when it builds the
        /// primary and alias paths.
        /// </summary>
        protected string m_ScpiAliasName;
        protected string m_ScpiName;

        /// <summary>
        /// Initializes a new instance of the MarkerStateFactory class.
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="scpiName"></param>
        /// <param name="scpiAliasName"></param>
        public MarkerStateFactory(RLRhoCdma1xevMeasurement theMeas, string scpiName, string scpiAliasName)
            : base("MarkerStateFactory")
        {
            // Order matters here. Initialize uses m_theMeas and _scpiExtender, the objects must
            // exist before they are configured, and both names must be stored before Initialize
            // calls SetupScpiCommands. If they were not, the null names would be concatenated into
            // the paths as empty strings.
            this.m_theMeas = theMeas;
            this._scpiExtender = theMeas.ScpiExtender;
            // Creates the plain parameter objects. The two enum arrays, m_MarkerType and
            // m_MarkerTrace, are created later in Initialize.
            this.InitializeDataObjects();

            // Creates the actions and fills ImmediateActionTable before Initialize assigns their
            // callbacks and SCPI paths.
            this.InitializeImmediateActions();

            this.m_ScpiName = scpiName;
            this.m_ScpiAliasName = scpiAliasName;

            Initialize();
        }

        /// <summary>
        /// Initialize the states here.
        /// </summary>
        private void Initialize()
        {
            // Array-level settings come first. The loop below then sets per-element keys, ranges,
            // defaults and formats, so an element can differ from its array: for example, each
            // element defaults to NaN while the array default is 0.
            this.m_MarkerAbsXArray.Key = "MarkerAbsX";
            this.m_MarkerAbsXArray.Size = MARKER_NUM;
            this.m_MarkerAbsXArray.CustomerVisible = true;
            this.m_MarkerAbsXArray.DefaultValue = 0;
            this.m_MarkerAbsXArray.DisabledErrorMessage = "";
            // SaveRecallType is PerMode for most parameters here. Continuous peak search, the fake
            // trace array, and the fake center frequency and span use NoSave instead.
            this.m_MarkerAbsXArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerChip.DefaultValue = 0;
            this.m_MarkerChip.MaximumValue = System.Double.PositiveInfinity;
            this.m_MarkerChip.MinimumValue = System.Double.NegativeInfinity;
            this.m_MarkerChip.Key = "MarkerChip";
            this.m_MarkerChip.Size = MARKER_NUM;
            // The X array level gets 0 for its default, minimum and maximum. The per-element
            // limits of Double.MinValue and Double.MaxValue are set inside the loop.
            this.m_MarkerXArray.DefaultValue = 0D;
            this.m_MarkerXArray.MaximumValue = 0D;
            this.m_MarkerXArray.MinimumValue = 0D;
            this.m_MarkerXArray.Key = "MarkerXValue";
            this.m_MarkerXArray.Size = MARKER_NUM;
            this.m_MarkerXArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerXIndexArray.DefaultValue = 0;
            this.m_MarkerXIndexArray.MaximumValue = Single.PositiveInfinity;
            this.m_MarkerXIndexArray.MinimumValue = Single.NegativeInfinity;
            this.m_MarkerXIndexArray.Key = "MarkerXPosition";
            this.m_MarkerXIndexArray.Size = MARKER_NUM;
            this.m_MarkerXIndexArray.CustomerVisible = true;
            this.m_MarkerXIndexArray.DisabledErrorMessage = "";
            this.m_MarkerXIndexArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            // Value and FormattedValue are both set to 1, so the shown text matches the starting
            // marker.
            this.m_SelectedMarker.DefaultValue = 1;
            this.m_SelectedMarker.DisabledErrorMessage = "";
            this.m_SelectedMarker.FormatString = "{0:D}";
            this.m_SelectedMarker.FormattedValue = "1";
            this.m_SelectedMarker.MaxValue = MARKER_NUM;
            this.m_SelectedMarker.MinValue = 1;
            this.m_SelectedMarker.Key = "SelectedMarker";
            this.m_SelectedMarker.Value = 1;
            this.m_SelectedMarker.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerYArray.Key = "MarkerYValue";
            this.m_MarkerYArray.Size = MARKER_NUM;
            // These array-level bounds of 1..MARKER_NUM match the per-element MinValue and
            // MaxValue set in the loop.
            this.m_MarkerRefArray.DefaultValue = 1;
            this.m_MarkerRefArray.MaximumValue = MARKER_NUM;
            this.m_MarkerRefArray.MinimumValue = 1;
            this.m_MarkerRefArray.Key = "ReferenceTo";
            this.m_MarkerRefArray.Size = MARKER_NUM;
            this.m_MarkerRefArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerStateArray.DefaultValue = false; 
            this.m_MarkerStateArray.Key = "MarkerState";
            this.m_MarkerStateArray.Size = MARKER_NUM;
            this.m_MarkerStateArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_IsAnyMarkerOn.Key = "IsAnyMarkerOn";
            this.m_IsAnyMarkerOn.DefaultValue = false;
            this.m_IsAnyMarkerOn.CustomerVisible = true;
            this.m_IsAnyMarkerOn.DisabledErrorMessage = "";
            this.m_IsAnyMarkerOn.DisplayName = "";
            this.m_IsAnyMarkerOn.FormatProvider = null;
            // FormattedValue "Off" matches the false starting value.
            this.m_IsAnyMarkerOn.FormattedValue = "Off";
            this.m_IsAnyMarkerOn.Key = "IsAnyMarkerOn";
            this.m_IsAnyMarkerOn.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_IsAnyMarkerOn.Value = false;
            this.m_IsAnyMarkerOn.WrapAround = true;
            // The coupling flag starts off, with its formatted text matching the false value, and
            // it is saved per mode.
            this.m_MarkerCoupling.Key = "CoupleMarkers";
            this.m_MarkerCoupling.DefaultValue = false;
            this.m_MarkerCoupling.Value = false;
            this.m_MarkerCoupling.AllowReentrantCalls = true;
            this.m_MarkerCoupling.CustomerVisible = true;
            this.m_MarkerCoupling.DisabledErrorMessage = "";
            this.m_MarkerCoupling.DisplayName = "";
            this.m_MarkerCoupling.FormatProvider = null;
            this.m_MarkerCoupling.FormattedValue = "Off";
            this.m_MarkerCoupling.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerCoupling.WrapAround = true;
            // Continuous peak search starts false for every marker and is excluded from
            // save/recall.
            this.m_ContinuousPeakSearch.Key = "ContinuousPeakSearch";
            this.m_ContinuousPeakSearch.DefaultValue = false; 
            this.m_ContinuousPeakSearch.Size = MARKER_NUM;
            this.m_ContinuousPeakSearch.CustomerVisible = true;
            this.m_ContinuousPeakSearch.DefaultValue = false;
            this.m_ContinuousPeakSearch.DisabledErrorMessage = "";
            this.m_ContinuousPeakSearch.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.NoSave;
            // The enum arrays are built here through a factory seeded with their starting enum
            // value, instead of in InitializeDataObjects. They must exist before their Size and
            // elements are set just below.
            this.m_MarkerType = Keysight.SA.Data.EnumParameterArray<BriroDor.Measurements.MarkerDepInfos.MarkerType>.EasyCreateEnumParameterArray(BriroDor.Measurements.MarkerDepInfos.MarkerType.Spectrum, true);
            
            this.m_MarkerType.Size = MARKER_NUM;

            this.m_MarkerType.Key = "MarkerTypeEnum";
            this.m_MarkerType.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_MarkerTrace = Keysight.SA.Data.EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.Evm, true);
            this.m_MarkerTrace.Size = MARKER_NUM;

            this.m_MarkerTrace.Key = "MarkerTraceEnum";
            this.m_MarkerTrace.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;

            // Each element's Key is its zero-based index as text ("0" to "11"), and most elements
            // set AllowReentrantCalls.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                this.m_MarkerType[i].Key = i.ToString();
                this.m_MarkerType[i].AllowReentrantCalls = true;
                this.m_MarkerType[i].DefaultValue = BriroDor.Measurements.MarkerDepInfos.MarkerType.Spectrum;
                this.m_MarkerType[i].Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Spectrum;
                this.m_MarkerTrace[i].DefaultValue = MarkerTrace.Evm;
                this.m_MarkerTrace[i].Value = MarkerTrace.Evm;
                this.m_MarkerTrace[i].Key = i.ToString();
                this.m_MarkerTrace[i].AllowReentrantCalls = true;
                this.m_MarkerRefArray[i].Key = i.ToString();
                this.m_MarkerRefArray[i].AllowReentrantCalls = true;
                this.m_MarkerRefArray[i].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1D); ;
                this.m_MarkerRefArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1D); ;
                this.m_MarkerRefArray[i].MinValue = 1;
                this.m_MarkerRefArray[i].MaxValue = MARKER_NUM;

                // Reference default: index i refers to marker i + 2 in one-based numbering, which
                // is the next marker, and the last index wraps. Example: index 0 (marker 1) refers
                // to 2, index 10 (marker 11) refers to 12, and index 11 (marker 12) refers to 1.
                if (i == MARKER_NUM - 1)
                {
                    this.m_MarkerRefArray[i].DefaultValue = 1;
                    this.m_MarkerRefArray[i].Value = 1;
                }
                else
                {
                    this.m_MarkerRefArray[i].DefaultValue = i + 2;
                    this.m_MarkerRefArray[i].Value = i + 2;
                }
                this.m_MarkerStateArray[i].DefaultValue = false;
                this.m_MarkerStateArray[i].Value = false;
                this.m_MarkerStateArray[i].Key = i.ToString();
                this.m_MarkerStateArray[i].AllowReentrantCalls = true;
                this.m_ContinuousPeakSearch[i].DefaultValue = false;
                this.m_ContinuousPeakSearch[i].Value = false;

                // One-based marker number used in the chip display name. Marker 1 is stored at
                // index 0.
                int markerNumber = i + 1;

                // X value: NaN is both allowed and the default. Key and knob steps are 0.5, and
                // the value is shown with the A5 format.
                this.m_MarkerXArray[i].FormattedValueSuffix = "";
                this.m_MarkerXArray[i].MaxValue = Double.MaxValue;
                this.m_MarkerXArray[i].MinValue = Double.MinValue;
                this.m_MarkerXArray[i].StepProvider = new ConstantStepProvider(0.5); 
                this.m_MarkerXArray[i].RpgProvider = new ConstantStepProvider(0.5); 
                this.m_MarkerXArray[i].NanAllowed = true;
                this.m_MarkerXArray[i].Key = i.ToString();
                // These display names have no space ("Marker1"), while the chip display name below
                // has one ("Marker 1").
                this.m_MarkerXArray[i].DisplayName = "Marker" + (i + 1);
                this.m_MarkerXArray[i].DefaultValue = double.NaN;
                this.m_MarkerXArray[i].AllowReentrantCalls = true;
                this.m_MarkerXArray[i].FormatString = "{0:A5}";

                // Absolute X mirrors the X element settings (NaN default, full double range, 0.5
                // steps) but gets no format string.
                this.m_MarkerAbsXArray[i].DefaultValue = double.NaN;
                this.m_MarkerAbsXArray[i].NanAllowed = true;
                this.m_MarkerAbsXArray[i].Key = i.ToString();
                this.m_MarkerAbsXArray[i].MinValue = Double.MinValue;
                this.m_MarkerAbsXArray[i].MaxValue = Double.MaxValue;
                this.m_MarkerAbsXArray[i].AllowReentrantCalls = true;
                this.m_MarkerAbsXArray[i].StepProvider = new ConstantStepProvider(0.5);
                this.m_MarkerAbsXArray[i].RpgProvider = new ConstantStepProvider(0.5);

                // The chip value is shown with two decimals and a "chips" suffix. Keys and knob
                // step by 1, with 50 knob ticks per revolution.
                this.m_MarkerChip[i].DisplayName = "Marker " + markerNumber;
                this.m_MarkerChip[i].FormatString = "{0:F2}";
                this.m_MarkerChip[i].FormattedValueSuffix = "chips";
                this.m_MarkerChip[i].MaxValue = Double.MaxValue;
                this.m_MarkerChip[i].MinValue = Double.MinValue;
                this.m_MarkerChip[i].RpgTicksPerRevolution = 50;
                this.m_MarkerChip[i].RpgProvider = new ConstantStepProvider(1);
                this.m_MarkerChip[i].NanAllowed = true;
                this.m_MarkerChip[i].DefaultValue = 0;
                this.m_MarkerChip[i].StepProvider = new ConstantStepProvider(1);

                // X position uses the same key and display name pattern as X, but steps by whole
                // units instead of 0.5.
                this.m_MarkerXIndexArray[i].Key = i.ToString();
                this.m_MarkerXIndexArray[i].DisplayName = "Marker" + (i + 1);
                this.m_MarkerXIndexArray[i].DefaultValue = double.NaN;
                this.m_MarkerXIndexArray[i].MaxValue = double.MaxValue;
                this.m_MarkerXIndexArray[i].MinValue = double.MinValue;
                this.m_MarkerXIndexArray[i].StepProvider = new ConstantStepProvider(1);
                this.m_MarkerXIndexArray[i].RpgProvider = new ConstantStepProvider(1);
                this.m_MarkerXIndexArray[i].NanAllowed = true;
                this.m_MarkerXIndexArray[i].AllowReentrantCalls = true;
                
                // Y values start as NaN with the A5 format, like X. SetupScpiCommands gives Y a
                // query path only.
                this.m_MarkerYArray[i].NanAllowed = true;
                this.m_MarkerYArray[i].DefaultValue = double.NaN;
                this.m_MarkerYArray[i].FormatString = "{0:A5}";
                this.m_MarkerYArray[i].MaxValue= double.MaxValue;
                this.m_MarkerYArray[i].MinValue= double.MinValue;
                this.m_MarkerYArray[i].AllowReentrantCalls = true;
            }

            // This array and the function flags below are registered with null command and query
            // paths instead of a CALCulate path.
            this.m_fakeMarkerTraceArray.Key = "FakeMarkerTrace";
            this._scpiExtender.SetArrayScpiCommand(this.m_fakeMarkerTraceArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(this.m_fakeMarkerTraceArray, null, false);

            this.m_fakeMarkerTraceArray.CustomerVisible = true;
            this.m_fakeMarkerTraceArray.DefaultValue = 0;
            this.m_fakeMarkerTraceArray.DisabledErrorMessage = "";
            this.m_fakeMarkerTraceArray.MaximumValue = Int32.MaxValue;
            this.m_fakeMarkerTraceArray.MinimumValue = Int32.MinValue;
            this.m_fakeMarkerTraceArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;
            this.m_fakeMarkerTraceArray.Size = 0; // default

            // Size is raised from 0 to MARKER_NUM, and the default is recomputed from the
            // MarkerTrace array default. That enum value is converted to int and increased by one,
            // so this array counts one above the enum's underlying values.
            this.m_fakeMarkerTraceArray.Key = "FakeMarkerTrace";
            this.m_fakeMarkerTraceArray.Size = MARKER_NUM;
            this.m_fakeMarkerTraceArray.DefaultValue = ((int)(MarkerTrace)this.m_MarkerTrace.DefaultValue) + 1;
            this.m_fakeMarkerTraceArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.NoSave;

            // Per-marker function flag, keyed by a shared name string from NameStringMarker and
            // starting false.
            this.m_isMarkerFctnOnArray.Key = NameStringMarker.IsMarkerFctnOn;
            this.m_isMarkerFctnOnArray.Size = MARKER_NUM;
            this.m_isMarkerFctnOnArray.DefaultValue = false; 

            this._scpiExtender.SetArrayScpiCommand(this.m_isMarkerFctnOnArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(this.m_isMarkerFctnOnArray, null, false);
            this.m_isMarkerFctnOnArray.CustomerVisible = true;
            this.m_isMarkerFctnOnArray.DisabledErrorMessage = "";
            this.m_isMarkerFctnOnArray.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.PerMode;

            // Key comes from NameStringMarker, and the value is shown in E5 format with NaN
            // disallowed.
            this.m_fakeCenterFreq.Key = NameStringMarker.FakeCenterFreq;
            this.m_fakeCenterFreq.CustomerVisible = true;
            this.m_fakeCenterFreq.DisabledErrorMessage = "";
            this.m_fakeCenterFreq.DisplayName = "";
            this.m_fakeCenterFreq.DynamicMax = null;
            this.m_fakeCenterFreq.DynamicMin = null;
            this.m_fakeCenterFreq.EntryQuantizer = null;
            this.m_fakeCenterFreq.FormatString = "{0:E5}";
            this.m_fakeCenterFreq.FormattedValue = "0.00000E+00";
            this.m_fakeCenterFreq.NanAllowed = false;
            this._scpiExtender.SetScpiCommand(this.m_fakeCenterFreq, null);
            this._scpiExtender.SetScpiQuery(this.m_fakeCenterFreq, null);
            
            // Default, minimum and maximum are all 25, so the parameter cannot take any other
            // value. It is not saved.
            this.m_fakeCenterFreq.DefaultValue = 25; 
            this.m_fakeCenterFreq.MaxValue = 25;
            this.m_fakeCenterFreq.MinValue = 25;
            this.m_fakeCenterFreq.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.NoSave; 

            this.m_fakeSpan.Key = NameStringMarker.FakeSpan;
            // Span is pinned the same way at 50, with the same format and null SCPI paths as the
            // center frequency.
            this.m_fakeSpan.DefaultValue = 50;
            this.m_fakeSpan.MaxValue = 50;
            this.m_fakeSpan.MinValue = 50;
            this.m_fakeSpan.SaveRecallType = Agilent.Ccl.Api.Data.SaveRecallType.NoSave;
            this.m_fakeSpan.CustomerVisible = true;
            this.m_fakeSpan.DisabledErrorMessage = "";
            this.m_fakeSpan.DisplayName = "";
            this.m_fakeSpan.DynamicMax = null;
            this.m_fakeSpan.DynamicMin = null;
            this.m_fakeSpan.EntryQuantizer = null;
            this.m_fakeSpan.FormatString = "{0:E5}";
            this.m_fakeSpan.FormattedValue = "0.00000E+00";
            this.m_fakeSpan.NanAllowed = false;
            this._scpiExtender.SetScpiCommand(this.m_fakeSpan, null);
            this._scpiExtender.SetScpiQuery(this.m_fakeSpan, null);

            // Each search action calls the named measurement method with the marker number. Both
            // m_MarkerNext and m_MarkerNextLower are bound to MarkerNextLower.
            this.m_MarkerMax.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerMax);
            this.m_MarkerNext.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerNextLower);
            this.m_MarkerNextLower.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerNextLower);
            this.m_MarkerNextHigher.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerNextHigher);
            this.m_MarkerNextLeft.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerNextLeft);
            this.m_MarkerNextRight.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerNextRight);
            this.m_MarkerMin.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerMin);
            this.m_MarkerPkToPk.CallbackDelegate = new PeakSearchDelegate(this.m_theMeas.MarkerPkToPk);

            // Runs last, once every parameter and action exists and both SCPI names are stored.
            this.SetupScpiCommands();
        }

        /// <summary>
        /// Creates the non-enum parameter objects with their own defaults; Initialize configures
        /// all of them afterwards.
        /// </summary>
        private void InitializeDataObjects()
        {
            this.m_IsAnyMarkerOn = new Keysight.SA.Data.BooleanParameter();
            this.m_MarkerChip = new Keysight.SA.Data.DoubleParameterArray();
            this.m_MarkerAbsXArray = new Keysight.SA.Data.DoubleParameterArray();
            this.m_MarkerXArray = new Keysight.SA.Data.DoubleParameterArray();
            this.m_MarkerXIndexArray = new Keysight.SA.Data.DoubleParameterArray();
            this.m_SelectedMarker = new Keysight.SA.Data.IntParameter();
            this.m_MarkerYArray = new Keysight.SA.Data.DoubleParameterArray();
            this.m_MarkerRefArray = new Keysight.SA.Data.IntParameterArray();
            this.m_MarkerStateArray = new Keysight.SA.Data.BooleanParameterArray();
            this.m_MarkerCoupling = new Keysight.SA.Data.BooleanParameter();
            this.m_ContinuousPeakSearch = new Keysight.SA.Data.BooleanParameterArray();
            this.m_fakeMarkerTraceArray = new Keysight.SA.Data.IntParameterArray();
            this.m_isMarkerFctnOnArray = new Keysight.SA.Data.BooleanParameterArray();
            this.m_fakeCenterFreq = new Keysight.SA.Data.DoubleParameter();
            this.m_fakeSpan = new Keysight.SA.Data.DoubleParameter();
        }

        /// <summary>
        /// Creates the nine actions and adds each to m_ImmediateActionTable under a fixed key. The
        /// search actions are marked as arrays; AllOff is not.
        /// </summary>
        private void InitializeImmediateActions()
        {
            this.m_MarkerMax = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerMax.IsArray = true;
            this.m_ImmediateActionTable.Add("PeakSearchAction", this.m_MarkerMax);
            this.m_MarkerMin = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerMin.IsArray = true;
            this.m_ImmediateActionTable.Add("MinSearchAction", this.m_MarkerMin);
            this.m_MarkerNext = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerNext.IsArray = true;
            this.m_ImmediateActionTable.Add("NextPeakAction", this.m_MarkerNext);
            this.m_MarkerNextLower = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerNextLower.IsArray = true;
            this.m_ImmediateActionTable.Add("NextLower", this.m_MarkerNextLower);
            this.m_MarkerNextHigher = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerNextHigher.IsArray = true;
            this.m_ImmediateActionTable.Add("NextHigher", this.m_MarkerNextHigher);
            this.m_MarkerNextLeft = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerNextLeft.IsArray = true;
            this.m_ImmediateActionTable.Add("NextPeakLeftAction", this.m_MarkerNextLeft);
            this.m_MarkerNextRight = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerNextRight.IsArray = true;
            this.m_ImmediateActionTable.Add("NextPeakRightAction", this.m_MarkerNextRight);
            this.m_MarkerPkToPk = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerPkToPk.IsArray = true;
            this.m_ImmediateActionTable.Add("PeakToPeakAction", this.m_MarkerPkToPk);
            this.m_MarkerAllOff = new Keysight.SA.Data.ImmediateAction();
            this.m_MarkerAllOff.IsArray = false;
            this.m_ImmediateActionTable.Add("AllOffAction", this.m_MarkerAllOff);
        }

        private void SetupScpiCommands()
        {
            // Example: with a SCPI name of ABC, the base is ":CALCulate:ABC:MARKer<12>" and the X
            // command becomes ":CALCulate:ABC:MARKer<12>:X".
            string scpiCommandBase = ":CALCulate:" + this.m_ScpiName + ":MARKer<" + MARKER_NUM + ">";
            // Absolute X is registered with null paths and gets no alias below.
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerAbsXArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerAbsXArray, null, false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerXArray, scpiCommandBase + ":X", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerXArray, scpiCommandBase + ":X", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerChip, scpiCommandBase + ":CHIP", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerChip, scpiCommandBase + ":CHIP", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerXIndexArray, scpiCommandBase + ":X:POSition", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerXIndexArray, scpiCommandBase + ":X:POSition", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerType, scpiCommandBase + ":MODE", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerType, scpiCommandBase + ":MODE", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerTrace, scpiCommandBase + ":TRACe", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerTrace, scpiCommandBase + ":TRACe", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerRefArray, scpiCommandBase + ":REFerence", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerRefArray, scpiCommandBase + ":REFerence", false);
            this._scpiExtender.SetArrayScpiCommand(this.m_MarkerStateArray, scpiCommandBase + ":STATe", false);
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerStateArray, scpiCommandBase + ":STATe", false);
            // Coupling is one value for all markers, so its path uses MARKer<> without a count.
            this._scpiExtender.SetScpiCommand(this.m_MarkerCoupling, ":CALCulate:" + this.m_ScpiName + ":MARKer<>:COUPle[:STATe]");
            this._scpiExtender.SetScpiQuery(this.m_MarkerCoupling, ":CALCulate:" + this.m_ScpiName + ":MARKer<>:COUPle[:STATe]");
            // Y registers a query only; no command path is set for it.
            this._scpiExtender.SetArrayScpiQuery(this.m_MarkerYArray, scpiCommandBase + ":Y", false);
            // Search actions get command paths under the base. AllOff, like coupling, uses
            // MARKer<> without a count.
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerMax, scpiCommandBase + ":MAXimum");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerMin, scpiCommandBase + ":MINimum");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNext, scpiCommandBase + ":MAXimum:NEXT");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNextLeft, scpiCommandBase + ":MAXimum:LEFT");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNextRight, scpiCommandBase + ":MAXimum:RIGHt");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerPkToPk, scpiCommandBase + ":PTPeak");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerAllOff, ":CALCulate:" + this.m_ScpiName + ":MARKer<>:AOFF");

            // Create aliases
            scpiCommandBase = ":CALCulate:" + this.m_ScpiAliasName + ":MARKer<" + MARKER_NUM + ">";
            // The base is rebuilt from m_ScpiAliasName, and each alias reuses the same subpath as
            // its primary command.
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerXArray, scpiCommandBase + ":X", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerChip, scpiCommandBase + ":CHIP", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerXIndexArray, scpiCommandBase + ":X:POSition", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerType, scpiCommandBase + ":MODE", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerTrace, scpiCommandBase + ":TRACe", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerRefArray, scpiCommandBase + ":REFerence", true, true, false);
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerStateArray, scpiCommandBase + ":STATe", true, true, false);
            this._scpiExtender.SetScpiAlias(this.m_MarkerCoupling, ":CALCulate:" + this.m_ScpiAliasName + ":MARKer<>:COUPle[:STATe]", true, true);
            // The Y alias passes false as its first flag where the other aliases pass true, in
            // line with Y having no command.
            this._scpiExtender.SetArrayScpiAlias(this.m_MarkerYArray, scpiCommandBase + ":Y", false, true, false);
            // Actions get their alias paths through SetImmediateActionCommand, the same call used
            // for their primary paths above.
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerMax, scpiCommandBase + ":MAXimum");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerMin, scpiCommandBase + ":MINimum");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNext, scpiCommandBase + ":MAXimum:NEXT");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNextLeft, scpiCommandBase + ":MAXimum:LEFT");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerNextRight, scpiCommandBase + ":MAXimum:RIGHt");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerPkToPk, scpiCommandBase + ":PTPeak");
            this._scpiExtender.SetImmediateActionCommand(this.m_MarkerAllOff, ":CALCulate:" + this.m_ScpiAliasName + ":MARKer<>:AOFF");
        }

        /// <summary>
        /// Signature that the measurement's search methods must match: each receives a marker
        /// number.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);
    }
}
