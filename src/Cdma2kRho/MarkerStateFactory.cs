/*
 * Builds and configures the marker settings of the rho measurement passed to the constructor. It
 * makes twelve-slot parameter arrays for marker position, chip position, Y value, type, trace,
 * reference, state and continuous peak search, plus single settings for the selected marker and
 * coupling. It also makes immediate actions for all-off and for seven peak-search moves. The
 * constructor stores the measurement, takes its SCPI extender, creates every object and then runs
 * Initialize. Initialize binds the objects to SCPI paths under CALCulate:RHO:MARKer, routes most
 * value changes to the measurement's MarkerValueChanged, and binds the actions to its peak-search
 * methods.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// MarkerStateFactory for managing marker data
    /// </summary>
    [DesignerCategory("")]
    public class MarkerStateFactory :  StateFactoryBase
    {
        #region Class Variables

        /// <summary>
        /// Number of markers. It sizes every per-marker array, caps the selected-marker and
        /// reference ranges, and is spliced into the SCPI paths: "MARKer&lt;" + MARKER_NUM + "&gt;"
        /// yields "MARKer&lt;12&gt;", the same text the peak-search commands spell out literally.
        /// </summary>
        public const int MARKER_NUM = 12;

        /// <summary>
        /// Measurement that owns these markers. It supplies the SCPI extender and is the target of
        /// every change handler and action callback wired in Initialize, so it must be set before
        /// Initialize runs.
        /// </summary>
        RhoCdma2kMeasurement m_theMeas;

        /// <summary>
        /// One-based number of the marker being worked on. Initialize limits it to 1 through
        /// MARKER_NUM and starts it at 1.
        /// </summary>
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerType;
        IEnumParameterArray m_markerTrace;
        /// <summary>
        /// For each marker, the one-based number of the marker it refers to. Initialize gives each
        /// element a default that points at the next marker and wraps around.
        /// </summary>
        IIntParameterArray m_markerRefArray;
        /// <summary>
        /// Y readings per marker. Initialize leaves them out of save/recall and registers only SCPI
        /// queries for them, plus an alias path.
        /// </summary>
        IDoubleParameterArray m_markerYArray;
        ImmediateAction m_markerAOff;
        IDoubleParameterArray m_markerXArray;
        IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// Per-marker doubles keyed "MarkerXValue" and bound to the X:POSition path. Each element
        /// starts at NaN and reports changes to the measurement.
        /// </summary>
        IDoubleParameterArray m_markerXIndexArray;
        IBooleanParameter m_markerCoupling;
        /// <summary>
        /// Per-marker position in chips. It is shown with two decimals and a "chips" suffix and
        /// moves in steps of 1.0.
        /// </summary>
        IDoubleParameterArray m_markerInChip;
        IDoubleParameterArray m_markerAbsXArray;
        IBooleanParameterArray m_isMarkerFctnOnArray;
        IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Together with m_fakeSpan, this is pinned by Initialize to a single allowed value (25 and
        /// 50) and kept out of save/recall.
        /// </summary>
        IDoubleParameter m_fakeCenterFreq;
        IDoubleParameter m_fakeSpan;
        IIntParameterArray m_fakeMarkerTraceArray;
        ImmediateAction m_markerMax;
        ImmediateAction m_markerNextLower;
        ImmediateAction m_markerNextHigher;
        ImmediateAction m_markerNextLeft;
        ImmediateAction m_markerNextRight;
        ImmediateAction m_markerMin;
        ImmediateAction m_markerPkToPk;
        /// <summary>
        /// Per-marker continuous peak search flags. They default to false and use
        /// SaveRecallType.None.
        /// </summary>
        IBooleanParameterArray m_ContinuousPeakSearch;

        /// <summary>
        /// Signature of the peak-search callbacks, which take the marker number. All seven peak
        /// actions are bound with this type, while all-off uses a parameterless Action.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);   
        #endregion

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="theMeas"></param>
        public MarkerStateFactory(RhoCdma2kMeasurement theMeas) : base("MarkerStateFactory")
        {
            // Must be assigned first, because Initialize dereferences m_theMeas for every
            // ValueChanged handler and callback it binds.
            this.m_theMeas = theMeas;
            // Initialize calls the extender throughout, so the extender has to be in place before
            // that call.
            this._scpiExtender = theMeas.ScpiExtender;
            // The order matters: objects, then actions, then Initialize. Initialize configures the
            // fields these two calls fill and would hit null references if run earlier.
            CreateDataObjects();
            CreateImmediateActions();
            Initialize();
        }

        /// <summary>
        /// Create the StateData objects and assign here
        /// </summary>
        void CreateDataObjects()
        {
            // Class instantiations
            this.m_selectedMarker = new IntParameter();
            // This instance and the next are replaced in Initialize by
            // EasyCreateEnumParameterArray, which builds the enum-typed arrays that get
            // configured.
            this.m_markerType = new EnumParameterArray();
            this.m_markerTrace = new EnumParameterArray();
            this.m_markerRefArray = new IntParameterArray();
            this.m_markerYArray = new DoubleParameterArray();
            this.m_markerAOff = new ImmediateAction();
            this.m_markerXArray = new DoubleParameterArray();
            this.m_markerStateArray = new BooleanParameterArray();
            this.m_markerXIndexArray = new DoubleParameterArray();
            this.m_markerCoupling = new BooleanParameter();
            this.m_markerInChip = new DoubleParameterArray();
            // The absolute-X array is a RelativeAmplitudeParameterArray held through the
            // IDoubleParameterArray interface.
            this.m_markerAbsXArray = new RelativeAmplitudeParameterArray();
            this.m_isMarkerFctnOnArray = new BooleanParameterArray();
            this.m_isAnyMarkerOn = new BooleanParameter();
            this.m_fakeCenterFreq = new DoubleParameter();
            this.m_fakeSpan = new DoubleParameter();
            this.m_fakeMarkerTraceArray = new IntParameterArray();
            this.m_ContinuousPeakSearch = new BooleanParameterArray();
        }

        /// <summary>
        /// Create immediate actions here.
        /// </summary>
        void CreateImmediateActions()
        {
            // All seven actions start here without callbacks. Initialize first sets their
            // CallbackDelegate to null and only binds the measurement's methods at its end.
            m_markerMax = new ImmediateAction();
            m_markerNextLower = new ImmediateAction();
            m_markerNextHigher = new ImmediateAction();
            m_markerNextLeft = new ImmediateAction();
            m_markerNextRight = new ImmediateAction();
            m_markerMin = new ImmediateAction();
            m_markerPkToPk = new ImmediateAction();
        }

        /// <summary>
        /// State factory initialize
        /// </summary>
        void Initialize()
        {
            // Marker X Position Data Set
            this._scpiExtender.SetArrayScpiCommand(m_markerXArray, null);
            // First pass over the X array: array-level settings with Size 0 and a null SCPI path.
            // The dynamic section further down resizes it to MARKER_NUM, fills each element and
            // binds the real path.
            this._scpiExtender.SetArrayScpiQuery(m_markerXArray, null);
            m_markerXArray.CustomerVisible = true;
            m_markerXArray.DefaultValue = 0;
            m_markerXArray.DisabledErrorMessage = "";
            m_markerXArray.Key = "MarkerXPosition";
            // Array-level bounds of 0. The per-element loop later gives each element the full
            // double range.
            m_markerXArray.MaximumValue = 0;
            m_markerXArray.MinimumValue = 0;
            m_markerXArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            m_markerXArray.Size = 0;

            // Marker State Data Set
            this._scpiExtender.SetArrayScpiCommand(m_markerStateArray, null);
            this._scpiExtender.SetArrayScpiQuery(m_markerStateArray, null);
            m_markerStateArray.CustomerVisible = true;
            m_markerStateArray.DefaultValue = false;
            m_markerStateArray.DisabledErrorMessage = "";
            m_markerStateArray.Key = "MarkerState";
            m_markerStateArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            m_markerStateArray.Size = 0;

            // Couple Markers Data Set

            this.m_markerCoupling.AllowReentrantCalls = true;
            // The formatted text "Off" matches the false value assigned a few lines below.
            this.m_markerCoupling.CustomerVisible = true;
            this.m_markerCoupling.DisabledErrorMessage = "";
            this.m_markerCoupling.DisplayName = "";
            this.m_markerCoupling.FormatProvider = null;
            this.m_markerCoupling.FormattedValue = "Off";
            this.m_markerCoupling.Key = "CoupleMarkers";
            this.m_markerCoupling.SaveRecallType = SaveRecallType.SaveAndRecall;
            this._scpiExtender.SetScpiCommand(this.m_markerCoupling, null);
            this._scpiExtender.SetScpiQuery(this.m_markerCoupling, null);
            this.m_markerCoupling.Value = false;
            this.m_markerCoupling.WrapAround = true;

            // Marker X Value Data Set
            this.m_markerXIndexArray.Key = "MarkerXValue";
            this._scpiExtender.SetArrayScpiCommand(this.m_markerXIndexArray, null);
            this._scpiExtender.SetArrayScpiQuery(this.m_markerXIndexArray, null);
            this.m_markerXIndexArray.CustomerVisible = true;
            this.m_markerXIndexArray.DefaultValue = 0;
            this.m_markerXIndexArray.DisabledErrorMessage = "";
            this.m_markerXIndexArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_markerXIndexArray.Size = 0;

            // Is any Marker On Data Set
            this.m_isAnyMarkerOn.CustomerVisible = true;
            this.m_isAnyMarkerOn.DisabledErrorMessage = "";
            this.m_isAnyMarkerOn.DisplayName = "";
            this.m_isAnyMarkerOn.FormatProvider = null;
            this.m_isAnyMarkerOn.FormattedValue = "Off";
            // Keys for these flags and for the absolute-X and fake settings come from NameStrings
            // instead of literals.
            this.m_isAnyMarkerOn.Key = NameStrings.IsAnyMarkerOn;
            this.m_isAnyMarkerOn.SaveRecallType = SaveRecallType.SaveAndRecall;
            this._scpiExtender.SetScpiCommand(this.m_isAnyMarkerOn, null);
            this._scpiExtender.SetScpiQuery(this.m_isAnyMarkerOn, null);
            this.m_isAnyMarkerOn.Value = false;
            this.m_isAnyMarkerOn.WrapAround = true;

            // Is Marker Function On Data Set
            this.m_isMarkerFctnOnArray.Key = NameStrings.IsMarkerFctnOn;
            this._scpiExtender.SetArrayScpiCommand(this.m_isMarkerFctnOnArray, null);
            this._scpiExtender.SetArrayScpiQuery(this.m_isMarkerFctnOnArray, null);
            this.m_isMarkerFctnOnArray.CustomerVisible = true;
            this.m_isMarkerFctnOnArray.DefaultValue = false;
            this.m_isMarkerFctnOnArray.DisabledErrorMessage = "";
            this.m_isMarkerFctnOnArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_isMarkerFctnOnArray.Size = 0;

            // Marker Absolute X Position Data Set
            this.m_markerAbsXArray.Key = NameStrings.MarkerAbsXPosition;
            this._scpiExtender.SetArrayScpiCommand(this.m_markerAbsXArray, null);
            this._scpiExtender.SetArrayScpiQuery(this.m_markerAbsXArray, null);
            this.m_markerAbsXArray.CustomerVisible = true;
            this.m_markerAbsXArray.DefaultValue = 0;
            this.m_markerAbsXArray.DisabledErrorMessage = "";
            this.m_markerAbsXArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_markerAbsXArray.Size = 0;

            // Faking Measurement Parameters

            // m_fakeCenterFreq Data Set
            this.m_fakeCenterFreq.Key = NameStrings.FakeCenterFreq;
            this.m_fakeCenterFreq.CustomerVisible = true;
            this.m_fakeCenterFreq.DisabledErrorMessage = "";
            this.m_fakeCenterFreq.DisplayName = "";
            this.m_fakeCenterFreq.DynamicMax = null;
            this.m_fakeCenterFreq.DynamicMin = null;
            this.m_fakeCenterFreq.EntryQuantizer = null;
            // "{0:E5}" is .NET exponential notation with five digits after the decimal point.
            this.m_fakeCenterFreq.FormatString = "{0:E5}";
            this.m_fakeCenterFreq.FormattedValue = "0.00000E+00";
            this.m_fakeCenterFreq.NanAllowed = false;
            this.m_fakeCenterFreq.SaveRecallType = SaveRecallType.SaveAndRecall;
            _scpiExtender.SetScpiCommand(m_fakeCenterFreq, null);
            _scpiExtender.SetScpiQuery(m_fakeCenterFreq, null);

            // m_fakeSpan Data Set
            this.m_fakeSpan.Key = NameStrings.FakeSpan;
            this.m_fakeSpan.CustomerVisible = true;
            this.m_fakeSpan.DisabledErrorMessage = "";
            this.m_fakeSpan.DisplayName = "";
            this.m_fakeSpan.DynamicMax = null;
            this.m_fakeSpan.DynamicMin = null;
            this.m_fakeSpan.EntryQuantizer = null;
            this.m_fakeSpan.FormatString = "{0:E5}";
            this.m_fakeSpan.FormattedValue = "0.00000E+00";
            this.m_fakeSpan.NanAllowed = false;
            this.m_fakeSpan.SaveRecallType = SaveRecallType.SaveAndRecall;
            _scpiExtender.SetScpiCommand(m_fakeSpan, null);
            _scpiExtender.SetScpiQuery(m_fakeSpan, null);

            // m_fakeMarkerTraceArray  Data Set
            this.m_fakeMarkerTraceArray.Key = NameStrings.FakeMarkerTrace;
            this._scpiExtender.SetArrayScpiCommand(this.m_fakeMarkerTraceArray, null);
            this._scpiExtender.SetArrayScpiQuery(this.m_fakeMarkerTraceArray, null);
            this.m_fakeMarkerTraceArray.CustomerVisible = true;
            this.m_fakeMarkerTraceArray.DefaultValue = 0;
            this.m_fakeMarkerTraceArray.DisabledErrorMessage = "";
            // Array-level bounds span the whole Int32 range.
            this.m_fakeMarkerTraceArray.MaximumValue = Int32.MaxValue;
            this.m_fakeMarkerTraceArray.MinimumValue = Int32.MinValue;
            this.m_fakeMarkerTraceArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_fakeMarkerTraceArray.Size = 0;

            // Dynamic Data Sets
            //------------------

            // Marker X Position Data Set
            this.m_markerXArray.Key = "MarkerXPosition";
            // The size must be set before the loop, because the loop indexes elements 0 through
            // MARKER_NUM - 1.
            this.m_markerXArray.Size = MARKER_NUM;
            this.m_markerXArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerXArray[i].Key = i.ToString();
                this.m_markerXArray[i].DisplayName = "Marker" + (i + 1).ToString();
                this.m_markerXArray[i].NanAllowed = true;
                // With NaN allowed and as the default, an unset position reads NaN rather than 0.
                this.m_markerXArray[i].DefaultValue = double.NaN;
                this.m_markerXArray[i].MinValue = double.MinValue;
                this.m_markerXArray[i].MaxValue = double.MaxValue;
                this.m_markerXArray[i].AllowReentrantCalls = true;
                this.m_markerXArray[i].FormatString = "{0:A5}";

                // Each element gets its own step and Rpg provider instances.
                this.m_markerXArray[i].StepProvider = new RhoMarkerXStepProvider();
                this.m_markerXArray[i].RpgProvider = new RhoMarkerXRpgProvider();

                // MarkerValueChanged is the one handler shared by most marker parameters here. It
                // receives the changed element as the sender.
                this.m_markerXArray[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }
            // With MARKER_NUM at 12 this binds "CALCulate:RHO:MARKer<12>:X" for both command and
            // query.
            this._scpiExtender.SetArrayScpiCommand(this.m_markerXArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerXArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X");

            // Marker Absolute X Position Data Set
            this.m_markerAbsXArray.Key = NameStrings.MarkerAbsXPosition;
            // Same sizing rule as the X array: resize first, then touch indexes 0 to MARKER_NUM -
            // 1.
            this.m_markerAbsXArray.Size = MARKER_NUM;
            this.m_markerAbsXArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; ++i)
            {
                // Set everything that is not unique on each element
                this.m_markerAbsXArray[i].Key = i.ToString();
                this.m_markerAbsXArray[i].NanAllowed = true;
                this.m_markerAbsXArray[i].DefaultValue = double.NaN;
                this.m_markerAbsXArray[i].MinValue = double.MinValue;
                this.m_markerAbsXArray[i].MaxValue = double.MaxValue;
                this.m_markerAbsXArray[i].AllowReentrantCalls = true;
            }

            // Marker X Value Data Set
            this.m_markerXIndexArray.Key = "MarkerXValue";
            // Resized to MARKER_NUM before the loop below writes each element's NaN default, full
            // range and change handler.
            this.m_markerXIndexArray.Size = MARKER_NUM;
            this.m_markerXIndexArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; ++i)
            {
                // Set everything that is not unique on each element
                this.m_markerXIndexArray[i].NanAllowed = true;
                this.m_markerXIndexArray[i].DefaultValue = double.NaN;
                this.m_markerXIndexArray[i].MinValue = double.MinValue;
                this.m_markerXIndexArray[i].MaxValue = double.MaxValue;
                this.m_markerXIndexArray[i].AllowReentrantCalls = true;
                this.m_markerXIndexArray[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }
            this._scpiExtender.SetArrayScpiCommand(this.m_markerXIndexArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X:POSition");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerXIndexArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:X:POSition");

            // Marker Y Value Data Set
            this.m_markerYArray.Key = "MarkerYValue";
            this.m_markerYArray.Size = MARKER_NUM;
            // Y values are excluded from save/recall, unlike the position, type, trace, reference
            // and state arrays.
            this.m_markerYArray.SaveRecallType = SaveRecallType.DoNotSave;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerYArray[i].NanAllowed = true;
                this.m_markerYArray[i].FormatString = "{0:A5}";
                this.m_markerYArray[i].DefaultValue = double.NaN;
                this.m_markerYArray[i].MaxValue = double.MaxValue;
                this.m_markerYArray[i].MinValue = double.MinValue;
                this.m_markerYArray[i].AllowReentrantCalls = true;
                this.m_markerYArray[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }
            // Only a query is registered for Y, so this code gives it no SCPI set command.
            this._scpiExtender.SetArrayScpiQuery(this.m_markerYArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:Y");
            // A second path, FUNCtion:RESult, is mapped onto the same Y array. The three flags are
            // passed as given.
            this._scpiExtender.SetArrayScpiAlias(this.m_markerYArray, ":CALCulate:RHO:MARKer<" + MARKER_NUM + ">:FUNCtion:RESult", false, true, false);

            // Marker Type Data Set
            this.m_markerType = EnumParameterArray<MarkerDepInfos.MarkerType>.EasyCreateEnumParameterArray(MarkerDepInfos.MarkerType.Off, true);
            this.m_markerType.Key = "MarkerTypeEnum";
            this.m_markerType.Size = MARKER_NUM;
            this._scpiExtender.SetArrayScpiCommand(this.m_markerType, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:MODE");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerType, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:MODE");
            this.m_markerType.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerType[i].Key = i.ToString();
                // Both DefaultValue and Value are set, so markers start Off at once and not only
                // after a reset to defaults.
                this.m_markerType[i].DefaultValue = MarkerDepInfos.MarkerType.Off;
                this.m_markerType[i].Value = MarkerDepInfos.MarkerType.Off;
                this.m_markerType[i].AllowReentrantCalls = true;
                this.m_markerType[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }

            // Marker Trace Data Set
            this.m_markerTrace = EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.Evm, true);
            this.m_markerTrace.Key = "MarkerTraceEnum";
            this.m_markerTrace.Size = MARKER_NUM;
            this.m_markerTrace.DefaultValue = MarkerTrace.Evm;
            this._scpiExtender.SetArrayScpiCommand(this.m_markerTrace, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:TRACe");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerTrace, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:TRACe");
            this.m_markerTrace.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerTrace[i].Key = i.ToString();
                this.m_markerTrace[i].DefaultValue = MarkerTrace.Evm;
                this.m_markerTrace[i].Value = MarkerTrace.Evm;
                this.m_markerTrace[i].AllowReentrantCalls = true;
                this.m_markerTrace[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }

            // Marker Reference Trace Data Set
            this.m_markerRefArray.Key = "ReferenceTo";
            this.m_markerRefArray.Size = MARKER_NUM;
            // References are limited to marker numbers 1 through MARKER_NUM.
            this.m_markerRefArray.MaximumValue = MARKER_NUM;
            this.m_markerRefArray.MinimumValue = 1;
            this._scpiExtender.SetArrayScpiCommand(this.m_markerRefArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:REFerence");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerRefArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:REFerence");
            this.m_markerRefArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerRefArray[i].Key = i.ToString();
                this.m_markerRefArray[i].AllowReentrantCalls = true;
                // Step and Rpg movement both go through a LinearSequenceProvider built with 1.
                this.m_markerRefArray[i].StepProvider = new LinearSequenceProvider(1);
                this.m_markerRefArray[i].RpgProvider = new LinearSequenceProvider(1);
                this.m_markerRefArray[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
                // Each marker defaults to referencing the next one, and the last wraps to the
                // first. Index 0 gets 2, index 10 gets 12, and index 11 gets 1. This keeps every
                // default inside the 1..MARKER_NUM range and never points a marker at itself.
                if (i != MARKER_NUM - 1)
                {
                    this.m_markerRefArray[i].DefaultValue = i + 2;
                }
                else
                {
                    this.m_markerRefArray[i].DefaultValue = 1;
                }

            }

            // Marker State Data Set
            this.m_markerStateArray.Key = "MarkerState";
            this.m_markerStateArray.Size = MARKER_NUM;
            // Per-marker on/off state, bound to the STATe path for both setting and querying.
            this._scpiExtender.SetArrayScpiCommand(this.m_markerStateArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:STATe");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerStateArray, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:STATe");
            this.m_markerStateArray.SaveRecallType = SaveRecallType.SaveAndRecall;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set everything that is not unique on each element
                this.m_markerStateArray[i].Key = i.ToString();
                this.m_markerStateArray[i].DefaultValue = false;
                // Value is set as well as DefaultValue, so every marker starts off.
                this.m_markerStateArray[i].Value = false;
                this.m_markerStateArray[i].AllowReentrantCalls = true;
                this.m_markerStateArray[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }

            // Selected Marker Data Set
            this.m_selectedMarker.Key = "SelectedMarker";
            // Bounds and start value make the selected marker one-based: 1 through 12, starting at
            // 1.
            this.m_selectedMarker.MaxValue = MARKER_NUM;
            this.m_selectedMarker.MinValue = 1;
            this.m_selectedMarker.DefaultValue = 1;
            this.m_selectedMarker.Value = 1;
            this.m_selectedMarker.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_selectedMarker.ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);

            // Couple Markers Data Set
            this.m_markerCoupling.Key = "CoupleMarkers";
            this.m_markerCoupling.DefaultValue = false;
            this.m_markerCoupling.SaveRecallType = SaveRecallType.SaveAndRecall;
            this.m_markerCoupling.ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            // The empty "<>" marks a single setting with no marker index, unlike the per-marker
            // "<12>" paths.
            this._scpiExtender.SetScpiCommand(this.m_markerCoupling, ":CALCulate:RHO:MARKer<>:COUPle[:STATe]");
            this._scpiExtender.SetScpiQuery(this.m_markerCoupling, ":CALCulate:RHO:MARKer<>:COUPle[:STATe]");

            // Is Marker Function On Data Set
            this.m_isMarkerFctnOnArray.Key = NameStrings.IsMarkerFctnOn;
            // Sized to MARKER_NUM with every flag defaulting to false.
            this.m_isMarkerFctnOnArray.Size = MARKER_NUM;
            this.m_isMarkerFctnOnArray.DefaultValue = false;
            this.m_isMarkerFctnOnArray.SaveRecallType = SaveRecallType.SaveAndRecall;

            // Is Any Marker On Data Set
            this.m_isAnyMarkerOn.Key = NameStrings.IsAnyMarkerOn;
            this.m_isAnyMarkerOn.DefaultValue = false;
            this.m_isAnyMarkerOn.SaveRecallType = SaveRecallType.SaveAndRecall;

            // Faking Measurement Parameters

            this.m_fakeCenterFreq.Key = NameStrings.FakeCenterFreq;
            // With default, minimum and maximum all equal, the allowed range collapses to the
            // single value 25. The span below is pinned to 50 the same way.
            this.m_fakeCenterFreq.DefaultValue = 25;
            this.m_fakeCenterFreq.MaxValue = 25;
            this.m_fakeCenterFreq.MinValue = 25;
            this.m_fakeCenterFreq.SaveRecallType = SaveRecallType.DoNotSave;

            this.m_fakeSpan.Key = NameStrings.FakeSpan;
            this.m_fakeSpan.DefaultValue = 50;
            this.m_fakeSpan.MaxValue = 50;
            this.m_fakeSpan.MinValue = 50;
            this.m_fakeSpan.SaveRecallType = SaveRecallType.DoNotSave;

            this.m_fakeMarkerTraceArray.Key = NameStrings.FakeMarkerTrace;
            this.m_fakeMarkerTraceArray.Size = MARKER_NUM;
            // Converts the trace array's default enum to its underlying integer and adds one. If
            // MarkerTrace.Evm had underlying value n, each element would default to n + 1.
            // m_markerTrace must already be the enum array built above.
            this.m_fakeMarkerTraceArray.DefaultValue = (int)((MarkerTrace)(m_markerTrace.DefaultValue)) + 1;
            this.m_fakeMarkerTraceArray.SaveRecallType = SaveRecallType.DoNotSave;

            // Marker Chip Data Set
            this.m_markerInChip.Key = "MarkerChip";
            this.m_markerInChip.Size = MARKER_NUM;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // One-based number for display, so index 0 shows as "Marker #1".
                int marknum = i + 1;
                this.m_markerInChip[i].DisplayName = "Marker #" + marknum;
                this.m_markerInChip[i].FormatString = "{0:F2}";
                this.m_markerInChip[i].FormattedValueSuffix = "chips";
                this.m_markerInChip[i].NanAllowed = true;
                // Chip positions default to 0.0, although NaN is still allowed.
                this.m_markerInChip[i].DefaultValue = 0.0;
                this.m_markerInChip[i].MaxValue = double.MaxValue;
                this.m_markerInChip[i].MinValue = double.MinValue;
                // Step and Rpg changes both move the chip position by a constant 1.0.
                this.m_markerInChip[i].StepProvider = new ConstantStepProvider(1.0);
                this.m_markerInChip[i].RpgProvider = new ConstantStepProvider(1.0);
                this.m_markerInChip[i].ValueChanged += new EventHandler(m_theMeas.MarkerValueChanged);
            }
            this._scpiExtender.SetArrayScpiCommand(this.m_markerInChip, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:CHIP");
            this._scpiExtender.SetArrayScpiQuery(this.m_markerInChip, "CALCulate:RHO:MARKer<" + MARKER_NUM + ">:CHIP");

            // Marker All Off
            this.m_markerAOff.CallbackDelegate = new Action(m_theMeas.MarkerAOff);
            this._scpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:RHO:MARKer<>:AOFF");

            // Next Peak functions
            this.m_markerMax.CallbackDelegate = null;
            this.m_markerMax.CustomerVisible = true;
            this.m_markerMax.DisabledErrorMessage = "";
            this.m_markerMax.IsArray = true;
            this.m_markerMax.MethodParameters = null;
            this.m_markerMax.ScpiParameters = null;

            this.m_markerNextLower.CallbackDelegate = null;
            this.m_markerNextLower.CustomerVisible = true;
            this.m_markerNextLower.DisabledErrorMessage = "";
            this.m_markerNextLower.IsArray = true;
            this.m_markerNextLower.MethodParameters = null;
            this.m_markerNextLower.ScpiParameters = null;

            this.m_markerNextHigher.CallbackDelegate = null;
            this.m_markerNextHigher.CustomerVisible = true;
            this.m_markerNextHigher.DisabledErrorMessage = "";
            this.m_markerNextHigher.IsArray = true;
            this.m_markerNextHigher.MethodParameters = null;
            this.m_markerNextHigher.ScpiParameters = null;

            this.m_markerNextLeft.CallbackDelegate = null;
            this.m_markerNextLeft.CustomerVisible = true;
            this.m_markerNextLeft.DisabledErrorMessage = "";
            this.m_markerNextLeft.IsArray = true;
            this.m_markerNextLeft.MethodParameters = null;
            this.m_markerNextLeft.ScpiParameters = null;

            this.m_markerNextRight.CallbackDelegate = null;
            this.m_markerNextRight.CustomerVisible = true;
            this.m_markerNextRight.DisabledErrorMessage = "";
            this.m_markerNextRight.IsArray = true;
            this.m_markerNextRight.MethodParameters = null;
            this.m_markerNextRight.ScpiParameters = null;

            this.m_markerMin.CallbackDelegate = null;
            this.m_markerMin.CustomerVisible = true;
            this.m_markerMin.DisabledErrorMessage = "";
            this.m_markerMin.IsArray = true;
            this.m_markerMin.MethodParameters = null;
            this.m_markerMin.ScpiParameters = null;

            this.m_markerPkToPk.CallbackDelegate = null;
            this.m_markerPkToPk.CustomerVisible = true;
            this.m_markerPkToPk.DisabledErrorMessage = "";
            this.m_markerPkToPk.IsArray = true;
            this.m_markerPkToPk.MethodParameters = null;
            this.m_markerPkToPk.ScpiParameters = null;

            // Bound with a literal "<12>", which equals the path form built from MARKER_NUM. Size
            // is set a few lines below.
            this._scpiExtender.SetArrayScpiCommand(this.m_ContinuousPeakSearch, ":CALCulate:RHO:MARKer<12>:CPEak[:STATe]");
            this._scpiExtender.SetArrayScpiQuery(this.m_ContinuousPeakSearch, ":CALCulate:RHO:MARKer<12>:CPEak[:STATe]");
            this.m_ContinuousPeakSearch.CustomerVisible = true;
            this.m_ContinuousPeakSearch.DefaultValue = false;
            this.m_ContinuousPeakSearch.DisabledErrorMessage = "";
            this.m_ContinuousPeakSearch.Key = "ContinuousPeakSearch";
            // None is used here, unlike the SaveAndRecall and DoNotSave choices elsewhere in this
            // file.
            this.m_ContinuousPeakSearch.SaveRecallType = SaveRecallType.None;
            this.m_ContinuousPeakSearch.Size = MARKER_NUM;

            // Bind scpi commands/queries to immediate actions.

            // Next Peak functions
            this.m_markerMax.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerMax);
            this._scpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:RHO:MARKer<12>:MAXimum");

            this.m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextLower);
            // The next-lower action answers two paths, MAXimum:LOWer and MAXimum:NEXT, both
            // calling MarkerNextLower.
            this._scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:RHO:MARKer<12>:MAXimum:LOWer");
            this._scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:RHO:MARKer<12>:MAXimum:NEXT");

            this.m_markerNextHigher.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextHigher);
            this._scpiExtender.SetImmediateActionCommand(m_markerNextHigher, ":CALCulate:RHO:MARKer<12>:MAXimum:HIGHer");

            this.m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextLeft);
            this._scpiExtender.SetImmediateActionCommand(m_markerNextLeft, ":CALCulate:RHO:MARKer<12>:MAXimum:LEFT");

            this.m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerNextRight);
            this._scpiExtender.SetImmediateActionCommand(m_markerNextRight, ":CALCulate:RHO:MARKer<12>:MAXimum:RIGHt");

            // Minimum search uses the MINimum path instead of a MAXimum subpath.
            this.m_markerMin.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerMin);
            this._scpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:RHO:MARKer<12>:MINimum");

            // Peak-to-peak is bound last, under the PTPeak path.
            this.m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(m_theMeas.MarkerPkToPk);
            this._scpiExtender.SetImmediateActionCommand(m_markerPkToPk, ":CALCulate:RHO:MARKer<12>:PTPeak");

        }
    }
}
