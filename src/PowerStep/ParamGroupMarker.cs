/*
 * Holds the parameter set for up to twelve time-domain markers of a power-step measurement. The
 * constructor builds every marker parameter array, gives each element its own key, defaults and
 * limits, and adds three immediate actions to the measurement's data dictionary without callbacks.
 * ConnectScpi binds the parameters and actions to SCPI command strings, and ConnectRecall resets
 * how each is saved and recalled. Initialize must run after construction: it fetches the trace and
 * timing parameters, registers dependency objects that share the same parameter instances, and
 * attaches the action callbacks. Only after Initialize are the dependency resolver and
 * MarkerImmediate properties non-null.
 */
namespace BriroDor.Measurements.PowerStep
{
    using BriroDor.AppCommon;
    using BriroDor.Graph.DrawEngine;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.MarkerDepInfos;
    using BriroDor.SmiTools;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Paramgroup class for markers.
    /// In addition to params, this class handles SCPI support, data dictionary registration and dependency resolver registration.
    /// </summary>
    public class ParamGroupMarker : DataGroup
    {
        /// <summary>
        /// number of markers
        /// </summary>
        public const int TOTAL_MARKER_NUM = 12;

        #region member variable arrays (params)
          
        ///<summary>Marker X value param array </summary>
        private ITimeParameterArray m_markerXArray;

        /// <summary>
        /// Marker Absolute X array
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;

        /// <summary>
        /// Marker X array in axis index
        /// </summary>
        private IDoubleParameterArray m_markerXIndexArray;

        /// <summary>Marker Y value param array</summary>
        private IDoubleParameterArray m_markerYArray;

        /// <summary>Selected marker param </summary>
        private IIntParameter m_selectedMarker;

        /// <summary>Marker state param array</summary>
        private Keysight.SA.Data.IBooleanParameterArray m_markerStateArray;

        /// <summary> Marker type param array</summary>
        private IEnumParameterArray m_markerTypeArray;

        /// <summary> Marker trace type param array</summary>
        private IEnumParameterArray m_markerTraceArray;

        /// <summary>
        /// Fake Marker Trace type param array
        /// </summary>
        private IIntParameterArray m_fakeMarkerTraceArray;

        /// <summary> Realtive marker index param array</summary>
        private IIntParameterArray m_relativeToArray;

        /// <summary> Marker coupling param </summary>
        private IBooleanParameter m_markerCoupling;

        /// <summary>
        /// IS *ANY* marker on
        /// </summary>
        private IBooleanParameter m_isAnyMarkerOn;

        /// <summary>
        /// marker state dependency
        /// </summary>
        private Keysight.SA.Data.IBooleanParameterArray m_isMarkerFctnOnArray;

        /// <summary>
        /// Marker Max Action
        /// </summary>
        private ImmediateAction m_markerMax;

        /// <summary>
        /// Marker all off
        /// </summary>
        private ImmediateAction m_markerAllOff;

        /// <summary>
        /// Zero delta marker action
        /// </summary>
        private ImmediateAction m_zeroDelta;
        #endregion member variable arrays (params)

        /// <summary>
        /// trace param that required for dependency resolver
        /// </summary>
        private SAListParameterArray<Double> m_traceArray;

        /// <summary>
        /// traceinfo param that required for dependency resolver
        /// </summary>
        private IDoubleParameter m_startTime;

        /// <summary>
        /// traceinfo param that required for dependency resolver
        /// </summary>
        private IDoubleParameter m_captureTime;

        /// <summary>
        /// measurement
        /// </summary>
        private PowerStepMeas m_Meas;

        #region marker dependency resolver

        /// <summary>
        /// Stays null until InitializeDR stores the resolver passed to Initialize. The
        /// MKDependencyResolver property returns this field, so callers see null before Initialize.
        /// </summary>
        private DependencyResolver m_dependencyResolver;

        #endregion

        #region marker immediate

        /// <summary>
        /// marker immediate instance
        /// </summary>
        private MarkerImmediate m_MarkerImmediate;

        #endregion

            #region Role Property

        /// <summary>
        /// Gets or sets MarkerX Value parameter array
        /// </summary>
        public ITimeParameterArray MarkerXValue
        {
            get
            {
                return this.m_markerXArray;
            }

            // Replacing the array does not reach objects that already hold the old instance: the
            // dependency objects registered in InitializeDR and the SCPI bindings made in
            // ConnectScpi keep the instance they were given.
            set
            {
                this.m_markerXArray = value;
            }
        }

