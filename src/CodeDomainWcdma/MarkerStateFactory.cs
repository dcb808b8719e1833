/*
 * Builds every per-marker setting of the code domain power measurement as a typed parameter, sets
 * its defaults, limits and stepping, and binds it to a SCPI command. The constructor stores the
 * measurement and its SCPI extender, then calls Initialize once. Initialize creates one shared
 * EventHandler bound to the measurement's MarkerValueChanged and attaches it to most of the marker
 * parameters, so an edit to marker state, coupling, X position or index, Y, trace, mode,
 * reference, selection or symbol position reaches the measurement through that one method. Most
 * arrays hold one element per marker, sized by CommonMarkerStateFactory.MarkerCount. Zero-delta is
 * exposed as an action stored in the measurement's data dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using System.Diagnostics.CodeAnalysis;


namespace BriroDor.Measurements.CodeDomainWcdma
{
    [DesignerCategory("")]
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class MarkerStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Takes the measurement as its only input; Initialize needs both fields below, so they are
        /// assigned before it is called.
        /// </summary>
        public MarkerStateFactory(CdpWcdmaMeasurement theMeas): base("MarkerStateFactory")
        {
            _theMeas = theMeas;
            // Cached because Initialize registers the Y-array query and alias directly on the
            // extender instead of through SetScpiCommand.
            _scpiExtender = theMeas.ScpiExtender;
            Initialize();
        }

        /// <summary>
        /// Runs once, from the constructor, and fills every field below; any parameter created here
        /// without ValueChanged wiring does not notify the measurement when it changes.
        /// </summary>
        private void Initialize()
        {
            // A single delegate instance is shared by all subscriptions, so every wired parameter
            // calls the same MarkerValueChanged method on the same measurement.
            var changeHandler = new EventHandler(_theMeas.MarkerValueChanged);
            // Array-level settings give the defaults; the loop below still sets each element's
            // key, default and current value explicitly.
            _markerStateArray = new BooleanParameterArray
                                   {
                                       CustomerVisible = true,
                                       DefaultValue = false,
                                       DisabledErrorMessage = "",
                                       Key = NameStrings.MarkerState,
                                       Size = CommonMarkerStateFactory.MarkerCount,
                                       SaveRecallType = SaveRecallType.Default
                                   };
            // Each element gets a per-index key from CommonMarkerStateFactory, starts Off, allows
            // reentrant calls and reports changes to the measurement.
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerStateArray[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerStateArray[index].DefaultValue = false;
                _markerStateArray[index].Value = false;
                _markerStateArray[index].AllowReentrantCalls = true;
                _markerStateArray[index].ValueChanged += changeHandler;
            }
            // Array parameters are bound with the "<12>" form of the command, while the single
            // coupling flag below uses "<>".
            SetScpiCommand(_markerStateArray, "CALCulate:CDPower:MARKer<12>:STATe");

            // One flag for all markers rather than an array; it starts Off and, like the
            // per-marker settings, notifies the measurement when toggled.
            _markerCoupling = new BooleanParameter
                                  {
                                      AllowReentrantCalls = true,
                                      CustomerVisible = true,
                                      DisabledErrorMessage = "",
                                      DisplayName = String.Empty,
                                      FormatProvider = null,
                                      FormattedValue = "Off",
                                      Value = false,
                                      WrapAround = true,
                                      Key = NameStrings.MarkerCoupling,
                                      DefaultValue = false,
                                      SaveRecallType = SaveRecallType.Default
                                  };
            _markerCoupling.ValueChanged += changeHandler;
            SetScpiCommand(_markerCoupling, "CALCulate:CDPower:MARKer<>:COUPle[:STATe]");

            // Unlike the other per-marker arrays, the loop below leaves the element keys at
            // whatever the array sets and only adjusts ranges, defaults and wiring.
            _markerXIndexArray = new DoubleParameterArray
                                      {
                                          Key = NameStrings.MarkerXIndex,
                                          CustomerVisible = true,
                                          DefaultValue = 0.0,
                                          DisabledErrorMessage = "",
                                          Size = CommonMarkerStateFactory.MarkerCount,
                                          SaveRecallType = SaveRecallType.Default
                                      };
            // NaN is allowed and is the element default, and the range is opened to the full
            // double range, so an index is unset until a value is written.
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerXIndexArray[index].NanAllowed = true;
                _markerXIndexArray[index].DefaultValue = Double.NaN;
                _markerXIndexArray[index].MinValue = Double.MinValue;
                _markerXIndexArray[index].MaxValue = Double.MaxValue;
                _markerXIndexArray[index].AllowReentrantCalls = true;
                _markerXIndexArray[index].ValueChanged += changeHandler;
            }
            SetScpiCommand(_markerXIndexArray, "CALCulate:CDPower:MARKer<12>:X:POSition");

            // Created Off with no change handler and no SCPI binding in this method.
            _isAnyMarkerOn = new BooleanParameter
                                  {
                                      CustomerVisible = true,
                                      DisabledErrorMessage = "",
                                      DisplayName = String.Empty,
                                      FormatProvider = null,
                                      FormattedValue = "Off",
                                      Key = NameStrings.IsAnyMarkerOn,
                                      SaveRecallType = SaveRecallType.Default,
                                      Value = false,
                                      WrapAround = true,
                                      DefaultValue = false
                                  };

            // Per-marker function flags; only the array-level default (false) is set, with no
            // element loop, handler or SCPI command.
            _isMarkerFctnOnArray = new BooleanParameterArray
                                       {
                                           Key = NameStrings.IsMarkerFctnOn,
                                           CustomerVisible = true,
                                           DefaultValue = false,
                                           DisabledErrorMessage = "",
                                           SaveRecallType = SaveRecallType.Default,
                                           Size = CommonMarkerStateFactory.MarkerCount
                                       };

            // Absolute X positions per marker; like the X and index arrays the elements default to
            // NaN over the full double range, but no change handler is attached.
            _markerAbsXArray = new RelativeAmplitudeParameterArray
                                    {
                                        Key = NameStrings.MarkerAbsXPosition,
                                        CustomerVisible = true,
                                        DefaultValue = 0.0,
                                        DisabledErrorMessage = "",
                                        SaveRecallType = SaveRecallType.Default,
                                        Size = CommonMarkerStateFactory.MarkerCount
                                    };
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerAbsXArray[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerAbsXArray[index].NanAllowed = true;
                _markerAbsXArray[index].DefaultValue = Double.NaN;
                _markerAbsXArray[index].MinValue = Double.MinValue;
                _markerAbsXArray[index].MaxValue = Double.MaxValue;
                _markerAbsXArray[index].AllowReentrantCalls = true;
            }

            // The factory call creates the enum array with CodeDomainPower as its default; size,
            // key and save/recall type are applied afterwards.
            _markerTrace = EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.CodeDomainPower, true);
            _markerTrace.Key = NameStrings.MarkerTrace;
            _markerTrace.Size = CommonMarkerStateFactory.MarkerCount;
            _markerTrace.DefaultValue = MarkerTrace.CodeDomainPower;
            _markerTrace.SaveRecallType = SaveRecallType.Default;
            
            // The SCPI binding is made before the element loop, which then sets per-index keys,
            // the default trace and the change handler.
            SetScpiCommand(_markerTrace, "CALCulate:CDPower:MARKer<12>:TRACe");
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerTrace[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerTrace[index].DefaultValue = MarkerTrace.CodeDomainPower;
                _markerTrace[index].AllowReentrantCalls = true;
                _markerTrace[index].ValueChanged += changeHandler;
            }

            // Default, minimum and maximum are all 25, so this value cannot be changed;
            // SaveRecallType.None leaves it out of saved state.
            _fakeCenterFreq = new DoubleParameter
                                  {
                                      Key = NameStrings.FakeCenterFreq,
                                      CustomerVisible = true,
                                      DisabledErrorMessage = "",
                                      DisplayName = string.Empty,
                                      DynamicMax = null,
                                      DynamicMin = null,
                                      EntryQuantizer = null,
                                      FormatString = "{0:E5}",
                                      FormattedValue = "0.00000E+00",
                                      NanAllowed = false,
                                      DefaultValue = 25.0,
                                      MaxValue = 25.0,
                                      MinValue = 25.0,
                                      SaveRecallType = SaveRecallType.None
                                  };
            // Pinned at 50 in the same way; with the center at 25 this fixed span covers 0 to 50.
            _fakeSpan = new DoubleParameter
                            {
                                Key = NameStrings.FakeSpan,
                                CustomerVisible = true,
                                DisabledErrorMessage = "",
                                DisplayName = string.Empty,
                                DynamicMax = null,
                                DynamicMin = null,
                                EntryQuantizer = null,
                                FormatString = "{0:E5}",
                                FormattedValue = "0.00000E+00",
                                NanAllowed = false,
                                DefaultValue = 50.0,
                                MaxValue = 50.0,
                                MinValue = 50.0,
                                SaveRecallType = SaveRecallType.None
                            };
            // The default is one more than the integer value of the default marker trace, so this
            // integer form is offset by one from the enum's numbering; save/recall is off, like
            // the other fake values.
            _fakeMarkerTraceArray = new IntParameterArray
                                        {
                                            Key = NameStrings.FakeMarkerTrace,
                                            CustomerVisible = true,
                                            DisabledErrorMessage = "",
                                            MaximumValue = (int)Int32.MaxValue,
                                            MinimumValue = (int)Int32.MinValue,
                                            Size = CommonMarkerStateFactory.MarkerCount,
                                            DefaultValue = ((int)(MarkerTrace)_markerTrace.DefaultValue + 1),
                                            SaveRecallType = SaveRecallType.None
                                        };

            // The array-level minimum and maximum are both 0, but each element below overrides
            // them with the full double range and a NaN default.
            _markerXArray = new DoubleParameterArray
                                 {
                                     CustomerVisible = true,
                                     DefaultValue = 0.0,
                                     DisabledErrorMessage = "",
                                     Key = NameStrings.MarkerXPosition,
                                     MaximumValue = 0.0,
                                     MinimumValue = 0.0,
                                     Size = CommonMarkerStateFactory.MarkerCount,
                                     SaveRecallType = SaveRecallType.Default

                                 };
            // Each element gets a key and a display name from CommonMarkerStateFactory for its
            // index, a NaN default meaning unpositioned, and "{0:A5}" formatting.
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerXArray[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerXArray[index].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(index);

                _markerXArray[index].NanAllowed = true;
                _markerXArray[index].DefaultValue = Double.NaN;
                _markerXArray[index].MinValue = Double.MinValue;
                _markerXArray[index].MaxValue = Double.MaxValue;
                _markerXArray[index].AllowReentrantCalls = true;
                _markerXArray[index].FormatString = "{0:A5}";
                // New step and knob providers are created for each element, so no provider
                // instance is shared between markers.
                _markerXArray[index].StepProvider = new CdpMarkerXStepProvider();
                _markerXArray[index].RpgProvider = new CdpMarkerXRpgProvider();
                _markerXArray[index].ValueChanged += changeHandler;
            }
            // Only the X array is bound here; the absolute-X array above has no SCPI binding in
            // this method.
            SetScpiCommand(_markerXArray, "CALCulate:CDPower:MARKer<12>:X");

            // Save/recall is None, so Y readings are not stored with saved state.
            _markerYArray = new DoubleParameterArray
                                 {
                                     Key = NameStrings.MarkerYPosition,
                                     Size = CommonMarkerStateFactory.MarkerCount,
                                     SaveRecallType = SaveRecallType.None
                                 };
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerYArray[index].NanAllowed = true;
                _markerYArray[index].FormatString = "{0:A5}";
                _markerYArray[index].DefaultValue = Double.NaN;
                _markerYArray[index].MaxValue = Double.MaxValue;
                _markerYArray[index].MinValue = Double.MinValue;
                _markerYArray[index].AllowReentrantCalls = true;
                _markerYArray[index].ValueChanged += changeHandler;
            }
            // Y is registered with a query only, not with SetScpiCommand as the settable arrays
            // are.
            _scpiExtender.SetArrayScpiQuery(_markerYArray, "CALCulate:CDPower:MARKer<12>:Y");
            // Adds a second command path, the marker function result, that reaches the same Y
            // array.
            _scpiExtender.SetArrayScpiAlias(_markerYArray, "CALCulate:CDPower:MARKer<12>:FUNCtion:RESult", false, true, false);

            // Every marker's mode defaults to CodeDomainChipPower; the loop also sets each current
            // value to it, so the default holds from the start.
            _markerType = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.CodeDomainChipPower, true);
            _markerType.Key = NameStrings.MarkerType;
            _markerType.Size = CommonMarkerStateFactory.MarkerCount;
            _markerType.SaveRecallType = SaveRecallType.Default;
            SetScpiCommand(_markerType, "CALCulate:CDPower:MARKer<12>:MODE");

            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerType[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerType[index].DefaultValue = MarkerType.CodeDomainChipPower;
                _markerType[index].Value = MarkerType.CodeDomainChipPower;
                _markerType[index].AllowReentrantCalls = true;
                _markerType[index].ValueChanged += changeHandler;
            }

            // References are 1-based marker numbers limited to 1 through MarkerCount.
            _markerRefArray = new IntParameterArray
                                  {
                                      Key = NameStrings.MarkerRefTrace,
                                      Size = CommonMarkerStateFactory.MarkerCount,
                                      MaximumValue = CommonMarkerStateFactory.MarkerCount,
                                      MinimumValue = 1,
                                      SaveRecallType = SaveRecallType.Default
                                  };
            SetScpiCommand(_markerRefArray, "CALCulate:CDPower:MARKer<12>:REFerence");
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                _markerRefArray[index].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(index);
                _markerRefArray[index].AllowReentrantCalls = true;
                _markerRefArray[index].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
                _markerRefArray[index].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
                _markerRefArray[index].ValueChanged += changeHandler;
                // Each marker's default reference is the next marker and the last wraps to the
                // first: index 0 (marker 1) gets 2, index 1 gets 3, and index MarkerCount - 1 gets
                // 1, so no marker refers to itself by default.
                _markerRefArray[index].DefaultValue = (index == (int)(CommonMarkerStateFactory.MarkerCount - 1)) ? (int)1 : (int)(index + 2);
            }

            // The selected marker is a 1-based number from 1 to MarkerCount, starting at 1, and
            // notifies the measurement when it changes.
            _selectedMarker = new IntParameter
                                  {
                                      Key = "SelectedMarker",
                                      MaxValue = CommonMarkerStateFactory.MarkerCount,
                                      MinValue = 1,
                                      DefaultValue = 1,
                                      Value = 1,
                                      SaveRecallType = SaveRecallType.Default
                                  };
            _selectedMarker.ValueChanged += changeHandler;

            // Only key and size are set on the array; every per-element setting is applied in the
            // loop.
            _markerInSymbol = new DoubleParameterArray
                                   {
                                       Key = NameStrings.MarkerInSymbol,
                                       Size = CommonMarkerStateFactory.MarkerCount
                                   };
            for (int index = 0; index < CommonMarkerStateFactory.MarkerCount; index++)
            {
                // Display names are 1-based, so index 0 shows as "Marker #1".
                int number = index + 1;
                _markerInSymbol[index].DisplayName = "Marker #" + number;
                _markerInSymbol[index].FormatString = "{0:F2}";
                _markerInSymbol[index].FormattedValueSuffix = "symbols";
                _markerInSymbol[index].NanAllowed = true;
                // NaN is accepted but the default is 0.0, unlike the X arrays whose default is
                // NaN; step and knob both move by 1.0 symbol.
                _markerInSymbol[index].DefaultValue = 0.0;
                _markerInSymbol[index].MaxValue = Double.MaxValue;
                _markerInSymbol[index].MinValue = Double.MinValue;
                _markerInSymbol[index].StepProvider = new ConstantStepProvider(1.0);
                _markerInSymbol[index].RpgProvider = new ConstantStepProvider(1.0);
                _markerInSymbol[index].ValueChanged += changeHandler;
            }
            SetScpiCommand(_markerInSymbol, "CALCulate:CDPower:MARKer<12>:SYMBol");

            // Maps the names the zero-delta shim uses to the data dictionary keys of the marker
            // parameters; the key "SelectedMarker" matches the literal key given to the
            // selected-marker parameter above.
            var parameterToDataDictionaryNameMap = new Dictionary<string, string>
                                                       {
                                                           {"SelectedMarker", "SelectedMarker"},
                                                           {"MarkerRef", NameStrings.MarkerRefTrace},
                                                           {"MarkerMode", NameStrings.MarkerType},
                                                           {"MarkerX", NameStrings.MarkerXPosition}
                                                       };
            // The shim reads marker values through the measurement's data dictionary by way of the
            // key map, instead of through the fields of this class.
            var zeroDeltaProvider = new CommonMarkerStateFactory.ZeroDeltaEventShim
                                        {
                                            DataDictionary = _theMeas.DataDictionary,
                                            KeyMap = parameterToDataDictionaryNameMap
                                        };
            // A non-array action whose callback runs the shim's ExecZeroDelta when the action is
            // invoked.
            _zeroDelta = new ImmediateAction
                             {
                                 CustomerVisible = true,
                                 DisabledErrorMessage = "",
                                 IsArray = false,
                                 CallbackDelegate = (Action)(zeroDeltaProvider.ExecZeroDelta)
                             };
            // Stored in the measurement's data dictionary under "ZeroDeltaAction", so other code
            // can look it up by that key.
            _theMeas.DataDictionary.Add("ZeroDeltaAction", _zeroDelta);

            // Per-marker continuous peak search flags with a false default; no change handler is
            // attached, only the SCPI binding below.
            _continuousPeakSearch = new BooleanParameterArray
                                  {
                                      CustomerVisible = true,
                                      DefaultValue = false,
                                      DisabledErrorMessage = "",
                                      Key = NameStrings.ContinuousPeakSearch,
                                      SaveRecallType = default(SaveRecallType),
                                      Size = CommonMarkerStateFactory.MarkerCount
                                  };
            SetScpiCommand(_continuousPeakSearch, "CALCulate:CDPower:MARKer<12>:CPEak[:STATe]");
        }

        /// <summary>
        /// Source of the SCPI extender, the data dictionary and the MarkerValueChanged handler that
        /// Initialize uses; it is set only in the constructor.
        /// </summary>
        private readonly CdpWcdmaMeasurement _theMeas;
        private IDoubleParameter _fakeCenterFreq;
        private IIntParameterArray _fakeMarkerTraceArray;
        private IDoubleParameter _fakeSpan;
        private IBooleanParameter _isAnyMarkerOn;
        private IBooleanParameterArray _isMarkerFctnOnArray;
        private IDoubleParameterArray _markerAbsXArray;
        private IBooleanParameter _markerCoupling;
        private IDoubleParameterArray _markerInSymbol;
        private IIntParameterArray _markerRefArray;
        private IBooleanParameterArray _markerStateArray;
        private IEnumParameterArray _markerTrace;
        private IEnumParameterArray _markerType;
        private IDoubleParameterArray _markerXArray;
        private IDoubleParameterArray _markerXIndexArray;
        private IDoubleParameterArray _markerYArray;
        private IIntParameter _selectedMarker;
        private ImmediateAction _zeroDelta;
        private IBooleanParameterArray _continuousPeakSearch;
    }
}
