/*
 * Creates and configures the parameter objects for a group of markers and their traces, then binds
 * them to SCPI commands. The constructor reads the marker and trace counts and the platform limits
 * from the shared state dictionary. It sizes each per-marker array to the marker count and sets
 * ranges, defaults and display formats. Only after every field is assigned does it call
 * ConnectScpi to attach CALCulate:MARKer and DIAGnostic headers. The nested step and knob
 * providers keep a reference to that same dictionary and look up sibling parameters by key each
 * time they run, so they always see the current trace, span, mode and scale settings. The X
 * providers move a marker indirectly: they write its X base value and return the X value read back
 * afterwards.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Holds every marker-group parameter in a private field. The class is not partial, so
    /// _scpiExtender and DataDictionary used in ConnectScpi come from StateFactoryBase, which also
    /// receives the group name.
    /// </summary>
    internal class MarkerParamFactory : StateFactoryBase
    {
        #region Constructor
        /// <summary>
        /// MAX_MARKER and MAX_TRACE are read from the state before anything else, because every
        /// array below is sized with them. allScpi is passed straight to ConnectScpi, where it
        /// decides whether the frequency-count parameters get SCPI headers.
        /// </summary>
        public MarkerParamFactory(IDataDictionary state, YAxisUnitsParamFactory yUnitParams, bool allScpi)
            : base( "MarkerGroup" )
        {
            // The platform table is kept for the whole constructor. Its storage, span and
            // sweep-time entries are later read with unboxing casts, so each must hold exactly a
            // boxed int or double as cast, or the cast throws InvalidCastException.
            _platform = state.SafeGet<Hashtable>( "PlatformDatabase" );
            _state = state;

            // This is an unboxing cast, so the stored count must be a boxed int. It becomes the
            // Size of every per-marker array and the upper bound of the 1-based selected and
            // reference marker numbers.
            int MAX_MARKER = (int) state[ GpsaParamCatalog.keyNumMarkers ];
            // The trace count bounds each marker's 1-based trace number and sizes the per-trace
            // span and sweep-time arrays. The X providers index those arrays with the trace number
            // minus one.
            int MAX_TRACE = (int) state[ "NUM_TRACES" ];
            
            // GENERAL PARAMETERS

            _selectMarker = new IntParameter();
            // Marker numbers here are 1-based, from 1 up to the marker count, while the per-marker
            // arrays below are indexed from 0.
            _selectMarker.DefaultValue = 1;
            _selectMarker.Value        = _selectMarker.DefaultValue;
            _selectMarker.MaxValue     = MAX_MARKER;
            _selectMarker.MinValue     = 1;
            _selectMarker.Key          = GpsaParamCatalog.keySelectedMarker;
            _selectMarker.StepProvider = new LinearSequenceProvider( 1 );

            _selectedMarkerIsTime = new BooleanParameter();
            _selectedMarkerIsTime.Key = GpsaParamCatalog.keySelectedMarkerIsTime;
            _selectedMarkerIsTime.Value = _selectedMarkerIsTime.DefaultValue = false;
            // SaveRecallType.None is set here and on the display, table, Z and point parameters
            // below. Most other parameters keep whatever setting the parameter type has by
            // default.
            _selectedMarkerIsTime.SaveRecallType = SaveRecallType.None;

            _refMarker = new IntParameterArray();
            _refMarker.Size = MAX_MARKER;
            _refMarker.Key = "MarkerRef";
            for ( int i=0; i<MAX_MARKER; i++ ) {
                // Each marker defaults to referencing the next one, wrapping at the end. With 4
                // markers, i = 0 gives (1 % 4) + 1 = 2, so marker 1 references marker 2. i = 3
                // gives (4 % 4) + 1 = 1, so marker 4 references marker 1.
                _refMarker[i].DefaultValue = (i + 1)%MAX_MARKER + 1;
                _refMarker[i].Value = _refMarker[i].DefaultValue;
                _refMarker[i].MaxValue = MAX_MARKER;
                _refMarker[i].MinValue = 1;
                // The quantizer gets the marker count, this marker's own 1-based number and the
                // element itself, so entry checks can depend on which marker is being set.
                _refMarker[i].EntryQuantizer = new MarkerRefSequenceProvider( MAX_MARKER, i + 1, _refMarker[i] ); // marker cannot ref self or unsupported nums
                
            }
            _refMarker.SaveRecallType = SaveRecallType.Preset;

            _markerTraceNum = new IntParameterArray();
            _markerTraceNum.Size = MAX_MARKER;
            _markerTraceNum.Key = "MarkerTraceNum";
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerTraceNum[i].DefaultValue = 1;
                _markerTraceNum[i].Value = _markerTraceNum[i].DefaultValue;
                // Trace numbers run from 1 to the trace count. Both X providers and CalcVal
                // subtract one from this value to index the per-trace arrays, so this bound keeps
                // that index inside the span and sweep-time arrays.
                _markerTraceNum[i].MaxValue = MAX_TRACE;
                _markerTraceNum[i].MinValue = 1;
                _markerTraceNum[i].StepProvider = new LinearSequenceProvider( 1 );
                _markerTraceNum[i].RpgProvider = new LinearSequenceProvider( 1 );
                // Every element shares the same key and display name, unlike the X, Y and Z
                // arrays, whose element keys carry the marker number.
                _markerTraceNum[i].Key = "Marker Trace";
                _markerTraceNum[i].DisplayName = "Marker Trace";
            }

            _markerTraceAuto = new BooleanParameterArray();
            _markerTraceAuto.Size = MAX_MARKER;
            _markerTraceAuto.Key = GpsaParamCatalog.keyMarkerTraceAuto;
            for ( int i = 0; i < MAX_MARKER; i++ ) {
                // Each marker's trace choice starts in auto.
                _markerTraceAuto[ i ].DefaultValue = true;
            }

            // Four marker modes are listed, and Normal is the starting mode for every marker. The
            // X step provider treats Fixed specially for markers with a NaN position, and
            // IsXChangeAllowed treats Boolean specially.
            _markerModes = new EnumParameterArray<MarkerMode>( new EnumMemberInfoHashtable
            {
                EnumUtils.CreateEnumMemberInfo( MarkerMode.Fixed, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerMode.Boolean, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerMode.Delta, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerMode.Normal, true ),
            }, true );
            _markerModes.Size = MAX_MARKER;
            _markerModes.Key = GpsaParamCatalog.keyMarkerMode;
            for ( int i = 0; i < _markerModes.Size; i++ )
            {
                _markerModes[i].DefaultValue = MarkerMode.Normal;
                _markerModes[i].Value = MarkerMode.Normal;
            }

            _markerStates = new BooleanParameterArray();
            _markerStates.Size = MAX_MARKER;
            _markerStates.Key = GpsaParamCatalog.keyMarkerState;
            for ( int i = 0; i < _markerStates.Size; i++ )
            {
                // Every marker starts switched off. The :STATe header set in ConnectScpi reads and
                // writes this array.
                _markerStates[i].DefaultValue = false;
                _markerStates[i].Value = false;
            }

            // X VALUES

            _markerX = new TimeFreqParameterArray();
            _markerX.Size = MAX_MARKER;
            _markerX.Key = GpsaParamCatalog.keyMarkerX;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                // X is unbounded, allows NaN and uses NaN as the default. The step providers treat
                // a NaN as a marker without a position, and the X step provider returns a NaN
                // unchanged unless the marker mode is Fixed.
                _markerX[i].MinValue = double.NegativeInfinity;
                _markerX[i].MaxValue = double.PositiveInfinity;
                _markerX[i].NanAllowed = true;
                _markerX[i].DefaultValue = double.NaN;
                _markerX[i].Value = _markerX[i].DefaultValue;
                _markerX[i].AllowReentrantCalls = true;
                // Values are stored in frequency units, but time accuracy is also configured. The
                // same X value is stepped by sweep time when the trace span is zero.
                _markerX[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerX[i].Key = "Marker " + (i + 1) + " X";
                _markerX[i].DisplayName = "Marker " + (i + 1);
                _markerX[i].FormatString = "{0:A15}Hz";
                // Each provider takes the 0-based array index and the shared state. It resolves
                // the marker's trace, span and mode from the state each time it runs instead of
                // capturing values here.
                _markerX[i].StepProvider = new MarkerXStepProvider( i, state );
                _markerX[i].RpgProvider = new MarkerXRpgProvider( i, state );
                _markerX[i].RpgTicksPerRevolution = 160; // a complete revolution will increment the value by this number
                _markerX[i].FrequencyAccuracy = AccuracyFactory.Fixed( 3 ); // 3 Hz
                _markerX[i].FrequencyPrecision = new Precision( 15, 3 );
                _markerX[i].TimeAccuracy = AccuracyFactory.Relative( 6 );
            }

            // The annotation copy mirrors X's range, units and formatting and reuses the same
            // per-marker keys. It has no step or knob providers, no reentrancy flag and a
            // different relative time accuracy.
            _markerXAnnot = new TimeFreqParameterArray();
            _markerXAnnot.Size = MAX_MARKER;
            _markerXAnnot.Key = GpsaParamCatalog.keyMarkerXAnnot;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerXAnnot[i].MinValue = double.NegativeInfinity;
                _markerXAnnot[i].MaxValue = double.PositiveInfinity;
                _markerXAnnot[i].NanAllowed = true;
                _markerXAnnot[i].DefaultValue = double.NaN;
                _markerXAnnot[i].Value = _markerXAnnot[i].DefaultValue;
                _markerXAnnot[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerXAnnot[i].Key = "Marker " + (i + 1) + " X";
                _markerXAnnot[i].DisplayName = "Marker " + (i + 1);
                _markerXAnnot[i].FormatString = "{0:A15}Hz";
                _markerXAnnot[i].FrequencyAccuracy = AccuracyFactory.Fixed( 3 ); // 3 Hz
                _markerXAnnot[i].FrequencyPrecision = new Precision( 15, 3 );
                _markerXAnnot[i].TimeAccuracy = AccuracyFactory.Relative( 10 );
            }

            // The X base is what the X providers actually change. Its NaN default makes the knob
            // provider return the current value untouched until a base has been set.
            _markerXBase = new DoubleParameterArray();
            _markerXBase.Size = MAX_MARKER;
            _markerXBase.Key = GpsaParamCatalog.keyMarkerXBase;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                // Reentrant calls are disabled here, unlike on X itself, even though both X
                // providers write this value from inside an X step.
                _markerXBase[i].AllowReentrantCalls = false;
                _markerXBase[i].MinValue = double.NegativeInfinity;
                _markerXBase[i].MaxValue = double.PositiveInfinity;
                _markerXBase[i].NanAllowed = true;
                _markerXBase[i].DefaultValue = double.NaN;
                _markerXBase[i].Value = _markerXBase[i].DefaultValue;
            }

            // Y VALUES
            _markerY = new MarkerYParameterArray();
            _markerY.Size = MAX_MARKER;
            _markerY.Key = GpsaParamCatalog.keyMarkerY;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                // Unit and impedance objects are fetched from the state once per element at
                // construction. Each marker Y therefore refers to the objects held under those
                // keys at that moment. The display and table Y arrays repeat the same lookup.
                _markerY[i].AmplitudeUnit = _state.SafeGet<IAmplitudeUnitParameter>( "Y Axis Unit" );
                _markerY[i].Impedance = _state.SafeGet<IImpedanceParameter>(GpsaParamCatalog.keyImpedance);
                _markerY[i].NoUnitTranslation = false;
                _markerY[i].MinValue = double.NegativeInfinity;
                _markerY[i].MaxValue = double.PositiveInfinity;
                _markerY[i].NanAllowed = true;
                _markerY[i].DefaultValue = double.NaN;
                _markerY[i].Value = _markerY[i].DefaultValue;
                _markerY[i].AllowReentrantCalls = true;
                _markerY[i].Key = "Marker " + (i + 1) + " Y";
                _markerY[i].DisplayName = "Marker " + (i + 1);
                // Standard fixed-point formatting with three decimals, so -12.3456 shows as
                // -12.346 dBm.
                _markerY[i].FormatString = "{0:F3} dBm";
                // The Y step provider is given the index but keeps only the state. Its step size
                // depends only on the Y scale settings, so all markers step Y the same way.
                _markerY[i].StepProvider = new MarkerYStepProvider( i, state );
                // The 160 ticks per revolution set just below do not last. On every knob turn,
                // MarkerYRpgProvider writes 192 or 24 into the element of the array stored under
                // the marker Y key, depending on the Y scale type.
                _markerY[ i ].RpgProvider = new MarkerYRpgProvider( i, state );
                _markerY[ i ].RpgTicksPerRevolution = 160; // a complete revolution will increment the value by this number
                _markerY[ i ].Accuracy = AccuracyFactory.Fixed( 3 ); // 3 dB
            }

            // Y Parameters for Get / Set event only
            MarkerYParameterArray dispY = new MarkerYParameterArray()
            {
                Size = MAX_MARKER,
                Key = GpsaParamCatalog.keyMarkerDispY,
                SaveRecallType = SaveRecallType.None
            };
            // This display Y array is never stored in a field. It is configured like the marker Y
            // array, without step or knob providers, and then handed to the state directly.
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                dispY[i].AmplitudeUnit = _state.SafeGet<IAmplitudeUnitParameter>( "Y Axis Unit" );
                dispY[i].Impedance = _state.SafeGet<IImpedanceParameter>( GpsaParamCatalog.keyImpedance );
                dispY[i].NoUnitTranslation = false;
                dispY[i].MinValue = double.NegativeInfinity;
                dispY[i].MaxValue = double.PositiveInfinity;
                dispY[i].NanAllowed = true;
                dispY[i].DefaultValue = double.NaN;
                dispY[i].Value = dispY[i].DefaultValue;
                dispY[i].AllowReentrantCalls = true;
                dispY[ i ].FormatString = "{0:F3} dBm";
                dispY[ i ].Accuracy = AccuracyFactory.Fixed( 3 ); // 3 dB
            }
            // The array is added to the shared state here instead of through a field, with
            // SaveRecallType.None and no SCPI header. Code that needs it has to fetch it by
            // keyMarkerDispY.
            _state.Add( GpsaParamCatalog.keyMarkerDispY, dispY );

            // Relative-amplitude alternative for marker 1's Y container. It is limited to -1000 to
            // 100 dB with a default of 6, and only the default is assigned, not Value.
            _yRelative = new RelativeAmplitudeParameter();
            _yRelative.Key = GpsaParamCatalog.keyMarkerYRelative;
            _yRelative.DisplayName = "Marker Y";
            _yRelative.FormatString = "{0:F2} dB";
            _yRelative.MaxValue = 100.0;
            _yRelative.MinValue = -1000;
            _yRelative.StepProvider = new LinearSequenceProvider( 1 );
            _yRelative.RpgProvider = new LinearSequenceProvider(1);
            _yRelative.RpgTicksPerRevolution = 48;
            _yRelative.DefaultValue = 6.0;

            // Percentage alternative for marker 1's Y container, ranging from 0 to 1e12 with
            // default 0.
            _yPercent = new DoubleParameter();
            _yPercent.Key = GpsaParamCatalog.keyMarkerYPercent;
            _yPercent.DisplayName = "Marker Y";
            _yPercent.FormatString = "{0:F2}";
            _yPercent.MaxValue = 1e12;
            _yPercent.MinValue = 0;
            _yPercent.StepProvider = new LinearSequenceProvider( 1 );
            _yPercent.RpgProvider = new LinearSequenceProvider( 1 );
            _yPercent.DefaultValue = 0.0;

            // Limited to 0 through 2, excluded from save and recall, and reachable only through
            // DIAGnostic:MARK:YTYPE.
            _yType = new IntParameter();
            _yType.Key = GpsaParamCatalog.keyMarkerYType;
            _yType.DefaultValue = 0;
            _yType.Value = 0;
            _yType.MaxValue = 2;
            _yType.MinValue = 0;
            _yType.SaveRecallType = SaveRecallType.None;

            // Each container element holds one or more Y parameters, and ActiveParameterIndex
            // chooses among them. The :Y SCPI header is bound to these containers rather than to
            // the marker Y array.
            _yContainer = new SwitchableParameterArray();
            _yContainer.Size = MAX_MARKER;
            _yContainer.Key = GpsaParamCatalog.keyMarkerYContainer;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _yContainer[i].AddParameter( _markerY[i] );
                // Only marker 1 (index 0) gets the relative and percent alternatives, at container
                // indices 1 and 2. These are single shared objects, not arrays. Every other
                // container holds just its own marker Y, so an active index above 0 only has a
                // parameter behind it for marker 1.
                if ( i == 0 )
                {
                    _yContainer[i].AddParameter( _yRelative );
                    _yContainer[i].AddParameter( _yPercent );
                }
                // Index 0 is each container's own marker Y, so all markers start with the absolute
                // Y value active.
                _yContainer[i].ActiveParameterIndex = 0;
            }

            _markerTableY = new MarkerYParameterArray();
            _markerTableY.Size = MAX_MARKER;
            _markerTableY.Key = GpsaParamCatalog.keyMarkerTableY;
            _markerTableY.SaveRecallType = SaveRecallType.None; // table data does not need to save
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerTableY[i].AmplitudeUnit = _state.SafeGet<IAmplitudeUnitParameter>( "Y Axis Unit" );
                _markerTableY[i].Impedance = _state.SafeGet<IImpedanceParameter>( GpsaParamCatalog.keyImpedance );
                _markerTableY[i].NoUnitTranslation = false;
                _markerTableY[i].MinValue = double.NegativeInfinity;
                _markerTableY[i].MaxValue = double.PositiveInfinity;
                _markerTableY[i].NanAllowed = true;
                _markerTableY[i].DefaultValue = double.NaN;
                _markerTableY[i].Value = double.NaN;
                _markerTableY[i].AllowReentrantCalls = true;
                // Four decimals here versus three on marker Y, so -12.3456 prints as -12.3456 dBm.
                _markerTableY[i].FormatString = "{0:F4} dBm";
            }

            // Keyed by a literal string. Unlike the other position arrays, the default is 0 rather
            // than NaN.
            _ySymbol = new DoubleParameterArray();
            _ySymbol.Size = MAX_MARKER;
            _ySymbol.Key = "MarkerYSmybol";
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _ySymbol[i].MinValue = double.NegativeInfinity;
                _ySymbol[i].MaxValue = double.PositiveInfinity;
                _ySymbol[i].NanAllowed = true;
                _ySymbol[i].DefaultValue = 0;
                _ySymbol[i].Value = _ySymbol[i].DefaultValue;
            }

            // The Y base follows the X base pattern: unbounded, NaN default and no providers.
            _markerYBase = new DoubleParameterArray();
            _markerYBase.Size = MAX_MARKER;
            _markerYBase.Key = GpsaParamCatalog.keyMarkerYBase;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerYBase[i].MinValue = double.NegativeInfinity;
                _markerYBase[i].MaxValue = double.PositiveInfinity;
                _markerYBase[i].NanAllowed = true;
                _markerYBase[i].DefaultValue = double.NaN;
                _markerYBase[i].Value = _markerYBase[i].DefaultValue;
            }

            // Z VALUES
            _markerZ = new TimeFreqParameterArray();
            // Z is stored in time units and is only queried over SCPI. Setting a Z position goes
            // through the UI Z index array instead.
            _markerZ.Size = MAX_MARKER;
            _markerZ.Key = GpsaParamCatalog.keyMarkerZ;
            _markerZ.SaveRecallType = SaveRecallType.None;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerZ[i].MinValue = double.NegativeInfinity;
                _markerZ[i].MaxValue = double.PositiveInfinity;
                _markerZ[i].NanAllowed = true;
                _markerZ[i].DefaultValue = double.NaN;
                _markerZ[i].Value = _markerZ[i].DefaultValue;
                _markerZ[i].AllowReentrantCalls = true;
                _markerZ[i].InternalUnit = TimeFrequencyUnit.Time;
                _markerZ[i].Key = "Marker " + (i + 1) + " Z";
                _markerZ[i].DisplayName = "Marker " + (i + 1);
                _markerZ[i].FormatString = "{0:A15}s";
                _markerZ[i].TimeAccuracy = AccuracyFactory.Relative( 10 );
            }

            // Annotation copy of Z with the same per-marker keys, units and accuracy, and not
            // saved.
            _markerZAnnot = new TimeFreqParameterArray();
            _markerZAnnot.Size = MAX_MARKER;
            _markerZAnnot.Key = GpsaParamCatalog.KeyMarkerZAnnot;
            _markerZAnnot.SaveRecallType = SaveRecallType.None;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerZAnnot[i].MinValue = double.NegativeInfinity;
                _markerZAnnot[i].MaxValue = double.PositiveInfinity;
                _markerZAnnot[i].NanAllowed = true;
                _markerZAnnot[i].DefaultValue = double.NaN;
                _markerZAnnot[i].Value = _markerZAnnot[i].DefaultValue;
                _markerZAnnot[i].InternalUnit = TimeFrequencyUnit.Time;
                _markerZAnnot[i].Key = "Marker " + (i + 1) + " Z";
                _markerZAnnot[i].DisplayName = "Marker " + (i + 1);
                _markerZAnnot[i].FormatString = "{0:A15}s";
                _markerZAnnot[i].TimeAccuracy = AccuracyFactory.Relative( 10 );
            }

            // The Z base, like the X base, disallows reentrant calls and starts at NaN.
            _markerZBase = new DoubleParameterArray();
            _markerZBase.Size = MAX_MARKER;
            _markerZBase.Key = GpsaParamCatalog.keyMarkerZBase;
            _markerZBase.SaveRecallType = SaveRecallType.None;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerZBase[i].AllowReentrantCalls = false;
                _markerZBase[i].MinValue = double.NegativeInfinity;
                _markerZBase[i].MaxValue = double.PositiveInfinity;
                _markerZBase[i].NanAllowed = true;
                _markerZBase[i].DefaultValue = double.NaN;
                _markerZBase[i].Value = _markerZBase[i].DefaultValue;
            }

            // Another unboxing cast from the platform table. It becomes the inclusive upper bound
            // of all three Z index arrays, whose lower bound is 0.
            int arrayMaxStorage = (int) _platform[PlatformProps.keyArrayMaxStorage];
            int arrayMaxStorageStart = 0;

            // Z position and slot number both range over 0 to arrayMaxStorage and start at 0.
            // Neither gets an SCPI header or a provider; only the UI copy below is commanded.
            _markerZPos = new IntParameterArray();
            _markerZPos.Size = MAX_MARKER;
            _markerZPos.Key = GpsaParamCatalog.keyMarkerZPos;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerZPos[i].DefaultValue = 0;
                _markerZPos[i].Value = _markerZPos[i].DefaultValue;
                _markerZPos[i].MaxValue = arrayMaxStorage;
                _markerZPos[i].MinValue = arrayMaxStorageStart;
            }
            _markerZSlotNumber = new IntParameterArray();
            _markerZSlotNumber.Size = MAX_MARKER;
            _markerZSlotNumber.Key = GpsaParamCatalog.keyMarkerZSlotNumber;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerZSlotNumber[i].DefaultValue = 0;
                _markerZSlotNumber[i].Value = _markerZSlotNumber[i].DefaultValue;
                _markerZSlotNumber[i].MaxValue = arrayMaxStorage;
                _markerZSlotNumber[i].MinValue = arrayMaxStorageStart;
            }

            // The UI Z position is the one bound to the Z:POSition command and query. It is also
            // the only Z index stepped by keys and knob: one unit per step, 160 ticks per
            // revolution.
            _markerZPosUI = new IntParameterArray();
            _markerZPosUI.Size = MAX_MARKER;
            _markerZPosUI.Key = GpsaParamCatalog.keyMarkerZPosUI;
            for (int i = 0; i < MAX_MARKER; i++)
            {
                _markerZPosUI[i].DefaultValue = 0;
                _markerZPosUI[i].Value = _markerZPosUI[i].DefaultValue;
                _markerZPosUI[i].MaxValue = arrayMaxStorage;
                _markerZPosUI[i].MinValue = arrayMaxStorageStart;
                _markerZPosUI[i].StepProvider = new LinearSequenceProvider(1);
                _markerZPosUI[i].RpgProvider = new LinearSequenceProvider(1);
                _markerZPosUI[i].RpgTicksPerRevolution = 160;
            }

            // Uses a literal key and gets no SCPI header in ConnectScpi.
            _markerCoupledToTrace = new BooleanParameterArray();
            _markerCoupledToTrace.Size = MAX_MARKER;
            _markerCoupledToTrace.Key = "MarkerCoupledOnTrace";
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerCoupledToTrace[i].DefaultValue = false;
                _markerCoupledToTrace[i].Value = _markerCoupledToTrace[i].DefaultValue;
            }

            // Point-based X position, stepped by 1, with a NaN default and not saved. It is bound
            // to X:POSition with a CENTer alias.
            _markerPoint = new DoubleParameterArray();
            _markerPoint.Size = MAX_MARKER;
            _markerPoint.Key = GpsaParamCatalog.keyMarkerXPoint;
            _markerPoint.SaveRecallType = SaveRecallType.None;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerPoint[i].MinValue = double.NegativeInfinity;
                _markerPoint[i].MaxValue = double.PositiveInfinity;
                _markerPoint[i].NanAllowed = true;
                _markerPoint[i].AllowReentrantCalls = true;
                _markerPoint[i].DefaultValue = double.NaN;
                _markerPoint[i].Value = _markerPoint[i].DefaultValue;
                _markerPoint[i].StepProvider = new LinearSequenceProvider( 1 );
            }

            _markerPointBase = new DoubleParameterArray();
            _markerPointBase.Size = MAX_MARKER;
            _markerPointBase.Key = GpsaParamCatalog.keyMarkerXPointBase;
            _markerPointBase.SaveRecallType = SaveRecallType.None;
            for ( int i = 0; i < MAX_MARKER; i++ )
            {
                _markerPointBase[i].MinValue = double.NegativeInfinity;
                _markerPointBase[i].MaxValue = double.PositiveInfinity;
                _markerPointBase[i].NanAllowed = true;
                _markerPointBase[i].DefaultValue = double.NaN;
                _markerPointBase[i].Value = _markerPointBase[i].DefaultValue;
            }

            // Every marker's readout defaults to Count. Together with the auto flag, the X step
            // provider uses this to decide whether to step by the center frequency step.
            _markerReadOut = new EnumParameterArray<MarkerReadOutType>( new EnumMemberInfoHashtable
            {
                EnumUtils.CreateEnumMemberInfo( MarkerReadOutType.Count, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerReadOutType.Frequency, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerReadOutType.Noise, true ),
                EnumUtils.CreateEnumMemberInfo( MarkerReadOutType.Period, true ),
            }, true );
            _markerReadOut.Size = MAX_MARKER;
            _markerReadOut.Key = GpsaParamCatalog.keyMarkerXReadOut;
            for ( int i = 0; i < _markerReadOut.Size; i++ )
            {
                _markerReadOut[i].DefaultValue = MarkerReadOutType.Count;
            }

            // The X step provider fetches this auto readout flag by the same literal key, so the
            // two strings must stay identical.
            _markerReadAuto = new BooleanParameterArray();
            _markerReadAuto.Size = MAX_MARKER;
            _markerReadAuto.Key = "MarkerXAuto";
            for ( int i = 0; i < _markerReadAuto.Size; i++ )
            {
                _markerReadAuto[i].DefaultValue = true;
            }

            // Immediate actions carry no value. ConnectScpi publishes both in the data dictionary
            // under string names and binds them to command-only headers.
            _allOff = new ImmediateAction();

            _zeroDelta = new ImmediateAction();

            _coupledState = new BooleanParameter();
            _coupledState.Key = GpsaParamCatalog.keyMarkerCoupledState;
            _coupledState.DefaultValue = false;
            _coupledState.Value = false;

            // The fixed marker position type defaults to Left and is reachable through
            // DIAGnostic:MARK:POS.
            _fixedMarkerPos = new FixedPositionEnumParam();
            _fixedMarkerPos.Key = "FixedMarkerPositionType";
            _fixedMarkerPos.DefaultValue = FixedPosType.Left;
            _fixedMarkerPos.Value = _fixedMarkerPos.DefaultValue;

            _markerLines = new BooleanParameterArray();
            _markerLines.Size = MAX_MARKER;
            _markerLines.Key = GpsaParamCatalog.keyMarkerLines;
            for ( int i = 0; i < _markerLines.Size; i++ )
            {
                _markerLines[i].DefaultValue = false;
                _markerLines[i].Value = false;
            }


            _markerCountState = new BooleanParameterArray();
            _markerCountState.Size = MAX_MARKER;
            _markerCountState.Key = GpsaParamCatalog.keyMarkerCountState;
            // The disabled message is fetched once, and the same string is given to every marker's
            // count state.
            var disFCountMarker = ApplicationResourceHelper.GetMessage( CommonResources.CountMarkerDisabled );
            for ( int i = 0; i < _markerCountState.Size; i++ )
            {
                _markerCountState[ i ].DefaultValue = false;
                _markerCountState[ i ].Value = false;
                _markerCountState[ i ].DisabledErrorMessage = disFCountMarker;
            }

            _markerCountMinFreq = new FrequencyParameter();
            _markerCountMinFreq.Key = "MarkerCountMinFreq";
            // Count frequency limits: the minimum is set to 1 and the maximum is looked up from
            // the platform through the state. Neither is saved or given an SCPI header.
            _markerCountMinFreq.Value = 1;
            _markerCountMinFreq.SaveRecallType = SaveRecallType.None;

            _markerCountMaxFreq = new FrequencyParameter();
            _markerCountMaxFreq.Key = "MarkerCountMaxFreq";
            _markerCountMaxFreq.Value = InputFreqSetParameter.LookupPlatformMaxFrequency( state );
            _markerCountMaxFreq.SaveRecallType = SaveRecallType.None;

            // Count results start as NaN with six-digit fixed accuracy and are exposed only as a
            // query on FCOunt:X.
            _markerCountResults = new FrequencyParameterArray();
            _markerCountResults.Size = MAX_MARKER;
            _markerCountResults.Key = "MarkerCountResults";
            for ( int i = 0; i < _markerCountResults.Size; i++ )
            {
                _markerCountResults[i].MaxValue = Double.PositiveInfinity;
                _markerCountResults[i].MinValue = Double.NegativeInfinity;
                _markerCountResults[i].NanAllowed = true;
                _markerCountResults[i].Accuracy = AccuracyFactory.Fixed( 6 );
                _markerCountResults[i].Precision = new Precision( 14, 6 );
                _markerCountResults[i].DefaultValue = Double.NaN;
                _markerCountResults[i].FormatString =  "{0:A12}Hz" ;             
            }

            _markerCountGateTime = new TimeParameterArray();
            _markerCountGateTime.Key = "Marker Count Gate Time";
            _markerCountGateTime.Size = MAX_MARKER;
            for ( int i = 0; i < _markerCountGateTime.Size; i++ )
            {
                // Gate time ranges from 1 microsecond to 0.5 s with a 0.1 s default. Keys step
                // through a logarithmic sequence, while the knob uses a digit step provider at 48
                // ticks per revolution.
                _markerCountGateTime[ i ].MinValue = 0.000001;
                _markerCountGateTime[ i ].MaxValue = 0.5;
                _markerCountGateTime[ i ].FormatString = "{0:A4}s";
                _markerCountGateTime[ i ].DefaultValue = 0.1;
                _markerCountGateTime[ i ].Accuracy = AccuracyFactory.Fixed( 7 );// read only
                _markerCountGateTime[ i ].DisplayName = BriroDor.Application.ResourceCatalog.EnumDisplayNames.GpsaGateTime;
                _markerCountGateTime[ i ].StepProvider = new LegacyLogarithmicSequenceProvider( LegacyLogarithmicSequenceProvider<double>.Keysight6 );
                _markerCountGateTime[ i ].RpgTicksPerRevolution = 48;

                _markerCountGateTime[ i ].RpgProvider = new DigitStepProvider( 2 );
            } 

            _markerCountGateTimeAuto = new BooleanParameterArray();
            _markerCountGateTimeAuto.Size = MAX_MARKER;
                _markerCountGateTimeAuto.Key = "MarkerCountGateTimeAuto";
            for ( int i = 0; i < _markerCountGateTimeAuto.Size; i++ )
            {
                // Gate time and resolution each have an auto flag defaulting to true, bound to the
                // matching :AUTO headers.
                _markerCountGateTimeAuto[i].DefaultValue = true;
            }

            _markerCountResolution = new FrequencyParameterArray();
            _markerCountResolution.Key = "MarkerCountResolution";
            _markerCountResolution.Size = MAX_MARKER;
            for ( int i = 0; i < _markerCountResolution.Size; i++ )
            {
                // Resolution ranges from 1 to 1,000,000 with default 1 and is stepped linearly by
                // 1.
                _markerCountResolution[i].MinValue = 1;
                _markerCountResolution[i].MaxValue = 1000000;
                _markerCountResolution[i].FormatString = "{0:A4}Hz";
                _markerCountResolution[i].DefaultValue = 1;
                _markerCountResolution[i].StepProvider = new LinearSequenceProvider(1);
            }

            _markerCountResolutionAuto = new BooleanParameterArray();
            _markerCountResolutionAuto.Key = "MarkerCountResolutionAuto";
            _markerCountResolutionAuto.Size = MAX_MARKER;
            for ( int i = 0; i < _markerCountResolutionAuto.Size; i++ )
            {
                _markerCountResolutionAuto[i].DefaultValue = true;
            }

            _markerTableState = new BooleanParameter();
            _markerTableState.Key = GpsaParamCatalog.keyMarkerTableState;
            _markerTableState.DefaultValue = false;
            _markerTableState.Value = false;
            // Its disabled message comes from the data-record resource rather than the
            // count-marker one used above.
            _markerTableState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DataRecordDisabled);

            // The table result flag has a literal key, defaults to false and gets no SCPI header.
            _markerTableResult = new BooleanParameter();
            _markerTableResult.Key = "MarkerTableResult";
            _markerTableResult.DefaultValue = false;
            _markerTableResult.Value = false;

            // Each entry pairs a mode with a name, a display-name callback, an SCPI mnemonic and a
            // distinct integer from 0 to 5. The mnemonic is written in SCPI long form with the
            // short form in capitals. Normal is presented as Position and answers to POSition.
            var bwccModeTable = new EnumMemberInfoHashtable
            {
                new EnumMemberInfo( MarkerBWCCMode.Delta, "Delta", value => EnumDisplayNames.MarkerDelta, "DELTa",
                    1, true, true ),
                new EnumMemberInfo( MarkerBWCCMode.Fixed, "Fixed", value => EnumDisplayNames.MarkerFixed, "FIXed",
                    2, true, true ),
                new EnumMemberInfo( MarkerBWCCMode.Normal, "Position", value => EnumDisplayNames.CommonNormal,
                    "POSition", 0, true, true ),
                new EnumMemberInfo( MarkerBWCCMode.Off, "Off", value => EnumDisplayNames.CommonOff, "OFF",
                    3, true, true ),
                new EnumMemberInfo( MarkerBWCCMode.Span, "Span", value => EnumDisplayNames.CommonSpan, "SPAN",
                    4, true, true ),
                new EnumMemberInfo( MarkerBWCCMode.Band, "Band", value => EnumDisplayNames.MarkerBand, "BAND",
                    5, true, true ),
            };

            // This array, not _markerModes, is what the :MODE header serves. Every marker starts
            // Off, and reentrant calls are allowed.
            _bwccMode = new EnumParameterArray<MarkerBWCCMode>( bwccModeTable, true );
            _bwccMode.Size = MAX_MARKER;
            _bwccMode.Key = GpsaParamCatalog.keyMarkerBWCCMode;
            for ( int i = 0; i < _bwccMode.Size; i++ )
            {
                _bwccMode[ i ].DefaultValue = MarkerBWCCMode.Off;
                _bwccMode[ i ].Value = MarkerBWCCMode.Off;
                _bwccMode[ i ].AllowReentrantCalls = true;
            }


            // Span default, minimum and maximum come from the platform table as boxed doubles and
            // apply identically to every trace.
            var spanDefault = (double) _platform[PlatformProps.keySpanDefault];
            _traceSpan = new DoubleParameterArray();
            // Sized by trace count, not marker count. A span of zero or below makes the X step
            // provider step by sweep time, while CalcVal switches to sweep time only when the span
            // is exactly zero.
            _traceSpan.Size = MAX_TRACE;
            _traceSpan.Key = GpsaParamCatalog.keyTraceSpan;

            var spanMin = (double)_platform[PlatformProps.keySpanMin];
            var spanMax = (double)_platform[PlatformProps.keySpanMax];
           
            for (int i=0; i < _traceSpan.Size; i++)
            {
                _traceSpan[i].DefaultValue = spanDefault;
                _traceSpan[i].MinValue = spanMin;
                _traceSpan[i].MaxValue = spanMax;
                _traceSpan[i].Value = spanDefault;
               
            }

            // Per-trace sweep time gets only a default and a value from the platform, with no
            // range set. The X step provider reads it from here, while CalcVal gets sweep time
            // from the data injector instead.
            _traceSweepTime = new DoubleParameterArray();
            _traceSweepTime.Size = MAX_TRACE;
            _traceSweepTime.Key = GpsaParamCatalog.keyTraceSweepTime;
            var sweepTimeDefault = (double)_platform[PlatformProps.keySweepTimeDefault];
            for (int i=0; i < _traceSweepTime.Size; i++)
            {
                _traceSweepTime[i].DefaultValue = sweepTimeDefault;
                _traceSweepTime[i].Value = sweepTimeDefault;
               
            }

            // The selection-enabled flag starts true and the selected-marker-to-normal flag starts
            // false. Neither gets an SCPI header.
            _selectEnabled = new BooleanParameter();
            _selectEnabled.Key = GpsaParamCatalog.keySelectMarkerEnableState;
            _selectEnabled.DefaultValue = true;
            _selectEnabled.Value = true;

            _selectedMarkerToNormal = new BooleanParameter();
            _selectedMarkerToNormal.Key = GpsaParamCatalog.keySelectMarkerToNormal;
            _selectedMarkerToNormal.DefaultValue = false;
            _selectedMarkerToNormal.Value = false;
           


            // Called last because it reads the fields set above, starting with
            // _markerTraceNum.Size. Calling it any earlier would bind fields that are still null.
            ConnectScpi( allScpi );
        }
        #endregion

        #region Connect scpi for factory interface
        //*************
        //   SCPI
        //*************
        private void ConnectScpi( bool allScpi )
        {
            // Local alias of the inherited extender. Array parameters are bound with the
            // marker-count index header, and group-wide ones with an empty <> or a DIAGnostic
            // header. Most parameters get both a command and a query.
            ScpiExtender scpiExt = _scpiExtender;

            int markerSize = _markerTraceNum.Size;
            string headerPath = "CALCulate:MARKer";
            // With 12 markers, indexHeader is "<12>", so the X header becomes
            // CALCulate:MARKer<12>:X. The count comes from _markerTraceNum, which was sized with
            // the marker count.
            string indexHeader = "<" + markerSize + ">";

            // X COMMANDS
            string fullHeader = headerPath + indexHeader + ":X";

            scpiExt.SetArrayScpiCommand( _markerX, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerX, fullHeader );
            // CENTer alias exists for X
            scpiExt.SetArrayScpiAlias( _markerX, fullHeader + ":CENTer", true, true );

            // X POINTS
            fullHeader = headerPath + indexHeader + ":X:POSition";

            scpiExt.SetArrayScpiCommand( _markerPoint, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerPoint, fullHeader );
            // X:POSition gets a CENTer alias too, with the same two flags as the X alias.
            scpiExt.SetArrayScpiAlias( _markerPoint, fullHeader + ":CENTer", true, true );

            // X READOUT
            fullHeader = headerPath + indexHeader + ":X:READout";

            scpiExt.SetArrayScpiCommand( _markerReadOut, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerReadOut, fullHeader );

            // Z COMMANDS - QUERY ONLY SETTINGS
            fullHeader = headerPath + indexHeader + ":Z";

            // Z itself has only a query. The command on Z:POSition writes the UI Z index array.
            scpiExt.SetArrayScpiQuery( _markerZ, fullHeader );
            fullHeader = headerPath + indexHeader + ":Z:POSition";
            scpiExt.SetArrayScpiCommand( _markerZPosUI, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerZPosUI, fullHeader );

            // MODE
            fullHeader = headerPath + indexHeader + ":MODE";

            // The band-mode array serves this header, so values here use the mnemonics from its
            // table, such as POSition or OFF.
            scpiExt.SetArrayScpiCommand( _bwccMode, fullHeader );
            scpiExt.SetArrayScpiQuery( _bwccMode, fullHeader );

            // MARKER REFERENCES - for delta mode that references another marker
            fullHeader = headerPath + indexHeader + ":REFerence";

            // REFerence reads and writes the per-marker reference numbers. The entry quantizer set
            // in the constructor governs which numbers each marker may take.
            scpiExt.SetArrayScpiCommand( _refMarker, fullHeader );
            scpiExt.SetArrayScpiQuery( _refMarker, fullHeader );

            // TRACE NUMBER
            fullHeader = headerPath + indexHeader + ":TRACe";

            // TRACe sets the 1-based trace number that the X providers and CalcVal use to pick
            // span, sweep points and sweep time.
            scpiExt.SetArrayScpiCommand( _markerTraceNum, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerTraceNum, fullHeader );

            // TRACE AUTO
            fullHeader = headerPath + indexHeader + ":TRACe:AUTO";
            scpiExt.SetArrayScpiCommand( _markerTraceAuto, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerTraceAuto, fullHeader );

            // Y Container
            fullHeader = headerPath + indexHeader + ":Y";
            // Y is bound to the switchable containers. For marker 1, this header reaches whichever
            // of absolute, relative or percent Y is active.
            scpiExt.SetArrayScpiCommand( _yContainer, fullHeader );
            scpiExt.SetArrayScpiQuery( _yContainer, fullHeader );

            // Y TYPE
            fullHeader = "DIAGnostic:MARK:YTYPE";
            // The Y type has only a DIAGnostic header, with no marker index.
            scpiExt.SetScpiCommand( _yType, fullHeader );
            scpiExt.SetScpiQuery( _yType, fullHeader );

            // MARKER STATE
            fullHeader = headerPath + indexHeader + ":STATe";

            scpiExt.SetArrayScpiCommand( _markerStates, fullHeader);
            scpiExt.SetArrayScpiQuery( _markerStates, fullHeader );

            // X READOUT AUTOMATIC
            fullHeader = headerPath + indexHeader + ":X:READout:AUTO";
            scpiExt.SetArrayScpiCommand( _markerReadAuto, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerReadAuto, fullHeader );

            // ALL OFF
            fullHeader = headerPath + "<>:AOFF";
            // The all-off action is published in the data dictionary under a string name. It is
            // bound to AOFF under the empty index header, so that header carries no marker number.
            DataDictionary.Add( "AllOffAction", _allOff );
            scpiExt.SetImmediateActionCommand( _allOff, fullHeader );

            // Zero Delta ACTION
            DataDictionary.Add( "ZeroDeltaAction", _zeroDelta );
            // Zero delta is reachable only through a DIAGnostic header.
            scpiExt.SetImmediateActionCommand( _zeroDelta, "DIAGnostic:ZDELta" );

            // COUPLED STATE
            fullHeader = headerPath + "<>:COUPle[:STATe]";
            // Square brackets mark an optional SCPI node, so COUPle and COUPle:STATe both address
            // the coupled state.
            scpiExt.SetScpiCommand( _coupledState, fullHeader );
            scpiExt.SetScpiQuery( _coupledState, fullHeader );

            // TABLE STATE
            fullHeader = headerPath + "<>:TABLe[:STATe]";
            scpiExt.SetScpiCommand( _markerTableState, fullHeader );
            scpiExt.SetScpiQuery( _markerTableState, fullHeader );

            // Marker Lines
            fullHeader = headerPath + indexHeader + ":LINes[:STATe]";
            scpiExt.SetArrayScpiCommand( _markerLines, fullHeader );
            scpiExt.SetArrayScpiQuery( _markerLines, fullHeader );

            // Frequency Counter stuff - they all relate to one another...
            if ( allScpi )
            {
                // Marker Count STATE
                fullHeader = headerPath + indexHeader + ":FCOunt[:STATe]";
                // The counter parameters are always created in the constructor, but they get SCPI
                // headers only when allScpi is true.
                scpiExt.SetArrayScpiCommand( _markerCountState, fullHeader );
                scpiExt.SetArrayScpiQuery( _markerCountState, fullHeader );

                // Marker Count
                fullHeader = headerPath + indexHeader + ":FCOunt:X";

                // Count results are query-only.
                scpiExt.SetArrayScpiQuery( _markerCountResults, fullHeader );

                // Marker Count Gate Time
                fullHeader = headerPath + indexHeader + ":FCOunt:GATetime";
                scpiExt.SetArrayScpiCommand( _markerCountGateTime, fullHeader );
                scpiExt.SetArrayScpiQuery( _markerCountGateTime, fullHeader );

                // Marker Count Gate Time Auto
                fullHeader = headerPath + indexHeader + ":FCOunt:GATetime:AUTO";
                scpiExt.SetArrayScpiCommand( _markerCountGateTimeAuto, fullHeader );
                scpiExt.SetArrayScpiQuery( _markerCountGateTimeAuto, fullHeader );

                // Marker Count Resolution
                fullHeader = headerPath + indexHeader + ":FCOunt:RESolution";
                scpiExt.SetArrayScpiCommand( _markerCountResolution, fullHeader );
                scpiExt.SetArrayScpiQuery( _markerCountResolution, fullHeader );

                // Marker Count Resolution Auto
                fullHeader = headerPath + indexHeader + ":FCOunt:RESolution:AUTO";
                scpiExt.SetArrayScpiCommand( _markerCountResolutionAuto, fullHeader );
                scpiExt.SetArrayScpiQuery( _markerCountResolutionAuto, fullHeader );
            }

            // SELECTED MARKER
            fullHeader = "DIAGnostic:MARK";
            // The selected marker number is 1-based and set through DIAGnostic:MARK. The Y type
            // and fixed-position headers extend this same path.
            scpiExt.SetScpiCommand( _selectMarker, fullHeader );
            scpiExt.SetScpiQuery( _selectMarker, fullHeader );
            
            // Fixed Marker position
            fullHeader = "DIAGnostic:MARK:POS";
            scpiExt.SetScpiCommand( _fixedMarkerPos, fullHeader );
            scpiExt.SetScpiQuery( _fixedMarkerPos, fullHeader );
        }
        #endregion

        #region Private members

        private IntParameter _selectMarker;
        private BooleanParameter _selectedMarkerIsTime;

        private EnumParameterArray<MarkerMode> _markerModes;
        private TimeFreqParameterArray _markerX;
        private TimeFreqParameterArray _markerXAnnot;
        private DoubleParameterArray _markerXBase;
        private TimeFreqParameterArray _markerZ;
        private TimeFreqParameterArray _markerZAnnot;
        private DoubleParameterArray _markerZBase;
        private IntParameterArray _markerZPos;
        private IntParameterArray _markerZSlotNumber;
        private IntParameterArray _markerZPosUI;
        /// <summary>
        /// For each marker, the 1-based number of the marker it references; defaults wrap to the
        /// next marker.
        /// </summary>
        private IntParameterArray _refMarker;

        private IntParameterArray _markerTraceNum;
        private BooleanParameterArray _markerTraceAuto;

        private MarkerYParameterArray _markerY;
        private RelativeAmplitudeParameter _yRelative;
        private DoubleParameter _yPercent;
        /// <summary>
        /// Per-marker Y containers; only element 0 holds more than one parameter.
        /// </summary>
        private SwitchableParameterArray _yContainer;
        private IntParameter _yType;

        private MarkerYParameterArray _markerTableY;
        private DoubleParameterArray _ySymbol;
        private DoubleParameterArray _markerYBase;
        
        private BooleanParameterArray _markerStates;
        private DoubleParameterArray _markerPoint;
        private DoubleParameterArray _markerPointBase;
        private EnumParameterArray<MarkerReadOutType> _markerReadOut;
        private BooleanParameterArray _markerReadAuto;
        private ImmediateAction _allOff;
        private ImmediateAction _zeroDelta;
        private BooleanParameter _coupledState;

        private FixedPositionEnumParam _fixedMarkerPos;
        private FrequencyParameter _markerCountMinFreq;
		private FrequencyParameter _markerCountMaxFreq;
		private BooleanParameterArray _markerCountState;
		private FrequencyParameterArray _markerCountResults;
		private TimeParameterArray _markerCountGateTime;
		private BooleanParameterArray _markerCountGateTimeAuto;
		private FrequencyParameterArray _markerCountResolution;
		private BooleanParameterArray _markerCountResolutionAuto;

        /// <summary>
        /// Per-trace arrays, indexed by trace number minus one.
        /// </summary>
        private DoubleParameterArray _traceSpan;
        private DoubleParameterArray _traceSweepTime;

        private EnumParameterArray<MarkerBWCCMode> _bwccMode;
        private BooleanParameterArray _markerLines;
        private BooleanParameter _markerTableState;
        private BooleanParameter _markerTableResult;
        private BooleanParameterArray _markerCoupledToTrace;

        /// <summary>
        /// Platform table read during construction for storage size, span and sweep-time values.
        /// </summary>
        private Hashtable _platform;
        /// <summary>
        /// Shared state dictionary. The display Y array is added to it directly, and the Y unit and
        /// impedance are read from it.
        /// </summary>
        private IDataDictionary _state;

        private BooleanParameter _selectEnabled;
        private BooleanParameter _selectedMarkerToNormal;
        #endregion

        #region - MarkerX Provider + Helper methods -
        /// <summary>
        /// Key-press stepping for marker X. It moves the marker's X base by a tenth of the trace
        /// span, by the center frequency step, or by a tenth of the sweep time, and reports the X
        /// value that results.
        /// </summary>
        public class MarkerXStepProvider : INumericStepProvider<double>
        {
            public MarkerXStepProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Checks whether the marker may move and skips markers with a NaN X that are not
            /// Fixed. It then picks a step size from the trace and readout settings, adds one step
            /// in the direction of stepCount's sign to the X base, and returns X read back.
            /// Example: a 1 MHz span with Frequency readout and auto off gives a 100 kHz step, and
            /// stepCount 3 still moves only 100 kHz.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                // Returns the current value unchanged when IsXChangeAllowed rejects the marker,
                // leaving the base as it is.
                if (!MarkerXStep.IsXChangeAllowed(m_markerIndex, m_parms))
                    return curVal;

                var markerMode = (IEnumParameterArray)m_parms[GpsaParamCatalog.keyMarkerMode];
                // A NaN X is left as NaN, except for a Fixed marker, which is allowed to step
                // without a position.
                if (double.IsNaN(curVal) && ((MarkerMode)markerMode[m_markerIndex].Value) != MarkerMode.Fixed)
                    return curVal;

                double stepValue;
                var markerTraceNum = (IIntParameterArray)m_parms["MarkerTraceNum"];
                // Trace numbers are 1-based, so trace 1 reads index 0 of the span and sweep-time
                // arrays.
                var sweepTimeTraceNum = markerTraceNum[m_markerIndex].Value - 1;

                double traceSpan = ((IDoubleParameterArray)m_parms[GpsaParamCatalog.keyTraceSpan])[sweepTimeTraceNum].Value;
                double traceSweepTime = ((IDoubleParameterArray)m_parms[GpsaParamCatalog.keyTraceSweepTime])[sweepTimeTraceNum].Value;

                var markerXReadOut = (IEnumParameterArray)m_parms[GpsaParamCatalog.keyMarkerXReadOut];
                var readOutValue = (MarkerReadOutType)markerXReadOut[m_markerIndex].Value;
                var markerReadAuto = (IBooleanParameterArray)m_parms["MarkerXAuto"];
                var ctrFreqStepState = (IBooleanParameter)m_parms["Center Frequency Step State"];

                if ( traceSpan > 0 ) 
                {
                    // The center frequency step is used only when the readout is Count or the auto
                    // readout flag is on, and the center frequency step state is also false.
                    // Otherwise a tenth of the span is used.
                    if ( ( readOutValue == MarkerReadOutType.Count || markerReadAuto[ m_markerIndex ].Value ) && !ctrFreqStepState.Value )
                    {
                        stepValue = ((IFrequencyParameter)m_parms["Center Frequency Step"]).Value;
                    }
                    else
                    {
                        stepValue = 0.1 * traceSpan;
                    }
                }
                else
                {
                    // A span of zero or less steps by a tenth of the sweep time; for example, 0.02
                    // s gives 0.002 s per key press.
                    stepValue = 0.1 * traceSweepTime;
                }

                // Only the sign of stepCount matters, so each call moves by exactly one step
                // whatever the count's magnitude.
                var intStep = stepCount > 0 ? 1 : -1;
                var markerXBaseArray = (IDoubleParameterArray)m_parms[GpsaParamCatalog.keyMarkerXBase];
                // The compound assignment reads the base and writes it back, so a NaN base stays
                // NaN after the addition.
                markerXBaseArray[ m_markerIndex ].Value += intStep * stepValue;

                // The result of the above set is CalcMarkerX here
                var markerX = (IDoubleParameterArray)m_parms[GpsaParamCatalog.keyMarkerX];
                // The returned value is X after the base change, not curVal plus the step.
                return markerX[m_markerIndex].Value;
            }

            private int m_markerIndex;
            private IDataDictionary m_parms;
        }

        /// <summary>
        /// Knob stepping for marker X: it moves the X base by one sweep-point spacing per tick and
        /// returns the resulting X value.
        /// </summary>
        public class MarkerXRpgProvider : INumericStepProvider<double>
        {
            public MarkerXRpgProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Unlike the key-press provider, this one scales by the tick count. With a 1 MHz span
            /// and 1001 sweep points, CalcVal gives 1000 Hz, so 5 ticks add 5000 Hz to the base.
            /// With a zero span and a 0.01 s sweep time, 5 ticks add 5 × 10 µs.
            /// </summary>
            public double GetNextValue(double curVal, int rpgTicks)
            {
                var markerXBaseArray = (IDoubleParameterArray)m_parms[GpsaParamCatalog.keyMarkerXBase];
                double markerXBase = markerXBaseArray[ m_markerIndex ].Value;
                // A NaN base or a rejected marker returns curVal and writes nothing.
                if ( double.IsNaN( markerXBase ) || !MarkerXStep.IsXChangeAllowed(m_markerIndex, m_parms) ) {
                    return curVal;
                }

                double dX = MarkerXStep.CalcVal(m_markerIndex, m_parms);
                double newVal = markerXBase + dX * rpgTicks;
                // Magnitudes below 1e-15 are forced to exactly 0. This clears floating-point
                // residue, such as 1e-19 left after ticking back to the start of a time axis.
                if ( Math.Abs( newVal ) < 1e-15 )
                    markerXBaseArray[ m_markerIndex ].Value = 0;
                else
                    markerXBaseArray[ m_markerIndex ].Value = newVal;

                // the result of the above set is CalcMarkerX

                var markerX = (IDoubleParameterArray)m_parms[GpsaParamCatalog.keyMarkerX];
                return markerX[m_markerIndex].Value;
            }

            private int m_markerIndex;
            private IDataDictionary m_parms;
        }

        public class MarkerXStep
        {
            /// <summary>
            /// Returns the spacing between adjacent sweep points of the marker's trace: the span
            /// divided by the number of gaps, or the sweep time divided by the number of gaps when
            /// the span is exactly 0. Point count and sweep time come from the data injector in the
            /// state; the span comes from the trace span array.
            /// </summary>
            public static double CalcVal( int markerIndex, IDataDictionary param )
            {
                var inject = param.SafeGet<GpsaDataInjector>( GpsaParamCatalog.keyGpsaDataInjector );
                var markerTraceNum = (IIntParameterArray)param["MarkerTraceNum"];
                int sweepTimeTraceNum = markerTraceNum[markerIndex].Value - 1;

                var sweepPoints = inject.GetSweepPoints( param, sweepTimeTraceNum );
                int pointCount = sweepPoints.Value;
                double span = ((IDoubleParameterArray)param[GpsaParamCatalog.keyTraceSpan])[sweepTimeTraceNum].Value;
                var sweepTime = inject.GetSweepTime( param, sweepTimeTraceNum );
                double traceSweepTime = sweepTime.Value;

                // One or zero points leave no gap to divide by, so the spacing is 0 and knob ticks
                // leave the base where it is.
                if ( pointCount <= 1 )
                    return 0;

                if ( span == 0 ) // look at the time sweep time array (so we are in a column marker with span = 0) and return that val
                    return traceSweepTime / ( pointCount - 1 );
                else return span / ( pointCount - 1 );
            }

            /// <summary>
            /// Rejects X changes only when the marker is in Boolean mode and its band function is
            /// something other than None; every other combination is allowed.
            /// </summary>
            public static bool IsXChangeAllowed( int markerIndex, IDataDictionary param )
            {
                var markerMode = (IEnumParameterArray)param[GpsaParamCatalog.keyMarkerMode];
                var markerFunction = (IEnumParameterArray)param[GpsaParamCatalog.keyMarkerFunction];

                // Equals compares the boxed Value with the enum member, so it matches only when
                // the stored object is that same enum type and value.
                if ( markerMode[markerIndex].Value.Equals( MarkerMode.Boolean ) && !markerFunction[ markerIndex ].Value.Equals( BandFunctionMode.None ) )
                    return false;

                return true;
            }
        }
        #endregion

        #region - MarkerY Providers + Helper methods - 
        /// <summary>
        /// Key-press stepping for marker Y. The step size depends only on the Y scale settings,
        /// never on the marker.
        /// </summary>
        public class MarkerYStepProvider : INumericStepProvider<double>
        {
            public MarkerYStepProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
            }

            /// <summary>
            /// Moves one step per call regardless of stepCount's size. In log scale the step is the
            /// scale per division, so 10 dB/div moves -20 to -10 or -30; in any other scale the
            /// step is 1. A NaN Y is returned unchanged.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                // see if we were even initialized (no trace at that pt)
                if ( double.IsNaN( curVal ) )
                    return curVal;

                // if we're in log scale, the y-axis change can't depend on value - only on scale change rate
                double stepVal;
                // The scale type is cast to ScaleTypeEnumParam here but to IEnumParameter in the
                // knob provider, so the object stored under Y Scale Type must satisfy both casts.
                var ctrl = (ScaleTypeEnumParam)m_parms[ "Y Scale Type" ];
                if ( ctrl.Value == ScaleType.Log )
                {
                    var changeRate = (IRelativeAmplitudeParameter)m_parms[ GpsaParamCatalog.keyYScalePerDiv ];
                    stepVal = changeRate.Value;
                }
                else
                {
                    // linear based
                    stepVal = 1;
                }
                if (stepCount < 0)
                    return curVal - stepVal;
                else
                    return curVal + stepVal;
            }

            private IDataDictionary m_parms;
        }

        /// <summary>
        /// Knob stepping for marker Y, scaled by tick count. It also rewrites the marker Y
        /// element's ticks per revolution to match the current scale type.
        /// </summary>
        public class MarkerYRpgProvider : INumericStepProvider<double>
        {
            public MarkerYRpgProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// In log scale each tick moves a hundredth of the scale per division, never less than
            /// 0.01. So 10 dB/div gives 0.1 per tick and 5 ticks add 0.5, while 0.5 dB/div would
            /// give 0.005 and is raised to 0.01. In linear scale each tick moves 0.1.
            /// </summary>
            public double GetNextValue(double curVal, int numTicks)
            {
                // see if we were even initialized (no trace at that pt)
                if ( double.IsNaN( curVal ) )
                    return curVal;

                double retVal;
                var gpsaTable = (IMarkerYParameterArray)m_parms[ GpsaParamCatalog.keyMarkerY ];
                var ctrl = (IEnumParameter)m_parms[ "Y Scale Type" ];
                var rateRef = (IDoubleParameter)m_parms[ GpsaParamCatalog.keyYScalePerDiv ];
                if ( ( ScaleType ) ctrl.Value == ScaleType.Log ) {
                    // Written on every call, so the 160 set in the constructor lasts only until
                    // the first knob turn. The element written is the one at this index in the
                    // array under the marker Y key.
                    gpsaTable[ m_markerIndex ].RpgTicksPerRevolution = 192;
                    var stepUnit = rateRef.Value / 100.0;
                    if ( stepUnit < 0.01 )
                        stepUnit = 0.01;
                    retVal = curVal + numTicks * stepUnit;
                } else {
                    gpsaTable[ m_markerIndex ].RpgTicksPerRevolution = 24; // a complete revolution will increment the value by this number
                    retVal = curVal + numTicks * 0.1;
                }

                return retVal;
            }
            
            private int m_markerIndex;
            private IDataDictionary m_parms;
            /// <summary>
            /// These constants hold the same values as the literals written to
            /// RpgTicksPerRevolution in GetNextValue.
            /// </summary>
            private const int RPG_LIN_RATE = 24;
            private const int RPG_LOG_RATE = 192;
        }
        #endregion

    }
}