        /// <summary>
        ///  Gets or sets MarkerXPosition Value parameter array
        /// </summary>
        public IDoubleParameterArray MarkerXPosition
        {
            get 
            {
                return this.m_markerXIndexArray; 
            }
            
            // The index array is wired into the dependency objects for marker state and X index,
            // so a new instance set after Initialize is not seen by them.
            set 
            {
                this.m_markerXIndexArray = value;
            }
        }

        /// <summary>
        /// Gets or sets MarkerY Value parameter.
        /// </summary>
        public IDoubleParameterArray MarkerYValue
        {
            get
            {
                return this.m_markerYArray;
            }

            // The Y array is handed to both the state and the Y dependency objects in
            // InitializeDR, so assign it before Initialize for the new instance to be used.
            set
            {
                this.m_markerYArray = value;
            }
        }

        /// <summary>
        /// Gets or sets MarkerMode parameter.
        /// </summary>
        public IEnumParameterArray MarkerMode
        {
            get
            {
                return this.m_markerTypeArray;
            }

            set
            {
                this.m_markerTypeArray = value;
            }
        }

        /// <summary>
        /// Gets or sets  marker trace parameter.
        /// </summary>
        public IEnumParameterArray MarkerTraceType
        {
            get
            {
                return this.m_markerTraceArray;
            }

            set
            {
                this.m_markerTraceArray = value;
            }
        }

        /// <summary>
        /// Gets or sets Marker ReferenceTo parameter.
        /// </summary>
        public IIntParameterArray ReferenceTo
        {
            get
            {
                return this.m_relativeToArray;
            }

            set
            {
                this.m_relativeToArray = value;
            }
        }

        /// <summary>
        /// Gets or Sets Marker State Array Parameter.
        /// </summary>
        public IBooleanParameterArray MarkerState
        {
            get
            {
                return this.m_markerStateArray;
            }

            // The state array is shared with most dependency objects and with the coupling
            // dependency, so replacing it after Initialize leaves those objects bound to the old
            // instance.
            set
            {
                this.m_markerStateArray = value;
            }
        }


        /// <summary>
        /// Gets or sets the Marker Coupling Parameter.
        /// </summary>
        public IBooleanParameter MarkerCoupleState
        {
            get
            {
                return this.m_markerCoupling;
            }

            set
            {
                this.m_markerCoupling = value;
            }
        }

        /// <summary>
        /// Gets or sets SelectedMarker parameter.
        /// </summary>
        public IIntParameter SelectedMarker
        {
            get
            {
                return this.m_selectedMarker;
            }

            set
            {
                this.m_selectedMarker = value;
            }
        }

        /// <summary>
        /// Gets Marker Max Action.
        /// </summary>
        public ImmediateAction MarkerMax
        {
            get
            {
                return m_markerMax;
            }

            // The constructor adds its own action instance to the data dictionary, and
            // InitializeImmediateAction attaches the callback to whatever this field holds at that
            // time. An action set here afterwards is neither in the dictionary nor given a
            // callback.
            set
            {
                m_markerMax = value;
            }
        }

        /// <summary>
        /// Gets Marker All Off Action.
        /// </summary>
        public ImmediateAction MarkerAllOff
        {
            get
            {
                return m_markerAllOff;
            }

            // Same rule as MarkerMax: the dictionary entry and the callback belong to the instance
            // this field holds when the constructor and Initialize run.
            set
            {
                m_markerAllOff = value;
            }
        }

        #endregion

        #region Construct

