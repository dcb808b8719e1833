/*
 * Builds and configures the marker settings and commands of the Cdp1xEvdo measurement. It creates
 * per-marker parameter arrays with MARKER_NUM slots for X position, X index, absolute X,
 * amplitude, type, trace, reference marker, on/off state, symbol position and continuous peak
 * search, plus single settings for the selected marker, marker coupling and an any-marker-on flag.
 * The constructor stores the measurement and its SCPI extender, creates every object, and then
 * runs Initialize. Initialize sets keys, defaults, limits and save/recall rules, and binds many of
 * the objects to SCPI command, query and alias paths. Peak-search, all-off and despread commands
 * become immediate actions whose callbacks run methods on the measurement, so the behaviour lives
 * in the measurement and this class only holds wiring and configuration.
 */
namespace BriroDor.Measurements.Cdp1xEvdo
{
    using System;
    using BriroDor.Application;
    using BriroDor.Data;
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;
    using Agilent.SAPhysics.Interfaces1;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using BriroDor.Measurements;

    /// <summary>
    /// Holds one instance of each marker data object and immediate action for as long as the
    /// factory lives. All of them are allocated and configured during construction, and nothing in
    /// this class reassigns them afterwards apart from the two enum arrays that Initialize
    /// rebuilds.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Number of marker slots. It sets the size of every per-marker array and the upper limit
        /// of the selected-marker and reference-marker values. It is also concatenated into most
        /// SCPI paths, giving "MARKer&lt;12&gt;". The peak-search, continuous-peak and despread
        /// paths write &lt;12&gt; literally instead, so changing this constant does not change
        /// those strings.
        /// </summary>
        public const int MARKER_NUM = 12;

        /// <summary>
        /// Measurement that owns the marker behaviour. Its MarkerAOff, peak-search and
        /// MarkerDespread methods are bound as callbacks in Initialize, so it must be assigned
        /// before Initialize runs.
        /// </summary>
        private Cdp1xEvdoMeasurement _theMeas;

        /// <summary>
        /// One-based number of the currently selected marker, limited to 1..MARKER_NUM, with
        /// default and starting value 1 and saved in every save/recall. No SCPI path is attached to
        /// it in this class.
        /// </summary>
        private IIntParameter _selectedMarker;
        /// <summary>
        /// Per-marker mode. CreateDataObjects fills this field with a plain EnumParameterArray, but
        /// Initialize replaces it with an array built for MarkerDepInfos.MarkerType, defaulting to
        /// CodeDomainPower, before configuring it.
        /// </summary>
        private IEnumParameterArray _markerType;
        /// <summary>
        /// Per-marker trace assignment. Like _markerType, Initialize replaces the instance from
        /// CreateDataObjects with an array typed for the MarkerTrace enum, defaulting to
        /// CodeDomainPower.
        /// </summary>
        private IEnumParameterArray _markerTrace;
        /// <summary>
        /// Per-marker reference marker number. Both the array limits and each element's limits are
        /// 1..MARKER_NUM, and each element steps by 1.
        /// </summary>
        private IIntParameterArray _markerRefArray;
        /// <summary>
        /// Per-marker amplitude readout. It is registered for SCPI query only, so it has no command
        /// path. Its save/recall type is AllExceptRestoreCal.
        /// </summary>
        private IDoubleParameterArray _markerYArray;
        /// <summary>
        /// Both all-off actions call the measurement's MarkerAOff. This one serves the path with
        /// the BTS node, and the alias serves the shorter path without it.
        /// </summary>
        private ImmediateAction _markerAOff;
        private ImmediateAction _markerAOffAlias;
        /// <summary>
        /// Per-marker X position. Each slot allows NaN and defaults to NaN, so a slot holds no
        /// position until one is written. Each slot steps by 0.5 for both step keys and the knob
        /// (RPG).
        /// </summary>
        private IDoubleParameterArray _markerXArray;
        /// <summary>
        /// Per-marker on/off flag. Every slot starts as false.
        /// </summary>
        private IBooleanParameterArray _markerStateArray;
        /// <summary>
        /// Per-marker X index, exposed under the X:POSition SCPI paths. Each slot allows NaN and
        /// defaults to NaN.
        /// </summary>
        private IDoubleParameterArray _markerXIndexArray;
        /// <summary>
        /// Marker coupling switch, defaulting to false, with WrapAround set. Its SCPI path uses an
        /// empty marker suffix, MARKer&lt;&gt;, because it is one setting rather than an array.
        /// </summary>
        private IBooleanParameter _markerCoupling;
        /// <summary>
        /// Per-marker position in symbols. Each value is shown with two decimals and a "symbols"
        /// suffix, steps by 1, and defaults to 0 rather than NaN, even though NaN is allowed.
        /// </summary>
        private IDoubleParameterArray _markerInSymbol;
        /// <summary>
        /// Per-marker absolute X. It is created as a RelativeAmplitudeParameterArray while being
        /// typed as IDoubleParameterArray. Each slot allows NaN and defaults to NaN.
        /// </summary>
        private IDoubleParameterArray _markerAbsXArray;
        /// <summary>
        /// Per-marker flag for a marker function being on. It is sized to MARKER_NUM with default
        /// false, and is registered only with null SCPI paths.
        /// </summary>
        private IBooleanParameterArray _isMarkerFctnOnArray;
        /// <summary>
        /// Single flag meaning at least one marker is on, with default false. It is registered only
        /// with null SCPI paths.
        /// </summary>
        private IBooleanParameter _isAnyMarkerOn;
        /// <summary>
        /// Fixed-value double: its default, minimum and maximum are all 25, so it can hold no other
        /// value. Together with _fakeSpan (50), it describes a range from 0 to 50.
        /// </summary>
        private IDoubleParameter _fakeCenterFreq;
        /// <summary>
        /// Fixed-value double whose default, minimum and maximum are all 50.
        /// </summary>
        private IDoubleParameter _fakeSpan;
        /// <summary>
        /// Per-marker integer whose array default is computed from _markerTrace's default. It takes
        /// the integer value of MarkerTrace.CodeDomainPower and adds one, so it must be set after
        /// _markerTrace is configured.
        /// </summary>
        private IIntParameterArray _fakeMarkerTraceArray;

