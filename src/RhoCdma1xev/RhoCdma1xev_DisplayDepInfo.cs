/*
 * Dependency-info classes keep the Rho CDMA 1xEV display, measurement and marker parameters
 * consistent with one another. A class wraps a parameter or parameter array (or a measurement) and
 * passes the dependency-info types it follows (its superiors) to its base. It recomputes its value
 * in FirstChange, Adjust or the per-element hooks when the resolver reaches it. The I/Q combined
 * power bar switch is state shared by several marker classes: when it is On, a marker on trace
 * index 78 works in doubled X positions. The X-index and Y classes therefore apply ×2 and the
 * absolute-X class applies ÷2, and those conversions must stay matched. Symbol and chip marker
 * positions are clamped or reset as the channel type, measurement interval or selected trace
 * change.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Measurements.MarkerDepInfos;
using Common.DR;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RhoCdma1xev
{
#region "Display Dependent Information Classes"

    /// <summary>
    /// Derives the X Delta parameter from the interpolation switch: 0.25 when interpolation is Off,
    /// 1 for any other value. Listing the interpolation dependency info as its superior lets the
    /// resolver reach this class after the interpolation setting changes.
    /// </summary>
    public class RhoCdma1xev_Disp_xDeltaDepInfo : DataObjDepInfo
    {
        public RhoCdma1xev_Disp_xDeltaDepInfo( IDataDictionary data) : base( data.SafeGet<IDoubleParameter>("X Delta"), data, m_superiors )
        {
            m_Interpolation =  data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_xDelta = data.SafeGet<IDoubleParameter>("X Delta");
        }

        /// <summary>
        /// The value is set before base.FirstChange runs, so the base already sees the new X Delta;
        /// Adjust follows the same order, so first setup and later propagation give the same
        /// result.
        /// </summary>
        public override void FirstChange()
        {
            doChange();

            base.FirstChange();
        }

        public override void Adjust()
        {
            doChange();

            base.Adjust();
        }

        /// <summary>
        /// Only OnOffValue.Off selects 0.25; On, or any other value, falls to the else branch and
        /// gives 1.
        /// </summary>
        private void doChange()
        {

            if (m_Interpolation.Value == OnOffValue.Off)
            {
                m_xDelta.Value = 0.25;
            }
            else
            {
                m_xDelta.Value = 1;
            }
        }

        /// <summary>
        /// This field is static, so it is initialized before the constructor passes it to the base
        /// constructor.
        /// </summary>
        static private Type[] m_superiors = new Type[] { 
            typeof(RhoCdma1xev_Disp_InterpolationDepInfo)
        };

        IOnOffParameter m_Interpolation;
        IDoubleParameter m_xDelta;
    }

    /// <summary>
    /// A node for the I/Q combined power bar switch with no superiors. Other classes, such as
    /// FakeMarkerTraceArrayDepInfo, name it as their superior so they are adjusted when the switch
    /// toggles.
    /// </summary>
    public class RhoCdma1xev_Disp_IQCombineDepInfo : DataObjDepInfo
    {
        public RhoCdma1xev_Disp_IQCombineDepInfo(IDataDictionary data)
            : base(data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar"), data, m_superiors)
        {
            m_iqCombined = data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
        }

        static private Type[] m_superiors = new Type[] { };
        IOnOffParameter m_iqCombined;
    }



#endregion Display Dependent Information Classes

#region "Measurement Dependent Information Classes"

    /// <summary>
    /// Restarts the measurement after any of its superiors adjusts: capture interval, measurement
    /// offset, subtype, data modulation scheme or preamble length.
    /// </summary>
    public class StateFactory_RhoCdma1xev_MeasMeasRestartDepInfo : DependencyInfo
    {
        public StateFactory_RhoCdma1xev_MeasMeasRestartDepInfo(IMeasurement theMeas) : base(m_superiors)
        {
            m_theMeas = theMeas;
        }

        public override void Adjust()
        {
            // base.Adjust is not called, so the only action here is the abort and restart.
            m_theMeas.AbortAndRestart();
        }

        static private Type[] m_superiors = new Type[]{ 
            typeof(RhoCdma1xev_Meas_CaptureIntervalDepInfo) ,
            typeof(RhoCdma1xev_Meas_MeasOffsetDepInfo)  ,
            typeof(RhoCdma1xev_Meas_SubTypeDepInfo)  ,
            typeof(RhoCdma1xev_Meas_DataModSchemeDepInfo)  ,
            typeof(RhoCdma1xev_Meas_PreambleLengthDepInfo)
        };

        IMeasurement m_theMeas;
    }

#endregion Measurement Dependent Information Classes

#region "Marker Dependent Information Classes"

    //  ------------------------------------------------------------------
    public class RhoMarkerYDepInfo : MarkerYDepInfo
    {
        public RhoMarkerYDepInfo(SAListParameterArray<double> resultTrace,
                                 IDoubleParameterArray markerYArray,
                                 IDoubleParameterArray markerAbsXArray,
                                 IIntParameterArray markerTraceArray,
                                 IBooleanParameterArray markerStateArray,
                                 IEnumParameterArray markerTypeArray,
                                 IIntParameterArray relativeToArray,
                                 IBooleanParameterArray isMarkerFctnOnArray,
                                 IBooleanParameter isAnyMarkerOn,
                                 IDoubleParameter centerFreq,
                                 IDoubleParameter span,
                                 IOnOffParameter iqCombined) 
                                : base(resultTrace, 
                                       markerYArray, 
                                       markerAbsXArray, 
                                       markerTraceArray, 
                                       markerStateArray, 
                                       markerTypeArray, 
                                       relativeToArray, 
                                       isMarkerFctnOnArray, 
                                       isAnyMarkerOn, 
                                       centerFreq, 
                                       span)
        {
            // _name carries the base class name instead of this subclass's name, so name
            // comparisons, like the one against typeof(ResultTraceDepInfo).Name in
            // RhoMarkerAbsXArrayDepInfo, see the standard name.
            _name = typeof(MarkerYDepInfo).Name;

            m_iqCombined = iqCombined;

        }

        /// <summary>
        /// Writes the Y value for marker index from a trace. Marker trace values are one-based, so
        /// Value - 1 gives the trace index used in every test. An empty trace gives NaN before any
        /// indexing can fail.
        /// </summary>
        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = Double.NaN;
                return;
            }

            // The switch acts on the zero-based trace index: trace number 75 hits case 74.
            switch (_markerTraceArray[index].Value - 1)
            {

                // Trace index 74 exits without writing, so that marker's Y keeps whatever value it
                // held before.
                case 74:
                    break;

                default:
                    double x;
                    // With I/Q combined On, the absolute X of a marker on trace index 78 is
                    // doubled before indexing; for example, X 2.5 becomes 5.
                    if ((_markerTraceArray[index].Value - 1 == 78) && (m_iqCombined.Value == OnOffValue.On))
                    {
                        x = _markerAbsXArray[index].Value * 2;
                    }
                    else
                    {
                        x = _markerAbsXArray[index].Value;
                    }

                    if (_markerTypeArray[index].Value.Equals(MarkerType.Normal))
                    {
                        // Trace index 65 is read at position 2*X, so only X up to Length/2 - 1 is
                        // valid. With Length 9, integer division gives a limit of 3, and X 3.7
                        // passes and reads trace[6] after truncation.
                        if (_markerTraceArray[index].Value - 1 == 65)
                        {
                            if (x >= 0 && x <= trace.Length / 2 - 1)
                            {
                                _markerYArray[index].Value = (double)trace[(int)x * 2];
                            }
                            else
                            {
                                _markerYArray[index].Value = Double.NaN;
                            }
                        }
                        else
                        {
                            // A fractional X passes the range test and is truncated by the cast;
                            // for example, Length 10 and X 4.9 read trace[4].
                            if (x >= 0 && x <= trace.Length - 1)
                            {
                                _markerYArray[index].Value = (double)trace[(int)x];
                            }
                            else
                            {
                                _markerYArray[index].Value = Double.NaN;
                            }
                        }
                    }
                    else if (_markerTypeArray[index].Value.Equals(MarkerType.Delta))
                    {
                        // RelativeTo is one-based like the trace numbers. The reference marker's X
                        // gets the same doubling rule, decided by the reference marker's own trace.
                        int refIndex = _relativeToArray[index].Value - 1;

                        double refX;
                        if ((_markerTraceArray[refIndex].Value - 1 == 78) && (m_iqCombined.Value == OnOffValue.On))
                        {
                            refX = _markerAbsXArray[refIndex].Value * 2;
                        }
                        else
                        {
                            refX = _markerAbsXArray[refIndex].Value;
                        }

                        // When both markers select the same trace number, the marker's own trace
                        // is reused. Otherwise the reference trace is fetched from _traceArray
                        // using the reference marker's one-based trace number minus 1.
                        ListValue refTrace = null;

                        if (_markerTraceArray[index].Value == _markerTraceArray[refIndex].Value)
                        {
                            refTrace = trace;
                        }
                        else
                        {
                            refTrace = _traceArray[_markerTraceArray[refIndex].Value - 1].Value;
                        }

                        // The four branches cover whether the marker and the reference each sit on
                        // trace index 65. Each side uses its own indexing and range test, and Y is
                        // the marker sample minus the reference sample. For example, the marker on
                        // 65 at X 2 reads trace[4] = -10, the reference elsewhere at refX 3 reads
                        // -14, and Y is 4. If either side is out of range, Y is NaN.
                        if (_markerTraceArray[index].Value - 1 == 65)
                        {
                            if (_markerTraceArray[refIndex].Value - 1 == 65)
                            {
                                if ((x >= 0 && x <= trace.Length / 2 - 1) && (refX >= 0 && refX <= refTrace.Length / 2 - 1))
                                {
                                _markerYArray[index].Value = (double)trace[(int)x * 2] - (double)refTrace[(int)refX * 2];
                                }
                                else
                                {
                                    _markerYArray[index].Value = Double.NaN;
                                }
                            }
                            else
                            {
                                if ((x >= 0 && x <= trace.Length / 2 - 1) && (refX >= 0 && refX <= refTrace.Length - 1))
                                {
                                _markerYArray[index].Value = (double)trace[(int)x * 2] - (double)refTrace[(int)refX];
                                }
                                else
                                {
                                    _markerYArray[index].Value = Double.NaN;
                                }
                            }
                        }
                        else
                        {
                            if (_markerTraceArray[refIndex].Value - 1 == 65)
                            {
                                if ((x >= 0 && x <= trace.Length - 1) && (refX >= 0 && refX <= refTrace.Length / 2 - 1))
                                {
                                _markerYArray[index].Value = (double)trace[(int)x] - (double)refTrace[(int)refX * 2];
                                }
                                else
                                {
                                    _markerYArray[index].Value = Double.NaN;
                                }
                            }
                            else
                            {
                                if ((x >= 0 && x <= trace.Length - 1) && (refX >= 0 && refX <= refTrace.Length - 1))
                                {
                                _markerYArray[index].Value = (double)trace[(int)x] - (double)refTrace[(int)refX];
                                }
                                else
                                {
                                    _markerYArray[index].Value = Double.NaN;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only Normal and Delta markers are computed here; any other marker type
                        // throws.
                        throw new System.Exception("RhoMarkerYDepInfo : Unspecified MarkerType");
                    }
                    break;
            }
        }

        IOnOffParameter m_iqCombined;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo
    {
        /// <summary>
        /// Extends the standard marker-type handling with the marker trace selection. A marker that
        /// is both Delta and on the X-axis trace skips MarkerTypeChanged in both element hooks.
        /// </summary>
        public RhoMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray,
                                         IDoubleParameterArray markerAbsXArray,
                                         IDoubleParameterArray markerXArray,
                                         IIntParameterArray relativeToArray,
                                         IBooleanParameterArray markerStateArray,
                                         IBooleanParameter isMarkerCoupling,
                                         IDoubleParameter centerFrequency,
                                         IEnumParameterArray markerTraceArray)
                : base(markerTypeArray,
                        markerAbsXArray,
                        markerXArray,
                        relativeToArray,
                        markerStateArray,
                        isMarkerCoupling,
                        centerFrequency)
        {
            _name = typeof(MarkerTypeArrayDepInfo).Name;
            m_markerTraceArray = markerTraceArray;
        }

        /// <summary>
        /// For every other trace and type pair, this sets _isFirstChanged and runs
        /// MarkerTypeChanged immediately.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            int trace = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (MarkerType)_markerTypeArray[indexThatChanged].Value;

            if (trace != (int)MarkerTrace.XAxis || type != MarkerType.Delta)
            {
                _isFirstChanged = true;
                MarkerTypeChanged(indexThatChanged);
            }
        }

        /// <summary>
        /// When _isFirstChanged is set, the change was already handled in ElementFirstChanged, so
        /// MarkerTypeChanged is skipped and the flag is cleared. An ElementChanged without a
        /// preceding first change runs MarkerTypeChanged here.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            int trace = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (MarkerType)_markerTypeArray[indexThatChanged].Value;

            if (trace != (int)MarkerTrace.XAxis || type != MarkerType.Delta)
            {
                if (!_isFirstChanged)
                {
                    MarkerTypeChanged(indexThatChanged);
                }
                _isFirstChanged = false;
            }
        }

        /// <summary>
        /// The absolute X is reset to 0 only when the previous type was RefLevel; every other
        /// transition keeps the marker's current X.
        /// </summary>
        protected override void InitMarkerXValue(int index)
        {
            if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.RefLevel))
            {
                _markerAbsXArray[index].Value = 0;
            }
        }

        IEnumParameterArray m_markerTraceArray;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerXArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Follows RhoMarkerStateArrayDepInfo, so marker X is revisited whenever a marker's on/off
        /// state changes.
        /// </summary>
        public RhoMarkerXArrayDepInfo(IBooleanParameterArray markerStateArray, IDoubleParameterArray markerXArray)
            : base(markerXArray, null, new Type[] { typeof(RhoMarkerStateArrayDepInfo) })
        {
            m_markerStateArray = markerStateArray;
            m_markerXArray = markerXArray;
        }

        /// <summary>
        /// Turning a marker off sets its X to NaN; turning it on leaves X as it is.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            if (!m_markerStateArray[indexThatChanged].Value)
            {
                m_markerXArray[indexThatChanged].Value = Double.NaN;
            }
        }

        /// <summary>
        /// The changed index comes from the instigating parameter array and is used to index the
        /// state and X arrays. An instigator that is not a ParameterArrayDepInfo does nothing.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo a = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (a != null && !m_markerStateArray[a.ChangedIndex].Value)
            {
                m_markerXArray[a.ChangedIndex].Value = Double.NaN;
            }
        }



        protected IBooleanParameterArray m_markerStateArray;
        protected IDoubleParameterArray m_markerXArray;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerStateArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// A node for the marker state array with no superiors. RhoMarkerXArrayDepInfo names it as
        /// its superior.
        /// </summary>
        public RhoMarkerStateArrayDepInfo(IBooleanParameterArray markerStateArray)
            : base(markerStateArray, null, new Type[] { })
        {
            m_markerStateArray = markerStateArray;
        }

        protected IBooleanParameterArray m_markerStateArray;
    }

    //  ------------------------------------------------------------------
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Mirrors the enum marker-trace array into an integer array one higher, and refreshes the
        /// X step, knob increment and unit of the markers. It follows the I/Q combined switch, so
        /// toggling that switch reruns the refresh through Adjust.
        /// </summary>
        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IOnOffParameter iqCombined)
            : base(markerTraceArray, null, new Type[] { typeof(RhoCdma1xev_Disp_IQCombineDepInfo) })
        {
            m_markerTraceArray = markerTraceArray;
            m_fakeMarkerTraceArray = fakeMarkerTraceArray;
            m_markerXArray = markerXArray;
            m_iqCombined = iqCombined;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Adding 1 gives the one-based trace number that the other marker classes later reduce
            // by 1; for example, enum value 5 is stored as 6.
            m_fakeMarkerTraceArray[indexThatChanged].Value = (int)m_markerTraceArray[indexThatChanged].Value + 1;
            AdjustStepAndUnit();
        }

        public override void Adjust()
        {
            AdjustStepAndUnit();
        }

        private void AdjustStepAndUnit()
        {
            // Walks markers 0 to 11, the same count as MarkerInSymbolDepInfo.MARKER_NUM, whichever
            // marker actually changed.
            for (int i = 0; i < 12; i++)
            {
                double step;
                string unit;
                // CDPower with I/Q combined On gets steps of 0.5. Every other case gets a step of
                // 1, and X is truncated toward zero: 3.5 becomes 3 and -2.5 becomes -2. NaN is
                // skipped, because casting NaN to int gives no meaningful integer.
                if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.CDPower && m_iqCombined.Value == OnOffValue.On)
                {
                    step = 0.5;
                }
                else
                {
                    step = 1;
                    if (!Double.IsNaN(m_markerXArray[i].Value))
                        m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
                }
                m_markerXArray[i].StepProvider = new ConstantStepProvider(step);
                m_markerXArray[i].RpgProvider = new ConstantStepProvider(step);

                // The unit depends only on the trace: empty for CDPower and "chips" for every
                // other trace, whatever the I/Q switch is set to.
                if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.CDPower)
                {
                    unit = "";
                }
                else
                {
                    unit = "chips";
                }
                m_markerXArray[i].FormattedValueSuffix = unit;
            }
        }


        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_fakeMarkerTraceArray;
        private IDoubleParameterArray m_markerXArray;
        private IOnOffParameter m_iqCombined;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo
    {
        /// <summary>
        /// Turns a marker's X index back into absolute X. The value is halved for trace index 78
        /// with I/Q combined On, which is the inverse of the doubling in the X-index and Y classes.
        /// </summary>
        public RhoMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray,
                                         IDoubleParameterArray markerXArray,
                                         IDoubleParameterArray markerXIndexArray,
                                         IBooleanParameterArray markerStateArray,
                                         IIntParameterArray markerTraceArray,
                                         IEnumParameterArray markerTypeArray,
                                         SAListParameterArray<double> traceArray,
                                         IIntParameterArray markerRefArray,
                                         IDoubleParameter centerFrequency,
                                         IDoubleParameter span,
                                         IOnOffParameter iqCombined)
            : base(
                markerAbsXArray,
                markerXArray,
                markerXIndexArray,
                markerStateArray,
                markerTraceArray,
                markerTypeArray,
                traceArray,
                markerRefArray,
                centerFrequency,
                span)
        {
            _name = typeof(MarkerAbsXArrayDepInfo).Name;

            m_iqCombined = iqCombined;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo a = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // Returns early when there is no array instigator, or when the instigator is named
            // like the result-trace dependency, so new trace data never moves a marker's absolute
            // X.
            if (a == null || (a.Name == typeof(ResultTraceDepInfo).Name))
            {
                return;
            }

            int index = a.ChangedIndex;

            // Only markers that are on are updated; for example, X index 7 on trace index 78 with
            // I/Q On gives absolute X 3.5.
            if (_markerStateArray[index].Value)
            {
                if ((_markerTraceArray[index].Value - 1) == 78 && m_iqCombined.Value == OnOffValue.On)
                {
                    _markerAbsXArray[index].Value = _markerXIndexArray[index].Value / 2;
                }
                else
                {
                    _markerAbsXArray[index].Value = _markerXIndexArray[index].Value;
                }
            }
        }

        IOnOffParameter m_iqCombined;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo
    {
        public RhoMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray,
                                           IDoubleParameterArray markerAbsXArray,
                                           IBooleanParameterArray markerStateArray,
                                           IIntParameterArray markerTraceArray,
                                           SAListParameterArray<double> traceArray,
                                           IBooleanParameter isAnyMarkerOn,
                                           IDoubleParameter centerFrequency,
                                           IDoubleParameter span,
                                           IOnOffParameter iqCombined)
            : base(
                markerXIndexArray,
                markerAbsXArray,
                markerStateArray,
                markerTraceArray,
                traceArray,
                isAnyMarkerOn,
                centerFrequency,
                span)
        {
            _name = typeof(MarkerXIndexArrayDepInfo).Name;

            m_iqCombined = iqCombined;
        }

        /// <summary>
        /// The instigator decides the work. New trace data recomputes the affected markers, a trace
        /// selection change resets the index, and any other array instigator recomputes just the
        /// changed marker.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo a = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (a == null)
            {
                return;
            }

            // For new trace data, ChangedIndex is the zero-based trace index. Every marker whose
            // one-based trace minus 1 equals it is recomputed, except X-axis markers, and only
            // while some marker is on.
            if (a is ResultTraceDepInfo)
            {
                if (_isAnyMarkerOn.Value)
                {
                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        if ((_markerTraceArray[i].Value - 1) != (int)MarkerTrace.XAxis && a.ChangedIndex == _markerTraceArray[i].Value - 1)
                        {
                            CalcMarkerXIndex(i);
                        }
                    }
                }
            }
            else if (a is FakeMarkerTraceArrayDepInfo)
            {
                // After a trace selection change, a marker not on the X axis restarts at X index
                // 0.
                if ((_markerTraceArray[a.ChangedIndex].Value - 1) != (int)MarkerTrace.XAxis)
                {
                    _markerXIndexArray[a.ChangedIndex].Value = 0;
                }
            }
            else
            {
                if ((_markerTraceArray[a.ChangedIndex].Value - 1) != (int)MarkerTrace.XAxis)
                {
                    CalcMarkerXIndex(a.ChangedIndex);
                }
            }
        }

        /// <summary>
        /// The X index is the absolute X, doubled for trace index 78 with I/Q combined On, and kept
        /// only when it lies inside the selected trace. For example, absolute X 40 is doubled to
        /// 80, which exceeds 63 for a 64-point trace, so the result is NaN. An off marker also gets
        /// NaN.
        /// </summary>
        public override void CalcMarkerXIndex(int index)
        {
            if (_markerStateArray[index].Value)
            {
                double adjustedAbsX;
                if ((_markerTraceArray[index].Value - 1) == 78 && m_iqCombined.Value == OnOffValue.On)
                {
                    adjustedAbsX = _markerAbsXArray[index].Value * 2;
                }
                else
                {
                    adjustedAbsX = _markerAbsXArray[index].Value;
                }

                int length = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
                // A one-point trace pins the index to 0 whatever the absolute X. An empty trace
                // fails the range test, because the upper bound becomes -1, and gives NaN.
                if (length == 1)
                {
                    _markerXIndexArray[index].Value = 0;
                }
                else if (adjustedAbsX >= 0 && adjustedAbsX <= length - 1)
                {
                    _markerXIndexArray[index].Value = adjustedAbsX;
                }
                else
                {
                    _markerXIndexArray[index].Value = Double.NaN;
                }
            }
            else
            {
                _markerXIndexArray[index].Value = Double.NaN;
            }
        }

        IOnOffParameter m_iqCombined;
    }

    //  ------------------------------------------------------------------
    public class MarkerInSymbolDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Bounds the symbol position of markers by the channel type and measurement interval. It
        /// follows MeasIntervalDepInfo and MarkerTraceArrayDepInfo.
        /// </summary>
        public MarkerInSymbolDepInfo(IEnumParameter chanType, IIntParameter measInterval, IDoubleParameterArray markerInSymbol, IIntParameterArray markerTraceArray)
            : base(markerInSymbol, null, new Type[] {
                typeof(MeasIntervalDepInfo),
                typeof(MarkerTraceArrayDepInfo)
            })
        {
            m_chanType = chanType;
            m_measInterval = measInterval;
            m_markerInSymbolArray = markerInSymbol;
            m_markerTraceArray = markerTraceArray;
        }

        /// <summary>
        /// The number of markers re-clamped in Adjust.
        /// </summary>
        public const int MARKER_NUM = 12;

        /// <summary>
        /// Only markers on the X-axis trace are clamped here. The bound is chips-per-symbol ×
        /// interval - 1, with 16 for Data, 128 for MAC, 32 for Pilot and 64 for any other channel
        /// type; for example, Pilot with interval 2 caps at 63. Only the upper end is enforced.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            int trace = m_markerTraceArray[indexThatChanged].Value - 1;
            
            if(trace != (int)MarkerTrace. XAxis)
            {
                return;
            }

            int chipsPerSym = 0;
            switch ((Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_chanType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    chipsPerSym = 16;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    chipsPerSym = 128;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    chipsPerSym = 32;
                    break;
                default:
                    chipsPerSym = 64;
                    break;
            }

            int measInterval = m_measInterval.Value;
            int symbolNum = chipsPerSym * measInterval;

            // The stored double is truncated before the comparison, so 63.5 against a limit of 63
            // compares as 63 and is kept unchanged.
            int tempIndex = (int)m_markerInSymbolArray[indexThatChanged].Value;
            if (tempIndex > symbolNum - 1)
            {
                m_markerInSymbolArray[indexThatChanged].Value = symbolNum - 1;
            }
        }

        /// <summary>
        /// A trace change to the X axis first resets that marker to 0. Then, for any array
        /// instigator, all 12 markers are re-clamped against the current channel type and interval,
        /// whatever trace they are on.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo a = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (a == null)
            {
                return;
            }

            if (a is FakeMarkerTraceArrayDepInfo)
            {
                if ((m_markerTraceArray[a.ChangedIndex].Value - 1) == (int)MarkerTrace.XAxis)
                {
                    m_markerInSymbolArray[a.ChangedIndex].Value = 0;
                }
            }

            int chipsPerSym = 0;
            switch ((Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_chanType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    chipsPerSym = 16;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    chipsPerSym = 128;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    chipsPerSym = 32;
                    break;
                default:
                    chipsPerSym = 64;
                    break;
            }

            int measInterval = m_measInterval.Value;
            int symbolNum = chipsPerSym * measInterval;

            for (int i = 0; i < MARKER_NUM; i++)
            {
                int tempIndex = (int)m_markerInSymbolArray[i].Value;
                if (tempIndex > symbolNum - 1)
                {
                    m_markerInSymbolArray[i].Value = symbolNum - 1;
                }
            }
        }

        private IDoubleParameterArray m_markerInSymbolArray;
        private IIntParameterArray m_markerTraceArray;
        private IEnumParameter m_chanType;
        private IIntParameter m_measInterval;
    }

    //  ------------------------------------------------------------------
    public class MarkerInChipDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Follows MarkerTraceArrayDepInfo. It only resets the chip position and applies no bounds.
        /// </summary>
        public MarkerInChipDepInfo(IDoubleParameterArray markerInChip, IIntParameterArray markerTraceArray)
            : base(markerInChip, null, new Type[] {
                typeof(MarkerTraceArrayDepInfo)
            })
        {
            m_markerInChipArray = markerInChip;
            m_markerTraceArray = markerTraceArray;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo a = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (a == null)
            {
                return;
            }

            // When a marker's trace changes to the X axis, its chip position restarts at 0.
            if (a is FakeMarkerTraceArrayDepInfo)
            {
                if ((m_markerTraceArray[a.ChangedIndex].Value - 1) == (int)MarkerTrace.XAxis)
                {
                    m_markerInChipArray[a.ChangedIndex].Value = 0;
                }
            }
        }

        private IIntParameterArray m_markerTraceArray;
        private IDoubleParameterArray m_markerInChipArray;
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerXStepProvider : INumericStepProvider<double>  //parameter type = Double
    {
        public RhoMarkerXStepProvider()
            : base()
        {
        }

        /// <summary>
        /// NaN is returned unchanged, so a marker without a position is not moved. Any negative
        /// stepCount moves down by exactly 1, and zero or positive moves up by 1, whatever the
        /// magnitude; for example, (10, -3) gives 9.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double offset = 1;
            if (stepCount < 0)
            {
                return curVal - offset;
            }
            return curVal + offset;
        }
    }

    //  ------------------------------------------------------------------
    public class RhoMarkerXRpgProvider : INumericStepProvider<double>  //parameter type = Double
    {
        public RhoMarkerXRpgProvider()
            : base()
        {
        }

        /// <summary>
        /// Knob ticks scale the move one unit per tick, so (10, -3) gives 7; NaN passes through
        /// unchanged.
        /// </summary>
        public double GetNextValue(double curVal, int rawTicks)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double offset = 1;
            return curVal + rawTicks * offset;
        }
    }

#endregion Marker Dependent Information Classes

#region "Auto Parameter Switch"

    /// <summary>
    /// Ties the x auto-scaling switch to the X scale division and reference dependency types given
    /// to AutoSwitchDepInfo.
    /// </summary>
    public class XAutoScalingDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {
        }
    }

    /// <summary>
    /// Does the same for the magnitude-error X scale division and reference dependencies.
    /// </summary>
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingMagErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) })
        {
        }
    }

    /// <summary>
    /// Does the same for the phase-error X scale division and reference dependencies.
    /// </summary>
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingPhaseErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }
    }

#endregion Auto Parameter Switch

}
