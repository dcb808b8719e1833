/*
 * Builds the per-marker parameters for the marker band function and binds them to SCPI. The
 * constructor reads the marker count from the shared state dictionary and the default values from
 * its "PlatformDatabase" table. It then creates each array sized to that count and sets its
 * limits, defaults, display format and adjustment helpers. Each step, knob and quantizer helper is
 * built with its marker index and the same state dictionary, so it reads live state only when a
 * value is adjusted. ConnectScpi runs last because it registers every array and reads the size of
 * _markerFunc.
 */
using System;
using System.Collections;
using System.ComponentModel;

using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Owns the band-function parameter arrays, one element per marker, and the nested provider
    /// classes that adjust them.
    /// </summary>
    class MarkerFuncParamFactory : BriroDor.Application.StateFactoryBase
    {
        #region Construct

        /// <summary>
        /// The state dictionary must hold "NumMarkers" and "NUM_TRACES" as boxed Int32 values, and
        /// the platform table must hold "SpanDefault" and "CFDefault" as boxed doubles, or the
        /// unboxing casts throw. _timeDomainDigits is already 6 here because field initializers run
        /// before the constructor body.
        /// </summary>
        public MarkerFuncParamFactory(IDataDictionary state)
            : base("MarkerFuncGroup")
        {
            _platform = state.SafeGet<Hashtable>("PlatformDatabase");
            _state = state;

            // An unboxing cast to int only accepts a boxed Int32, so a count stored as long or
            // short would throw InvalidCastException.
            Int32 num_Markers = (int)_state["NumMarkers"];
            Int32 num_Traces = (int)_state["NUM_TRACES"];
            //
            // Marker Function Band/Span
            //
            _markerFunc = new EnumParameterArray(typeof(BandFunctionMode), null, true);
            // Size is set before any element is indexed; every loop below runs from 0 to the
            // marker count minus one.
            _markerFunc.Size = num_Markers;
            _markerFunc.Key = "MarkerFunction";
            // Each element gets its own member table built from BandFunctionMode rather than one
            // shared instance.
            foreach (IEnumParameter p in _markerFunc)
                p.Members = new EnumMemberInfoHashtable(typeof(BandFunctionMode), null);
            for (int i = 0; i < _markerFunc.Size; i++)
            {
                // The default is set first, and Value is then copied from it, so every marker
                // starts with MarkerSpanOn as both its default and its current mode.
                _markerFunc[i].DefaultValue = BandFunctionMode.MarkerSpanOn;
                _markerFunc[i].Value = _markerFunc[i].DefaultValue;
            }

            //
            // Marker Function Width / Span
            //
            _markerWid = new TimeFreqParameterArray();
            _markerWid.Size = num_Markers;
            _markerWid.Key = "MarkerWidth";
            Double SpanDefault = (double)_platform["SpanDefault"];
            for (int i = 0; i < num_Markers; i++)
            {
                _markerWid[i].MinValue = 0.0;
                _markerWid[i].MaxValue = Double.PositiveInfinity;
                // Allowing NaN lets the band span hold a NaN value even though its range is 0 to
                // +infinity.
                _markerWid[i].NanAllowed = true;
                _markerWid[i].DefaultValue = 0.0;
                _markerWid[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerWid[i].Value = _markerWid[i].DefaultValue;
                _markerWid[i].Key = "Band Span";
                _markerWid[i].DisplayName = "Band Span";
                // The field width of 15 is used for editing; the key-display copy below uses width
                // 12 so that it fits the fixed-size key.
                _markerWid[i].FormatString = "{0:A15}Hz";
                // The step and knob providers get index i, so each marker's providers compute the
                // step with their own index through MarkerParamFactory.MarkerXStep.
                _markerWid[i].StepProvider = new MarkerWidthStepProvider(i, state);
                _markerWid[i].RpgProvider = new MarkerWidthRpgProvider(i, state);
                // The same 160 ticks per revolution is used for the span, left and right knob
                // providers.
                _markerWid[i].RpgTicksPerRevolution = 160;
                _markerWid[i].FrequencyAccuracy = AccuracyFactory.Fixed(3);
                _markerWid[i].FrequencyPrecision = new Precision(15, 3);
                _markerWid[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }

            //
            // MarkerFuncWidth used only for Key display (key is fixed size)
            //
            _markerWidKey = new TimeFreqParameterArray();
            _markerWidKey.Size = num_Markers;
            _markerWidKey.Key = "MarkerWidthKey";
            for (int i = 0; i < num_Markers; i++)
            {
                _markerWidKey[i].MinValue = 0.0;
                _markerWidKey[i].MaxValue = Double.PositiveInfinity;
                _markerWidKey[i].DefaultValue = 0.0;
                _markerWidKey[i].InternalUnit = TimeFrequencyUnit.Frequency;
                // Reads the main width array's default, 0.0, which matches this element's own
                // default.
                _markerWidKey[i].Value = _markerWid[i].DefaultValue;
                _markerWidKey[i].DisplayName = "Band Span";
                _markerWidKey[i].FormatString = "{0:A12}Hz";
                // The key copies use Complex(12, 0) frequency accuracy and no FrequencyPrecision,
                // unlike the Fixed(3) and Precision(15, 3) used on the editable arrays.
                _markerWidKey[i].FrequencyAccuracy = AccuracyFactory.Complex(12, 0);
                _markerWidKey[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }

            //
            // Marker Band Left
            //
            _markerBandLeft = new TimeFreqParameterArray();
            _markerBandLeft.Size = num_Markers;
            _markerBandLeft.Key = "BandLeft";
            // CFDefault is the default for both band edges and their key copies, so a new band
            // starts with left equal to right.
            Double CFDefault = (double)_platform["CFDefault"];
            for (int i = 0; i < num_Markers; i++)
            {
                // Band edges have no lower bound, unlike the span, whose minimum is 0.0.
                _markerBandLeft[i].MinValue = Double.NegativeInfinity;
                _markerBandLeft[i].MaxValue = Double.PositiveInfinity;
                _markerBandLeft[i].NanAllowed = true;
                _markerBandLeft[i].DefaultValue = CFDefault;
                _markerBandLeft[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerBandLeft[i].Value = _markerBandLeft[i].DefaultValue;
                _markerBandLeft[i].DisplayName = "Band Left";
                _markerBandLeft[i].FormatString = "{0:A15}Hz"; //Note: keep size 15 to accommodate optional leading "-" (minus)...
                // BandLeftQuantizer returns its input unchanged, so typed entries are stored as
                // entered apart from the min/max limits.
                _markerBandLeft[i].EntryQuantizer = new BandLeftQuantizer(i, state); //Custom quantizer
                // The left-edge step and knob providers add no behaviour of their own and step
                // exactly like the band-span providers.
                _markerBandLeft[i].StepProvider = new BandLeftStepProvider(i, state);
                _markerBandLeft[i].RpgProvider = new BandLeftRpgProvider(i, state);
                _markerBandLeft[i].RpgTicksPerRevolution = 160;
                _markerBandLeft[i].FrequencyAccuracy = AccuracyFactory.Fixed(3);
                _markerBandLeft[i].FrequencyPrecision = new Precision(15, 3);
                _markerBandLeft[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }
            //
            // MarkerBandLeft used only for Key display (key is fixed size)
            //
            _markerBandLeftKey = new TimeFreqParameterArray();
            _markerBandLeftKey.Size = num_Markers;
            _markerBandLeftKey.Key = "BandLeftKey";
            for (int i = 0; i < num_Markers; i++)
            {
                _markerBandLeftKey[i].MinValue = Double.NegativeInfinity;
                _markerBandLeftKey[i].MaxValue = Double.PositiveInfinity;
                _markerBandLeftKey[i].NanAllowed = true;
                _markerBandLeftKey[i].DefaultValue = CFDefault;
                _markerBandLeftKey[i].InternalUnit = TimeFrequencyUnit.Frequency;
                // The value is seeded from the main left array's default, which is CFDefault, the
                // same as this element's default.
                _markerBandLeftKey[i].Value = _markerBandLeft[i].DefaultValue;
                _markerBandLeftKey[i].DisplayName = "Band Left";
                _markerBandLeftKey[i].FormatString = "{0:A12}Hz";
                _markerBandLeftKey[i].FrequencyAccuracy = AccuracyFactory.Complex(12, 0);
                _markerBandLeftKey[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }

            //
            // Marker Band Right
            //
            _markerBandRight = new TimeFreqParameterArray();
            _markerBandRight.Size = num_Markers;
            _markerBandRight.Key = "BandRight";
            for (int i = 0; i < num_Markers; i++)
            {
                _markerBandRight[i].MinValue = Double.NegativeInfinity;
                _markerBandRight[i].MaxValue = Double.PositiveInfinity;
                _markerBandRight[i].NanAllowed = true;
                _markerBandRight[i].DefaultValue = CFDefault;
                _markerBandRight[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerBandRight[i].Value = _markerBandRight[i].DefaultValue;
                _markerBandRight[i].Key = "Band Right";
                _markerBandRight[i].DisplayName = "Band Right";
                _markerBandRight[i].FormatString = "{0:A15}Hz"; //Note: keep size 15 to accommodate optional leading "-" (minus)...
                // BandRightQuantizer, like the left one, passes values through unchanged.
                _markerBandRight[i].EntryQuantizer = new BandRightQuantizer(i, state); //Custom quantizer
                _markerBandRight[i].StepProvider = new BandRightStepProvider(i, state);
                _markerBandRight[i].RpgProvider = new BandRightRpgProvider(i, state);
                _markerBandRight[i].RpgTicksPerRevolution = 160;
                _markerBandRight[i].FrequencyAccuracy = AccuracyFactory.Fixed(3);
                _markerBandRight[i].FrequencyPrecision = new Precision(15, 3);
                _markerBandRight[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }
            //
            // MarkerBandRight used only for Key display (key is fixed size)
            //
            _markerBandRightKey = new TimeFreqParameterArray();
            _markerBandRightKey.Size = num_Markers;
            _markerBandRightKey.Key = "BandRightKey";
            for (int i = 0; i < num_Markers; i++)
            {
                _markerBandRightKey[i].MinValue = Double.NegativeInfinity;
                _markerBandRightKey[i].MaxValue = Double.PositiveInfinity;
                _markerBandRightKey[i].NanAllowed = true;
                // Both default and value come from the main right array, so the key copy starts at
                // CFDefault.
                _markerBandRightKey[i].DefaultValue = _markerBandRight[i].DefaultValue;
                _markerBandRightKey[i].InternalUnit = TimeFrequencyUnit.Frequency;
                _markerBandRightKey[i].Value = _markerBandRight[i].DefaultValue;
                _markerBandRightKey[i].DisplayName = "Band Right";
                _markerBandRightKey[i].FormatString = "{0:A12}Hz";
                _markerBandRightKey[i].FrequencyAccuracy = AccuracyFactory.Complex(12, 0);
                _markerBandRightKey[i].TimeAccuracy = AccuracyFactory.Relative(_timeDomainDigits);
            }


            //
            // Marker Band Span Auto
            //
            _markerBandSpanAuto = new BooleanParameterArray();
            _markerBandSpanAuto.Size = num_Markers;
            _markerBandSpanAuto.Key = "BandSpanAuto";
            for (int i = 0; i < num_Markers; i++)
            {
                // The chained assignment sets DefaultValue to true first, then Value takes the
                // same true, so every marker starts with auto band span on.
                _markerBandSpanAuto[i].Value = _markerBandSpanAuto[i].DefaultValue = true;
            }

            //
            // Point step 
            //
            _leftPt = new DoubleParameterArray();
            // The point-based left and right positions default to 500.0, allow any value including
            // NaN, and step by 1.0 per step through LinearSequenceProvider.
            _leftPt.Size = num_Markers;
            _leftPt.Key = "BandLeftPoint";
            for (int i = 0; i < num_Markers; i++)
            {
                _leftPt[i].MinValue = Double.NegativeInfinity;
                _leftPt[i].MaxValue = Double.PositiveInfinity;
                _leftPt[i].NanAllowed = true;
                _leftPt[i].DefaultValue = 500.0;
                _leftPt[i].Value = _leftPt[i].DefaultValue;
                _leftPt[i].AllowReentrantCalls = true;
                _leftPt[i].StepProvider = new LinearSequenceProvider(1.0);
            }

            _rightPt = new DoubleParameterArray();
            _rightPt.Size = num_Markers;
            _rightPt.Key = "BandRightPoint";
            for (int i = 0; i < num_Markers; i++)
            {
                _rightPt[i].MinValue = Double.NegativeInfinity;
                _rightPt[i].MaxValue = Double.PositiveInfinity;
                _rightPt[i].NanAllowed = true;
                _rightPt[i].DefaultValue = 500.0;
                _rightPt[i].Value = _rightPt[i].DefaultValue;
                _rightPt[i].AllowReentrantCalls = true;
                _rightPt[i].StepProvider = new LinearSequenceProvider(1.0);
            }

            _spanPt = new DoubleParameterArray();
            _spanPt.Size = num_Markers;
            _spanPt.Key = "BandSpanPoint";
            for (int i = 0; i < num_Markers; i++)
            {
                // The point span is bounded below by 0, like the frequency span, and starts at
                // 0.0.
                _spanPt[i].MinValue = 0.0;
                _spanPt[i].MaxValue = Double.PositiveInfinity;
                _spanPt[i].NanAllowed = true;
                _spanPt[i].DefaultValue = 0.0;
                _spanPt[i].Value = _spanPt[i].DefaultValue;
                _spanPt[i].AllowReentrantCalls = true;
                _spanPt[i].StepProvider = new LinearSequenceProvider(1);
            }
            // This call must stay after every array is created, because ConnectScpi registers each
            // array and reads _markerFunc.Size.
            ConnectScpi();
        }

        /// <summary>
        /// Registers a command and a query with the same string for each of the eight arrays, and a
        /// second alias for span, left and right. If NumMarkers is 12, the prefix becomes
        /// "CALCulate:MARKer&lt;12&gt;" and the mode command becomes
        /// "CALCulate:MARKer&lt;12&gt;:FUNCtion".
        /// </summary>
        void ConnectScpi()
        {
            ScpiExtender scpiExtender = _scpiExtender;

            int arrayLength = _markerFunc.Size;
            // The number inside the angle brackets is the array length, taken from the mode array;
            // every array here has that same size.
            string indexedMarker = "CALCulate:MARKer" + "<" + arrayLength + ">";
            string commandString = indexedMarker + ":FUNCtion";

            scpiExtender.SetArrayScpiCommand(_markerFunc, commandString, false);
            scpiExtender.SetArrayScpiQuery(_markerFunc, commandString, false);

            commandString = indexedMarker + ":FUNCtion:BAND:SPAN";
            scpiExtender.SetArrayScpiCommand(_markerWid, commandString, false);
            scpiExtender.SetArrayScpiQuery(_markerWid, commandString, false);

            // The alias is registered on the same array object, so ":FUNCtion:BAND:SPAN" and
            // ":X:SPAN" both reach the same per-marker span values.
            scpiExtender.SetArrayScpiAlias(_markerWid, indexedMarker + ":X:SPAN", true, true, false);

            commandString = indexedMarker + ":FUNCtion:BAND:LEFT";
            scpiExtender.SetArrayScpiCommand(_markerBandLeft, commandString, false);
            scpiExtender.SetArrayScpiQuery(_markerBandLeft, commandString, false);

            scpiExtender.SetArrayScpiAlias(_markerBandLeft, indexedMarker + ":X:STARt", true, true, false);

            commandString = indexedMarker + ":FUNCtion:BAND:RIGHt";
            scpiExtender.SetArrayScpiCommand(_markerBandRight, commandString, false);
            scpiExtender.SetArrayScpiQuery(_markerBandRight, commandString, false);

            scpiExtender.SetArrayScpiAlias(_markerBandRight, indexedMarker + ":X:STOP", true, true, false);

            commandString = indexedMarker + ":FUNCtion:BAND:SPAN:AUTO";
            scpiExtender.SetArrayScpiCommand(_markerBandSpanAuto, commandString, false);
            scpiExtender.SetArrayScpiQuery(_markerBandSpanAuto, commandString, false);

            // The point-based arrays get plain commands and queries under ":X:POSition" but no
            // alias.
            commandString = indexedMarker + ":X:POSition:STARt";
            scpiExtender.SetArrayScpiCommand(_leftPt, commandString, false);
            scpiExtender.SetArrayScpiQuery(_leftPt, commandString, false);

            commandString = indexedMarker + ":X:POSition:STOP";
            scpiExtender.SetArrayScpiCommand(_rightPt, commandString, false);
            scpiExtender.SetArrayScpiQuery(_rightPt, commandString, false);

            commandString = indexedMarker + ":X:POSition:SPAN";
            scpiExtender.SetArrayScpiCommand(_spanPt, commandString, false);
            scpiExtender.SetArrayScpiQuery(_spanPt, commandString, false);
        }
        #endregion

        #region MarkerWidthStepProvider

        /// <summary>
        /// Step-key provider for the band span. BandLeftStepProvider and BandRightStepProvider
        /// inherit it unchanged, so all three step the same way.
        /// </summary>
        public class MarkerWidthStepProvider : INumericStepProvider<Double>
        {
            #region Member vars...

            protected IDataDictionary m_parms;
            protected Int32 m_markerIndex;

            #endregion

            #region Construct

            public MarkerWidthStepProvider(Int32 mrkIndex, IDataDictionary state)
            {
                m_parms = state; m_markerIndex = mrkIndex;
            }

            #endregion

            #region Methods

            /// <summary>
            /// The step is a tenth of the trace's sweep points, counted in units of MarkerXStep.
            /// The trace comes from the currently selected marker, while the step size comes from
            /// m_markerIndex. Only the sign of stepCount counts: a positive value steps up, and
            /// zero or a negative value steps down.
            /// </summary>
            public virtual Double GetNextValue(Double curVal, Int32 stepCount)
            {
                Double algoStepSize = MarkerParamFactory.MarkerXStep.CalcVal(m_markerIndex, m_parms);
                GpsaDataInjector dataInjector = m_parms.SafeGet<GpsaDataInjector>("GpsaDataInjector");

                IIntParameter chosenMarker = m_parms.SafeGet<IIntParameter>("SelectedMarker");
                IIntParameterArray trace = (IIntParameterArray)m_parms["MarkerTraceNum"];
                // Both values are 1-based. SelectedMarker 1 reads trace[0], and a trace number of
                // 2 becomes index 1 for GetSweepPoints.
                Int32 traceNumber = trace[chosenMarker.Value - 1].Value - 1;
                IIntParameter sweepPoints = dataInjector.GetSweepPoints(m_parms, traceNumber);
                Int32 maxTrace = sweepPoints.Value;

                // With one sweep point or none, the step result is 0.0 whatever the current value
                // is.
                if (maxTrace <= 1) return 0.0;
                // The cast truncates. 1001 points give 0.1 * 1000 = 100, while 10 points give 0.9,
                // which becomes 0, so with 10 or fewer points the value does not move (or stays
                // 0).
                Int32 scaledSize = (Int32)(0.1 * (maxTrace - 1)); //10% change
                Int32 sign = stepCount > 0 ? 1 : -1;
                // This is an exact zero test. With algoStepSize 1000 and 1001 points, stepping up
                // from 0 gives 1000 * 100 * 1000 / 1001, about 99,900.1. Stepping from 5e6 gives
                // 5.1e6, and stepping down from 0 returns a negative value.
                if (curVal == 0.0)
                    return sign * algoStepSize * scaledSize * (maxTrace - 1) / maxTrace;
                else
                    return curVal + sign * algoStepSize * scaledSize;
            }

            #endregion
        }
        #endregion

        #region MarkerWidthRpgProvider

        /// <summary>
        /// Knob provider for the band span, also inherited unchanged by the band-left and
        /// band-right knob providers.
        /// </summary>
        public class MarkerWidthRpgProvider : INumericStepProvider<Double>
        {
            #region Member vars...

            protected IDataDictionary m_parms;
            protected Int32 m_markerIndex;

            #endregion

            #region Construct

            public MarkerWidthRpgProvider(Int32 mkrIndex, IDataDictionary state)
            { m_parms = state; m_markerIndex = mkrIndex; }

            #endregion

            #region Methods

            /// <summary>
            /// Moves three step units per tick from zero or below, and two step units per tick
            /// otherwise. For a value above zero the result is clamped at 0. With a step of 1000:
            /// from 0 with 2 ticks the result is 6000; from 5000 with -4 ticks it is -3000, which
            /// is clamped to 0; from 0 with -2 ticks it is -6000, with no clamp.
            /// </summary>
            public virtual Double GetNextValue(Double curVal, Int32 rawTicks)
            {
                Double algoStepSize = MarkerParamFactory.MarkerXStep.CalcVal(m_markerIndex, m_parms);
                // A band edge that is zero or negative takes this unclamped branch, while a
                // positive edge stepped below zero by the knob stops at 0.
                if (curVal <= 0.0)
                    return algoStepSize * 3 * rawTicks;
                return Math.Max(0.0, curVal + algoStepSize * 2 * rawTicks);
            }
            #endregion
        }
        #endregion

        #region BandLeftQuantizer

        /// <summary>
        /// Entry quantizer for the band left edge. AdjustValue returns the candidate as given, and
        /// the stored index and state are not read by it.
        /// </summary>
        [DesignerCategory("")]
        public class BandLeftQuantizer : INumericQuantizationProvider<Double>
        {
            #region Methods

            Int32 m_markerIndex;
            IDataDictionary m_parms;

            public BandLeftQuantizer(Int32 mkrIndex, IDataDictionary state)
            { m_markerIndex = mkrIndex; m_parms = state; }

            public Double AdjustValue(Double candidate)
            {
                return candidate;
            }

            #endregion
        }
        #endregion

        #region BandLeftStepProvider

        /// <summary>
        /// Adds only a constructor; GetNextValue comes from MarkerWidthStepProvider as is.
        /// </summary>
        [DesignerCategory("")]
        public class BandLeftStepProvider : MarkerWidthStepProvider
        {
            #region Methods

            public BandLeftStepProvider(Int32 mrkIndex, IDataDictionary state)
                : base(mrkIndex, state)
            { }
            #endregion
        }
        #endregion

        #region BandLeftRpgProvider

        /// <summary>
        /// Adds only a constructor; knob stepping, including the clamp at 0 for positive values,
        /// comes from MarkerWidthRpgProvider.
        /// </summary>
        [DesignerCategory("")]
        public class BandLeftRpgProvider : MarkerWidthRpgProvider
        {
            #region Methods

            public BandLeftRpgProvider(Int32 mrkIndex, IDataDictionary state)
                : base(mrkIndex, state)
            { }            
            #endregion
        }
        #endregion

        #region BandRightQuantizer

        /// <summary>
        /// Entry quantizer for the band right edge, and a pass-through like BandLeftQuantizer.
        /// </summary>
        [DesignerCategory("")]
        public class BandRightQuantizer : INumericQuantizationProvider<Double>
        {
            #region Methods

            Int32 m_markerIndex;
            IDataDictionary m_parms;

            public BandRightQuantizer(Int32 mkrIndex, IDataDictionary state)
            { m_markerIndex = mkrIndex; m_parms = state; }

            public Double AdjustValue(Double candidate)
            {
                return candidate;
            }

            #endregion
        }

        #endregion

        #region BandRightStepProvider

        /// <summary>
        /// Inherits the band-span step behaviour without change.
        /// </summary>
        [DesignerCategory("")]
        public class BandRightStepProvider : MarkerWidthStepProvider
        {
            #region Methods

            public BandRightStepProvider(Int32 mrkIndex, IDataDictionary state)
                : base(mrkIndex, state)
            { }
            #endregion
        }
        #endregion

        #region BandRightRpgProvider

        /// <summary>
        /// Inherits the band-span knob behaviour without change.
        /// </summary>
        [DesignerCategory("")]
        public class BandRightRpgProvider : MarkerWidthRpgProvider
        {
            #region Methods

            public BandRightRpgProvider(Int32 mrkIndex, IDataDictionary state)
                : base(mrkIndex, state)
            { }
            #endregion
        }
        #endregion

        #region Instance Variables


        /// <summary>
        /// Used by Relative() time accuracy on all six time/frequency arrays; its initializer runs
        /// before the constructor body.
        /// </summary>
        private Int32 _timeDomainDigits = 6;
        /// <summary>
        /// The editable arrays are paired with their key-display copies: width with the width key,
        /// left with the left key, and right with the right key.
        /// </summary>
        private IEnumParameterArray _markerFunc;
        private ITimeFreqParameterArray _markerWid;
        private ITimeFreqParameterArray _markerWidKey;
        private ITimeFreqParameterArray _markerBandLeft;
        private ITimeFreqParameterArray _markerBandLeftKey;
        private ITimeFreqParameterArray _markerBandRight;
        private ITimeFreqParameterArray _markerBandRightKey;
        private IBooleanParameterArray _markerBandSpanAuto;
        /// <summary>
        /// The table obtained from "PlatformDatabase" through SafeGet, from which the constructor
        /// reads the span and center-frequency defaults.
        /// </summary>
        private Hashtable _platform;
        private IDataDictionary _state;
        /// <summary>
        /// Point-based band positions, registered under ":X:POSition:STARt", ":X:POSition:STOP" and
        /// ":X:POSition:SPAN".
        /// </summary>
        private IDoubleParameterArray _leftPt;
        private IDoubleParameterArray _rightPt;
        private IDoubleParameterArray _spanPt;

        #endregion
    }
}