        /// <summary>
        /// Immediate actions for the paths that include the BTS node. Each one is an array action
        /// whose callback takes a marker number.
        /// </summary>
        private ImmediateAction _markerMax;
        private ImmediateAction _markerNextLower;
        private ImmediateAction _markerNextHigher;
        private ImmediateAction _markerNextLeft;
        private ImmediateAction _markerNextRight;
        private ImmediateAction _markerMin;
        private ImmediateAction _markerPkToPk;

        /// <summary>
        /// Twins of the peak-search actions for the shorter paths without the BTS node. They get
        /// the same measurement methods as callbacks.
        /// </summary>
        private ImmediateAction _markerMaxAlias;
        private ImmediateAction _markerNextLowerAlias;
        private ImmediateAction _markerNextHigherAlias;
        private ImmediateAction _markerNextLeftAlias;
        private ImmediateAction _markerNextRightAlias;
        private ImmediateAction _markerMinAlias;
        private ImmediateAction _markerPkToPkAlias;

        /// <summary>
        /// Per-marker continuous peak-search flag, default false, saved with AllExceptRestoreCal.
        /// </summary>
        private IBooleanParameterArray _continuousPeakSearch;

        /// <summary>
        /// Despread actions for the BTS path and the shorter path. Both call the measurement's
        /// MarkerDespread.
        /// </summary>
        private ImmediateAction _markerDespread;
        private ImmediateAction _markerDespreadAlias;

        /// <summary>
        /// Callback signature for the peak-search actions. The action passes the marker number to
        /// the measurement method.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);
        /// <summary>
        /// Same signature as PeakSearchDelegate, kept as a separate type for the despread actions.
        /// </summary>
        internal delegate void MarkerDespreadDelegate(int markerNum);

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="theMeas">The Cdp1xEvdo Measurement</param>
        public MarkerStateFactory(Cdp1xEvdoMeasurement theMeas)
            : base("MarkerStateFactory")
        {
            // The measurement must be stored first, because Initialize binds its methods as
            // callbacks.
            _theMeas = theMeas;
            // Every SCPI registration in Initialize goes through this extender, so it must be set
            // before Initialize runs. A null theMeas fails here.
            this._scpiExtender = theMeas.ScpiExtender;
            // Objects must exist before Initialize, because Initialize casts and configures every
            // field without null checks.
            this.CreateDataObjects();
            this.CreateImmediateActions();
            // Runs last, after all fields are created. Its property assignments and SCPI bindings
            // refer to each object.
            this.Initialize();
        }

        /// <summary>
        /// Only allocates. No keys, sizes or paths are set here, and the instances in _markerType
        /// and _markerTrace are later discarded by Initialize.
        /// </summary>
        private void CreateDataObjects()
        {
            _selectedMarker = new IntParameter();
            _markerType = new EnumParameterArray();
            _markerTrace = new EnumParameterArray();
            _markerRefArray = new IntParameterArray();
            _markerYArray = new DoubleParameterArray();
            _markerAOff = new ImmediateAction();
            _markerAOffAlias = new ImmediateAction();
            _markerXArray = new DoubleParameterArray();
            _markerStateArray = new BooleanParameterArray();
            _markerXIndexArray = new DoubleParameterArray();
            _markerCoupling = new BooleanParameter();
            _markerInSymbol = new DoubleParameterArray();
            // The concrete type differs from the other double arrays. Only the
            // IDoubleParameterArray members are used on it in this class.
            _markerAbsXArray = new RelativeAmplitudeParameterArray();
            _isMarkerFctnOnArray = new BooleanParameterArray();
            _isAnyMarkerOn = new BooleanParameter();
            _fakeCenterFreq = new DoubleParameter();
            _fakeSpan = new DoubleParameter();
            _fakeMarkerTraceArray = new IntParameterArray();
            _continuousPeakSearch = new BooleanParameterArray();
        }

        /// <summary>
        /// Allocates the sixteen immediate actions: seven peak-search actions, their seven aliases,
        /// and the two despread actions. Callbacks, array mode and SCPI paths are set later in
        /// Initialize.
        /// </summary>
        private void CreateImmediateActions()
        {
            _markerMax = new ImmediateAction();
            _markerNextLower = new ImmediateAction();
            _markerNextHigher = new ImmediateAction();
            _markerNextLeft = new ImmediateAction();
            _markerNextRight = new ImmediateAction();
            _markerMin = new ImmediateAction();
            _markerPkToPk = new ImmediateAction();
            _markerMaxAlias = new ImmediateAction();
            _markerNextLowerAlias = new ImmediateAction();
            _markerNextHigherAlias = new ImmediateAction();
            _markerNextLeftAlias = new ImmediateAction();
            _markerNextRightAlias = new ImmediateAction();
            _markerMinAlias = new ImmediateAction();
            _markerPkToPkAlias = new ImmediateAction();
            _markerDespread = new ImmediateAction();
            _markerDespreadAlias = new ImmediateAction();
        }

