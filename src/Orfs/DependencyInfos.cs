/*
 * Keeps the ORFS display scaling, view span and view center, and the marker readouts, in step with
 * the measurement's parameters. Each DepInfo class wraps one parameter, given to its base
 * constructor, plus a list of superior names. Its Adjust or FirstChange override writes derived
 * values into the other parameters. The X and Y update flags pass between classes: the FirstChange
 * overrides raise them while auto scaling is on, and the reference-value Adjust methods reset them
 * to false. OrfsMarkerDataHandler converts marker X positions to and from result-trace indices and
 * runs peak searches. OrfsMeasResultSerializer gathers fifteen result entries for output.
 */
using System;
using BriroDor.Dsp;
using static BriroDor.MAC.Orfs;

using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    /// <summary>
    /// Recomputes the X axis reference, scale and position; which rule runs is chosen by the name
    /// string given to the constructor.
    /// </summary>
    public class XRefValueDepInfo : DataObjDepInfo
    {
        readonly string m_name;
        readonly Keysight.SA.Data.IBooleanParameter m_xRefUpdate;
        readonly Keysight.SA.Data.IDoubleParameter m_xRefValue;
        readonly Keysight.SA.Data.IEnumParameter m_xRefPos;
        readonly Keysight.SA.Data.IDoubleParameter m_xScalePerDiv;
        readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        readonly Keysight.SA.Data.IEnumParameter m_measType;
        readonly Keysight.SA.Data.IFrequencyParameter m_span;
        readonly Keysight.SA.Data.IFrequencyParameter m_centerFrequency;
        readonly Keysight.SA.Data.IFrequencyParameter m_centerFrequencyOffset;
        readonly Keysight.SA.Data.IFrequencyParameter m_sweptStartFrequency;

        /// <summary>
        /// Leaves the span, center and start-frequency fields null, so it only suits names whose
        /// Adjust case does not read them, such as "SingleOffsetXRefValueDepInfo".
        /// </summary>
        public XRefValueDepInfo(string name, Keysight.SA.Data.IBooleanParameter xRefUpdate
            , Keysight.SA.Data.IDoubleParameter xRefValue
            , Keysight.SA.Data.IDoubleParameter xScalePerDiv
            , Keysight.SA.Data.IEnumParameter xRefPos
            , Keysight.SA.Data.IBooleanParameter xAutoScaling
            , Keysight.SA.Data.IEnumParameter measType, string[] superiors)
            : base(xRefValue, superiors, name)
        {
            m_name = name;
            m_xRefUpdate = xRefUpdate;
            m_xRefValue = xRefValue;
            m_xRefPos = xRefPos;
            m_xAutoScaling = xAutoScaling;
            m_xScalePerDiv = xScalePerDiv;
            m_measType = measType;
        }

        /// <summary>
        /// Needed for "SpectrumXRefValueDepInfo", whose Adjust case reads m_span and
        /// m_sweptStartFrequency.
        /// </summary>
        public XRefValueDepInfo(string name, Keysight.SA.Data.IBooleanParameter xRefUpdate
            , Keysight.SA.Data.IDoubleParameter xRefValue
            , Keysight.SA.Data.IDoubleParameter xScalePerDiv
            , Keysight.SA.Data.IEnumParameter xRefPos
            , Keysight.SA.Data.IBooleanParameter xAutoScaling
            , Keysight.SA.Data.IEnumParameter measType,Keysight.SA.Data.IFrequencyParameter span
            , Keysight.SA.Data.IFrequencyParameter centerFrequency,Keysight.SA.Data.IFrequencyParameter centerFrequencyOffset
            , Keysight.SA.Data.IFrequencyParameter sweptStartFrequency,string[] superiors)
            : base(xRefValue, superiors, name)
        {
            m_name = name;
            m_xRefUpdate = xRefUpdate;
            m_xRefValue = xRefValue;
            m_xRefPos = xRefPos;
            m_xAutoScaling = xAutoScaling;
            m_xScalePerDiv = xScalePerDiv;
            m_measType = measType;
            m_span = span;
            m_centerFrequency = centerFrequency;
            m_centerFrequencyOffset = centerFrequencyOffset;
            m_sweptStartFrequency = sweptStartFrequency;
        }

        public override void Adjust()
        {
            // Any name other than the two cases below makes Adjust do nothing.
            switch (m_name)
            {
                case "SpectrumXRefValueDepInfo":
                    {
                        // With auto scaling on, the span is spread over ten divisions: a 1 MHz
                        // span gives 100 kHz per division. The position goes back to its default
                        // and the X update flag is reset to false.
                        if (m_xAutoScaling.Value)
                        {
                            m_xScalePerDiv.Value = m_span.Value/10;
                            m_xRefPos.Value = m_xRefPos.DefaultValue;
                            m_xRefUpdate.Value = false;
                        }
                        // Runs whether or not auto scaling is on, and places the reference at the
                        // middle of the swept range: start 900 MHz with a 1 MHz span gives 900.5
                        // MHz.
                        m_xRefValue.Value = m_sweptStartFrequency.Value + m_span.Value / 2;
                        break;
                    }
                case "SingleOffsetXRefValueDepInfo":
                    {
                        if (m_xAutoScaling.Value)
                        {
                            // Auto scaling here resets the reference value to its default and sets
                            // only the scale.
                            m_xRefValue.Value = m_xRefValue.DefaultValue;
                            // A null measurement-type parameter falls back to the scale's own
                            // default. Otherwise the Beam type gets a scale eight times finer than
                            // every other type (0.15e-3 against 1.2e-3, both divided by 2.6).
                            if (m_measType != null)
                            {
                                if ((MeasType)m_measType.Value == MeasType.Beam)
                                {
                                    m_xScalePerDiv.Value = 0.15e-3 / 2.6;
                                }
                                else
                                {
                                    m_xScalePerDiv.Value = (1.2e-3 / 2.6);
                                }
                            }
                            else
                            {
                                m_xScalePerDiv.Value = m_xScalePerDiv.DefaultValue;
                            }
                            m_xRefPos.Value = m_xRefPos.DefaultValue;
                            m_xRefUpdate.Value = false;
                        }
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Adds no behavior of its own; it registers the X reference position parameter under the given
    /// name with no superiors.
    /// </summary>
    public class XRefPositionDepInfo : DataObjDepInfo
    {
        public XRefPositionDepInfo(string name, Keysight.SA.Data.IEnumParameter xRefPos)
            : base(xRefPos, null, name)
        {
        }
    }
    /// <summary>
    /// Derives the view center frequency from the spectrum X reference value, scale and position,
    /// all looked up in the data dictionary.
    /// </summary>
    public class ViewCenterFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// m_superiors is static, so it can be passed in the constructor initializer, where
        /// instance fields cannot be used.
        /// </summary>
        public ViewCenterFreqDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ViewCenterFreq"), dic, m_superiors, typeof(ViewCenterFreqDepInfo).Name)
        {
        }
        public override void Adjust()
        {
            Keysight.SA.Data.IFrequencyParameter xRefValueSpectrum = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("XRefValueSpectrum");
            Keysight.SA.Data.IFrequencyParameter xScalePerDivSpectrum = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("XScalePerDivSpectrum");
            Keysight.SA.Data.IEnumParameter xRefPosSpectrum = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPosSpectrum");
            // The reference value is the left edge, the right edge or the center of a ten-division
            // axis. It is shifted by five divisions toward the middle: reference 900 MHz at 100
            // kHz/div gives 900.5 MHz for Left and 899.5 MHz for Right. Any other position keeps
            // the reference as the center.
            double viewCenterFreq = xRefValueSpectrum.Value;
            switch ((XRefPositionIQ)xRefPosSpectrum.Value)
            {
                case XRefPositionIQ.Left:
                    viewCenterFreq = viewCenterFreq + xScalePerDivSpectrum.Value * 5;
                    break;
                case XRefPositionIQ.Right:
                    viewCenterFreq = viewCenterFreq - xScalePerDivSpectrum.Value * 5;
                    break;
            }
            _externalObj.Value = viewCenterFreq;
        }

        static string[] m_superiors = new string[] { "SpectrumXRefValueDepInfo", "SpectrumXScaleperDivDepInfo", "SpectrumXRefPositionDepInfo" };
    }
    /// <summary>
    /// Sets the view span to ten times the spectrum X scale per division: 100 kHz/div gives 1 MHz.
    /// </summary>
    public class ViewSpanFreqDepInfo : DataObjDepInfo
    {
        public ViewSpanFreqDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ViewSpan"), dic, m_superiors, typeof(SweptXScalePerDivDepInfo).Name)
        {
        }
        public override void Adjust()
        {
            Keysight.SA.Data.IFrequencyParameter xScalePerDivSpectrum = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("XScalePerDivSpectrum");
            _externalObj.Value = xScalePerDivSpectrum.Value * 10;
        }

        static string[] m_superiors = new string[] { "SpectrumXScaleperDivDepInfo"};
    }
    /// <summary>
    /// Wraps the measurement-type parameter. When it first changes while X auto scaling is on, the
    /// X update flag is raised; XRefValueDepInfo.Adjust resets that flag to false.
    /// </summary>
    public class SingleOffsetScalingMeasTypeDepInfo : DataObjDepInfo
    {
        readonly Keysight.SA.Data.IBooleanParameter m_xRefUpdate;
        readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        public  SingleOffsetScalingMeasTypeDepInfo(string name, Keysight.SA.Data.IEnumParameter measType,Keysight.SA.Data.IBooleanParameter xRefUpdate
            ,Keysight.SA.Data.IBooleanParameter xAutoScaling)
            : base(measType, null, name)
        {
            m_xRefUpdate = xRefUpdate;
            m_xAutoScaling = xAutoScaling;
        }
        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xRefUpdate.Value = true;
            }
        }
    }
    /// <summary>
    /// Does the same as SingleOffsetScalingMeasTypeDepInfo, but for the wideband noise setting: a
    /// first change under X auto scaling raises the X update flag.
    /// </summary>
    public class SweptWidebandNoiseDepInfo : DataObjDepInfo
    {
        readonly Keysight.SA.Data.IBooleanParameter m_xRefUpdate;
        readonly Keysight.SA.Data.IBooleanParameter m_xAutoScaling;
        public SweptWidebandNoiseDepInfo(string name, Keysight.SA.Data.IBooleanParameter widebandNoise, Keysight.SA.Data.IBooleanParameter xRefUpdate
            , Keysight.SA.Data.IBooleanParameter xAutoScaling)
            : base(widebandNoise, null, name)
        {
            m_xRefUpdate = xRefUpdate;
            m_xAutoScaling = xAutoScaling;
        }
        public override void FirstChange()
        {
            if (m_xAutoScaling.Value)
            {
                m_xRefUpdate.Value = true;
            }
        }
    }
    /// <summary>
    /// Turning Y auto scaling on raises the Y update flag, which YRefValueDepInfo.Adjust needs
    /// before it rescales. If auto scaling is off, the flag is left as it is.
    /// </summary>
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    { 
        readonly Keysight.SA.Data.IBooleanParameter m_yRefUpdate;
        readonly Keysight.SA.Data.IBooleanParameter m_yAutoScaling;
        public YAutoScalingDepInfo(string name, Keysight.SA.Data.IBooleanParameter yRefUpdate
            , Keysight.SA.Data.IBooleanParameter yAutoScaling, string[] superiors)
            : base(yAutoScaling, superiors, name)
        {
            m_yRefUpdate = yRefUpdate;
            m_yAutoScaling = yAutoScaling;
        }
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value)
            {
                m_yRefUpdate.Value = true;
            }
        }
    }
    /// <summary>
    /// The scale's default value is read once here and handed to the base; later changes to the
    /// parameter's default are not picked up by this object.
    /// </summary>
    public class YScalePerDivDepInfo : SetDoubleDefaultDepInfo
    {
        public YScalePerDivDepInfo(string name, Keysight.SA.Data.IBooleanParameter yAutoScaling
            ,Keysight.SA.Data.IDoubleParameter yScaleDiv,string[] superiors)
            : base(yAutoScaling, yScaleDiv, yScaleDiv.DefaultValue, superiors, name)
        {
        }
    }
    /// <summary>
    /// Chooses a Y reference value from the reference power when both Y auto scaling and the Y
    /// update flag are on.
    /// </summary>
    public class YRefValueDepInfo : DataObjDepInfo
    {
        readonly Keysight.SA.Data.IBooleanParameter m_yRefUpdate;
        readonly Keysight.SA.Data.IDoubleParameter m_yRefValue;
        readonly Keysight.SA.Data.IEnumParameter m_yRefPos;
        readonly Keysight.SA.Data.IDoubleParameter m_yScalePerDiv;
        readonly Keysight.SA.Data.IBooleanParameter m_yAutoScaling;
        readonly Keysight.SA.Data.IDoubleParameter m_referencePower;
        readonly OrfsMeasurement m_meas;
        
        public YRefValueDepInfo(string name, Keysight.SA.Data.IBooleanParameter yRefUpdate
            , Keysight.SA.Data.IDoubleParameter yRefValue
            , Keysight.SA.Data.IDoubleParameter yScalePerDiv
            , Keysight.SA.Data.IEnumParameter yRefPos
            , Keysight.SA.Data.IBooleanParameter yAutoScaling
            , Keysight.SA.Data.IDoubleParameter referencePower, string[] superiors,OrfsMeasurement meas) 
            : base(yRefValue, superiors, name)
        {
            m_yRefUpdate = yRefUpdate;
            m_yRefValue = yRefValue;
            m_yRefPos = yRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScalePerDiv = yScalePerDiv;
            m_referencePower = referencePower;
            m_meas = meas;
        }

        public override void Adjust()
        {
            int temp1 = 0;
            double temp2 = 0;
            // Both flags are needed, so this runs once per raised update flag; the flag is cleared
            // at the end of the block.
            if (m_yAutoScaling.Value && m_yRefUpdate.Value)
            {
                // Math.Round uses round-half-to-even by default. Rounding to the nearest ten and
                // adding ten gives a top value of 0 for -7.3 and -50 for -60.
                temp1 = (int)Math.Round(m_referencePower.Value / 10.0);
                temp2 = -30;
                temp1 = temp1 * 10 + 10;
                // Each step of the position enum's integer value lowers both the candidate and the
                // floor of -30 by ten. Position value 0 keeps them as computed.
                temp1 -= ((int)m_yRefPos.Value) * 10;
                temp2 -= ((int)m_yRefPos.Value) * 10;
                bool int_flag = true;
                // Sets int_flag false when the current reference is not a whole multiple of ten.
                if (Math.Floor(m_yRefValue.Value / 10.0) != m_yRefValue.Value / 10.0)
                {
                    int_flag = false;
                }
                // The candidate is always a multiple of ten, so a current value that is already a
                // multiple of ten is replaced unless it is equal. For -60 the candidate -50 is
                // below the floor -30, so -30 is written.
                if(temp1 <= m_yRefValue.Value - 10 || temp1 >= m_yRefValue.Value + 10 || !int_flag)
                {
                    m_yRefValue.Value = temp1 < temp2 ? temp2 : temp1;
                }
                // The Y scale goes back to its default even when the reference value is kept.
                m_yScalePerDiv.Value = m_yScalePerDiv.DefaultValue;
                m_yRefUpdate.Value = false;
            }
        }
    }
    /// <summary>
    /// Adds no behavior of its own; it registers the Y reference position parameter with no
    /// superiors.
    /// </summary>
    public class YRefPositionDepInfo : DataObjDepInfo
    {
        public YRefPositionDepInfo(string name, Keysight.SA.Data.IEnumParameter yRefPos)
            : base(yRefPos, null, name)
        {
        }
    }
    /// <summary>
    /// Adds no behavior of its own; it registers the peak level parameter with no superiors.
    /// </summary>
    public class TraceUpdatedDepInfo : DataObjDepInfo
    {
        public TraceUpdatedDepInfo(string name, Keysight.SA.Data.IDoubleParameter peakLevel)
            : base(peakLevel, null, name)
        {
        }
    }
    /// <summary>
    /// Marker support for ORFS traces. Marker trace numbers are one-based, and a trace is read on a
    /// time or frequency axis according to GetUnit.
    /// </summary>
    public class OrfsMarkerDataHandler : MarkerDataHandlerBase
    {
        #region local members
        protected Keysight.SA.Data.IEnumParameter m_measMethod;

        protected Keysight.SA.Data.SAListParameterArray<double> m_resultTraceArray;
        protected Keysight.SA.Data.ITimeFreqParameterArray m_markerXArrayTimeFreq;

        protected Keysight.SA.Data.IDoubleParameter m_startTime;
        protected Keysight.SA.Data.IDoubleParameter m_stopTime;

        protected Keysight.SA.Data.IDoubleParameter m_centerFrequency;
        protected Keysight.SA.Data.IDoubleParameter m_span;
        protected Keysight.SA.Data.IDoubleParameter m_centerFrequencyOffset;
        protected Keysight.SA.Data.IFrequencyParameter m_sweptStartFrequency;
        #endregion

        public OrfsMarkerDataHandler(int markerCount, BriroDor.InstInterfaces.IDataDictionary dic)
            : base(markerCount, dic)
        {
        }
        /// <summary>
        /// Runs the base initialization first, then looks up the parameters used for the index
        /// conversions below.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_measMethod = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasMethod");
            m_resultTraceArray = _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("ResultTraceArray");
            m_markerXArrayTimeFreq = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeFreqParameterArray>("MarkerXTimeFreq");
            // The start time is a local parameter fixed at 0, so the time axis always runs from 0
            // to the actual sweep time.
            m_startTime = new Keysight.SA.Data.DoubleParameter() { Value = 0 };
            m_stopTime = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("ActualSweepTime");
            m_centerFrequency = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Center Frequency");
            m_span = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Span");
            m_centerFrequencyOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("CenterFrequencyOffset");
            m_sweptStartFrequency = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SweptStartFrequency"); 
        }

        //Adjust Marker Value
        public override double GetMarkerAbsYPosition(int index)
        {
            double yValue = double.NaN;
            double yIndex = 0;
            double tempX = GetMarkerAbsXPosition(index);

            // The trace list is read before the state check, so the marker's trace number must
            // already be at least 1.
            Keysight.SA.Data.SAListValue<double> traceList = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;
            if (!GetMarkerState(index) || traceList == null || traceList.Length == 0)
            {
                return double.NaN;
            }
            if (GetUnit(index) == Keysight.SA.Data.TimeFrequencyUnit.Time)
            {
                // Leaving the index at 0 when X equals the start avoids 0/0, which would give NaN
                // when the sweep time is zero. Example: 601 points, a 10 ms sweep and X = 2.5 ms
                // give index 150.
                if (tempX != m_startTime.Value)
                {
                    yIndex = (traceList.Length - 1) * (tempX - m_startTime.Value) / (m_stopTime.Value - m_startTime.Value);
                }
                if (BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime.Value, m_stopTime.Value))
                {
                    // The fractional index is rounded to the nearest trace point.
                    yValue = (double)traceList[(int)Math.Round(yIndex)];
                }
                else
                {
                    yValue = double.NaN;
                }
            }
            else//frequency
            {
                // Despite its name, this local holds the middle of the swept range; the range
                // check below is given that middle value and the span.
                double sweptStartFrequency = m_sweptStartFrequency.Value + m_span.Value / 2;
                if (tempX != m_sweptStartFrequency.Value)
                {
                    // The index is measured from the swept start: 1001 points, start 900 MHz, span
                    // 1 MHz and X = 900.25 MHz give index 250.
                    yIndex = (traceList.Length - 1) * (tempX - m_sweptStartFrequency.Value) / m_span.Value;
                }
                if (BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetMarkerAbsXPosition(index), sweptStartFrequency, m_span.Value))
                {
                    yValue = (double)traceList[(int)Math.Round(yIndex)];
                }
                else
                {
                    yValue = double.NaN;
                }
            }
            return yValue;
        }

        /// <summary>
        /// Normal markers report their absolute Y. Delta markers report the difference from their
        /// one-based reference marker, but only when both markers use the same axis unit. All other
        /// cases give NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYPosition(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int referenceMarker = GetMarkerReference(index) - 1;
                if (GetUnit(index) == GetUnit(referenceMarker))
                {
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceMarker);
                }
                return double.NaN;
            }
            return double.NaN;
        }

        /// <summary>
        /// Normal markers, and markers whose reference uses a different unit, report their absolute
        /// X. Every other type reports the X difference from the reference marker.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            int referenceMarker = GetMarkerReference(index) - 1;
            if ((GetMarkerType(index) == MarkerType.Normal) || (GetUnit(index) != GetUnit(referenceMarker)))
            {
                return GetMarkerAbsXPosition(index);
            }
            return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(referenceMarker);
        }

        /// <summary>
        /// Returns the fractional trace index for the marker's X; it is the inverse of
        /// MarkerAbsXFromXIndex. Example: 10 ms over 501 points is a 20 µs step, so X = 3 ms gives
        /// 150. Results below 0 or above the last index give NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            double Step;
            double result = double.NaN;

            if (!GetMarkerState(index))
            {
                return double.NaN;
            }
            double totalPoints = m_resultTraceArray[GetMarkerTrace(index) - 1].Value.Length;
            if (GetUnit(index) == Keysight.SA.Data.TimeFrequencyUnit.Time)
            {
                Step = (m_stopTime.Value - m_startTime.Value) / (totalPoints - 1);
                result = (GetMarkerAbsXPosition(index) - m_startTime.Value) / Step;
            }
            else
            {
                Step = m_span.Value / (totalPoints - 1);
                result = (GetMarkerAbsXPosition(index) - m_sweptStartFrequency.Value) / Step;
            }
            if (result > totalPoints - 1 || result < 0)
            {
                return double.NaN;
            }
            return result;

        }

        /// <summary>
        /// Normal method leaves the marker at 0. Time puts it at half the sweep time, Beam at the
        /// center frequency, and any other method at 0.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            double Pos = 0;
            switch ((MeasMethod)m_measMethod.Value)
            {
                case MeasMethod.Normal:
                    break;
                case MeasMethod.Time:
                    Pos = m_stopTime.Value / 2;
                    break;
                case MeasMethod.Beam:
                    Pos = m_centerFrequency.Value;
                    break;

            }
            return Pos;
        }

        /// <summary>
        /// Converts a trace index back to an absolute X. With 1001 points over a 1 MHz span
        /// starting at 900 MHz, index 250 gives 900.25 MHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex,double xIndex)
        {
            double Step;

            double totalPoints = m_resultTraceArray[GetMarkerTrace(markerIndex) - 1].Value.Length;
            if (GetUnit(markerIndex) == Keysight.SA.Data.TimeFrequencyUnit.Time)
            {
                Step = (m_stopTime.Value - m_startTime.Value) / (totalPoints - 1);
                return m_startTime.Value + Step * xIndex;
            }
            else
            {
                Step = m_span.Value / (totalPoints - 1);
                return m_sweptStartFrequency.Value + Step * xIndex;
            }
        }

        /// <summary>
        /// After the base handling, the changed marker's slot is found from the sender. Its unit,
        /// display name and X value are copied into the time-frequency X array so that array shows
        /// the value with the right unit.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender,  System.EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);

            int index = MarkerTypeDataArray.FindIndex(sender);
            m_markerXArrayTimeFreq[index].InternalUnit = GetUnit(index);
            m_markerXArrayTimeFreq[index].DisplayName = MarkerXDataArray[index].DisplayName;
            m_markerXArrayTimeFreq[index].Value = MarkerXDataArray[index].Value;
        }
        #region Peak Search
        /// <summary>
        /// markerIndex is one-based. A marker that is off is switched on before the search. The
        /// scan uses a strict comparison, so the first of equal maxima wins: [-50, -20, -20] gives
        /// index 1. NaN points never win. An empty or null trace writes -1.
        /// </summary>
        public void SearchMaxPeak(int markerIndex)
        {
            double Max = double.MinValue;
            int Count = markerIndex - 1;
            int markerXIndex = -1;

            if (!GetMarkerState(Count))
            {
                MarkerStateDataArray[Count].Value = true;
            }

            Keysight.SA.Data.SAListValue<double> yList = m_resultTraceArray[(int)MarkerTraceDataArray[Count].Value - 1].Value;
            if (yList != null && yList.Length > 0)
            {
                for (int x = 0; x < yList.Length; x++)
                {
                    if ((double)yList[x] > Max)
                    {
                        Max = (double)yList[x];
                        markerXIndex = x;
                    }
                }
            }
            MarkerXIndexDataArray[Count].Value = markerXIndex;
        }

        /// <summary>
        /// Mirror of SearchMaxPeak: the first smallest point wins, and an empty or null trace
        /// writes -1.
        /// </summary>
        public void SearchMinPeak(int markerIndex)
        {
            double Min = double.MaxValue;
            int Count = markerIndex - 1;
            int markerXIndex = -1;

            if (!GetMarkerState(Count))
            {
                MarkerStateDataArray[Count].Value = true;
            }

            Keysight.SA.Data.SAListValue<double> yList = m_resultTraceArray[(int)MarkerTraceDataArray[Count].Value - 1].Value;
            if (yList != null && yList.Length > 0)
            {
                for (int x = 0; x < yList.Length; x++)
                {
                    if ((double)yList[x] < Min)
                    {
                        Min = (double)yList[x];
                        markerXIndex = x;
                    }
                }
            }
            MarkerXIndexDataArray[Count].Value = markerXIndex;
        }
        #endregion
        /// <summary>
        /// Spectrum, limit and beam traces use the frequency axis, while Timing and BeamTrace use
        /// time. Any other trace value falls back to time.
        /// </summary>
        public Keysight.SA.Data.TimeFrequencyUnit GetUnit(int index)
        {
            OrfsMeasurement.MarkerTrace tempTrace = OrfsMeasurement.MarkerTrace.Spectrum;
            tempTrace = (OrfsMeasurement.MarkerTrace)MarkerTraceDataArray[index].Value;
            switch (tempTrace)
            {
                case OrfsMeasurement.MarkerTrace.Spectrum:
                case OrfsMeasurement.MarkerTrace.Limit1:
                case OrfsMeasurement.MarkerTrace.Limit2:
                case OrfsMeasurement.MarkerTrace.Beam1:
                case OrfsMeasurement.MarkerTrace.Beam2:
                    return Keysight.SA.Data.TimeFrequencyUnit.Frequency;
                case OrfsMeasurement.MarkerTrace.Timing:
                case OrfsMeasurement.MarkerTrace.BeamTrace:
                    return Keysight.SA.Data.TimeFrequencyUnit.Time;

            }
            return Keysight.SA.Data.TimeFrequencyUnit.Time;

        }
    }

    /// <summary>
    /// Gathers ORFS results for output through AddMeasResult, using the measurement object and the
    /// result trace array from the dictionary.
    /// </summary>
    public class OrfsMeasResultSerializer : BriroDor.Application.MeasResultSerializerBase
    {
        private OrfsMeasurement m_theMeas;
        private Keysight.SA.Data.SAListParameterArray<double> m_traceArray;

        public OrfsMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName, OrfsMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_theMeas = theMeas;
            m_traceArray = dic.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("ResultTraceArray");
        }

        /// <summary>
        /// Entries 2 to 5 are the first four result traces as stored, so the trace array must hold
        /// at least four elements. Entry 7 is the transmit power result. All other entries come
        /// from the measurement's SCPI result methods.
        /// </summary>
        protected override void AddResults()
        {
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index1Results, m_theMeas.ScpiIndex1Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index2Results, m_traceArray[0].Value);
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index3Results, m_traceArray[1].Value);
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index4Results, m_traceArray[2].Value);
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index5Results, m_traceArray[3].Value);
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index6Results, m_theMeas.ScpiIndex6Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index7Results, m_theMeas.m_transmitPowerResult.Value);
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index8Results, m_theMeas.ScpiIndex8Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index9Results, m_theMeas.ScpiIndex9Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index10Results, m_theMeas.ScpiIndex10Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index11Results, m_theMeas.ScpiIndex11Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index12Results, m_theMeas.ScpiIndex12Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index13Results, m_theMeas.ScpiIndex13Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index14Results, m_theMeas.ScpiIndex14Results());
            AddMeasResult(OrfsMeasurement.ORFSEntries.Index15Results, m_theMeas.ScpiIndex15Results());
        }
    }
}
