/*
 * Helpers for the digital demodulation measurement's X axis. They cover a dependency that dirties
 * markers and restarts the measurement, and static range calculators. They also cover a set of
 * DataObjDepInfo classes for the RF envelope (RawMainTime) trace. XScaleUtil turns the stored
 * measurement interval, equalizer length, trace offset and length, or center and span into xMax,
 * xMin and xMid, in seconds or in symbols. The RfEnv classes pass one another and the raw trace
 * length and offset dep infos to the base as superior types. Adjust recomputes the reference value
 * and width from the range when auto scaling is on. Each class copies its value into the
 * per-window arrays for every one of six windows whose result selection is RawMainTime. The auto
 * class switches auto scaling off when the change came from the reference value or the width.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency with no data object of its own: each adjust sets DirtyMarker to true and then
    /// aborts and restarts the measurement.
    /// </summary>
    public class DDemodAbortAndRestartDepInfo : global::Common.DR.DependencyInfo
    {
        IMeasurement _theMeas = null;
        IDataDictionary _data = null;
        public DDemodAbortAndRestartDepInfo(IMeasurement meas, IDataDictionary data, string[] supriorList)
            :
            base(supriorList)
        {
            _theMeas = meas;
            _data = data;
        }

        /// <summary>
        /// The base first-change work runs first, then the same marker-and-restart work as Adjust,
        /// so the very first change also restarts the measurement.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();
            // The parameter is looked up on every call instead of being cached in a field.
            IBooleanParameter dirtyMarkerData = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerData.Value = true;
            _theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// Every calculator that switches on XScaleTimeUnit first writes 0 to all three outputs, so a
    /// unit other than Second or Symbol yields 0, 0, 0.
    /// </summary>
    public class XScaleUtil
    {
        /// <summary>
        /// The measurement interval of N points runs from 0 to N-1 symbols, or that range divided
        /// by the symbol rate for seconds. Example: MeasInterval 101 at 1e6 symbols/s gives 0 to
        /// 100 µs with mid 50 µs.
        /// </summary>
        public static void GetMaxMinMidValues(IDataDictionary data, XScaleTimeUnit xScaleTimeUnit, out double xMax, out double xMin, out double xMid)
        {
            xMax = xMin = xMid = 0;
            IIntParameter measIntervalData = data.SafeGet<IIntParameter>("MeasInterval");
            switch (xScaleTimeUnit)
            {
                case XScaleTimeUnit.Second:
                    IFrequencyParameter symbolRateData = data.SafeGet<IFrequencyParameter>("SymbolRate");
                    xMax = (measIntervalData.Value - 1) / symbolRateData.Value;
                    xMin = 0;
                    xMid = ((measIntervalData.Value - 1) / symbolRateData.Value) / 2;
                    break;
                case XScaleTimeUnit.Symbol:
                    xMax = measIntervalData.Value - 1;
                    xMin = 0;
                    // Dividing by 2.0 keeps the half step: MeasInterval 100 gives max 99 and mid
                    // 49.5, not 49.
                    xMid = (measIntervalData.Value - 1) / 2.0;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The equalizer axis is centered on zero. For a length of L taps it runs from -(L-1)/2 to
        /// +(L-1)/2 symbols, divided by the symbol rate for seconds. Example: L 21 gives -10 to 10
        /// symbols, or -10 µs to 10 µs at 1e6 symbols/s. Mid is 0 in both units.
        /// </summary>
        public static void GetMaxMinMidValues_EQ(IDataDictionary data, XScaleTimeUnit xScaleTimeUnit, out double xMax, out double xMin, out double xMid)
        {
            xMax = xMin = xMid = 0;
            IIntParameter eqLengthData = data.SafeGet<IIntParameter>("EqualizerLength");
            switch (xScaleTimeUnit)
            {
                case XScaleTimeUnit.Second:
                    IFrequencyParameter symbolRateData = data.SafeGet<IFrequencyParameter>("SymbolRate");
                    xMax = ((eqLengthData.Value - 1) / 2.0) / symbolRateData.Value;
                    xMin = -((eqLengthData.Value - 1) / 2.0) / symbolRateData.Value;
                    xMid = 0;
                    break;
                case XScaleTimeUnit.Symbol:
                    xMax = ((eqLengthData.Value - 1) / 2.0);
                    xMin = -((eqLengthData.Value - 1) / 2.0);
                    xMid = 0;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The RF envelope trace axis runs from the stored offset to offset plus length in seconds.
        /// For symbols, both are multiplied by the symbol rate. Example: offset 2 µs, length 10 µs
        /// at 1e6 symbols/s gives 2 to 12 µs with mid 7 µs, or 2 to 12 symbols with mid 7.
        /// </summary>
        public static void GetMaxMinMidValues_RawMainTime(IDataDictionary data, XScaleTimeUnit xScaleTimeUnit, out double xMax, out double xMin, out double xMid)
        {
            xMax = xMin = xMid = 0;
            double rawMainOffset = data.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
            double rawMainLength = data.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
            double symbolRate = data.SafeGet<IFrequencyParameter>("SymbolRate").Value;
            double rawMainLengthSymbol = rawMainLength * symbolRate;
            double rawMainOffsetSymbol = rawMainOffset * symbolRate;
            switch (xScaleTimeUnit)
            {
                case XScaleTimeUnit.Second:
                    xMax = (rawMainLength + rawMainOffset);
                    xMin = rawMainOffset;
                    // This is the centre between start and end.
                    xMid = rawMainOffset + rawMainLength / 2;
                    break;
                case XScaleTimeUnit.Symbol:
                    xMax = (rawMainLengthSymbol + rawMainOffsetSymbol);
                    xMin = rawMainOffsetSymbol;
                    xMid = rawMainOffsetSymbol + rawMainLengthSymbol / 2;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same offset-plus-length arithmetic as the RF envelope version, read from the search time
        /// trace offset and length.
        /// </summary>
        public static void GetMaxMinMidValues_SearchTime(IDataDictionary data, XScaleTimeUnit xScaleTimeUnit, out double xMax, out double xMin, out double xMid)
        {
            xMax = xMin = xMid = 0;
            double searchOffset = data.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
            double searchLength = data.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
            double symbolRate = data.SafeGet<IFrequencyParameter>("SymbolRate").Value;
            double searchOffsetSymbol = searchOffset * symbolRate;
            double searchLengthSymbol = searchLength * symbolRate;
            switch (xScaleTimeUnit)
            {
                case XScaleTimeUnit.Second:
                    xMax = (searchLength + searchOffset);
                    xMin = searchOffset;
                    xMid = searchOffset + searchLength / 2;
                    break;
                case XScaleTimeUnit.Symbol:
                    xMax = (searchLengthSymbol + searchOffsetSymbol);
                    xMin = searchOffsetSymbol;
                    xMid = searchOffsetSymbol + searchLengthSymbol / 2;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same offset-plus-length arithmetic again, read from the time trace offset and length.
        /// </summary>
        public static void GetMaxMinMidValues_Time(IDataDictionary data, XScaleTimeUnit xScaleTimeUnit, out double xMax, out double xMin, out double xMid)
        {
            xMax = xMin = xMid = 0;
            double timeOffset = data.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
            double timeLength = data.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
            double symbolRate = data.SafeGet<IFrequencyParameter>("SymbolRate").Value;
            double timeOffsetSymbol = timeOffset * symbolRate;
            double timeLengthSymbol = timeLength * symbolRate;
            switch (xScaleTimeUnit)
            {
                case XScaleTimeUnit.Second:
                    xMax = (timeLength + timeOffset);
                    xMin = timeOffset;
                    xMid = timeOffset + timeLength / 2;
                    break;
                case XScaleTimeUnit.Symbol:
                    xMax = (timeLengthSymbol + timeOffsetSymbol);
                    xMin = timeOffsetSymbol;
                    xMid = timeOffsetSymbol + timeLengthSymbol / 2;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Frequency overload: the caller names the center and span parameters, and the range is
        /// center ± span/2. Example: 1 GHz center with 10 MHz span gives 995 MHz to 1005 MHz, mid 1
        /// GHz. There is no unit switch, and every output is assigned directly.
        /// </summary>
        public static void GetMaxMinMidValues(IDataDictionary data, string traceCf, string traceBw, out double xMax, out double xMin, out double xMid)
        {
            IFrequencyParameter centerFreqData = data.SafeGet<IFrequencyParameter>(traceCf);
            IFrequencyParameter spanData = data.SafeGet<IFrequencyParameter>(traceBw);
            xMax = centerFreqData.Value + (spanData.Value / 2);
            xMin = centerFreqData.Value - (spanData.Value / 2);
            xMid = centerFreqData.Value;
        }

        /// <summary>
        /// Rescales the stored reference and width when the trace time unit moves between its 0
        /// value and Symbol. They are multiplied by the symbol rate going to Symbol and divided by
        /// it going back. Example: reference 5 µs at 2e6 symbols/s becomes 10 symbols. Any other
        /// transition, including no change, leaves both values untouched.
        /// </summary>
        public static void UpdateXScaleRefAndWidth(Keysight.SA.Data.IFrequencyParameter symbolRate,
            Keysight.SA.Data.IDoubleParameter xRef, Keysight.SA.Data.IDoubleParameter xWidth, Keysight.SA.Data.IEnumParameter traceTimeUnit)
        {
            if ((TraceTimeUnit)traceTimeUnit.Value == TraceTimeUnit.Symbol
                   && (int)(TraceTimeUnit)traceTimeUnit.PreviousValue == 0)
            {
                xRef.Value = xRef.Value * symbolRate.Value;
                xWidth.Value = xWidth.Value * symbolRate.Value;
            }
            if ((int)(TraceTimeUnit)traceTimeUnit.Value == 0
                   && (TraceTimeUnit)traceTimeUnit.PreviousValue == TraceTimeUnit.Symbol)
            {
                xRef.Value = xRef.Value / symbolRate.Value;
                xWidth.Value = xWidth.Value / symbolRate.Value;
            }
        }
    }

    /// <summary>
    /// Registers the named RF envelope trace length parameter with the resolver and adds no
    /// behavior, so the X-scale classes below can list this type as a superior.
    /// </summary>
    public class RawMainTimeTraceLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        public RawMainTimeTraceLengthDepInfo(IDataDictionary data, string traceLength) : base(data.SafeGet<ITimeParameter>(traceLength))
        { }
    }
    /// <summary>
    /// Same as the length class, for the named RF envelope trace offset parameter.
    /// </summary>
    public class RawMainTimeTraceOffsetDepInfo : global::Common.DR.DataObjDepInfo
    {
        public RawMainTimeTraceOffsetDepInfo(IDataDictionary data, string traceOffset) : base(data.SafeGet<ITimeParameter>(traceOffset))
        { }
    }

    /// <summary>
    /// Owns the RF envelope X reference value and mirrors it into XRefValue for each window showing
    /// RawMainTime.
    /// </summary>
    public class XScaleRefValueRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _xScaleRefValue;
        private IEnumParameter _xScaleRefPos;
        private IBooleanParameter _xAutoScaling;
        /// <summary>
        /// The unit is fixed at construction, so the auto value is computed in that unit whatever
        /// the trace time unit later becomes.
        /// </summary>
        private XScaleTimeUnit _xScaleTimeUnit;
        /// <summary>
        /// _winTraceData holds the result type shown in each window, and _xRefValues is the
        /// per-window copy. Both are read at indices 0 to 5, so each must have at least six
        /// entries.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xRefValues;

        private static System.Type[] _superiors = new System.Type[] { 
            typeof(XScaleRefPosRfEnvDepInfo),
            typeof(XScaleAutoRfEnvDepInfo),
            typeof(RawMainTimeTraceLengthDepInfo),
            typeof(RawMainTimeTraceOffsetDepInfo)
        };

        public XScaleRefValueRfEnvDepInfo(IDataDictionary data, string xRefValue, string xScaleRefPos, string xAutoScale,
            XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xRefValue), data, _superiors)
        {
            _xScaleRefValue = data.SafeGet<IDoubleParameter>(xRefValue);
            _xScaleRefPos = data.SafeGet<IEnumParameter>(xScaleRefPos);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xRefValues = data.SafeGet<IDoubleParameterArray>("XRefValue");
        }

        /// <summary>
        /// Copies the current reference value into the RawMainTime windows without recomputing it.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }
        public override void Adjust()
        {
            // With auto scaling on, the reference goes to the left, center or right of the
            // computed range according to the reference position, and any other position falls
            // back to left. Example: range 2 to 12 µs with Center gives 7 µs. With auto off, the
            // user's value is kept and only copied out.
            if (_xAutoScaling.Value)
            {
                double xMax, xMin, xMid;
                XScaleUtil.GetMaxMinMidValues_RawMainTime(_data, _xScaleTimeUnit, out xMax, out xMin, out xMid);
                double calRef = 0;
                switch ((XRefPosition)_xScaleRefPos.Value)
                {
                    case XRefPosition.Left:
                        calRef = xMin;
                        break;
                    case XRefPosition.Center:
                        calRef = xMid;
                        break;
                    case XRefPosition.Right:
                        calRef = xMax;
                        break;
                    default:
                        calRef = xMin;
                        break;
                }
                _xScaleRefValue.Value = calRef;
            }
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xRefValues[i].Value = _xScaleRefValue.Value;
                }
            }
        }
    }

    /// <summary>
    /// Owns the RF envelope X width. The reference position is not among its superiors, since the
    /// width depends only on the range.
    /// </summary>
    public class XScaleWidthRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _xScaleWidth;
        private IBooleanParameter _xAutoScaling;
        private XScaleTimeUnit _xScaleTimeUnit;
        private IEnumParameterArray _winTraceData;
        private IDoubleParameterArray _xWidthValues;

        private static System.Type[] _superiors = new System.Type[] { 
            typeof(XScaleAutoRfEnvDepInfo),
            typeof(RawMainTimeTraceLengthDepInfo),
            typeof(RawMainTimeTraceOffsetDepInfo)
        };

        public XScaleWidthRfEnvDepInfo(IDataDictionary data, string xScaleWidth, string xAutoScale, XScaleTimeUnit xScaleTimeUnit)
            : base(data.SafeGet<IDoubleParameter>(xScaleWidth), data, _superiors)
        {
            _xScaleWidth = data.SafeGet<IDoubleParameter>(xScaleWidth);
            _xAutoScaling = data.SafeGet<IBooleanParameter>(xAutoScale);
            _xScaleTimeUnit = xScaleTimeUnit;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xWidthValues = data.SafeGet<IDoubleParameterArray>("XWidth");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }

        public override void Adjust()
        {
            if (_xAutoScaling.Value)
            {
                double xMax, xMin, xMid;

                XScaleUtil.GetMaxMinMidValues_RawMainTime(_data, _xScaleTimeUnit, out xMax, out xMin, out xMid);
                // xMax - xMin equals the trace length in the chosen unit: 10 µs, or 10 symbols at
                // 1e6 symbols/s.
                _xScaleWidth.Value = xMax - xMin;
            }
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xWidthValues[i].Value = _xScaleWidth.Value;
                }
            }
        }
    }
    /// <summary>
    /// Has no Adjust override: on its first change it copies the reference position into XRefPos
    /// for each RawMainTime window. Its type is a superior of the reference value class, which
    /// reads this position.
    /// </summary>
    public class XScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter _xRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _xRefPosValues;
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data, string xRefPos)
            : base(data.SafeGet<IEnumParameter>(xRefPos))
        {
            _xRefPos = data.SafeGet<IEnumParameter>(xRefPos);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xRefPosValues = data.SafeGet<IEnumParameterArray>("XRefPos");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xRefPosValues[i].Value = _xRefPos.Value;
                }
            }
        }
    }

    /// <summary>
    /// Owns the RF envelope auto-scale flag. It lists the reference value and width classes as
    /// superiors while they list it, so the two sides are linked both ways.
    /// </summary>
    public class XScaleAutoRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {

        private IBooleanParameter _xAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _xScaleAutoValues;
        private static System.Type[] _superiors = new System.Type[] { 
            typeof(XScaleWidthRfEnvDepInfo),
            typeof(XScaleRefValueRfEnvDepInfo)
        };
        public XScaleAutoRfEnvDepInfo(IDataDictionary data, string xAutoScale, string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((int)(TraceDataType)_winTraceData[i].Value == (int)TraceDataType.RawMainTime)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }
        public override void Adjust()
        {
            base.Adjust();
            // An instigator named after the reference value or width class means one of those
            // values was changed directly. Auto scaling is then switched off, so later Adjust
            // calls on those classes keep the value instead of recomputing it. A null instigator
            // leaves the flag as it is.
            if (_dependencyResolver.Instigator != null)
            {
                string name = _dependencyResolver.Instigator.Name;
                if (name == typeof(XScaleRefValueRfEnvDepInfo).Name
                    || name == typeof(XScaleWidthRfEnvDepInfo).Name)
                {
                    _xAutoScale.Value = false;
                }
            }
        }
    }
}