        /// <summary>
        /// Works in two passes. The first stretch gives several objects neutral values: null SCPI
        /// paths, Size 0, zero limits and "Off" text. Later statements set many of the same
        /// properties again with their real keys, sizes, defaults and paths, and for plain
        /// properties the later assignment is what remains. Order matters in several places: the
        /// two enum arrays are rebuilt before being configured, and the fake trace default reads
        /// _markerTrace's default after that array exists.
        /// </summary>
        private void Initialize()
        {
            // First-pass setup with null paths and a size of 0. The real MARKER_NUM size and the
            // CDPower paths are applied further down.
            this._scpiExtender.SetArrayScpiCommand(_markerXArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_markerXArray, null, false);
            ((IScpiFactoryObject)this._markerXArray).CustomerVisible = true;
            ((IParameterArray<double>)this._markerXArray).DefaultValue = 0;
            ((IScpiFactoryObject)this._markerXArray).DisabledErrorMessage = "";
            ((ISetting)this._markerXArray).Key = NameStringMarker.MarkerXPosition;
            ((INumericParameterArray<double>)this._markerXArray).MaximumValue = 0;
            ((INumericParameterArray<double>)this._markerXArray).MinimumValue = 0;
            ((ISetting)this._markerXArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.NoSaveRecall;
            ((IParameterArray)this._markerXArray).Size = 0;
            // First-pass setup of the state array, with SaveRecallType NoSaveRecall. A later
            // statement changes this to All.
            this._scpiExtender.SetArrayScpiCommand(_markerStateArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_markerStateArray, null, false);
            ((IScpiFactoryObject)this._markerStateArray).CustomerVisible = true;
            ((IParameterArray<bool>)this._markerStateArray).DefaultValue = false;
            ((IScpiFactoryObject)this._markerStateArray).DisabledErrorMessage = "";
            ((ISetting)this._markerStateArray).Key = NameStringMarker.MarkerState;
            ((ISetting)this._markerStateArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.NoSaveRecall;
            ((IParameterArray)this._markerStateArray).Size = 0;
            ((IDataObject)this._markerCoupling).AllowReentrantCalls = true;
            ((IScpiFactoryObject)this._markerCoupling).CustomerVisible = true;
            ((IScpiFactoryObject)this._markerCoupling).DisabledErrorMessage = "";
            ((IDataObject)this._markerCoupling).DisplayName = "";
            ((IDataObject)this._markerCoupling).FormatProvider = null;
            ((IParameter)this._markerCoupling).FormattedValue = "Off";
            ((ISetting)this._markerCoupling).Key = NameStringMarker.MarkerCoupling;
            ((ISetting)this._markerCoupling).SaveRecallType = BriroDor.Data.SaveRecallTypes.NoSaveRecall;
            // Null registration for coupling. Its real COUPle paths are registered after the
            // selected-marker setup.
            this._scpiExtender.SetScpiCommand(_markerCoupling, null);
            this._scpiExtender.SetScpiQuery(_markerCoupling, null);
            ((IParameter<bool>)this._markerCoupling).Value = false;
            ((IWrapAround)this._markerCoupling).WrapAround = true;
            ((ISetting)this._markerXIndexArray).Key = NameStringMarker.MarkerXIndex;
            // X index first pass. It is saved with All from the start and resized later.
            this._scpiExtender.SetArrayScpiCommand(_markerXIndexArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_markerXIndexArray, null, false);
            ((IScpiFactoryObject)this._markerXIndexArray).CustomerVisible = true;
            ((IParameterArray<double>)this._markerXIndexArray).DefaultValue = 0;
            ((IScpiFactoryObject)this._markerXIndexArray).DisabledErrorMessage = "";
            ((ISetting)this._markerXIndexArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            ((IParameterArray)this._markerXIndexArray).Size = 0;
            ((IScpiFactoryObject)this._isAnyMarkerOn).CustomerVisible = true;
            ((IScpiFactoryObject)this._isAnyMarkerOn).DisabledErrorMessage = "";
            ((IDataObject)this._isAnyMarkerOn).DisplayName = "";
            ((IDataObject)this._isAnyMarkerOn).FormatProvider = null;
            ((IParameter)this._isAnyMarkerOn).FormattedValue = "Off";
            ((ISetting)this._isAnyMarkerOn).Key = NameStringMarker.IsAnyMarkerOn;
            ((ISetting)this._isAnyMarkerOn).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Null paths for the any-marker-on flag. No real path is registered for it later in
            // this method.
            this._scpiExtender.SetScpiCommand(_isAnyMarkerOn, null);
            this._scpiExtender.SetScpiQuery(_isAnyMarkerOn, null);
            ((IParameter<bool>)this._isAnyMarkerOn).Value = false;
            ((IWrapAround)this._isAnyMarkerOn).WrapAround = true;
            ((ISetting)this._isMarkerFctnOnArray).Key = NameStringMarker.IsMarkerFctnOn;
            // Null paths for the function-on array. It gets a size and default later, but no real
            // path.
            this._scpiExtender.SetArrayScpiCommand(_isMarkerFctnOnArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_isMarkerFctnOnArray, null, false);
            ((IScpiFactoryObject)this._isMarkerFctnOnArray).CustomerVisible = true;
            ((IParameterArray<bool>)this._isMarkerFctnOnArray).DefaultValue = false;
            ((IScpiFactoryObject)this._isMarkerFctnOnArray).DisabledErrorMessage = "";
            ((ISetting)this._isMarkerFctnOnArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            ((IParameterArray)this._isMarkerFctnOnArray).Size = 0;
            ((ISetting)this._markerAbsXArray).Key = NameStringMarker.MarkerAbsXPosition;
            // First pass for absolute X with null paths. No CDPower path is registered for it
            // later in this method.
            this._scpiExtender.SetArrayScpiCommand(_markerAbsXArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_markerAbsXArray, null, false);
            ((IScpiFactoryObject)this._markerAbsXArray).CustomerVisible = true;
            ((IParameterArray<double>)this._markerAbsXArray).DefaultValue = 0;
            ((IScpiFactoryObject)this._markerAbsXArray).DisabledErrorMessage = "";
            ((ISetting)this._markerAbsXArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            ((IParameterArray)this._markerAbsXArray).Size = 0;
            ((ISetting)this._fakeCenterFreq).Key = NameStringMarker.FakeCenterFreq;
            ((IScpiFactoryObject)this._fakeCenterFreq).CustomerVisible = true;
            ((IScpiFactoryObject)this._fakeCenterFreq).DisabledErrorMessage = "";
            ((IDataObject)this._fakeCenterFreq).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this._fakeCenterFreq).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this._fakeCenterFreq).DynamicMin = null;
            ((INumericParameter)this._fakeCenterFreq).EntryQuantizer = null;
            ((IDataObject)this._fakeCenterFreq).FormatString = "{0:E5}";
            ((IParameter)this._fakeCenterFreq).FormattedValue = "0.00000E+00";
            ((IFloatingPointParameter<double>)this._fakeCenterFreq).NanAllowed = false;
            ((ISetting)this._fakeCenterFreq).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // The fake center value is formatted in scientific notation with five decimals. NaN is
            // disallowed and it has no dynamic limits.
            this._scpiExtender.SetScpiCommand(_fakeCenterFreq, null);
            this._scpiExtender.SetScpiQuery(_fakeCenterFreq, null);
            ((ISetting)this._fakeSpan).Key = NameStringMarker.FakeSpan;
            ((IScpiFactoryObject)this._fakeSpan).CustomerVisible = true;
            ((IScpiFactoryObject)this._fakeSpan).DisabledErrorMessage = "";
            ((IDataObject)this._fakeSpan).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this._fakeSpan).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this._fakeSpan).DynamicMin = null;
            ((INumericParameter)this._fakeSpan).EntryQuantizer = null;
            ((IDataObject)this._fakeSpan).FormatString = "{0:E5}";
            ((IParameter)this._fakeSpan).FormattedValue = "0.00000E+00";
            ((IFloatingPointParameter<double>)this._fakeSpan).NanAllowed = false;
            ((ISetting)this._fakeSpan).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Same formatting and null paths as the fake center value.
            this._scpiExtender.SetScpiCommand(_fakeSpan, null);
            this._scpiExtender.SetScpiQuery(_fakeSpan, null);
            ((ISetting)this._fakeMarkerTraceArray).Key = NameStringMarker.FakeMarkerTrace;
            // First pass for the fake trace array, with full int limits and size 0. It is resized
            // to MARKER_NUM later.
            this._scpiExtender.SetArrayScpiCommand(_fakeMarkerTraceArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(_fakeMarkerTraceArray, null, false);
            ((IScpiFactoryObject)this._fakeMarkerTraceArray).CustomerVisible = true;
            ((IParameterArray<int>)this._fakeMarkerTraceArray).DefaultValue = 0;
            ((IScpiFactoryObject)this._fakeMarkerTraceArray).DisabledErrorMessage = "";
            ((INumericParameterArray<int>)this._fakeMarkerTraceArray).MaximumValue = 0x7fffffff;
            ((INumericParameterArray<int>)this._fakeMarkerTraceArray).MinimumValue = -2147483648;
            ((ISetting)this._fakeMarkerTraceArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            ((IParameterArray)this._fakeMarkerTraceArray).Size = 0;
            ((ISetting)this._markerXArray).Key = NameStringMarker.MarkerXPosition;
            ((IParameterArray)this._markerXArray).Size = MARKER_NUM;
            ((ISetting)this._markerXArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Per-slot setup of X position. Keys are zero-based ("0" to "11") while display names
            // are one-based ("Marker1" to "Marker12"). Limits span the whole double range, so in
            // practice only NaN and infinities fall outside checking.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerXArray[i]).Key = i.ToString();
                ((IDataObject)this._markerXArray[i]).DisplayName = "Marker" + (i + 1).ToString();
                ((IFloatingPointParameter<double>)this._markerXArray[i]).NanAllowed = true;
                ((IParameter<double>)this._markerXArray[i]).DefaultValue = Double.NaN;
                ((INumericParameter<double>)this._markerXArray[i]).MinValue = Double.MinValue;
                ((INumericParameter<double>)this._markerXArray[i]).MaxValue = Double.MaxValue;
                ((IDataObject)this._markerXArray[i]).AllowReentrantCalls = true;
                ((IDataObject)this._markerXArray[i]).FormatString = "{0:A5}";
                ((INumericParameter)this._markerXArray[i]).StepProvider = new ConstantStepProvider(0.5);
                ((INumericParameter)this._markerXArray[i]).RpgProvider = new ConstantStepProvider(0.5);
            }
            // The count is concatenated into the path, so with MARKER_NUM = 12 this becomes
            // "CALCulate:CDPower:BTS:MARKer<12>:X".
            this._scpiExtender.SetArrayScpiCommand(_markerXArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:X", false);
            this._scpiExtender.SetArrayScpiQuery(_markerXArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:X", false);
            // The shorter path without the BTS node is registered twice. The two calls differ only
            // in which of the first two flags is set, mirroring the separate command and query
            // registrations above.
            this._scpiExtender.SetArrayScpiAlias(_markerXArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:X", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerXArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:X", false, true, false);

            ((ISetting)this._markerAbsXArray).Key = NameStringMarker.MarkerAbsXPosition;
            ((IParameterArray)this._markerAbsXArray).Size = MARKER_NUM;
            ((ISetting)this._markerAbsXArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Per-slot setup of absolute X: NaN default and full double range. Unlike X position,
            // it has no display name, format or step providers.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerAbsXArray[i]).Key = i.ToString();
                ((IFloatingPointParameter<double>)this._markerAbsXArray[i]).NanAllowed = true;
                ((IParameter<double>)this._markerAbsXArray[i]).DefaultValue = Double.NaN;
                ((INumericParameter<double>)this._markerAbsXArray[i]).MinValue = Double.MinValue;
                ((INumericParameter<double>)this._markerAbsXArray[i]).MaxValue = Double.MaxValue;
                ((IDataObject)this._markerAbsXArray[i]).AllowReentrantCalls = true;
            }

            ((ISetting)this._markerXIndexArray).Key = NameStringMarker.MarkerXIndex;
            ((IParameterArray)this._markerXIndexArray).Size = MARKER_NUM;
            ((ISetting)this._markerXIndexArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // X index slots get NaN defaults and the full double range. No per-slot keys are set
            // here.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((IFloatingPointParameter<double>)this._markerXIndexArray[i]).NanAllowed = true;
                ((IParameter<double>)this._markerXIndexArray[i]).DefaultValue = Double.NaN;
                ((INumericParameter<double>)this._markerXIndexArray[i]).MinValue = Double.MinValue;
                ((INumericParameter<double>)this._markerXIndexArray[i]).MaxValue = Double.MaxValue;
                ((IDataObject)this._markerXIndexArray[i]).AllowReentrantCalls = true;
            }
            // Index paths add :POSition to the X path, so X and X:POSition address different
            // arrays.
            this._scpiExtender.SetArrayScpiCommand(_markerXIndexArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", false);
            this._scpiExtender.SetArrayScpiQuery(_markerXIndexArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", false);
            this._scpiExtender.SetArrayScpiAlias(_markerXIndexArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerXIndexArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", false, true, false);

            ((ISetting)this._markerYArray).Key = NameStringMarker.MarkerYPosition;
            ((IParameterArray)this._markerYArray).Size = MARKER_NUM;
            ((ISetting)this._markerYArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.AllExceptRestoreCal;
            // Amplitude slots allow NaN and default to NaN, with the same "{0:A5}" format as X
            // position.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((IFloatingPointParameter<double>)this._markerYArray[i]).NanAllowed = true;
                ((IDataObject)this._markerYArray[i]).FormatString = "{0:A5}";
                ((IParameter<double>)this._markerYArray[i]).DefaultValue = Double.NaN;
                ((INumericParameter<double>)this._markerYArray[i]).MaxValue = Double.MaxValue;
                ((INumericParameter<double>)this._markerYArray[i]).MinValue = Double.MinValue;
                ((IDataObject)this._markerYArray[i]).AllowReentrantCalls = true;
            }
            // Query-only binding. The alias uses the same flag pattern as the other query aliases,
            // and its path begins with a colon.
            this._scpiExtender.SetArrayScpiQuery(_markerYArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:Y", false);
            this._scpiExtender.SetArrayScpiAlias(_markerYArray, ":CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:Y", false, true, false);

            // Replaces the instance from CreateDataObjects with a typed enum array. Every later
            // setting in this block applies to the new instance.
            _markerType = EnumParameterArray<MarkerDepInfos.MarkerType>.EasyCreateEnumParameterArray(MarkerDepInfos.MarkerType.CodeDomainPower, true);
            ((ISetting)this._markerType).Key = NameStringMarker.MarkerType;
            ((IParameterArray)this._markerType).Size = MARKER_NUM;
            // Mode is settable and queryable, both under the BTS path and under the shorter alias
            // path.
            this._scpiExtender.SetArrayScpiCommand(_markerType, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:MODE", false);
            this._scpiExtender.SetArrayScpiQuery(_markerType, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:MODE", false);
            this._scpiExtender.SetArrayScpiAlias(_markerType, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:MODE", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerType, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:MODE", false, true, false);
            ((ISetting)this._markerType).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Each slot both defaults to and starts at CodeDomainPower.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerType[i]).Key = i.ToString();
                ((IDataObject)this._markerType[i]).DefaultValue = MarkerDepInfos.MarkerType.CodeDomainPower;
                ((IDataObject)this._markerType[i]).Value = MarkerDepInfos.MarkerType.CodeDomainPower;
                ((IDataObject)this._markerType[i]).AllowReentrantCalls = true;
            }

            // Rebuilt the same way as _markerType. Its array default is read further down to
            // derive the fake trace default, so it must be configured first.
            _markerTrace = EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.CodeDomainPower, true);
            ((ISetting)this._markerTrace).Key = NameStringMarker.MarkerTrace;
            ((IParameterArray)this._markerTrace).Size = MARKER_NUM;
            ((IParameterArray)this._markerTrace).DefaultValue = MarkerTrace.CodeDomainPower;
            // Trace paths follow the same BTS and alias pattern as mode.
            this._scpiExtender.SetArrayScpiCommand(_markerTrace, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", false);
            this._scpiExtender.SetArrayScpiQuery(_markerTrace, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", false);
            this._scpiExtender.SetArrayScpiAlias(_markerTrace, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerTrace, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", false, true, false);
            ((ISetting)this._markerTrace).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Slots get a CodeDomainPower default but no explicit starting value here, unlike the
            // mode slots.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerTrace[i]).Key = i.ToString();
                ((IDataObject)this._markerTrace[i]).DefaultValue = MarkerTrace.CodeDomainPower;
                ((IDataObject)this._markerTrace[i]).AllowReentrantCalls = true;
            }

            ((ISetting)this._markerRefArray).Key = NameStringMarker.MarkerRefTrace;
            ((IParameterArray)this._markerRefArray).Size = MARKER_NUM;
            ((INumericParameterArray<int>)this._markerRefArray).MaximumValue = MARKER_NUM;
            ((INumericParameterArray<int>)this._markerRefArray).MinimumValue = 1;
            // Reference paths; the values are checked against the 1..MARKER_NUM limits set just
            // above.
            this._scpiExtender.SetArrayScpiCommand(_markerRefArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", false);
            this._scpiExtender.SetArrayScpiQuery(_markerRefArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", false);
            this._scpiExtender.SetArrayScpiAlias(_markerRefArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerRefArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", false, true, false);
            ((ISetting)this._markerRefArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Each marker's default reference is the next marker, wrapping at the end. For index i
            // = 0 (marker 1) the default is 0 + 2 = 2. For i = 10 (marker 11) it is 12. For i =
            // 11, the last slot, the else branch gives 1, because i + 2 = 13 would exceed
            // MaxValue.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerRefArray[i]).Key = i.ToString();
                ((IDataObject)this._markerRefArray[i]).AllowReentrantCalls = true;
                ((INumericParameter)this._markerRefArray[i]).StepProvider = new LinearSequenceProvider(1);
                ((INumericParameter)this._markerRefArray[i]).RpgProvider = new LinearSequenceProvider(1);
                ((INumericParameter<int>)this._markerRefArray[i]).MinValue = 1;
                ((INumericParameter<int>)this._markerRefArray[i]).MaxValue = MARKER_NUM;
                // Set default to match PSA/VSA Behavior (1->2, 2->3..., 11->12, 12->1)
                if (i != (MARKER_NUM - 1))
                {
                    ((IParameter<int>)this._markerRefArray[i]).DefaultValue = i + 2;
                }
                else
                {
                    ((IParameter<int>)this._markerRefArray[i]).DefaultValue = 1;
                }
            }

            ((ISetting)this._markerStateArray).Key = NameStringMarker.MarkerState;
            ((IParameterArray)this._markerStateArray).Size = MARKER_NUM;
            // State paths; the array was sized to MARKER_NUM just before, so per-slot setup below
            // has all twelve slots.
            this._scpiExtender.SetArrayScpiCommand(_markerStateArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:STATe", false);
            this._scpiExtender.SetArrayScpiQuery(_markerStateArray, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:STATe", false);
            this._scpiExtender.SetArrayScpiAlias(_markerStateArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:STATe", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerStateArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:STATe", false, true, false);
            ((ISetting)this._markerStateArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Every marker starts off, both as its default and as its current value.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                ((ISetting)this._markerStateArray[i]).Key = i.ToString();
                ((IParameter<bool>)this._markerStateArray[i]).DefaultValue = false;
                ((IParameter<bool>)this._markerStateArray[i]).Value = false;
                ((IDataObject)this._markerStateArray[i]).AllowReentrantCalls = true;
            }
            ((ISetting)this._selectedMarker).Key = NameStringMarker.SelectedMarker;
            ((INumericParameter<int>)this._selectedMarker).MaxValue = MARKER_NUM;
            ((INumericParameter<int>)this._selectedMarker).MinValue = 1;
            ((IParameter<int>)this._selectedMarker).DefaultValue = 1;
            ((IParameter<int>)this._selectedMarker).Value = 1;
            ((ISetting)this._selectedMarker).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;

            ((ISetting)this._markerCoupling).Key = NameStringMarker.MarkerCoupling;
            ((IParameter<bool>)this._markerCoupling).DefaultValue = false;
            ((ISetting)this._markerCoupling).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;
            // Real coupling paths. They replace the first-pass null registration for the same
            // object.
            this._scpiExtender.SetScpiCommand(_markerCoupling, ":CALCulate:CDPower:BTS:MARKer<>:COUPle[:STATe]");
            this._scpiExtender.SetScpiQuery(_markerCoupling, ":CALCulate:CDPower:BTS:MARKer<>:COUPle[:STATe]");
            this._scpiExtender.SetScpiAlias(_markerCoupling, ":CALCulate:CDPower:MARKer<>:COUPle[:STATe]", true, false);
            this._scpiExtender.SetScpiAlias(_markerCoupling, ":CALCulate:CDPower:MARKer<>:COUPle[:STATe]", false, true);

            ((ISetting)this._isMarkerFctnOnArray).Key = NameStringMarker.IsMarkerFctnOn;
            ((IParameterArray)this._isMarkerFctnOnArray).Size = MARKER_NUM;
            ((IParameterArray<bool>)this._isMarkerFctnOnArray).DefaultValue = false;
            ((ISetting)this._isMarkerFctnOnArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;

            ((ISetting)this._isAnyMarkerOn).Key = NameStringMarker.IsAnyMarkerOn;
            ((IParameter<bool>)this._isAnyMarkerOn).DefaultValue = false;
            ((ISetting)this._isAnyMarkerOn).SaveRecallType = BriroDor.Data.SaveRecallTypes.All;

            ((ISetting)this._fakeCenterFreq).Key = NameStringMarker.FakeCenterFreq;
            ((IParameter<double>)this._fakeCenterFreq).DefaultValue = 25;
            ((INumericParameter<double>)this._fakeCenterFreq).MaxValue = 25;
            ((INumericParameter<double>)this._fakeCenterFreq).MinValue = 25;
            ((ISetting)this._fakeCenterFreq).SaveRecallType = BriroDor.Data.SaveRecallTypes.AllExceptRestoreCal;

            ((ISetting)this._fakeSpan).Key = NameStringMarker.FakeSpan;
            ((IParameter<double>)this._fakeSpan).DefaultValue = 50;
            ((INumericParameter<double>)this._fakeSpan).MaxValue = 50;
            ((INumericParameter<double>)this._fakeSpan).MinValue = 50;
            ((ISetting)this._fakeSpan).SaveRecallType = BriroDor.Data.SaveRecallTypes.AllExceptRestoreCal;

            ((ISetting)this._fakeMarkerTraceArray).Key = NameStringMarker.FakeMarkerTrace;
            ((IParameterArray)this._fakeMarkerTraceArray).Size = MARKER_NUM;
            ((IParameterArray<int>)this._fakeMarkerTraceArray).DefaultValue = (int)((MarkerTrace)((IParameterArray)this._markerTrace).DefaultValue) + 1;
            ((ISetting)this._fakeMarkerTraceArray).SaveRecallType = BriroDor.Data.SaveRecallTypes.AllExceptRestoreCal;

            ((ISetting)this._markerInSymbol).Key = NameStringMarker.MarkerInSymbol;
            ((IParameterArray)this._markerInSymbol).Size = MARKER_NUM;
            // Per-slot setup of symbol position: display names are one-based, values are shown
            // with two decimals and a "symbols" suffix, and values step by 1.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // One-based number for the display name, for example i = 0 gives "Marker #1".
                int markerOneBased = i + 1;
            
                ((IDataObject)this._markerInSymbol[i]).DisplayName = "Marker #" + markerOneBased.ToString(); ;
                ((IDataObject)this._markerInSymbol[i]).FormatString = "{0:F2}";
                ((INumericParameter)this._markerInSymbol[i]).FormattedValueSuffix = "symbols";
                ((IFloatingPointParameter<double>)this._markerInSymbol[i]).NanAllowed = true;
                ((IParameter<double>)this._markerInSymbol[i]).DefaultValue = 0;
                ((INumericParameter<double>)this._markerInSymbol[i]).MaxValue = Double.MaxValue;
                ((INumericParameter<double>)this._markerInSymbol[i]).MinValue = Double.MinValue;
                ((INumericParameter)this._markerInSymbol[i]).StepProvider = new ConstantStepProvider(1); ;
                ((INumericParameter)this._markerInSymbol[i]).RpgProvider = new ConstantStepProvider(1); ;
            }
            // Symbol paths follow the same BTS and alias pattern as the other per-marker arrays.
            this._scpiExtender.SetArrayScpiCommand(_markerInSymbol, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", false);
            this._scpiExtender.SetArrayScpiQuery(_markerInSymbol, "CALCulate:CDPower:BTS:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", false);
            this._scpiExtender.SetArrayScpiAlias(_markerInSymbol, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_markerInSymbol, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", false, true, false);

            // Both all-off actions are plain Action delegates with no marker number, and both call
            // the same measurement method.
            _markerAOff.CallbackDelegate = new Action(_theMeas.MarkerAOff);
            _markerAOffAlias.CallbackDelegate = new Action(_theMeas.MarkerAOff);
            this._scpiExtender.SetImmediateActionCommand(_markerAOff, ":CALCulate:CDPower:BTS:MARKer<>:AOFF");
            this._scpiExtender.SetImmediateActionCommand(_markerAOffAlias, ":CALCulate:CDPower:MARKer<>:AOFF");

            // Each peak-search action and alias is first reset: no callback, no parameters,
            // customer visible, and marked as an array action. The real callbacks are assigned
            // further down, after continuous peak search is configured.
            _markerMax.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerMax).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerMax).DisabledErrorMessage = "";
            this._markerMax.IsArray = true;
            this._markerMax.MethodParameters = null;
            this._markerMax.ScpiParameters = null;
            _markerMaxAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerMaxAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerMaxAlias).DisabledErrorMessage = "";
            this._markerMaxAlias.IsArray = true;
            this._markerMaxAlias.MethodParameters = null;
            this._markerMaxAlias.ScpiParameters = null;

            // Same reset pattern for each remaining action and alias, down to the peak-to-peak
            // pair.
            _markerNextLowerAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextLowerAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextLowerAlias).DisabledErrorMessage = "";
            this._markerNextLowerAlias.IsArray = true;
            this._markerNextLowerAlias.MethodParameters = null;
            this._markerNextLowerAlias.ScpiParameters = null;
            
            _markerNextLower.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextLower).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextLower).DisabledErrorMessage = "";
            this._markerNextLower.IsArray = true;
            this._markerNextLower.MethodParameters = null;
            this._markerNextLower.ScpiParameters = null;

            _markerNextHigher.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextHigher).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextHigher).DisabledErrorMessage = "";
            this._markerNextHigher.IsArray = true;
            this._markerNextHigher.MethodParameters = null;
            this._markerNextHigher.ScpiParameters = null;

            _markerNextHigherAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextHigherAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextHigherAlias).DisabledErrorMessage = "";
            this._markerNextHigherAlias.IsArray = true;
            this._markerNextHigherAlias.MethodParameters = null;
            this._markerNextHigherAlias.ScpiParameters = null;

            _markerNextLeft.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextLeft).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextLeft).DisabledErrorMessage = "";
            this._markerNextLeft.IsArray = true;
            this._markerNextLeft.MethodParameters = null;
            this._markerNextLeft.ScpiParameters = null;

            _markerNextLeftAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextLeftAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextLeftAlias).DisabledErrorMessage = "";
            this._markerNextLeftAlias.IsArray = true;
            this._markerNextLeftAlias.MethodParameters = null;
            this._markerNextLeftAlias.ScpiParameters = null;

            _markerNextRight.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextRight).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextRight).DisabledErrorMessage = "";
            this._markerNextRight.IsArray = true;
            this._markerNextRight.MethodParameters = null;
            this._markerNextRight.ScpiParameters = null;

            _markerNextRightAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerNextRightAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerNextRightAlias).DisabledErrorMessage = "";
            this._markerNextRightAlias.IsArray = true;
            this._markerNextRightAlias.MethodParameters = null;
            this._markerNextRightAlias.ScpiParameters = null;

            _markerMin.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerMin).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerMin).DisabledErrorMessage = "";
            this._markerMin.IsArray = true;
            this._markerMin.MethodParameters = null;
            this._markerMin.ScpiParameters = null;

            _markerMinAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerMinAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerMinAlias).DisabledErrorMessage = "";
            this._markerMinAlias.IsArray = true;
            this._markerMinAlias.MethodParameters = null;
            this._markerMinAlias.ScpiParameters = null;

