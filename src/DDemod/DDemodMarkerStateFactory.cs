/*
 * Builds the marker settings of a digital demodulation measurement. Each setting is a parameter
 * array with one element per marker, and the file also supplies cached key and display-name
 * strings for the markers. Both full constructors record whether the measurement node is optional
 * in SCPI and then call Initialize. Initialize sizes every array to markerCount, wires read-back
 * queries and actions to the DDemodMarkerDataHandler, and registers SCPI commands. The nested step
 * providers turn knob ticks or step keys into new values, using either the data handler's X step
 * sizes or the window scale settings read from the parent data dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Keysight.SA.AppCommon;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Data;

namespace BriroDor.Measurements.DDemod
{
    // *********************************************************************
    // * Class: DDemodMarkerStateFactory
    // *
    // * Important: Follow class name and namespace nameing conventions
    // *            Making Class final or with private constructors will not allow sub classing
    // *
    // *
    // *********************************************************************
    [DesignerCategory("")]
    public class DDemodMarkerStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Size of the precomputed string tables built in the static constructor. Marker indices at
        /// or above it still work, because the getters build the same strings on demand.
        /// </summary>
        private const int MarkerCountDefault = 12;

        /// <summary>
        /// Four lookup tables filled once by the static constructor and indexed by zero-based
        /// marker index. They are read only by the Get...Key and Get...DisplayName methods.
        /// </summary>
        private static readonly String[] _markerParamElementKeys;
        private static readonly String[] _normalMarkerDisplayNames;
        private static readonly String[] _fixedMarkerDisplayNames;
        private static readonly String[] _deltaMarkerDisplayNames;

        /// <summary>
        /// Adapter that lets MarkerUtilities.ZeroDeltaMarker run against a given data dictionary
        /// and key map. It passes this factory's delta-mode helpers as the test and set callbacks.
        /// Both properties must be assigned before ExecZeroDelta is called.
        /// </summary>
        public class ZeroDeltaEventShim
        {
            public Dictionary<String, String> KeyMap { get; set; }
            public IDataDictionary DataDictionary { get; set; }

            /// <summary>
            /// Sends MarkerUtilities the two protected static helpers, so the mode is checked and
            /// forced to MarkerType.Delta through an IEnumParameterArray indexed by the selected
            /// marker.
            /// </summary>
            public void ExecZeroDelta()
            {
                MarkerUtilities.ZeroDeltaMarker(DataDictionary, KeyMap,
                    IsMarkerModeDelta, SetMarkerModeDelta);
            }
        }

        /// <summary>
        /// Fills the 12-entry tables once per process. For index 0 it stores the key "0", the
        /// normal and fixed names "Marker 1", and the delta name "Marker 1 Δ". Index 11 gives "11",
        /// "Marker 12" and "Marker 12 Δ".
        /// </summary>
        static DDemodMarkerStateFactory()
        {
            _markerParamElementKeys = new string[MarkerCountDefault];
            _normalMarkerDisplayNames = new string[MarkerCountDefault];
            _fixedMarkerDisplayNames = new string[MarkerCountDefault];
            _deltaMarkerDisplayNames = new string[MarkerCountDefault];
            for (Int32 mkrIdx = 0; mkrIdx < MarkerCountDefault; mkrIdx++)
            {
                _markerParamElementKeys[mkrIdx] = mkrIdx.ToString();
                _normalMarkerDisplayNames[mkrIdx] = "Marker " + (mkrIdx + 1);
                _fixedMarkerDisplayNames[mkrIdx] = "Marker " + (mkrIdx + 1);
                _deltaMarkerDisplayNames[mkrIdx] = "Marker " + (mkrIdx + 1) + " Δ";
            }
        }

        /// <summary>
        /// Runs only the base constructor. Initialize is not called, so none of the marker
        /// parameter fields are assigned by this constructor.
        /// </summary>
        public DDemodMarkerStateFactory()
            : base("DDemodMarkerStateFactory")
        {
        }

        /// <summary>
        /// _isMeasNodeOptional must be set before Initialize runs, because Initialize reads it to
        /// choose the SCPI node form for every command it registers.
        /// </summary>
        public DDemodMarkerStateFactory(ScpiExtender measScpiExtender, string scpiMeasNode, Boolean isMeasNodeOptional, Int32 markerCount, Type markerYType,Type markerXType,Enum markerTraceDefaultValue, Int32 numOfWindows, DDemodMarkerDataHandler dataHandler, IDataDictionary parentData)
			: base("DDemodMarkerStateFactory")
		{
            _isMeasNodeOptional = isMeasNodeOptional;
            Initialize(measScpiExtender, scpiMeasNode, markerCount, markerYType,markerXType,markerTraceDefaultValue, numOfWindows, dataHandler, parentData);
		}
		
		/// <summary>
		/// Leaves _isMeasNodeOptional at its field default of false, so all commands are registered
		/// with the measurement node as a required part of the path.
		/// </summary>
		public DDemodMarkerStateFactory(ScpiExtender measScpiExtender, string scpiMeasNode, Int32 markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, Int32 numOfWindows, DDemodMarkerDataHandler dataHandler, IDataDictionary parentData)
			: base("DDemodMarkerStateFactory")
		{
			Initialize(measScpiExtender, scpiMeasNode, markerCount, markerYType,markerXType,markerTraceDefaultValue, numOfWindows, dataHandler, parentData);
		}
		
		// *********************************************************************
		// * Method: Initialize
		// *
		// * Description: Creates the marker settings and their SCPI commands for the given SCPI node
		// *
		// *********************************************************************
        private void Initialize(ScpiExtender measScpiExtender, string scpiMeasNode, Int32 markerCount, Type markerYType,Type markerXType,Enum markerTraceDefaultValue, Int32 numOfWindows, DDemodMarkerDataHandler dataHandler, IDataDictionary parentData)
        {
            // In SCPI syntax, square brackets mark an optional node. With scpiMeasNode "X" and 12
            // markers, the optional form is ":CALCulate[:X]:MARKer<12>" and the required form is
            // ":CALCulate:X:MARKer<12>". The per-marker commands below append a suffix to this
            // base.
            string scpiNode = _isMeasNodeOptional ? ":CALCulate[:" + scpiMeasNode + "]:MARKer<" + markerCount + ">" :
                                                    ":CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">";


            // Absolute X position per marker, with every element defaulting to 0 over the full
            // double range. It has no query delegate and no SCPI command in this file, and it is
            // saved with both the app state and the measurement.
            _markerAbsXArray = new DoubleParameterArray
            {
                Key = "MarkerAbsX",
                Size = markerCount,
                SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement
            };

            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerAbsXArray[mkrIdx].NanAllowed = true;
                _markerAbsXArray[mkrIdx].DefaultValue = 0;
                _markerAbsXArray[mkrIdx].Value = 0;
                _markerAbsXArray[mkrIdx].MaxValue = Double.MaxValue;
                _markerAbsXArray[mkrIdx].MinValue = Double.MinValue;
                _markerAbsXArray[mkrIdx].AllowReentrantCalls = true;
            }

            // The concrete array type comes from the caller through reflection. markerYType must
            // implement IDoubleParameterArray and have a public constructor taking a
            // DoubleParameterArrayQuery. Otherwise Activator.CreateInstance or the cast throws.
            // Reads are answered by dataHandler.GetMarkerScpiY.
            _markerYArray = (IDoubleParameterArray)Activator.CreateInstance(markerYType, new Object[]
            {
                new DoubleParameterArrayQuery(dataHandler.GetMarkerScpiY)
            });
            _markerYArray.Key = "MarkerYValue";
            _markerYArray.Size = markerCount;
            _markerYArray.SaveRecallType = SaveRecallTypes.Measurement;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerYArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerYArray[mkrIdx].DisplayName = GetNormalMarkerDisplayName(mkrIdx);
                _markerYArray[mkrIdx].NanAllowed = true;
                _markerYArray[mkrIdx].FormatString = "{0:A5}";
                _markerYArray[mkrIdx].DefaultValue = Double.NaN;
                _markerYArray[mkrIdx].Value = Double.NaN;
                _markerYArray[mkrIdx].AllowReentrantCalls = true;
                // The knob moves Y by one full vertical division per tick and the step keys by
                // 0.01 division. The division size is looked up from the marker's window each time
                // (see MarkerYStepProvider).
                _markerYArray[mkrIdx].RpgProvider = new MarkerYStepProvider(parentData, mkrIdx, 1);
                _markerYArray[mkrIdx].StepProvider = new MarkerYStepProvider(parentData, mkrIdx, 0.01);
            }
            // The same Y array answers two SCPI paths: ":Y" and the ":FUNCtion:RESult" alias.
            SetScpiCommand(_markerYArray, scpiNode + ":Y", false, true);
            SetScpiCommandAlias(_markerYArray, scpiNode + ":FUNCtion:RESult", false, true);

            // Imaginary part of the marker Y value. It is built from the same caller-supplied type
            // and set up like the real part, but read through GetMarkerScpiYImag and exposed only
            // at ":Y:IMAGinary".
            _markerYImagArray = (IDoubleParameterArray)Activator.CreateInstance(markerYType, new Object[]
            {
                new DoubleParameterArrayQuery(dataHandler.GetMarkerScpiYImag)
            });
            _markerYImagArray.Key = "MarkerYImagValue";
            _markerYImagArray.Size = markerCount;
            _markerYImagArray.SaveRecallType = SaveRecallTypes.Measurement;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerYImagArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerYImagArray[mkrIdx].DisplayName = GetNormalMarkerDisplayName(mkrIdx);
                _markerYImagArray[mkrIdx].NanAllowed = true;
                _markerYImagArray[mkrIdx].FormatString = "{0:A5}";
                _markerYImagArray[mkrIdx].DefaultValue = Double.NaN;
                _markerYImagArray[mkrIdx].Value = Double.NaN;
                _markerYImagArray[mkrIdx].AllowReentrantCalls = true;

                _markerYImagArray[mkrIdx].RpgProvider = new MarkerYStepProvider(parentData, mkrIdx, 1);
                _markerYImagArray[mkrIdx].StepProvider = new MarkerYStepProvider(parentData, mkrIdx, 0.01);
            }
            SetScpiCommand(_markerYImagArray, scpiNode + ":Y:IMAGinary", true, true);

            // Marker X value, read through GetMarkerScpiX. It has SaveRecallType None, so X
            // positions are not saved or recalled through this array. Elements start as NaN over
            // an unbounded range.
            _markerXArray = (IDoubleParameterArray)Activator.CreateInstance(markerXType, new Object[]
            {
                new DoubleParameterArrayQuery(dataHandler.GetMarkerScpiX)
            });
            _markerXArray.Key = "MarkerXValue";
            _markerXArray.Size = markerCount;
            _markerXArray.SaveRecallType = SaveRecallTypes.None;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerXArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerXArray[mkrIdx].DisplayName = GetNormalMarkerDisplayName(mkrIdx);
                _markerXArray[mkrIdx].NanAllowed = true;
                _markerXArray[mkrIdx].DefaultValue = Double.NaN;
                _markerXArray[mkrIdx].Value = Double.NaN;
                _markerXArray[mkrIdx].MaxValue = Double.MaxValue;
                _markerXArray[mkrIdx].MinValue = Double.MinValue;
                _markerXArray[mkrIdx].AllowReentrantCalls = true;

                // Unlike Y, X steps come from the data handler rather than window scale:
                // GetXRpgTick for the knob and GetXStep for step keys, each multiplied by the tick
                // count.
                _markerXArray[mkrIdx].RpgTicksPerRevolution = 10;
                _markerXArray[mkrIdx].RpgProvider = new MarkerXRpgProvider(dataHandler);
                _markerXArray[mkrIdx].StepProvider = new MarkerXStepProvider(dataHandler);
            }
            SetScpiCommand(_markerXArray, scpiNode + ":X", false);

            // Marker X expressed as a position index, read through GetMarkerXIndex. It is not
            // saved and gets no SCPI command in this file.
            _markerXIndexArray = new ExtendedDoubleParameterArray(new DoubleParameterArrayQuery(dataHandler.GetMarkerXIndex))
            {
                Key = "MarkerXPosition",
                Size = markerCount,
                DefaultValue = 0,
                SaveRecallType = SaveRecallTypes.None
            };
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerXIndexArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerXIndexArray[mkrIdx].NanAllowed = true;
                _markerXIndexArray[mkrIdx].DefaultValue = Double.NaN;
                _markerXIndexArray[mkrIdx].DefaultValue = Double.NaN;
                _markerXIndexArray[mkrIdx].AllowReentrantCalls = true;
            }



            // Marker mode per marker, starting at MarkerType.Off and registered at ":MODE".
            // IsMarkerModeDelta and SetMarkerModeDelta read and write arrays of this shape.
            _markerTypeArray = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.Off, true);
            _markerTypeArray.Key = "MarkerTypeEnum";
            _markerTypeArray.Size = markerCount;
            _markerTypeArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerTypeArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerTypeArray[mkrIdx].DefaultValue = MarkerType.Off;
                _markerTypeArray[mkrIdx].Value = MarkerType.Off;
                _markerTypeArray[mkrIdx].AllowReentrantCalls = true;
            }
            SetScpiCommand(_markerTypeArray, scpiNode + ":MODE");


            // Window that each marker belongs to, as a 1-based value limited to 1..numOfWindows.
            // The step providers subtract 1 from it to index the per-window result settings.
            _markerWindowArray = new IntParameterArray();
            _markerWindowArray.Key = "MarkerWindow";
            _markerWindowArray.Size = markerCount;
            _markerWindowArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerWindowArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerWindowArray[mkrIdx].MinValue = 1;
                _markerWindowArray[mkrIdx].MaxValue = numOfWindows;
                _markerWindowArray[mkrIdx].DefaultValue = 1;
                _markerWindowArray[mkrIdx].Value = 1;
                _markerWindowArray[mkrIdx].AllowReentrantCalls = true;
            }
            SetScpiCommand(_markerWindowArray, scpiNode + ":WINDow");


            // Trace assignment per marker, created from the caller's enum default so its enum type
            // follows markerTraceDefaultValue. No SCPI command is registered for it here.
            _markerTraceArray = EnumParameterArray.EasyCreateEnumParameterArray(markerTraceDefaultValue, true);
            _markerTraceArray.Key = "MarkerTraceEnum";
            _markerTraceArray.Size = markerCount;
            _markerTraceArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerTraceArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerTraceArray[mkrIdx].DefaultValue = markerTraceDefaultValue;
                _markerTraceArray[mkrIdx].Value = markerTraceDefaultValue;
                _markerTraceArray[mkrIdx].AllowReentrantCalls = true;
            }

            // Default reference marker for each marker, as a 1-based number in 1..markerCount.
            // Marker n refers to marker n+1 and the last marker wraps to marker 1.
            _markerRefArray = new IntParameterArray
            {
                Key = "ReferenceTo",
                Size = markerCount,
                MaximumValue = markerCount,
                MinimumValue = 1,
                SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement,
            };
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerRefArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerRefArray[mkrIdx].StepProvider = new LinearSequenceProvider(1);
                _markerRefArray[mkrIdx].RpgProvider = new LinearSequenceProvider(1);

                // For markerCount 4, the zero-based indices 0, 1 and 2 get defaults 2, 3 and 4,
                // and index 3 gets 1. With markerCount 1, the single marker defaults to referring
                // to itself.
                if (mkrIdx != markerCount - 1)
                {
                    _markerRefArray[mkrIdx].DefaultValue = mkrIdx + 2;
                }
                else
                {
                    _markerRefArray[mkrIdx].DefaultValue = 1;
                }
                _markerRefArray[mkrIdx].Value = _markerRefArray[mkrIdx].DefaultValue;
            }

            // Builds the same path as scpiNode plus ":REFerence", choosing the optional or
            // required form from _isMeasNodeOptional in the same way.
            if (_isMeasNodeOptional)
            {
                SetScpiCommand(_markerRefArray, ":CALCulate[:" + scpiMeasNode + "]:MARKer<" + markerCount + ">:REFerence");
            }
            else
            {
                SetScpiCommand(_markerRefArray, ":CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:REFerence");
            }


            // On/off state per marker. All markers start off, and the state is registered at the
            // ":STATe" path under the same node form.
            _markerStateArray = new BooleanParameterArray
            {
                Key = "MarkerState",
                Size = markerCount,
                SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement
            };
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerStateArray[mkrIdx].Key = GetMarkerParamElementKey(mkrIdx);
                _markerStateArray[mkrIdx].DefaultValue = false;
                _markerStateArray[mkrIdx].Value = false;
                _markerStateArray[mkrIdx].AllowReentrantCalls = true;
            }


            if (_isMeasNodeOptional)
            {
                SetScpiCommand(_markerStateArray, ":CALCulate[:" + scpiMeasNode + "]:MARKer<" + markerCount + ">:STATe");
            }
            else
            {
                SetScpiCommand(_markerStateArray, ":CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:STATe");
            }



            // A single flag, not an array. Its SCPI path uses "MARKer<>" with no count because the
            // setting is shared by all markers.
            _markerCoupling = new BooleanParameter
            {
                Key = "CoupleMarkers",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement
            };
            if (_isMeasNodeOptional)
            {

                SetScpiCommand(this._markerCoupling, ":CALCulate[:" + scpiMeasNode + "]:MARKer<>:COUPle[:STATe]");
            }
            else
            {
                SetScpiCommand(this._markerCoupling, ":CALCulate:" + scpiMeasNode + ":MARKer<>:COUPle[:STATe]");
            }

            // Currently selected marker as a 1-based number in 1..markerCount. It has no SCPI
            // command in this file.
            _selectedMarker = new IntParameter
            {
                Key = "SelectedMarker",
                MaxValue = markerCount,
                MinValue = 1,
                DefaultValue = 1,
                SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement
            };

            // The zero-delta action is registered in this factory's DataDictionary under
            // "ZeroDeltaAction" and calls dataHandler.MarkerZeroDelta directly when it fires.
            ImmediateAction zeroDeltaAction = new ImmediateAction();
            zeroDeltaAction.CallbackDelegate = new Action(dataHandler.MarkerZeroDelta);
            this.DataDictionary.Add("ZeroDeltaAction", zeroDeltaAction);

            // Marker function per marker, starting at Off. Its elements get plain index-string
            // keys directly rather than through GetMarkerParamElementKey. For indices 0..11 the
            // two produce the same text.
            _markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
            _markerFuncTypeArray.Key = "MarkerFunctionType";
            _markerFuncTypeArray.Size = markerCount;
            _markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            _markerFuncTypeArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            SetScpiCommand(_markerFuncTypeArray, "CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:FUNCtion");
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _markerFuncTypeArray[mkrIdx].Key = mkrIdx.ToString();
            }


            // Band function span per marker, read through GetBandSpan. The default is 1e6 Hz, the
            // minimum is 100 Hz and there is no upper limit. With an X width of 1e6, one knob tick
            // (1 division) adds 1e5 and one step key press (0.01 division) adds 1e3.
            _bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
            _bandSpanArray.Key = "MarkerBandSpan";
            _bandSpanArray.Size = markerCount;
            _bandSpanArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            SetScpiCommand(_bandSpanArray, "CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:FUNCtion:BAND:SPAN");
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _bandSpanArray[mkrIdx].Key = mkrIdx.ToString();
                _bandSpanArray[mkrIdx].DisplayName = "Band Span";
                _bandSpanArray[mkrIdx].FormatString = "{0:A8}Hz";
                _bandSpanArray[mkrIdx].NanAllowed = true;
                _bandSpanArray[mkrIdx].AllowReentrantCalls = true;
                _bandSpanArray[mkrIdx].DefaultValue = 1e6;
                _bandSpanArray[mkrIdx].MaxValue = Double.MaxValue;
                _bandSpanArray[mkrIdx].MinValue = 100;
                _bandSpanArray[mkrIdx].RpgTicksPerRevolution = 160;
                _bandSpanArray[mkrIdx].RpgProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 1);
                _bandSpanArray[mkrIdx].StepProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 0.01);
            }


            // Band right edge per marker, read through GetBandRight, with a default of 1.005e9 Hz.
            // Its providers use finer fractions: with an X width of 1e6, one knob tick adds 1e4
            // and one step adds 100.
            _bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
            _bandRightArray.Key = "MarkerBandRight";
            _bandRightArray.Size = markerCount;
            _bandRightArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            SetScpiCommand(_bandRightArray, "CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:FUNCtion:BAND:RIGHt");
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _bandRightArray[mkrIdx].Key = mkrIdx.ToString();
                _bandRightArray[mkrIdx].DisplayName = "Band Right";
                _bandRightArray[mkrIdx].FormatString = "{0:A8}Hz";
                _bandRightArray[mkrIdx].NanAllowed = true;
                _bandRightArray[mkrIdx].AllowReentrantCalls = true;
                _bandRightArray[mkrIdx].DefaultValue = 1.005e9;
                _bandRightArray[mkrIdx].MaxValue = Double.MaxValue;
                _bandRightArray[mkrIdx].MinValue = Double.MinValue;

                _bandRightArray[mkrIdx].RpgProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 0.1);
                _bandRightArray[mkrIdx].StepProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 0.001);
            }

            // Band left edge per marker, read through GetBandLeft, with a default of 0.995e9 Hz.
            // It uses the same fine step fractions as the right edge.
            _bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
            _bandLeftArray.Key = "MarkerBandLeft";
            _bandLeftArray.Size = markerCount;
            _bandLeftArray.SaveRecallType = SaveRecallTypes.AppState | SaveRecallTypes.Measurement;
            SetScpiCommand(_bandLeftArray, "CALCulate:" + scpiMeasNode + ":MARKer<" + markerCount + ">:FUNCtion:BAND:LEFT");
            for (Int32 mkrIdx = 0; mkrIdx < markerCount; mkrIdx++)
            {
                _bandLeftArray[mkrIdx].Key = mkrIdx.ToString();
                _bandLeftArray[mkrIdx].DisplayName = "Band Left";
                _bandLeftArray[mkrIdx].FormatString = "{0:A8}Hz";
                _bandLeftArray[mkrIdx].NanAllowed = true;
                _bandLeftArray[mkrIdx].AllowReentrantCalls = true;
                _bandLeftArray[mkrIdx].DefaultValue = 0.995e9;
                _bandLeftArray[mkrIdx].MaxValue = Double.MaxValue;
                _bandLeftArray[mkrIdx].MinValue = Double.MinValue;

                _bandLeftArray[mkrIdx].RpgProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 0.1);
                _bandLeftArray[mkrIdx].StepProvider = new MarkerFuncXStepProvider(parentData, mkrIdx, 0.001);
            }
            
            // Array-style action that calls DoCenterFreqToMarker with a marker number through
            // MarkerToCFDelegate. The delegate's signature must match that method.
            _markerToCenterFreq = new ImmediateAction{ 
                CallbackDelegate = new MarkerToCFDelegate(dataHandler.DoCenterFreqToMarker),
                CustomerVisible = true,
                DisabledErrorMessage = "",
                IsArray = true};

            // The single integer method parameter carries the marker number into the callback,
            // starting at 1.
            var mkrIndexParam = new IntDataElement(1);
            _markerToCenterFreq.MethodParameters = new DataElement[] {mkrIndexParam};

            this.DataDictionary.Add("MarkerToCFAction", _markerToCenterFreq);

            // The action is added to the DataDictionary under "MarkerToCFAction" and is also bound
            // to a SCPI command through the measurement's ScpiExtender. It always uses the
            // required-node form, whatever _isMeasNodeOptional is set to.
            measScpiExtender.SetImmediateActionCommand(_markerToCenterFreq, ":CALCulate:" + scpiMeasNode + ":MARKer<12>[:SET]:CENTer");
        }
        
        /// <summary>
        /// Returns the cached key string for indices 0..11. Any other index, including a negative
        /// one, is converted on the fly. For example, 15 gives "15" and -1 gives "-1", which is the
        /// same text the cache would hold.
        /// </summary>
        public static String GetMarkerParamElementKey(Int32 zeroBasedIndex)
        {
            Int32 mkrIndex;
            if (zeroBasedIndex < 0 || zeroBasedIndex >= MarkerCountDefault)
            {
                return zeroBasedIndex.ToString();
            }
            else
            {
                mkrIndex = zeroBasedIndex;
            }

            return _markerParamElementKeys[mkrIndex];
        }

        /// <summary>
        /// Returns "Marker n" for a zero-based index, with n = index + 1. Indices 0..11 come from
        /// the cache, while others are built, so 20 gives "Marker 21" and -1 gives "Marker 0".
        /// </summary>
        public static String GetNormalMarkerDisplayName(Int32 zeroBasedIndex)
        {
            Int32 mkrIndex;
            if (zeroBasedIndex < 0 || zeroBasedIndex >= MarkerCountDefault)
            {
                return ("Marker " + (zeroBasedIndex + 1));
            }
            else
            {
                mkrIndex = zeroBasedIndex;
            }

            return _normalMarkerDisplayNames[mkrIndex];
        }

        /// <summary>
        /// Produces exactly the same text as GetNormalMarkerDisplayName, drawn from its own table.
        /// </summary>
        public static String GetFixedMarkerDisplayName(Int32 zeroBasedIndex)
        {
            Int32 mkrIndex;
            if (zeroBasedIndex < 0 || zeroBasedIndex >= MarkerCountDefault)
            {
                return ("Marker " + (zeroBasedIndex + 1));
            }
            else
            {
                mkrIndex = zeroBasedIndex;
            }
            return _fixedMarkerDisplayNames[mkrIndex];
        }

        /// <summary>
        /// Adds " Δ" (U+0394) after the normal name. Index 3 gives "Marker 4 Δ", and out-of-range
        /// indices build the same pattern.
        /// </summary>
        public static String GetDeltaMarkerDisplayName(Int32 zeroBasedIndex)
        {
            Int32 mkrIndex;
            if (zeroBasedIndex < 0 || zeroBasedIndex >= MarkerCountDefault)
            {
                return ("Marker " + (zeroBasedIndex + 1) + " \u0394");
            }
            else
            {
                mkrIndex = zeroBasedIndex;
            }
            return _deltaMarkerDisplayNames[mkrIndex];
        }

        #region protected
        /// <summary>
        /// Chooses between the optional and required SCPI node forms. Only the first full
        /// constructor sets it, and it must be set before Initialize runs.
        /// </summary>
        protected Boolean _isMeasNodeOptional = false;

        protected ImmediateAction _markerAllOff;

        protected IDoubleParameterArray _markerAbsXArray;

        protected IBooleanParameter _markerCoupling;

        protected IIntParameterArray _markerRefArray;

        protected IBooleanParameterArray _markerStateArray;

        protected IIntParameterArray _markerWindowArray;

        protected IEnumParameterArray _markerTraceArray;

        protected IEnumParameterArray _markerTypeArray;

        protected IDoubleParameterArray _markerXArray;

        protected IDoubleParameterArray _markerXIndexArray;

        protected IDoubleParameterArray _markerYArray;

        protected IDoubleParameterArray _markerYImagArray;

        protected IIntParameter _selectedMarker;

        protected IEnumParameterArray _markerFuncTypeArray;

        protected ExtendedFrequencyParameterArray _bandLeftArray;

        protected ExtendedFrequencyParameterArray _bandRightArray;

        protected ExtendedFrequencyParameterArray _bandSpanArray;

        #endregion

        private ImmediateAction _markerToCenterFreq;

        /// <summary>
        /// Casts the element's value to MarkerType and compares it with Delta. selectedMarker is
        /// used directly as the array index, with no offset applied.
        /// </summary>
        protected static Boolean IsMarkerModeDelta(IEnumParameterArray markerModeArray, Int32 selectedMarker)
            => (MarkerType)markerModeArray[selectedMarker].Value == MarkerType.Delta;

        /// <summary>
        /// Writes MarkerType.Delta into the element at selectedMarker, using the same indexing as
        /// IsMarkerModeDelta.
        /// </summary>
        protected static void SetMarkerModeDelta(IEnumParameterArray markerModeArray, Int32 selectedMarker)
            => markerModeArray[selectedMarker].Value = MarkerType.Delta;

        /// <summary>
        /// Knob provider for marker X that takes its tick size from the data handler at each call,
        /// so the increment follows the handler's current state.
        /// </summary>
        private class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<Double>
        {
            private readonly DDemodMarkerDataHandler _dataHanlder;

            public MarkerXRpgProvider(DDemodMarkerDataHandler dataHandler)
            {
                _dataHanlder = dataHandler;
            }

            /// <summary>
            /// Example: if GetXRpgTick returns 2 and the count is -3, a value of 100 becomes 94. A
            /// NaN current value stays NaN through the arithmetic.
            /// </summary>
            public Double GetNextValue(Double currentValue, Int32 stepCount)
            {
                return currentValue + _dataHanlder.GetXRpgTick() * stepCount;
            }
        }

        /// <summary>
        /// Step-key provider for marker X. It works like MarkerXRpgProvider but takes its increment
        /// from GetXStep.
        /// </summary>
        private class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<Double>
        {
            private readonly DDemodMarkerDataHandler _dataHanlder;

            public MarkerXStepProvider(DDemodMarkerDataHandler dataHandler)
            {
                _dataHanlder = dataHandler;
            }

            public Double GetNextValue(Double currentValue, Int32 rpgCount)
            {
                return currentValue + _dataHanlder.GetXStep() * rpgCount;
            }
        }

        /// <summary>
        /// Converts ticks into a Y change measured in vertical divisions of the window the marker
        /// is in. _nDivs is the number of divisions per tick.
        /// </summary>
        private class MarkerYStepProvider : INumericStepProvider, INumericStepProvider<Double>
        {
            private IDataDictionary _dict;

            private Int32 _markerIndex;

            private Double _nDivs;

            public MarkerYStepProvider(IDataDictionary dict, Int32 markerIndex, Double nDivs)
            {
                _dict = dict;
                _markerIndex = markerIndex;
                _nDivs = nDivs;
            }

            /// <summary>
            /// Example: with _nDivs 0.01, 5 ticks and a Y-per-division value of 10, the value rises
            /// by 10 × 0.05 = 0.5. With _nDivs 1, the same 5 ticks add 50.
            /// </summary>
            public Double GetNextValue(Double curVal, Int32 adjustedTicks)
            {
                Double incAmount = _nDivs * adjustedTicks;

                // A NaN value means the marker has no reading, so it is returned unchanged and no
                // window lookup is attempted.
                if (Double.IsNaN(curVal)) return curVal;

                // The marker's window number is 1-based, so window 1 selects element 0 of
                // "WindowResultSelection" and "WindowResultFormat". Those two settings decide
                // which Y-per-division parameter applies.
                Int32 curWindowIdx = _dict.SafeGet<IIntParameterArray>("MarkerWindow")[_markerIndex].Value;
                var curWindowTraceData = (TraceDataType)_dict.SafeGet<IEnumParameterArray>("WindowResultSelection")[curWindowIdx - 1].Value;
                var curWindowTraceFormat = (TraceFormatType)_dict.SafeGet<IEnumParameterArray>("WindowResultFormat")[curWindowIdx - 1].Value;

                
                // DDemodScaleUtils picks the scale parameter for this result type and format
                // combination, and its current value is read at every call.
                IDoubleParameter yPerDiv = DDemodScaleUtils.GetTraceYPerDivParam(_dict, curWindowTraceData, curWindowTraceFormat);
                return curVal + yPerDiv.Value * incAmount;
            }
        }

        /// <summary>
        /// Same lookup chain as MarkerYStepProvider, but it scales by the window's X width. It
        /// serves the band span, left and right settings.
        /// </summary>
        private class MarkerFuncXStepProvider : INumericStepProvider, INumericStepProvider<Double>
        {
            private IDataDictionary _dict;

            private Int32 _markerIndex;

            private Double _nDivs;

            public MarkerFuncXStepProvider(IDataDictionary dict, Int32 markerIndex, Double nDivs)
            {
                _dict = dict;
                _markerIndex = markerIndex;
                _nDivs = nDivs;
            }

            /// <summary>
            /// The window lookup and the NaN early return follow the same rules as in
            /// MarkerYStepProvider.
            /// </summary>
            public Double GetNextValue(Double curVal, Int32 adjustedTicks)
            {
                Double incAmount = _nDivs * adjustedTicks;

                if (Double.IsNaN(curVal)) return curVal;

                Int32 curWindowIdx = _dict.SafeGet<IIntParameterArray>("MarkerWindow")[_markerIndex].Value;
                var curWindowTraceData = (TraceDataType)_dict.SafeGet<IEnumParameterArray>("WindowResultSelection")[curWindowIdx - 1].Value;
                var curWindowTraceFormat = (TraceFormatType)_dict.SafeGet<IEnumParameterArray>("WindowResultFormat")[curWindowIdx - 1].Value;

                IDoubleParameter xPerDiv = DDemodScaleUtils.GetTraceXWidthParam(_dict, curWindowTraceData, curWindowTraceFormat);
                // The X width is divided by 10, so one division is a tenth of the width. Example:
                // a width of 2e6 with _nDivs 0.1 and 1 tick adds 2e6 / 10 × 0.1 = 2e4.
                return curVal + xPerDiv.Value / 10 * incAmount;
            }
        }
        
         /// <summary>
         /// Signature used by the marker-to-center action. It takes the marker number supplied
         /// through the action's integer method parameter.
         /// </summary>
         private delegate void MarkerToCFDelegate(Int32 mkrNum);
    }
}