        /// <summary>
        /// Initializes a new instance of the ParamGroupMarker class.
        /// </summary>
        /// <param name="meas">measurement reference</param>
        public ParamGroupMarker(PowerStepMeas meas)
            : base("MarkerGroup")
        {
            // Kept for the zero-delta callback, which reads m_Meas.DataDictionary each time the
            // action runs. The constructor also uses meas.DataDictionary directly below, so meas
            // and its dictionary must already exist.
            m_Meas = meas;

            #region Initialize Marker state parameters

            // Marker X valeu
            this.m_markerXArray = new Keysight.SA.Data.TimeParameterArray
            {
                CustomerVisible = true,
                Key = NameStringMarker.MarkerXValue,
                DisabledErrorMessage = string.Empty,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallInstAndMeasState,
                Size = TOTAL_MARKER_NUM
            };

            // Each element gets its own key from the factory by zero-based index. Elements start
            // at NaN, which NanAllowed permits, and the limits span the full double range, so X is
            // never clamped here. The knob step and resolution are set later in Initialize.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerXArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerXArray[i].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(i);
                this.m_markerXArray[i].NanAllowed = true;
                this.m_markerXArray[i].DefaultValue = Double.NaN;
                this.m_markerXArray[i].Value = Double.NaN;
                this.m_markerXArray[i].MaxValue = Double.MaxValue;
                this.m_markerXArray[i].MinValue = Double.MinValue;
                this.m_markerXArray[i].AllowReentrantCalls = true;
                this.m_markerXArray[i].RpgTicksPerRevolution = 160;
            }

            // Marker Absolute X value
            this.m_markerAbsXArray = new Keysight.SA.Data.DoubleParameterArray
            {
                CustomerVisible = true,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.MarkerXValueAbs,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallInstAndMeasState,
                Size = TOTAL_MARKER_NUM
            };
            // Uses the same per-element keys and NaN defaults as the X array. It has no display
            // name and no knob settings, and it is kept separate from the X array that the user
            // sets.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerAbsXArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerAbsXArray[i].NanAllowed = true;
                this.m_markerAbsXArray[i].DefaultValue = Double.NaN;
                this.m_markerAbsXArray[i].Value = Double.NaN;
                this.m_markerAbsXArray[i].MaxValue = Double.MaxValue;
                this.m_markerAbsXArray[i].MinValue = Double.MinValue;
                this.m_markerAbsXArray[i].AllowReentrantCalls = true;
            }

