/*
 * Builds and registers the state parameters for twelve waveform markers: X time and position, I/Q
 * and Y readouts, mode, trace, reference marker, and band-function settings. Each is a fixed-size
 * parameter array whose element i is keyed by the same helper, so element i in every array belongs
 * to one marker. Nested step and knob providers compute how each UI increment moves a marker. They
 * read live values such as the selected marker, capture time and trace length from the data
 * dictionary at the moment of each step. After every parameter is built, the constructor calls
 * Initialize, which binds each one to its SCPI command through the base class.
 */
using System;
using System.ComponentModel;

using BriroDor.Utils;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Plugin;
using Agilent.SAPhysics;

using Keysight.SA.Data;
using Keysight.SA.Hooks;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Waveform
{
    #region Marker State Factory
    /// <summary>
    /// Factory that owns the marker parameters for the waveform measurement. The constructor both
    /// creates the parameters and registers their remote commands, so a new parameter must be built
    /// before Initialize runs at the end of the constructor.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryMarker : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Size of every per-marker array and the upper bound for the selected and reference marker
        /// numbers. It is also the number written into the SCPI prefix, so changing it changes the
        /// command strings too.
        /// </summary>
        private const int MarkerCount = 12;
        /// <summary>
        /// Static, so it is shared by every instance. Each X element copies it into
        /// RpgTicksPerRevolution when built, so changing it later does not affect parameters that
        /// already exist.
        /// </summary>
        private static int m_RpgRate = 160;

        private IEnumParameterArray m_MarkerMode;
        private IEnumParameterArray m_MarkerTrace;
        private IBooleanParameterArray m_MarkerState;
        private IIntParameterArray m_RelativeTo;
        private IBooleanParameterArray m_IsRelativeTo;
        private ITimeParameterArray m_MarkerXValue;
        private ITimeParameterArray m_MarkerXPosition;
        private ITimeParameterArray m_MarkerXValueAbs;
        private ITimeParameterArray m_MarkerXPositionAbs;
        private IDoubleParameterArray m_MarkerXPositionDiff;
        private IDoubleParameterArray m_MarkerYValue;
        private IDoubleParameterArray m_MarkerIValue;
        private IDoubleParameterArray m_MarkerQValue;
        private IDoubleParameterArray m_MarkerYDisplayValue;
        private IEnumParameterArray m_MarkerFunctionType;
        private ITimeParameterArray m_MarkerFunctionBandWidth;
        private ITimeParameterArray m_MarkerFunctionBandLeft;
        private ITimeParameterArray m_MarkerFunctionBandRight;
        private IDoubleParameterArray m_MarkerFunctionResult;
        /// <summary>
        /// One-based marker number, from 1 to MarkerCount. The step providers read it through the
        /// key "WAV_SelectedMarker" and subtract one to get an array index.
        /// </summary>
        private IIntParameter m_SelectedMarker;
        private IBooleanParameter m_MarkerCoupleState;
        private IBooleanParameter m_MarkerConfigResolved;
        private WaveformMeas m_Meas;

        public StateFactoryMarker(IDataDictionary data, WaveformMeas meas)
            : base("StateFactoryMarker")
        {
            m_Meas = meas;

            ActiveIFDatabase _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double _maxBW = (double)_activeIfDb.PDB["MaxIFBW"];

            //Set 100 as maximum for band analysis width
            const double _maxFunctionBandPoints = 100.0;

            // X value arrays start at NaN, meaning the marker has no placement yet. NanAllowed
            // lets each element hold that default.
            m_MarkerXValue = new TimeParameterArray();
            m_MarkerXValue.Size = MarkerCount;
            m_MarkerXValue.Key = "WAV_MarkerXValue";
            m_MarkerXValue.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                // Every array takes its element keys from the same helper, so index i addresses
                // the same marker in all of them.
                m_MarkerXValue[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerXValue[i].DisplayName = "Marker " + (i + 1) + " X";
                m_MarkerXValue[i].RpgTicksPerRevolution = m_RpgRate;
                // Knob turns and step keys use separate providers. Both are given the
                // constructor's data dictionary, where they later look up the selected marker and
                // capture time.
                m_MarkerXValue[i].RpgProvider = new MarkerXRpgProvider(data);
                m_MarkerXValue[i].StepProvider = new MarkerXStepProvider(data);
                m_MarkerXValue[i].NanAllowed = true;
                m_MarkerXValue[i].DefaultValue = Double.NaN;
                m_MarkerXValue[i].Value = Double.NaN;
                m_MarkerXValue[i].FormatString = "{0:A15}s";
            }

            m_MarkerXValueAbs = new TimeParameterArray();
            m_MarkerXValueAbs.Size = MarkerCount;
            m_MarkerXValueAbs.Key = "WAV_MarkerXValueAbs";
            m_MarkerXValueAbs.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerXValueAbs[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerXValueAbs[i].NanAllowed = true;
                m_MarkerXValueAbs[i].DefaultValue = Double.NaN;
                m_MarkerXValueAbs[i].Value = Double.NaN;
            }

            m_MarkerXPosition = new TimeParameterArray();
            m_MarkerXPosition.Key = "WAV_MarkerXPosition";
            m_MarkerXPosition.Size = MarkerCount;
            m_MarkerXPosition.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerXPosition[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                // Position steps by a fixed 1.0 per increment, unlike the X value, whose step
                // scales with capture time.
                m_MarkerXPosition[i].StepProvider = new LinearSequenceProvider(1.0);
                m_MarkerXPosition[i].NanAllowed = true;
                m_MarkerXPosition[i].DefaultValue = Double.NaN;
                m_MarkerXPosition[i].Value = Double.NaN;
            }

            m_MarkerXPositionAbs = new TimeParameterArray();
            m_MarkerXPositionAbs.Key = "WAV_MarkerXPositionAbs";
            m_MarkerXPositionAbs.Size = MarkerCount;
            m_MarkerXPositionAbs.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerXPositionAbs[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerXPositionAbs[i].NanAllowed = true;
                m_MarkerXPositionAbs[i].DefaultValue = Double.NaN;
                m_MarkerXPositionAbs[i].Value = Double.NaN;
            }

            m_MarkerXPositionDiff = new DoubleParameterArray();
            m_MarkerXPositionDiff.Key = "WAV_MarkerXPositionDiff";
            m_MarkerXPositionDiff.Size = MarkerCount;
            m_MarkerXPositionDiff.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerXPositionDiff[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                // The assignment chains right to left, so DefaultValue and Value both become 0.0.
                m_MarkerXPositionDiff[i].Value = m_MarkerXPositionDiff[i].DefaultValue = 0.0;
            }

            m_MarkerYValue = new DoubleParameterArray();
            m_MarkerYValue.Size = MarkerCount;
            m_MarkerYValue.Key = "WAV_MarkerYValue";
            m_MarkerYValue.DefaultValue = 0.0;
            // The only marker array tagged with the Meas save-recall bit. Every other parameter
            // here uses App.
            m_MarkerYValue.SaveRecallType = StateChangeBit.Meas;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerYValue[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerYValue[i].NanAllowed = true;
            }

            m_MarkerIValue = new DoubleParameterArray();
            m_MarkerIValue.Size = MarkerCount;
            m_MarkerIValue.Key = "WAV_MarkerIValue";
            m_MarkerIValue.DefaultValue = 0.0;
            m_MarkerIValue.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerIValue[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerIValue[i].NanAllowed = true;
            }

            m_MarkerQValue = new DoubleParameterArray();
            m_MarkerQValue.Size = MarkerCount;
            m_MarkerQValue.Key = "WAV_MarkerQValue";
            m_MarkerQValue.DefaultValue = 0.0;
            m_MarkerQValue.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerQValue[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerQValue[i].NanAllowed = true;
            }

            m_MarkerYDisplayValue = new DoubleParameterArray();
            m_MarkerYDisplayValue.Size = MarkerCount;
            m_MarkerYDisplayValue.Key = "WAV_MarkerYDisplayValue";
            m_MarkerYDisplayValue.DefaultValue = 0.0;
            m_MarkerYDisplayValue.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerYDisplayValue[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerYDisplayValue[i].NanAllowed = true;
            }

            EnumMemberInfoHashtable markerModeTable = new EnumMemberInfoHashtable();
            // Only these three modes are offered for selection. Every element starts and resets at
            // Off.
            markerModeTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eMarkerMode.Delta, true));
            markerModeTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eMarkerMode.Normal, true));
            markerModeTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eMarkerMode.Off, true));

            m_MarkerMode = new EnumParameterArray<eMarkerMode>(markerModeTable, true);
            m_MarkerMode.Size = MarkerCount;
            m_MarkerMode.Key = "WAV_MarkerMode";
            m_MarkerMode.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerMode[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerMode[i].DefaultValue = eMarkerMode.Off;
                m_MarkerMode[i].Value = eMarkerMode.Off;
            }

            m_MarkerTrace = EnumParameterArray<MarkerTraceType>.EasyCreateEnumParameterArray(MarkerTraceType.RfEnvelope, true);
            m_MarkerTrace.Size = MarkerCount;
            m_MarkerTrace.Key = "WAV_MarkerTrace";
            m_MarkerTrace.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerTrace[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
            }

            m_RelativeTo = new IntParameterArray();
            m_RelativeTo.Size = MarkerCount;
            m_RelativeTo.Key = "WAV_RelativeTo";
            m_RelativeTo.MaximumValue = MarkerCount;
            m_RelativeTo.MinimumValue = 1;
            m_RelativeTo.SaveRecallType = StateChangeBit.App;

            // The default reference for each marker is the next marker, wrapping at the end. In
            // one-based terms, marker 1 refers to 2, marker 11 refers to 12, and marker 12 (i ==
            // 11) wraps to 1. Every default therefore stays inside the 1 to MarkerCount range set
            // above.
            for (int i = 0; i < MarkerCount; i++)
            {
                m_RelativeTo[i].StepProvider = new LinearSequenceProvider(1);
                // The last element is special-cased because i + 2 would give 13, which is above
                // MaximumValue.
                if (i == MarkerCount - 1)
                {
                    m_RelativeTo[i].DefaultValue = 1;
                    m_RelativeTo[i].Value = 1;
                }
                else
                {
                    m_RelativeTo[i].DefaultValue = i + 2;
                    m_RelativeTo[i].Value = i + 2;
                }

                m_RelativeTo[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
            }

            m_IsRelativeTo = new BooleanParameterArray();
            m_IsRelativeTo.Size = MarkerCount;
            m_IsRelativeTo.Key = "WAV_IsRelativeToMarker";
            m_IsRelativeTo.DefaultValue = false;
            m_IsRelativeTo.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_IsRelativeTo[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
            }

            m_MarkerState = new BooleanParameterArray();
            m_MarkerState.Size = MarkerCount;
            m_MarkerState.Key = "WAV_MarkerState";
            m_MarkerState.DefaultValue = false;
            m_MarkerState.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerState[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
            }

            m_MarkerCoupleState = new BooleanParameter();
            m_MarkerCoupleState.Key = "WAV_MarkerCoupleState";
            m_MarkerCoupleState.DefaultValue = false;
            m_MarkerCoupleState.Value = false;
            m_MarkerCoupleState.SaveRecallType = StateChangeBit.App;

            EnumMemberInfoHashtable bandFunctionTable = new EnumMemberInfoHashtable();
            bandFunctionTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Noise, true));
            bandFunctionTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Bpower, true));
            bandFunctionTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Bdensity, true));
            bandFunctionTable.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(eBandFunctionType.Off, true));

            m_MarkerFunctionType = new EnumParameterArray<eBandFunctionType>(bandFunctionTable, true);
            m_MarkerFunctionType.Size = MarkerCount;
            m_MarkerFunctionType.Key = "WAV_MarkerFunctionType";
            m_MarkerFunctionType.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerFunctionType[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerFunctionType[i].DefaultValue = eBandFunctionType.Off;
                m_MarkerFunctionType[i].Value = eBandFunctionType.Off;
            }

            m_MarkerFunctionBandWidth = new TimeParameterArray();
            m_MarkerFunctionBandWidth.Size = MarkerCount;
            m_MarkerFunctionBandWidth.Key = "WAV_MarkerFunctionBandWidth";
            m_MarkerFunctionBandWidth.DefaultValue = 0.0;
            m_MarkerFunctionBandWidth.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerFunctionBandWidth[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerFunctionBandWidth[i].DisplayName = "Band Span";
                m_MarkerFunctionBandWidth[i].NanAllowed = true;
                m_MarkerFunctionBandWidth[i].FormatString = "{0:A3}s";
                // The span, left and right elements share the same 0 to _maxFunctionBandPoints
                // range.
                m_MarkerFunctionBandWidth[i].MaxValue = _maxFunctionBandPoints;
                m_MarkerFunctionBandWidth[i].MinValue = 0.0;
                // The band step providers look up capture time in meas.DataDictionary, not in the
                // data argument used by the X providers.
                m_MarkerFunctionBandWidth[i].StepProvider = new MarkerWidthStepProvider(meas.DataDictionary);
                // The knob step for the span scales with the span element's own current value.
                m_MarkerFunctionBandWidth[i].RpgProvider = new MarkerBandRpgProvider(m_MarkerFunctionBandWidth[i]);
            }

            m_MarkerFunctionBandLeft = new TimeParameterArray();
            m_MarkerFunctionBandLeft.Size = MarkerCount;
            m_MarkerFunctionBandLeft.Key = "WAV_MarkerFunctionBandLeft";
            m_MarkerFunctionBandLeft.DefaultValue = 0.0;
            m_MarkerFunctionBandLeft.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerFunctionBandLeft[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerFunctionBandLeft[i].DisplayName = "Band Left";
                m_MarkerFunctionBandLeft[i].NanAllowed = true;
                m_MarkerFunctionBandLeft[i].FormatString = "{0:A5}s";
                m_MarkerFunctionBandLeft[i].MaxValue = _maxFunctionBandPoints;
                m_MarkerFunctionBandLeft[i].MinValue = 0.0;
                m_MarkerFunctionBandLeft[i].StepProvider = new MarkerWidthStepProvider(meas.DataDictionary);
                // The left edge's knob step is scaled by the same marker's span element, not by
                // its own value. The right edge below does the same.
                m_MarkerFunctionBandLeft[i].RpgProvider = new MarkerBandRpgProvider(m_MarkerFunctionBandWidth[i]);
            }

            m_MarkerFunctionBandRight = new TimeParameterArray();
            m_MarkerFunctionBandRight.Size = MarkerCount;
            m_MarkerFunctionBandRight.Key = "WAV_MarkerFunctionBandRight";
            m_MarkerFunctionBandRight.DefaultValue = 0.0;
            m_MarkerFunctionBandRight.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerFunctionBandRight[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerFunctionBandRight[i].DisplayName = "Band Right";
                m_MarkerFunctionBandRight[i].NanAllowed = true;
                m_MarkerFunctionBandRight[i].FormatString = "{0:A5}s";
                m_MarkerFunctionBandRight[i].MaxValue = _maxFunctionBandPoints;
                m_MarkerFunctionBandRight[i].MinValue = 0.0;
                m_MarkerFunctionBandRight[i].StepProvider = new MarkerWidthStepProvider(meas.DataDictionary);
                m_MarkerFunctionBandRight[i].RpgProvider = new MarkerBandRpgProvider(m_MarkerFunctionBandWidth[i]);
            }

            m_MarkerFunctionResult = new DoubleParameterArray();
            m_MarkerFunctionResult.Size = MarkerCount;
            m_MarkerFunctionResult.Key = "WAV_MarkerFunctionResult";
            m_MarkerFunctionResult.DefaultValue = 0.0;
            m_MarkerFunctionResult.SaveRecallType = StateChangeBit.App;

            for (int i = 0; i < MarkerCount; i++)
            {
                m_MarkerFunctionResult[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_MarkerFunctionResult[i].NanAllowed = true;
            }

            m_SelectedMarker = new IntParameter();
            m_SelectedMarker.Key = "WAV_SelectedMarker";
            // AllowReentrantCalls is set on this parameter only. FormattedValue "1" matches the
            // initial Value of 1 under the "{0:D}" format.
            m_SelectedMarker.AllowReentrantCalls = true;
            m_SelectedMarker.DisabledErrorMessage = "";
            m_SelectedMarker.FormatString = "{0:D}";
            m_SelectedMarker.FormattedValue = "1";
            m_SelectedMarker.MaxValue = MarkerCount;
            m_SelectedMarker.MinValue = 1;
            m_SelectedMarker.DefaultValue = 1;
            m_SelectedMarker.Value = 1;
            m_SelectedMarker.SaveRecallType = StateChangeBit.App;

            m_MarkerConfigResolved = new BooleanParameter();
            m_MarkerConfigResolved.Key = "WAV_MarkerConfigResolved";
            m_MarkerConfigResolved.DefaultValue = false;
            m_MarkerConfigResolved.Value = false;
            m_MarkerConfigResolved.SaveRecallType = StateChangeBit.App;

            // Runs last, because the SCPI setup reads every parameter field and needs them all to
            // be constructed.
            Initialize();
        }

        #region Marker State Factory specific Additional settings

        /// <summary>
        /// X Axis Step provider class
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider
        {
            protected IDataDictionary m_data;
            protected int m_markerIndex;

            public MarkerXStepProvider(IDataDictionary state)
            {
                m_data = state;
            }

            /// <summary>
            /// Moves the X value by one tenth of the used capture time per step, scaled by
            /// stepCount and keeping its sign. For example, with a 1 ms capture time and stepCount
            /// = -2, the value moves by -2 × 100 µs = -200 µs. The capture time is cast to
            /// IDoubleParameter here.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                double nextStepValue = 0;

                // The marker number is read fresh on every call, so the result follows whichever
                // marker is selected at that moment.
                int selMarker = ((IIntParameter)m_data["WAV_SelectedMarker"]).Value;
                int index = selMarker - 1;

                if (index < 0 || index > MarkerCount)
                    index = 0;

                double CaptureTime = ((IDoubleParameter)m_data["WAV_Used_CaptureTime"]).Value;

                nextStepValue = curVal + stepCount * (CaptureTime / 10);

                return nextStepValue;
            }
        }

        /// <summary>
        /// Knob provider for marker X. It converts knob ticks into time using the spacing between
        /// points of the RF envelope trace.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider
        {
            protected IDataDictionary m_data;
            protected int m_markerIndex;

            public MarkerXRpgProvider(IDataDictionary state)
            {
                m_data = state;
            }

            /// <summary>
            /// Moves the X value by rpgTicks × capture time ÷ trace length, so one tick is one
            /// trace point. For example, with a 10 ms capture and 1000 points, 3 ticks move the
            /// value by 3 × 10 µs = 30 µs. The quotient is computed in double arithmetic, so a
            /// trace length of 0 gives an infinite or NaN step instead of throwing.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rpgTicks)
            {
                double nextStepValue = 0;

                int selMarker = ((IIntParameter)m_data["WAV_SelectedMarker"]).Value;
                int index = selMarker - 1;

                if (index < 0 || index > MarkerCount)
                    index = 0;

                // Both lookups use "as", so a missing entry or a different type yields null, and
                // the later .Value access throws.
                IIntParameter rfEnvTraceLength = m_data["WAV_RfEnvTraceLength"] as IIntParameter;
                ITimeParameter captTime = m_data["WAV_Used_CaptureTime"] as ITimeParameter;

                double timePerTick = rpgTicks * captTime.Value / rfEnvTraceLength.Value;

                nextStepValue = curVal + timePerTick;

                return nextStepValue;
            }
        }
        
        /// <summary>
        /// Step provider class for marker width
        /// </summary>
        [DesignerCategory("")]
        public class MarkerWidthStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider
        {
            protected IDataDictionary m_data;
            protected int m_markerIndex;

            public MarkerWidthStepProvider(IDataDictionary state)
            {
                m_data = state;
            }

            /// <summary>
            /// Moves the value by exactly one tenth of the capture time in the direction of
            /// stepCount; the magnitude of stepCount is ignored. For example, with a 2 ms capture,
            /// stepCount = 3 adds 200 µs and stepCount = -5 subtracts 200 µs. A stepCount of 0
            /// falls to the else branch and subtracts.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                double stepValue = 0;
                double nextStepValue = Double.NaN;

                // Capture time is read on each call, so the step size follows the current
                // acquisition length.
                double captTime = ((ITimeParameter)m_data["WAV_Used_CaptureTime"]).Value;

                double linearStep = captTime / 10;
                                
                stepValue = (double)linearStep;

                if (stepCount > 0)
                {
                    nextStepValue = curVal + stepValue;
                }
                else
                {
                    nextStepValue = curVal - stepValue;
                }

                return nextStepValue;
            }
        }

        /// <summary>
        /// Band Span rpg provider class
        /// </summary>
        [DesignerCategory("")]
        public class MarkerBandRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider
        {
            protected int m_markerIndex;
            private ITimeParameter m_BandObj;

            /// <summary>
            /// Holds the span parameter whose current value sets the tick size. Left, right and
            /// span elements of one marker share the same span object.
            /// </summary>
            public MarkerBandRpgProvider(ITimeParameter bandObj)
            {
                m_BandObj = bandObj;
            }

            /// <summary>
            /// One tick is one twentieth of the current span. For example, with a 1 ms span, 4
            /// ticks add 4 × 50 µs = 200 µs. When the span is 0 the step is 0, so turning the knob
            /// leaves the value unchanged.
            /// </summary>
            public virtual double GetNextValue(double curVal, int rawTicks)
            {
                double nextStepValue = 0;

                double timePerTick = m_BandObj.Value / 20;

                nextStepValue = curVal + (rawTicks * timePerTick);

                return nextStepValue;
            }
        }

        #endregion

        #region	Additional Settings
        private void Initialize()
        {
            // SCPI registration is the only setup done after the parameters are built.
            SetupScpiCommand();
        }
        protected void SetupScpiCommand()
        {
            // With MarkerCount equal to 12, this gives ":CALCulate:WAVeform:MARKer<12>", and each
            // array command below appends its own suffix to it.
            string scpi = ":CALCulate:WAVeform:MARKer<" + MarkerCount.ToString() + ">";
            // The empty angle brackets go with the four-argument overload used for the single,
            // non-array couple parameter.
            string coupleScpi = ":CALCulate:WAVeform:MARKer<>";

            base.SetScpiCommand(m_MarkerXValue, scpi + ":X", true, true, false);
            // The absolute X value and position are registered under a diagnostic command tree,
            // with the count written literally rather than taken from MarkerCount.
            base.SetScpiCommand(m_MarkerXValueAbs, ":DIAGnostic:WAVeform:MARK<12>:ABS:X", true, true, false);
            base.SetScpiCommand(m_MarkerXPosition, scpi + ":X:POSition", true, true, false);
            base.SetScpiCommand(m_MarkerXPositionAbs, ":DIAGnostic:WAVeform:MARK<12>:ABS:X:POS", true, true, false);
            base.SetScpiCommand(m_MarkerMode, scpi + ":MODE", true, true, false);
            base.SetScpiCommand(m_MarkerTrace, scpi + ":TRACe", true, true, false);
            base.SetScpiCommand(m_RelativeTo, scpi + ":REFerence", true, true, false);
            base.SetScpiCommand(m_MarkerState, scpi + ":STATe", true, true, false);
            base.SetScpiCommand(m_MarkerCoupleState, coupleScpi + ":COUPle[:STATe]", true, true);

            base.SetScpiCommand(m_MarkerFunctionType, scpi + ":FUNCtion", true, true, false);
            base.SetScpiCommand(m_MarkerFunctionBandWidth, scpi + ":FUNCtion:BAND:SPAN", true, true, false);
            base.SetScpiCommand(m_MarkerFunctionBandLeft, scpi + ":FUNCtion:BAND:LEFT", true, true, false);
            base.SetScpiCommand(m_MarkerFunctionBandRight, scpi + ":FUNCtion:BAND:RIGHt", true, true, false);
            base.SetScpiCommand(m_MarkerFunctionResult, scpi + ":FUNCtion:RESult", true, true, false);

            // 2 SCPI commands to access the same marker function parameter. The immediately following line
            //    specify the command that should be displayed during SAVE STATE commands. This command should be
            //    identical to the command listed above in the function type case.
            base.SetScpiCommand(m_MarkerFunctionType, scpi + ":FUNCtion", true, true, false);

            // add an alias
            _scpiExtender.SetArrayScpiAlias(m_MarkerFunctionBandWidth, scpi + ":X:SPAN", true, true, false);
        }
        #endregion
    }
    #endregion
}
