/*
 * Builds the per-marker settings for the rho measurement. These are twelve-slot arrays for X
 * position, X index, on/off state, mode, trace, reference marker, chip position and Y readout,
 * plus single values for coupling, the selected marker and a zero-delta action. The constructor
 * captures the measurement and its SCPI extender, then Initialize creates each parameter in one
 * pass and binds most of them to SCPI paths. Most parameters are also hooked to one handler on the
 * measurement, so edits to any of them arrive through the same callback. Array slot a corresponds
 * to marker a + 1.
 */
using System;
using BriroDor.Application;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Creates the Marker state elements
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Avoid designer-based instantiation
    public class MarkerStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Creates the Marker state elements
        /// </summary>
        /// <param name="theMeas">The parent measurement</param>
        public MarkerStateFactory(RhoWcdmaMeasurement theMeas)
            : base("MarkerStateFactory")
        {
            // Both fields must be assigned before Initialize runs: the change handler is built
            // from _theMeas, and the Y readout query is registered through _scpiExtender.
            _theMeas = theMeas;
            _scpiExtender = theMeas.ScpiExtender;
            Initialize();
        }

        /// <summary>
        /// Initializes the Marker state
        /// </summary>
        private void Initialize()
        {
            // One delegate instance is shared by all subscribing parameters, so marker edits of
            // every kind land in MarkerValueChanged on the measurement. The parameters that never
            // subscribe here still change without notifying it: the any-marker and function flags,
            // absolute X, the fake values and continuous peak search.
            var markerValueChangedShim = new EventHandler(_theMeas.MarkerValueChanged);
            _markerXArray = new DoubleParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 0,
                DisabledErrorMessage = "",
                MaximumValue = 0,
                MinimumValue = 0,
                Key = "MarkerXPosition",
                Size = 12,
                SaveRecallType = 22
            };
            // Each element defaults to NaN and carries the full double range, so a marker that has
            // not been placed reads NaN rather than zero.
            for (int a = 0; a < 12; a++)
            {
                // Element keys come from the shared helper, so the same marker index gets the same
                // element key in the X, absolute X, state, trace, mode and reference arrays.
                _markerXArray[a].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(a);
                _markerXArray[a].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(a);
                _markerXArray[a].NanAllowed = true;
                _markerXArray[a].DefaultValue = double.NaN;
                _markerXArray[a].MinValue = double.MinValue;
                _markerXArray[a].MaxValue = double.MaxValue;
                _markerXArray[a].AllowReentrantCalls = true;
                _markerXArray[a].FormatString = "{0:A5}";
                // Each element gets its own new step and knob providers, so no provider instance
                // is shared between markers.
                _markerXArray[a].StepProvider = new RhoMarkerXStepProvider();
                _markerXArray[a].RpgProvider = new RhoMarkerXRpgProvider();
                _markerXArray[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            SetScpiCommand(_markerXArray, "CALCulate:RHO:MARKer<12>:X", false);
            _markerStateArray = new BooleanParameterArray
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = "",
                SaveRecallType = 22,
                Key = "MarkerState",
                Size = 12
            };
            SetScpiCommand(_markerStateArray, "CALCulate:RHO:MARKer<12>:STATe", false);
            for (int a = 0; a < 12; a++)
            {
                _markerStateArray[a].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(a);
                _markerStateArray[a].DefaultValue = false;
                // Value is set as well as DefaultValue, so each marker's live state is off from
                // construction.
                _markerStateArray[a].Value = false;
                _markerStateArray[a].AllowReentrantCalls = true;
                _markerStateArray[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            // Coupling is a single Boolean rather than a twelve-element array, so one setting
            // covers all markers.
            _markerCoupling = new BooleanParameter
                                  {
                                      AllowReentrantCalls = true,
                                      CustomerVisible = true,
                                      DisabledErrorMessage = "",
                                      DisplayName = "",
                                      FormatProvider = null,
                                      FormattedValue = "Off",
                                      Value = false,
                                      WrapAround = true,
                                      Key = "CoupleMarkers",
                                      DefaultValue = false,
                                      SaveRecallType = 22
                                  };
            // Coupling also goes through the shared handler, so toggling it reaches the
            // measurement the same way a per-marker change does.
            _markerCoupling.ValueChanged += markerValueChangedShim;
            base.SetScpiCommand(_markerCoupling, "CALCulate:RHO:MARKer<>:COUPle[:STATe]");
            // Unlike the X position array, the index array sets no per-element keys or display
            // names. Its elements still default to NaN with an unrestricted range.
            _markerXIndexArray = new DoubleParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 0,
                DisabledErrorMessage = "",
                Key = "MarkerXValue",
                Size = 12,
                SaveRecallType = 22
            };
            for (int a = 0; a < 12; a++)
            {
                _markerXIndexArray[a].NanAllowed = true;
                _markerXIndexArray[a].DefaultValue = double.NaN;
                _markerXIndexArray[a].MinValue = double.MinValue;
                _markerXIndexArray[a].MaxValue = double.MaxValue;
                _markerXIndexArray[a].AllowReentrantCalls = true;
                _markerXIndexArray[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            // The X:POSition path binds to this index array, while the bare X path binds to
            // _markerXArray.
            SetScpiCommand(_markerXIndexArray, "CALCulate:RHO:MARKer<12>:X:POSition", false);
            // _isAnyMarkerOn and _isMarkerFctnOnArray get neither a SCPI binding nor a change
            // handler in this factory.
            _isAnyMarkerOn = new BooleanParameter
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "",
                FormatProvider = null,
                FormattedValue = "Off",
                Value = false,
                WrapAround = true,
                Key = NameStrings.IsAnyMarkerOn,
                DefaultValue = false,
                SaveRecallType = 22
            };
            _isMarkerFctnOnArray = new BooleanParameterArray
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                Key = NameStrings.IsMarkerFctnOn,
                Size = 12,
                DefaultValue = false,
                SaveRecallType = 22
            };
            // Absolute X follows the X array's key scheme, NaN default and range, but has no
            // handler and no SCPI command here.
            _markerAbsXArray = new RelativeAmplitudeParameterArray
            {
                CustomerVisible = true,
                DefaultValue = 0,
                DisabledErrorMessage = "",
                Key = NameStrings.MarkerAbsXPosition,
                Size = 12,
                SaveRecallType = 22
            };
            for (int a = 0; a < 12; a++)
            {
                _markerAbsXArray[a].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(a);
                _markerAbsXArray[a].NanAllowed = true;
                _markerAbsXArray[a].DefaultValue = double.NaN;
                _markerAbsXArray[a].MinValue = double.MinValue;
                _markerAbsXArray[a].MaxValue = double.MaxValue;
                _markerAbsXArray[a].AllowReentrantCalls = true;
            }
            // EasyCreate fixes the enum type and an Evm default. Size, key, save/recall type and
            // per-element defaults are then set explicitly, and each element is hooked to the
            // shared handler.
            _markerTrace = EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.Evm, true);
            _markerTrace.Key = "MarkerTraceEnum";
            _markerTrace.Size = 12;
            _markerTrace.DefaultValue = MarkerTrace.Evm;
            _markerTrace.SaveRecallType = 22;
            for (int a = 0; a < 12; a++)
            {
                _markerTrace[a].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(a);
                _markerTrace[a].DefaultValue = MarkerTrace.Evm;
                _markerTrace[a].AllowReentrantCalls = true;
                _markerTrace[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            base.SetScpiCommand(_markerTrace, "CALCulate:RHO:MARKer<12>:TRACe", false);
            // Minimum, maximum and default are all 25, so this value cannot be moved off 25. The
            // fake span below is pinned to 50 in the same way.
            _fakeCenterFreq = new DoubleParameter
                                  {
                                      CustomerVisible = true,
                                      DisabledErrorMessage = "",
                                      DisplayName = "",
                                      DynamicMax = null,
                                      DynamicMin = null,
                                      EntryQuantizer = null,
                                      FormatString = "{0:E5}",
                                      FormattedValue = "0.00000E+00",
                                      NanAllowed = false,
                                      Key = NameStrings.FakeCenterFreq,
                                      DefaultValue = (double)(25) ,
                                      MaxValue = (double)(25) ,
                                      MinValue = (double)(25) ,
                                      SaveRecallType = 2
                                  };
            _fakeSpan = new DoubleParameter
                            {
                                Key = NameStrings.FakeSpan,
                                CustomerVisible = true,
                                DisabledErrorMessage = "",
                                DisplayName = "",
                                DynamicMax = null,
                                DynamicMin = null,
                                EntryQuantizer = null,
                                FormatString = "{0:E5}",
                                FormattedValue = "0.00000E+00",
                                NanAllowed = false,
                                DefaultValue = (double)(50) ,
                                MaxValue = (double)(50) ,
                                MinValue = (double)(50) ,
                                SaveRecallType = 2
                            };
            // Each element defaults to the numeric value of MarkerTrace.Evm plus one, read back
            // from _markerTrace. For instance, an underlying value of 0 would give 1. This means
            // the array must be built after _markerTrace, and changing the trace default shifts
            // this default with it.
            _fakeMarkerTraceArray = new IntParameterArray
                                        {
                                            Key = NameStrings.FakeMarkerTrace,
                                            CustomerVisible = true,
                                            DisabledErrorMessage = "",
                                            MaximumValue = Int32.MaxValue,
                                            MinimumValue = int.MinValue,
                                            Size = 12,
                                            DefaultValue = (int)(MarkerTrace)_markerTrace.DefaultValue + 1,
                                            SaveRecallType = 2
                                        };
            // Y elements use the same NaN default and full range as X, so a marker with no reading
            // reports NaN.
            _markerYArray = new DoubleParameterArray { Key = "MarkerYValue", Size = 12, SaveRecallType = 2 };
            for (int i = 0; i < 12; i++)
            {
                _markerYArray[i].NanAllowed = true;
                _markerYArray[i].FormatString = "{0:A5}";
                _markerYArray[i].DefaultValue = double.NaN;
                _markerYArray[i].MaxValue = double.MaxValue;
                _markerYArray[i].MinValue = double.MinValue;
                _markerYArray[i].AllowReentrantCalls = true;
                _markerYArray[i].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            // Y is registered only as a SCPI query, unlike the settable arrays. The alias on the
            // next line adds a second path that resolves to the same array.
            _scpiExtender.SetArrayScpiQuery(_markerYArray, "CALCulate:RHO:MARKer<12>:Y", false);
            // SCPI Aliases for Marker:Result 
            _scpiExtender.SetArrayScpiAlias(_markerYArray, "CALCulate:RHO:MARKer<12>:FUNCtion:RESult", false, true,false);

            //Marker Mode
            _markerType = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.Normal, true);
            _markerType.Key = "MarkerTypeEnum";
            _markerType.Size = 12;
            _markerType.SaveRecallType = 22;
            for (int a = 0; a < 12; a++)
            {
                _markerType[a].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(a);
                _markerType[a].DefaultValue = MarkerType.Normal;
                // Value is set to Normal alongside the default, so each marker's live mode matches
                // its default from construction.
                _markerType[a].Value = MarkerType.Normal;
                _markerType[a].AllowReentrantCalls = true;
                _markerType[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            SetScpiCommand(_markerType, "CALCulate:RHO:MARKer<12>:MODE", false);
            //Reference Marker
            _markerRefArray = new IntParameterArray
            {
                Key = "ReferenceTo",
                Size = 12,
                MaximumValue = 12,
                MinimumValue = 1,
                SaveRecallType = 22
            };
            for (int i = 0; i < 12; ++i)
            {
                _markerRefArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                _markerRefArray[i].AllowReentrantCalls = true;
                // Both providers are built with 1, giving a unit step for the reference marker
                // number.
                _markerRefArray[i].StepProvider = new LinearSequenceProvider(1);
                _markerRefArray[i].RpgProvider = new LinearSequenceProvider(1);
                _markerRefArray[i].ValueChanged += markerValueChangedShim; // act based upon this change
                // Each marker defaults to referencing the next one and wraps at the end: index 0
                // (marker 1) gets 2, index 10 (marker 11) gets 12, and index 11 (marker 12) gets
                // 1. As a result, no marker defaults to itself, and every default stays inside the
                // 1 to 12 range.
                _markerRefArray[i].DefaultValue = (i == 11) ? 1 : i + 2;
            }
            SetScpiCommand(_markerRefArray, "CALCulate:RHO:MARKer<12>:REFerence", false);
            // The selected marker is one-based from 1 to 12, matching the reference numbering,
            // while the arrays are indexed from zero.
            _selectedMarker = new IntParameter
                                  {
                                      Key = "SelectedMarker",
                                      MaxValue = 12,
                                      MinValue = 1,
                                      DefaultValue = 1,
                                      Value = 1,
                                      SaveRecallType = 22
                                  };
            _selectedMarker.ValueChanged += markerValueChangedShim;
            _markerInChip = new DoubleParameterArray
                                {
                                    Key = "MarkerChip",
                                    Size = 12,
                                    SaveRecallType = 22
                                };
            for (int a = 0; a < 12; a++)
            {
                // Display names are one-based, so element 0 shows as Marker #1.
                var col = a + 1;
                _markerInChip[a].DisplayName = "Marker #" + col;
                _markerInChip[a].FormatString = "{0:F2}";
                _markerInChip[a].FormattedValueSuffix = "chips";
                _markerInChip[a].NanAllowed = true;
                _markerInChip[a].DefaultValue = 0;
                _markerInChip[a].MaxValue = double.MaxValue;
                _markerInChip[a].MinValue = double.MinValue;
                // Step and knob both use a constant step of 1, so each nudge moves the marker by
                // one chip, and readouts show two decimals with a chips suffix.
                _markerInChip[a].StepProvider = new ConstantStepProvider(1);
                _markerInChip[a].RpgProvider = new ConstantStepProvider(1);
                _markerInChip[a].ValueChanged += markerValueChangedShim; // act based upon this change
            }
            SetScpiCommand(_markerInChip, "CALCulate:RHO:MARKer<12>:CHIP", false);

            // Maps fixed role names to this factory's actual keys. The values are read from the
            // parameters themselves, so renaming a key above needs no edit here.
            var dict = new System.Collections.Generic.Dictionary<string, string>()
                      {
                          {"SelectedMarker", _selectedMarker.Key},
                          {"MarkerRef", _markerRefArray.Key},
                          {"MarkerMode", _markerType.Key},
                          {"MarkerX", _markerXArray.Key}
                      };
            // The map reads keys from parameters that are already built, so this block must follow
            // their creation; placed earlier, it would dereference null fields. The shim receives
            // both the map and the measurement's data dictionary.
            var shim = new CommonMarkerStateFactory.ZeroDeltaEventShim {DataDictionary = _theMeas.DataDictionary, KeyMap = dict};
            // The action is not an array and has no key set here; it is made reachable through the
            // dictionary entry added below.
            _markerZeroDelta = new ImmediateAction
                                   {
                                       CustomerVisible = true,
                                       DisabledErrorMessage = "",
                                       IsArray = false,
                                       CallbackDelegate = new Action(shim.ExecZeroDelta)
                                   };
            // The action is registered by a fixed name in DataDictionary rather than bound to a
            // SCPI path here.
            DataDictionary.Add("ZeroDeltaAction", _markerZeroDelta);

            // Continuous peak search has a SCPI binding but no change handler, so toggling it does
            // not call MarkerValueChanged.
            _continuousPeakSearch = new BooleanParameterArray
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = "",
                Key = "ContinuousPeakSearch",
                SaveRecallType = 0,
                Size = 12
            };
            SetScpiCommand(_continuousPeakSearch, "CALCulate:RHO:MARKer<12>:CPEak[:STATe]", false);
        }

        /// <summary>
        /// This is the owning measurement, which supplies the change handler, the SCPI extender and
        /// the data dictionary handed to the zero-delta shim.
        /// </summary>
        private readonly RhoWcdmaMeasurement _theMeas;

        /// <summary>
        /// Each array field below is sized to twelve in Initialize, one element per marker; the
        /// other fields hold single values.
        /// </summary>
        private IDoubleParameterArray _markerYArray;
        private IDoubleParameterArray _markerXArray;
        private IDoubleParameterArray _markerXIndexArray;
        private IBooleanParameterArray _markerStateArray;
        private IEnumParameterArray _markerTrace;
        private IIntParameterArray _markerRefArray;
        private IEnumParameterArray _markerType;
        private IIntParameter _selectedMarker;
        private IBooleanParameter _markerCoupling;
        private IDoubleParameter _fakeCenterFreq;
        private IIntParameterArray _fakeMarkerTraceArray;
        private IDoubleParameter _fakeSpan;
        private IBooleanParameter _isAnyMarkerOn;
        private IBooleanParameterArray _isMarkerFctnOnArray;
        private IDoubleParameterArray _markerAbsXArray;
        private IDoubleParameterArray _markerInChip;
        /// <summary>
        /// The callback runs the zero-delta shim built with the key map in Initialize.
        /// </summary>
        private ImmediateAction _markerZeroDelta;
        private IBooleanParameterArray _continuousPeakSearch;
    }
}