            // Internal Marker X value in terms of index
            this.m_markerXIndexArray = new Keysight.SA.Data.DoubleParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 0.0,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.MarkerXPosition,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                Size = TOTAL_MARKER_NUM
            };
            // Only the default is set to NaN here; unlike the two X arrays, Value is not assigned.
            // The group-level DefaultValue of 0.0 is overridden per element.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerXIndexArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerXIndexArray[i].NanAllowed = true;
                this.m_markerXIndexArray[i].DefaultValue = Double.NaN;
                this.m_markerXIndexArray[i].AllowReentrantCalls = true;
            }

            // Marker Y values
            this.m_markerYArray = new Keysight.SA.Data.DoubleParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 0.0,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.MarkerYValue,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallInstAndMeasState,
                Size = TOTAL_MARKER_NUM
            };
            // Display names run from "Marker #1" to "Marker #12" because the zero-based index is
            // shifted by one. Y gets only a query binding in ConnectScpi, so it can be read over
            // SCPI but not set.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerYArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerYArray[i].DisplayName = "Marker #" + (i + 1).ToString();
                this.m_markerYArray[i].NanAllowed = true;
                this.m_markerYArray[i].FormatString = "{0:A5}";
                this.m_markerYArray[i].DefaultValue = Double.NaN;
                this.m_markerYArray[i].AllowReentrantCalls = true;
            }

            // selected marker
            this.m_selectedMarker = new Keysight.SA.Data.IntParameter
            {
                AllowReentrantCalls = true,
                CustomerVisible = true,
                DefaultValue = 1,
                DisabledErrorMessage = string.Empty,
                DisplayName = string.Empty,
                EntryQuantizer = null,
                FormatString = "{0:D}",
                FormattedValue = "1",
                Key = NameStringMarker.SelectedMarker,
                MaxValue = TOTAL_MARKER_NUM,
                MinValue = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
            };
            // Value is assigned after the initializer so the selected marker starts at its default
            // of 1 inside the 1 to TOTAL_MARKER_NUM range.
            this.m_selectedMarker.Value = this.m_selectedMarker.DefaultValue;

            // marker on/off state
            this.m_markerStateArray = new Keysight.SA.Data.BooleanParameterArray
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.MarkerState,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                Size = TOTAL_MARKER_NUM
            };
            // Every marker starts off. The state array feeds the any-marker-on, Y, type, relative,
            // abs-X, X-index and coupling dependency objects.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerStateArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerStateArray[i].DefaultValue = false;
                this.m_markerStateArray[i].AllowReentrantCalls = true;
            }

            // Maps the three marker types to display text and SCPI mnemonics. Under the SCPI
            // convention the uppercase letters form the short form, so "DELT" and "DELTA" both
            // match Delta.
            var markerTypeEnumTable = new EnumMemberInfoHashtable();
            markerTypeEnumTable.Add(new EnumMemberInfo(MarkerDepInfos.MarkerType.Delta, "Delta", "DELTa", 2, true, true));
            markerTypeEnumTable.Add(new EnumMemberInfo(MarkerDepInfos.MarkerType.Position, "Position", "POSition", 1, true, true));
            markerTypeEnumTable.Add(new EnumMemberInfo(MarkerDepInfos.MarkerType.Off, "Off", "OFF",  4, true, true));


            // marker type
            this.m_markerTypeArray = new EnumParameterArray<MarkerDepInfos.MarkerType>(markerTypeEnumTable, true);
            this.m_markerTypeArray.CustomerVisible = true;
            this.m_markerTypeArray.Key = NameStringMarker.MarkerType;
            this.m_markerTypeArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerTypeArray.Size = TOTAL_MARKER_NUM;
            // Every element defaults to Off and is set to that default at once, so all twelve
            // markers begin inactive.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerTypeArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerTypeArray[i].DefaultValue = MarkerDepInfos.MarkerType.Off;
                this.m_markerTypeArray[i].Value = this.m_markerTypeArray[i].DefaultValue;
                this.m_markerTypeArray[i].AllowReentrantCalls = true;
            }

            // marker trace tpe
            this.m_markerTraceArray = EnumParameterArray<EnumMarkerTraceType>.EasyCreateEnumParameterArray(EnumMarkerTraceType.RFEnvelope, true);
            // The array is sized and keyed after the factory call, with each element defaulting to
            // RFEnvelope.
            this.m_markerTraceArray.Size = TOTAL_MARKER_NUM;
            this.m_markerTraceArray.Key = NameStringMarker.MarkerTrace;
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_markerTraceArray[i].AllowReentrantCalls = true;
                this.m_markerTraceArray[i].DefaultValue = EnumMarkerTraceType.RFEnvelope;
                this.m_markerTraceArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_markerTraceArray[i].Value = this.m_markerTraceArray[i].DefaultValue;
            }

            // fake marker trace type
            this.m_fakeMarkerTraceArray = new Keysight.SA.Data.IntParameterArray
            {
                CustomerVisible = true,
                DefaultValue = (int)(EnumMarkerTraceType)m_markerTraceArray.DefaultValue + 1,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.FakeMarkerTrace,
                MaximumValue = 5,
                MinimumValue = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallInstAndMeasState,
                Size = TOTAL_MARKER_NUM
            };
            // Mirrors the trace-type enum as a 1-based integer: the default is the enum's integer
            // value plus one, within the range 1 to 5. FakeMarkerTraceArrayDepInfo, registered in
            // InitializeDR, links the two arrays. The Y, abs-X and X-index dependencies take this
            // integer array rather than the enum array.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_fakeMarkerTraceArray[i].AllowReentrantCalls = true;
                this.m_fakeMarkerTraceArray[i].DefaultValue = (int)(int)this.m_markerTraceArray[i].DefaultValue + 1;
                this.m_fakeMarkerTraceArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_fakeMarkerTraceArray[i].Value = this.m_fakeMarkerTraceArray[i].DefaultValue;
            }


            // relative to
            this.m_relativeToArray = new Keysight.SA.Data.IntParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 1,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.RelativeTo,
                MaximumValue = TOTAL_MARKER_NUM,
                MinimumValue = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                Size = TOTAL_MARKER_NUM
            };
            // Reference values are 1-based marker numbers from 1 to TOTAL_MARKER_NUM, and the step
            // and knob both move in units of 1.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                this.m_relativeToArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                this.m_relativeToArray[i].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
                this.m_relativeToArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);

                // Each marker defaults to referencing the next marker, and the last one wraps to
                // the first. For example, index 0 (marker 1) gets 2, index 10 (marker 11) gets 12,
                // and index 11 (marker 12) gets 1, so no marker defaults to referencing itself.
                if (i != TOTAL_MARKER_NUM - 1)
                {
                    this.m_relativeToArray[i].DefaultValue = i + 2;
                }
                else
                {
                    this.m_relativeToArray[i].DefaultValue = 1;
                }

                this.m_relativeToArray[i].Value = this.m_relativeToArray[i].DefaultValue;
            }


            // marker coupling
            this.m_markerCoupling = new Keysight.SA.Data.BooleanParameter
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = string.Empty,
                DisplayName = string.Empty,
                FormatProvider = null,
                FormattedValue = "Off",
                Key = NameStringMarker.MarkerCoupleState,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                WrapAround = true
            };
            // The value is set after the initializer so coupling starts off; FormattedValue "Off"
            // was already given to match.
            this.m_markerCoupling.Value = this.m_markerCoupling.DefaultValue;

            // marker state
            this.m_isMarkerFctnOnArray = new Keysight.SA.Data.BooleanParameterArray
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = string.Empty,
                Key = NameStringMarker.IsMarkerFctnOn,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                Size = TOTAL_MARKER_NUM
            };

            // whether any marker is on
            this.m_isAnyMarkerOn = new Keysight.SA.Data.BooleanParameter
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = string.Empty,
                DisplayName = string.Empty,
                FormatProvider = null,
                FormattedValue = "Off",
                Key = NameStringMarker.IsAnyMarkerOn,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData,
                Value = false,                 
                WrapAround = true
            };

            // IsArray is true because peak search runs on one marker; InitializeImmediateAction
            // gives it an Action<int> callback. The all-off and zero-delta actions below are not
            // arrays and get parameterless callbacks.
            this.m_markerMax = new ImmediateAction
            {
                CustomerVisible = true,
                DisabledErrorMessage = string.Empty,
                IsArray = true
            };
            // The action is registered here with no callback attached. Invoking it before
            // Initialize runs InitializeImmediateAction has no handler to call.
            meas.DataDictionary.Add("PeakSearchAction", m_markerMax);
            
            this.m_markerAllOff = new ImmediateAction
            {
                CustomerVisible = true,
                DisabledErrorMessage = string.Empty,
                IsArray = false
            };
            // Registered under "AllOffAction"; its callback, MarkerImmediate.DoMarkerAllOff, is
            // attached only in Initialize.
            meas.DataDictionary.Add("AllOffAction", m_markerAllOff);

            this.m_zeroDelta = new ImmediateAction
            {
                CustomerVisible = true,
                DisabledErrorMessage = string.Empty,
                IsArray = false
            };
            // The zero-delta action gets its callback in InitializeImmediateAction, and
            // ConnectScpi gives it no SCPI binding.
            meas.DataDictionary.Add("ZeroDeltaAction", m_zeroDelta);
            #endregion Initialize Marker state parameters
        }

        #endregion

        #region Methods

        /// <summary>
        /// Connects parameters to the SCPI interface. Base class overrides and/or new method are used to conect SCPI interface
        /// </summary>
        /// <param name="scpi">scpi instance</param>
        public override void ConnectScpi(Keysight.SA.AppCommon.ScpiExtender scpi)
        {
            // Use the TOTAL_MARKER_NUM so that we will never move this SCPI out of the Pseudo signals area
            String markerScpiCmd = "CALCulate:PCONtrol:MARKer<" + TOTAL_MARKER_NUM.ToString() + ">";

            // markerScpiCmd is built from the constant, giving "CALCulate:PCONtrol:MARKer<12>".
            // Changing TOTAL_MARKER_NUM changes every command built from it, but not the
            // hard-coded "<12>" strings used for ABS:X and MAXimum.
            string scpiCommand = markerScpiCmd + ":X";
            scpi.SetArrayScpiCommand(this.m_markerXArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_markerXArray, scpiCommand);
            
            // We need to support the same SCPI as PXA for this, which says MARK12 native, use MARK12 as the SCPI
            scpi.SetArrayScpiCommand(this.m_markerAbsXArray, ":DIAGnostic:PCONtrol:MARK<12>:ABS:X");
            scpi.SetArrayScpiQuery(this.m_markerAbsXArray, ":DIAGnostic:PCONtrol:MARK<12>:ABS:X");

            // The index-based X position gets both a command and a query, separate from the
            // time-valued ":X" binding above.
            scpiCommand = markerScpiCmd + ":X:POSition";
            scpi.SetArrayScpiCommand(this.m_markerXIndexArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_markerXIndexArray, scpiCommand);
            // Y is bound for query only, plus an alias under FUNCtion:RESult, so both paths read
            // the same array.
            scpiCommand = markerScpiCmd + ":Y";
            scpi.SetArrayScpiQuery(this.m_markerYArray, scpiCommand);
            scpi.SetArrayScpiAlias(this.m_markerYArray, markerScpiCmd + ":FUNCtion:RESult", false, true);

            // The selected marker is a scalar and is bound under DIAGnostic rather than the
            // CALCulate marker tree.
            scpiCommand = ":DIAGnostic:PCONtrol:MSEL";
            scpi.SetScpiCommand(this.m_selectedMarker, scpiCommand);
            scpi.SetScpiQuery(this.m_selectedMarker, scpiCommand);
            
            // State, mode, trace and reference all take the marker suffix from markerScpiCmd, so
            // each element is addressed by marker number.
            scpiCommand = markerScpiCmd + ":STATe";
            scpi.SetArrayScpiCommand(this.m_markerStateArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_markerStateArray, scpiCommand);
            scpiCommand = markerScpiCmd + ":MODE";
            scpi.SetArrayScpiCommand(this.m_markerTypeArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_markerTypeArray, scpiCommand);
            
            scpiCommand = markerScpiCmd + ":TRACe";
            scpi.SetArrayScpiCommand(this.m_markerTraceArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_markerTraceArray, scpiCommand);

            scpiCommand = markerScpiCmd + ":REFerence";
            scpi.SetArrayScpiCommand(this.m_relativeToArray, scpiCommand);
            scpi.SetArrayScpiQuery(this.m_relativeToArray, scpiCommand);

            // Coupling is one scalar for all markers, so its command uses an empty suffix "<>"
            // instead of the marker count.
            scpiCommand = "CALCulate:PCONtrol:MARKer<>:COUPle[:STATe]";
            scpi.SetScpiCommand(this.m_markerCoupling, scpiCommand);
            scpi.SetScpiQuery(this.m_markerCoupling, scpiCommand);

            // These two parameters are bound with the overloads that take no command string.
            scpi.SetArrayScpiCommand(this.m_isMarkerFctnOnArray);
            scpi.SetArrayScpiQuery(this.m_isMarkerFctnOnArray);

            scpi.SetScpiCommand(this.m_isAnyMarkerOn);
            scpi.SetScpiQuery(this.m_isAnyMarkerOn);
            
            // The maximum action keeps the numeric suffix, which matches its IsArray setting and
            // its per-marker Action<int> callback. All-off below uses "<>" because it takes no
            // marker.
            scpi.SetImmediateActionCommand(this.m_markerMax, ":CALCulate:PCONtrol:MARKer<12>:MAXimum");

            scpi.SetImmediateActionCommand(this.m_markerAllOff, ":CALCulate:PCONtrol:MARKer<>:AOFF");
        }

        /// <summary>
        /// Connects get/set parameters to the instrument state file
        /// </summary>
        public override void ConnectRecall()
        {
            // Overrides the save/recall types set in the constructor. The X, abs-X and fake-trace
            // arrays change from SaveRecallInstAndMeasState to SetLoadRegisteredData. Of the
            // members listed here, Y is the only one left at SaveRecallInstAndMeasState.
            this.m_markerXArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerAbsXArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerXIndexArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerYArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallInstAndMeasState;
            this.m_selectedMarker.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerStateArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerTypeArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_fakeMarkerTraceArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_relativeToArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_markerCoupling.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_isMarkerFctnOnArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
            this.m_isAnyMarkerOn.SaveRecallType = Keysight.SA.Data.SaveRecallType.SetLoadRegisteredData;
        }

        #region methods for marker

        /// <summary>
        /// dependency register & libs
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="theDR">dependency resolver</param>
        public void Initialize(IDataDictionary data, DependencyResolver theDR)
        {
            // The order matters. InitializeDR fetches m_captureTime, which the loop below reads,
            // and InitializeImmediateAction builds the MarkerImmediate that the callbacks point
            // to. Calling the loop first would dereference a null capture-time field.
            InitializeDR(data, theDR);
            InitializeImmediateAction(data);

            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                // The knob moves X in steps of 1e-06 (1 µs if X is in seconds), whatever the
                // capture length.
                this.m_markerXArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1e-06);
                // The step key moves X by a tenth of the capture time, read once here. With a 1 ms
                // capture the step is 100 µs; a later change to capture time does not update this
                // step.
                this.m_markerXArray[i].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_captureTime.Value / 10);
            }
        }

        /// <summary>
        /// Dependency resolver initialization
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="theDR">dependency resolver</param>
        private void InitializeDR(IDataDictionary data, DependencyResolver theDR)
        {
            // Stored so MKDependencyResolver can return the same resolver that every dependency
            // object below is added to.
            m_dependencyResolver = theDR;
                                                
            //// get trace array and traceinfo
            this.m_traceArray = data.SafeGet<SAListParameterArray<Double>>(NameStringTrace.TraceArray);
            // Capture and start times are fetched as time parameters but stored in
            // double-parameter fields. They are shared with the Y, abs-X, X-index and type
            // dependency objects.
            this.m_captureTime = data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime);
            this.m_startTime = data.SafeGet<ITimeParameter>(NameStringTimeFreq.StartTime);
            
            //// register
            theDR.Add(new TDResultTraceDepInfo(this.m_traceArray));
            // Adds the link between the enum trace-type array and its 1-based integer mirror. The
            // next dependency object then works on the integer array alone.
            theDR.Add(new FakeMarkerTraceArrayDepInfo(this.m_markerTraceArray, this.m_fakeMarkerTraceArray));
            theDR.Add(new TDMarkerTraceArrayDepInfo(this.m_fakeMarkerTraceArray)); 
            // The state dependency holds Y, X index and type together, so switching a marker on or
            // off involves those arrays too.
            theDR.Add(new TDMarkerStateArrayDepInfo(this.m_markerStateArray, this.m_markerYArray, this.m_markerXIndexArray, this.m_markerTypeArray));
            // The any-marker-on flag is registered against the state array only. The Y and X-index
            // dependencies also take the flag as an input.
            theDR.Add(new TDIsAnyMarkerOnDepInfo(this.m_isAnyMarkerOn, this.m_markerStateArray));
            // The Y dependency takes every array and timing value that a marker reading could
            // involve: trace data, abs X, integer trace, state, type, reference, function-on
            // flags, the any-on flag, and start and capture time. Every argument is the same
            // instance this class holds, so changes made elsewhere are visible to it.
            theDR.Add(new TDMarkerYArrayDepInfo(this.m_traceArray, this.m_markerYArray, this.m_markerAbsXArray, this.m_fakeMarkerTraceArray, this.m_markerStateArray, this.m_markerTypeArray, this.m_relativeToArray, this.m_isMarkerFctnOnArray, this.m_isAnyMarkerOn, this.m_startTime, this.m_captureTime));
            // The type dependency also receives the X arrays, the reference array, state, coupling
            // and capture time, so changing a marker's mode involves its positions and reference.
            theDR.Add(new TDMarkerTypeArrayDepInfo(this.m_markerTypeArray,this.m_markerAbsXArray,this.m_markerXArray,this.m_relativeToArray,this.m_markerStateArray,this.m_markerCoupling,this.m_captureTime));
            theDR.Add(new TDRelativeToArrayDepInfo(this.m_relativeToArray,this.m_markerStateArray,this.m_markerTypeArray,this.m_markerXArray,this.m_markerAbsXArray));
            // Three objects relate relative X and absolute X: this one and the next two each take
            // both X arrays, the type array and the reference array. Delta markers therefore
            // connect to their reference marker's position.
            theDR.Add(new TDMarkerRelAbsResolveDepInfo(this.m_markerAbsXArray, this.m_markerXArray, this.m_markerTypeArray, this.m_relativeToArray));
            theDR.Add(new TDMarkerRelXArrayDepInfo(this.m_markerXArray, this.m_markerAbsXArray, this.m_markerTypeArray, this.m_relativeToArray));
            // The abs-X dependency ties absolute X to the index position, the trace data and the
            // start and capture times, which is how a time position relates to a trace point.
            theDR.Add(new TDMarkerAbsXArrayDepInfo(this.m_markerAbsXArray, this.m_markerXArray, this.m_markerXIndexArray, this.m_markerStateArray, this.m_fakeMarkerTraceArray, this.m_markerTypeArray, this.m_traceArray, this.m_relativeToArray, this.m_startTime, this.m_captureTime));
            // The X-index dependency works the other way, from absolute X, trace and timing to a
            // position in axis index units.
            theDR.Add(new TDMarkerXIndexArrayDepInfo(this.m_markerXIndexArray, this.m_markerAbsXArray, this.m_markerStateArray, this.m_fakeMarkerTraceArray, this.m_traceArray, this.m_isAnyMarkerOn, this.m_startTime, this.m_captureTime));
            // Coupling involves only absolute X, the state array and the coupling flag.
            theDR.Add(new MarkerCouplingDepInfo(this.m_markerAbsXArray, this.m_markerStateArray, this.m_markerCoupling));
        }

        /// <summary>
        /// immediate actions initialization
        /// </summary>
        /// <param name="data">data dictionary</param>
        private void InitializeImmediateAction(IDataDictionary data)
        {
            // MarkerImmediate receives the dictionary and this group. The callbacks below are
            // bound to this instance, and the MarkerImmediate property exposes it.
            m_MarkerImmediate = new MarkerImmediate(data, this);
                        
            // Action<int> matches the array-style peak-search action. The marker index comes with
            // the invocation.
            this.m_markerMax.CallbackDelegate = new Action<int>(m_MarkerImmediate.DoMarkerMax);
            this.m_markerAllOff.CallbackDelegate = new Action(m_MarkerImmediate.DoMarkerAllOff);

            // Maps the generic names that MarkerUtilities.ZeroDeltaMarker looks up to this
            // measurement's data dictionary keys. The utility finds selection, reference, mode and
            // X through these four entries.
            Dictionary<string, string> keyMap = new Dictionary<string, string>();
            keyMap.Add("SelectedMarker", NameStringMarker.SelectedMarker);
            keyMap.Add("MarkerRef", NameStringMarker.RelativeTo);
            keyMap.Add("MarkerMode", NameStringMarker.MarkerType);
            keyMap.Add("MarkerX", NameStringMarker.MarkerXValue);

            //interface with framework
            MarkerUtilities.IsDeltaDelegate isMarkerModeDelta = new MarkerUtilities.IsDeltaDelegate(IsMarkerModeDelta);
            MarkerUtilities.SetDeltaDelegate setMarkerModeDelta = new MarkerUtilities.SetDeltaDelegate(SetMarkerModeDelta);

            // The closure captures keyMap and the two delegates, and reads m_Meas.DataDictionary
            // each time it runs rather than the data argument passed to Initialize.
            Action collapseMarkerAction = delegate()
            {
                MarkerUtilities.ZeroDeltaMarker(m_Meas.DataDictionary, keyMap, isMarkerModeDelta, setMarkerModeDelta);
            };

            // Only after this assignment does the "ZeroDeltaAction" entry registered in the
            // constructor have a handler.
            this.m_zeroDelta.CallbackDelegate = collapseMarkerAction;
        }

        /// <summary>
        /// Interfaces to marker center utility
        /// </summary>
        /// <param name="markerModeArray">marker type parameter</param>
        /// <param name="selectedMarker">marker index </param>
        /// <returns>True if the marker is trating as delta marker</returns>
        private static bool IsMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMarker)
        {
            // The index passed in is used directly to index the mode array. The cast assumes the
            // element holds a MarkerDepInfos.MarkerType value, as set up in the constructor.
            MarkerDepInfos.MarkerType markerModeValue = (MarkerDepInfos.MarkerType)markerModeArray[selectedMarker].Value;
            return markerModeValue == MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>
        /// Interfaces to marker center utility
        /// </summary>
        /// <param name="markerModeArray">marker type parameter</param>
        /// <param name="selectedMarker">marker index </param>
        private static void SetMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMarker)
        {
            // Switches the given marker to Delta. The dependency objects registered against the
            // type array involve the marker's positions and reference, so this single write can
            // change other parameters as well.
            markerModeArray[selectedMarker].Value = MarkerDepInfos.MarkerType.Delta;
        }

        #endregion

        #region marker public fucntion
        /// <summary>
        /// Gets dependency resolver
        /// </summary>
        public DependencyResolver MKDependencyResolver
        {
            // Null until Initialize has called InitializeDR.
            get
            {
                return m_dependencyResolver;
            }
        }

        /// <summary>
        /// Gets markerimmediate instance
        /// </summary>
        public MarkerImmediate MarkerImmediate
        {
            // Null until Initialize has called InitializeImmediateAction.
            get
            {
                return m_MarkerImmediate;
            }
        }
        #endregion

        #endregion Methods
    }
}