            _markerPkToPk.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerPkToPk).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerPkToPk).DisabledErrorMessage = "";
            this._markerPkToPk.IsArray = true;
            this._markerPkToPk.MethodParameters = null;
            this._markerPkToPk.ScpiParameters = null;

            _markerPkToPkAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerPkToPkAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerPkToPkAlias).DisabledErrorMessage = "";
            this._markerPkToPkAlias.IsArray = true;
            this._markerPkToPkAlias.MethodParameters = null;
            this._markerPkToPkAlias.ScpiParameters = null;

            // The continuous peak-search paths hard-code <12> instead of using MARKER_NUM. The
            // array is sized after these registrations.
            this._scpiExtender.SetArrayScpiCommand(_continuousPeakSearch, ":CALCulate:CDPower:BTS:MARKer<12>:CPEak[:STATe]", false);
            this._scpiExtender.SetArrayScpiQuery(_continuousPeakSearch, ":CALCulate:CDPower:BTS:MARKer<12>:CPEak[:STATe]", false);
            this._scpiExtender.SetArrayScpiAlias(_continuousPeakSearch, ":CALCulate:CDPower:MARKer<12>:CPEak[:STATe]", true, false, false);
            this._scpiExtender.SetArrayScpiAlias(_continuousPeakSearch, ":CALCulate:CDPower:MARKer<12>:CPEak[:STATe]", false, true, false);
            ((IScpiFactoryObject)this._continuousPeakSearch).CustomerVisible = true;
            ((IParameterArray<bool>)this._continuousPeakSearch).DefaultValue = false;
            ((IScpiFactoryObject)this._continuousPeakSearch).DisabledErrorMessage = "";
            ((ISetting)this._continuousPeakSearch).Key = NameStringMarker.ContinuousPeakSearch;
            ((ISetting)this._continuousPeakSearch).SaveRecallType = BriroDor.Data.SaveRecallTypes.AllExceptRestoreCal;
            ((IParameterArray)this._continuousPeakSearch).Size = MARKER_NUM;

            // Make peak search commands
            _markerMax.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMax);
            // Each peak-search action gets a PeakSearchDelegate bound to the matching measurement
            // method, then its BTS-path command.
            this._scpiExtender.SetImmediateActionCommand(_markerMax, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum");

            _markerNextLower.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLower);
            this._scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum:LOWer");
            // A second path is bound to the same action, so MAXimum:LOWer and MAXimum:NEXT both
            // run MarkerNextLower.
            this._scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum:NEXT");

            _markerNextHigher.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextHigher);
            this._scpiExtender.SetImmediateActionCommand(_markerNextHigher, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum:HIGHer");

            _markerNextLeft.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLeft);
            this._scpiExtender.SetImmediateActionCommand(_markerNextLeft, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum:LEFT");

            _markerNextRight.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextRight);
            this._scpiExtender.SetImmediateActionCommand(_markerNextRight, ":CALCulate:CDPower:BTS:MARKer<12>:MAXimum:RIGHt");

            _markerMin.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMin);
            this._scpiExtender.SetImmediateActionCommand(_markerMin, ":CALCulate:CDPower:BTS:MARKer<12>:MINimum");

            _markerPkToPk.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerPkToPk);
            this._scpiExtender.SetImmediateActionCommand(_markerPkToPk, ":CALCulate:CDPower:BTS:MARKer<12>:PTPeak");

            // Each alias action receives the same measurement method as its primary twin. The
            // calls that follow register the shorter paths without the BTS node.
            _markerMaxAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMax);
            this._scpiExtender.SetImmediateActionCommand(_markerMax, ":CALCulate:CDPower:MARKer<12>:MAXimum");

            _markerNextLowerAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLower);
            this._scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:MARKer<12>:MAXimum:LOWer");
            this._scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:MARKer<12>:MAXimum:NEXT");

            _markerNextHigherAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextHigher);
            this._scpiExtender.SetImmediateActionCommand(_markerNextHigher, ":CALCulate:CDPower:MARKer<12>:MAXimum:HIGHer");

            _markerNextLeftAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLeft);
            this._scpiExtender.SetImmediateActionCommand(_markerNextLeft, ":CALCulate:CDPower:MARKer<12>:MAXimum:LEFT");

            _markerNextRightAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextRight);
            this._scpiExtender.SetImmediateActionCommand(_markerNextRight, ":CALCulate:CDPower:MARKer<12>:MAXimum:RIGHt");

            _markerMinAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMin);
            this._scpiExtender.SetImmediateActionCommand(_markerMin, ":CALCulate:CDPower:MARKer<12>:MINimum");

            _markerPkToPkAlias.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerPkToPk);
            this._scpiExtender.SetImmediateActionCommand(_markerPkToPk, ":CALCulate:CDPower:MARKer<12>:PTPeak");

            // The despread pair gets the same reset as the peak-search actions before its
            // callbacks are assigned.
            _markerDespread.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerDespread).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerDespread).DisabledErrorMessage = "";
            this._markerDespread.IsArray = true;
            this._markerDespread.MethodParameters = null;
            this._markerDespread.ScpiParameters = null;

            _markerDespreadAlias.CallbackDelegate = null;
            ((ScpiFactoryObject)this._markerDespreadAlias).CustomerVisible = true;
            ((ScpiFactoryObject)this._markerDespreadAlias).DisabledErrorMessage = "";
            this._markerDespreadAlias.IsArray = true;
            this._markerDespreadAlias.MethodParameters = null;
            this._markerDespreadAlias.ScpiParameters = null;

            // Both despread actions call MarkerDespread through MarkerDespreadDelegate, which
            // receives the marker number.
            _markerDespread.CallbackDelegate = new MarkerDespreadDelegate(_theMeas.MarkerDespread);
            _markerDespreadAlias.CallbackDelegate = new MarkerDespreadDelegate(_theMeas.MarkerDespread);
            // The optional [:SET] node lets both the longer and the shorter form of the command
            // reach the same action.
            this._scpiExtender.SetImmediateActionCommand(_markerDespread, ":CALCulate:CDPower:BTS:MARKer<12>[:SET]:DESPread");
            this._scpiExtender.SetImmediateActionCommand(_markerDespreadAlias, ":CALCulate:CDPower:MARKer<12>[:SET]:DESPread");
        }
    }
}
