/*
 * Dependency infos that keep the SEM display axes consistent with the measurement settings. On the
 * X axis, while XScaleAuto is on, the reference frequency and the per-division width are derived
 * from the center frequency, span and reference position, and a manual change to either of them
 * clears XScaleAuto. ViewCenterFreq and ViewSpan are then worked back from the reference
 * frequency, per-division width and reference position. TraceRecalcDepInfo asks the measurement to
 * recalculate its trace when one of the X-scale infos started a value-change resolution. On the Y
 * axis, the reference level and dB per division are placed from the peak level and the result
 * traces when auto scaling and a pending-update flag are both set, and the gated-view reference
 * follows YRefValue.
 */
using System;

using static BriroDor.MAC.Sem;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;

namespace BriroDor.Measurements.Sem
{ 
    #region // Depedency infos for calculation Central Freq. XScaleRefFreqDepInfo ---+
    class XScaleRefFreqDepInfo:DataObjDepInfo
    {
        /// <summary>
        /// Frequency taken as the center of the axis. Adjust offsets it by half the span, depending
        /// on the reference position.
        /// </summary>
        IFrequencyParameter m_refCenterFreq;

        internal XScaleRefFreqDepInfo(IDataDictionary data, IFrequencyParameter refCenterFreq, String[] superiors)
            : base(data.SafeGet<IFrequencyParameter>("XScaleRefFreq"),
                   data,
                   superiors, typeof(XScaleRefFreqDepInfo).Name)
         {
             m_refCenterFreq = refCenterFreq ;
         }

        /// <summary>
        /// Called on a user change to XScaleRefFreq. Clearing XScaleAuto stops Adjust from
        /// overwriting the value the user just entered.
        /// </summary>
        public override void  FirstChange()
        {
            IBooleanParameter auto = _data.SafeGet<IBooleanParameter>("XScaleAuto");

            if (auto.Value) auto.Value = false;
        }

        public override void Adjust()
        {
            IBooleanParameter auto = _data.SafeGet<IBooleanParameter>("XScaleAuto");
            if (auto.Value)
            {
                IEnumParameter _refpos = _data.SafeGet<IEnumParameter>("XScaleRefPos");
                IFrequencyParameter _span = _data.SafeGet<IFrequencyParameter>("Span");

                double v = m_refCenterFreq.Value; // the ViewCenterFreq is set by VSA when Center Freq is changed
                // Example: center 1 GHz and span 10 MHz give 995 MHz for Left and 1005 MHz for
                // Right. Any other position keeps the center unchanged.
                switch ((XScaleRefPosEnum)_refpos.Value)
                {
                    case XScaleRefPosEnum.Left:
                        v -= _span.Value * 0.5;
                        break;
                    case XScaleRefPosEnum.Right:
                        v += _span.Value * 0.5;
                        break;
                }
                ((IFrequencyParameter)((IParameter)_externalObj)).Value = v;
            }
        }

    }
    #endregion ---+

    #region // Dep info for XScalePerDiv ---+
    class XScalePerDivDepInfo:DataObjDepInfo
    {
        /// <summary>
        /// Dependencies are given by name strings, so a renamed class must still match these
        /// strings.
        /// </summary>
        static string[] m_superiors = new string[] { "XScaleAutoDepInfo", 
                                                     "TotalSpanDepInfo"
                                                    };
        internal XScalePerDivDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("XScalePerDiv"),
                   data,
                   m_superiors, typeof(XScalePerDivDepInfo).Name)
        {   }

        /// <summary>
        /// A manual per-division change clears XScaleAuto in the same way as a manual XScaleRefFreq
        /// change.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter auto = _data.SafeGet<IBooleanParameter>("XScaleAuto");

            if (auto.Value) auto.Value = false;
        }

        public override void Adjust()
        {
            IBooleanParameter auto = _data.SafeGet<IBooleanParameter>("XScaleAuto");
            if (auto.Value)
            {
                // The axis is treated as 10 divisions, so a 10 MHz span gives 1 MHz per division.
                IFrequencyParameter _span = _data.SafeGet<IFrequencyParameter>("Span");
                ((IFrequencyParameter)((IParameter)_externalObj)).Value = _span.Value * 0.1; // 1/10 of the Span
            }
        }
    }
    #endregion ---/

    #region // Depedency info for ViewCenterFreq ---+

    /// <summary>
    /// The change of ViewCenterFreq is to support the Spectrum Marker feature.
    /// Because the ViewCenterFreq has high priority than CenterFrequency to generate new measurment request.
    /// The Center Frequency must has higher prority than ref-level depend-info CEF-165
    /// </summary>
    public class ViewCenterFreqDepInfo : DataObjDepInfo
    {
        static string[] m_superiors = new string[] { 
            typeof(XScaleRefFreqDepInfo).Name,
            typeof(XScalePerDivDepInfo).Name,
            "XScaleRefPosDepInfo"
        };
        public ViewCenterFreqDepInfo(IDataDictionary dic)
           : base(dic.SafeGet<IFrequencyParameter>("ViewCenterFreq"), dic, m_superiors, typeof(ViewCenterFreqDepInfo).Name)
        { }
            
        /// <summary>
        /// Reverses the XScaleRefFreq calculation: 5 divisions are half of the 10-division width.
        /// Example: reference 995 MHz, 1 MHz per division and Left give a view center of 1000 MHz.
        /// </summary>
        public override void Adjust()
        {
            IFrequencyParameter _refFreq = _data.SafeGet<IFrequencyParameter>("XScaleRefFreq");
            IFrequencyParameter _perDiv = _data.SafeGet<IFrequencyParameter>("XScalePerDiv");
            IEnumParameter _refpos = _data.SafeGet<IEnumParameter>("XScaleRefPos");


            double viewCenter = _refFreq.Value;
            switch ((XScaleRefPosEnum)_refpos.Value)
            {
                case XScaleRefPosEnum.Left:
                    viewCenter += 5 * _perDiv.Value;
                    break;
                case XScaleRefPosEnum.Right:
                    viewCenter -= 5 * _perDiv.Value;
                    break;
            }
            ((IFrequencyParameter)((IParameter)_externalObj)).Value = viewCenter;
        }

    }

    #endregion ---/

    #region // Depedency info for ViewSpan ---+

    /// <summary>
    /// The change of ViewSpan is to trigger Nhp RBW change. When View span change, new Nhp RBW should apply.
    /// </summary>
    public class ViewSpanFreqDepInfo:DataObjDepInfo
    {
        public ViewSpanFreqDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("ViewSpan"), dic, new Type[]{
                typeof(XScalePerDivDepInfo) })
         {
             
         }

        /// <summary>
        /// ViewSpan is always 10 divisions wide, so 1 MHz per division gives a 10 MHz view span.
        /// </summary>
        public override void Adjust()
        {
            IFrequencyParameter _perDiv = _data.SafeGet<IFrequencyParameter>("XScalePerDiv");
            ((IDataObject)_externalObj).Value = _perDiv.Value * 10;
        }
    }

    #endregion ---/

    #region // Dep Info for all recalc cases
    public class TraceRecalcDepInfo : SADepInfo
    {
        SemMeasurement m_meas;

        public TraceRecalcDepInfo(SemMeasurement meas, Type[] superiors) : base(superiors)
        {
            m_meas = meas;
        }

        public override void Adjust()
        {
            // Returns early unless the ResolveType flags include ValueChange, so resolutions
            // started any other way never recalculate the trace.
            if ((this.ResolveType & AllDepInfos.ResolveStartMode.ValueChange) == 0)
                return;

            // With no instigator the name stays null, matches no entry below, and the trace is not
            // recalculated.
            string instigator = null;
            if (_dependencyResolver.Instigator != null)
                instigator = _dependencyResolver.Instigator.Name;

            // Instigators are compared by name string, so these literals and type names must match
            // the names the other infos register with.
            if (instigator == typeof(XScaleRefFreqDepInfo).Name ||
            instigator == typeof(XScalePerDivDepInfo).Name ||
            instigator == "XScaleAutoDepInfo" ||
            instigator == "XScaleRefPosDepInfo" ||
            instigator == typeof(FrequencyOffsetDepInfo).Name)
            {
                m_meas.RecalcTrace();
            }
        }

    }
    #endregion

    // YAutoScalingDepInfo
    public class YAutoScalingDepInfo:AutoSwitchDepInfo
    {
        private readonly IBooleanParameter m_YRefUpdate;
        private readonly IBooleanParameter m_YAutoScaling;
        public YAutoScalingDepInfo(IBooleanParameter yRefUpdate, IBooleanParameter yAutoScaling)
            :base(yAutoScaling, new Type[]{typeof(YScalePerDivDepInfo),typeof(YRefValueDepInfo)}) 
        {
            m_YRefUpdate = yRefUpdate;
            m_YAutoScaling = yAutoScaling;
        }

        /// <summary>
        /// Switching auto scaling on raises the update flag. YRefValueDepInfo.Adjust only rescales
        /// when both the flag and auto scaling are true.
        /// </summary>
        public override void FirstChange()
        {
            if (m_YAutoScaling.Value)
            {
                m_YRefUpdate.Value = true;
            }
        }
    }

    // YScalePerDiv
    public class YScalePerDivDepInfo:SetDoubleDefaultDepInfo
    {
        /// <summary>
        /// The per-division parameter's own DefaultValue is the value passed to the base, tied to
        /// the auto-scaling switch.
        /// </summary>
        public YScalePerDivDepInfo(IBooleanParameter yAutoScaling, IDoubleParameter yScaleDiv)
            : base(yAutoScaling, yScaleDiv, yScaleDiv.DefaultValue, typeof(YAutoScalingDepInfo))
        {
        }
    }

    // YRefValue
    public class YRefValueDepInfo:DataObjDepInfo
    {
        private readonly IBooleanParameter m_YRefUpdate;
        private readonly IDoubleParameter m_YRefValue;
        private readonly IDoubleParameter m_YScalePerDiv;
        private readonly IEnumParameter m_YRefPosition;
        private readonly IDoubleParameter m_refLevelOffset;
        private readonly IBooleanParameter m_YAutoScaling;
       
        private readonly IEnumParameter m_MeasType;
        private readonly IDoubleParameterArray m_OffsetPeakLevel;
        private readonly SAListParameterArray<float> m_resultTraceArray; 
        private readonly IDoubleParameterArray m_chanResBw;
        private readonly IIntParameter _radioDeviceIndex;
        private readonly SemMeasurement m_meas;

        public YRefValueDepInfo(IBooleanParameter YRefUpdate,
            IDoubleParameter YRefValue,
            IDoubleParameter YScalePerDiv,
            IEnumParameter YRefPosition,
            IDoubleParameter refLevelOffset,
            IBooleanParameter YAutoScaling,
            IEnumParameter MeasType,
            IDoubleParameterArray OffsetPeakLevel,
            SAListParameterArray<float> resultTraceArray,
            IDoubleParameterArray chanResBw,
            IIntParameter radioDeviceIndex,
            SemMeasurement meas) : base(YRefValue, new Type[] { typeof(YRefPositionDepInfo), typeof(YAutoScalingDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YRefUpdate = YRefUpdate;
            m_YRefValue = YRefValue;
            m_YRefPosition = YRefPosition;
            m_YAutoScaling = YAutoScaling;
            m_YScalePerDiv = YScalePerDiv;
            m_refLevelOffset = refLevelOffset;
            m_MeasType = MeasType;
            m_OffsetPeakLevel = OffsetPeakLevel;
            m_resultTraceArray = resultTraceArray;
            m_chanResBw = chanResBw;
            _radioDeviceIndex = radioDeviceIndex;
            m_meas = meas;
        }

        /// <summary>
        /// Sets YRefValue and YScalePerDiv from the peak level (the highest value seen) and the
        /// lowest trace point. The top line starts two divisions above the rounded peak. It moves
        /// down in 5 dB steps while the bottom is above the lowest point, and the divisions are
        /// widened if the lowest point is still not shown.
        /// </summary>
        public override void Adjust()
        {
            int gridNum = 10;
            // Lowest allowed reference levels: the first applies to absolute measurements and the
            // second to SEM_RELATIVE. Both are shifted by the ref level offset.
            double initialFixLowRefVal = -30;
            double initialNoFixLowRefVal = -60;
            int YRefValDiv5 = 0;
            int radioDeviceIndex = 0;
            double lowRefVal = 0;
            double bwWeighting = 0;


            radioDeviceIndex = _radioDeviceIndex.Value;
            
            // The update flag is cleared at the end of this block, so each request rescales once.
            if (m_YAutoScaling.Value && m_YRefUpdate.Value)
            {
                double maxPNSweepCount = Double.MinValue;
                double minResultTrace = Double.MaxValue;
                // In gated view, every zero-span trace point counts toward both the peak and the
                // lowest point.
                IBooleanParameter _isGateView = m_meas.DataDictionary.SafeGet("GateView") as IBooleanParameter;
                if (_isGateView != null && _isGateView.Value)
                {
                    SAListParameter<float> zeroSpanTrace = m_meas.DataDictionary.SafeGet<SAListParameter<float>>("ZeroSpanTrace");
                    if (zeroSpanTrace != null)
                    {
                        for (int i = 0; i < zeroSpanTrace.Value.Length; i++)
                        {
                            maxPNSweepCount = Math.Max(maxPNSweepCount, zeroSpanTrace.Value[i]);
                            minResultTrace = Math.Min(minResultTrace, zeroSpanTrace.Value[i]);
                        }
                    }
                }

                // The first offset peak level is always included in the peak.
                maxPNSweepCount = Math.Max(maxPNSweepCount, m_OffsetPeakLevel[0].Value);
                if ((m_resultTraceArray != null) && (m_resultTraceArray.Size >= 1) && (m_resultTraceArray[0].Value != null))
                {
                    SAListValue<float> resultTrace = m_resultTraceArray[0].Value;
                    int traceLen = resultTrace.Length;
                    for (int i = 0; i < traceLen; i++)
                    {
                        // Points equal to -200 are left out of the lowest-point search.
                        if (resultTrace[i] != -200f)
                        {
                            minResultTrace = Math.Min(minResultTrace, resultTrace[i]);
                        }
                    }
                }

                if (m_refLevelOffset != null)
                {
                    // Add ref level offset of Data Track
                    initialFixLowRefVal += m_refLevelOffset.Value;
                    initialNoFixLowRefVal += m_refLevelOffset.Value;
                }

                // If it is SEM_RELATIVE type, the peak level is weighted by the channel RBW.
                if ((RefType)m_MeasType.Value == RefType.SEM_RELATIVE)
                {
                    // The channel RBW weighting is subtracted from the peak. Example: a 30 kHz RBW
                    // gives about 44.77 dB, so a peak of -10 gives round(-5.477) = -5, and after
                    // scaling by 10 and adding 20 the top line is -30.
                    bwWeighting = 10 * Math.Log10(m_chanResBw[radioDeviceIndex].Value);
                    YRefValDiv5 = (int)Math.Round((maxPNSweepCount - bwWeighting) / 10);
                    lowRefVal = initialNoFixLowRefVal;
                }
                else
                {
                    // Example: a peak of -12 gives round(-1.2) = -1, which becomes a top line of
                    // 10. Math.Round rounds halves to even, so -2.5 becomes -2.
                    YRefValDiv5 = (int)Math.Round(maxPNSweepCount / 10);
                    lowRefVal = initialFixLowRefVal;
                }

                // The upper part grid needs to be placed at least a half grid
                YRefValDiv5 = (YRefValDiv5 *  10) + 20;
                // minGrid is the dB per division. The bottom of the screen is YRefValDiv5 minus 10
                // times minGrid.
                int minGrid = gridNum; //at least 10 grid
                // marginGrid goes down by 5 for each step the top line moves, and later sets the
                // tolerance before the existing YRefValue is replaced.
                int marginGrid = 20;

                // Skipped when no trace point was found, which leaves the top line and 10 dB per
                // division unchanged.
                if (minResultTrace != Double.MaxValue)
                {
                    // upper part should be more than a half grid
                    if (YRefValDiv5 - (gridNum * minGrid) > minResultTrace)
                    {
                        //move up the grid by making YrefVal -5 per step
                        int preMoveGridUnit = 5;
                        // Example: top 10, peak -12 and lowest point -95. The bottom at -90 is
                        // above -95, and 5 is both above -7 and at least -30, so the top moves to
                        // 5. The bottom is then -95, the loop stops, and marginGrid is 15.
                        while (YRefValDiv5 - (gridNum * minGrid) > minResultTrace  //the discrimination part needs to be displayed
                            && (YRefValDiv5 - preMoveGridUnit > maxPNSweepCount + 5) // A peak of the filter slope needs to be displayed 
                            && (YRefValDiv5 - preMoveGridUnit >= lowRefVal)) // A peak of the filter slope needs to be displayed
                        {
                            YRefValDiv5 = YRefValDiv5 - preMoveGridUnit;
                            marginGrid -= preMoveGridUnit;
                        }
                        //widen the grid until the lowest trace point is displayed
                        for (int i = 5; (YRefValDiv5 - (gridNum * minGrid)) > minResultTrace;)
                        {
                            // Widens in 5 dB steps and stops at YScalePerDiv.MaxValue. Example:
                            // top 10 and lowest point -130 need 15 dB per division, which puts the
                            // bottom at -140.
                            if ((minGrid + i) <= m_YScalePerDiv.MaxValue)
                            {
                                minGrid += i;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                // Both the top line and the floor move down by the position enum's integer value
                // times the division width. A value of 0 leaves them unchanged.
                YRefValDiv5 = YRefValDiv5 - ((int)m_YRefPosition.Value * minGrid);
                lowRefVal = lowRefVal - ((int)m_YRefPosition.Value * minGrid);

                // Despite the name, this checks whether the current YRefValue is a multiple of 5.
                bool isInteger = Math.Floor(m_YRefValue.Value / 5) == m_YRefValue.Value / 5;
                // Example: marginGrid 20 gives a 19 dB tolerance and 15 gives 14. The tolerance
                // never falls below 1 dB.
                double marginVal = Math.Max(1, marginGrid - 1); //at least 1 dB margin

                // The current value is kept if it lies within the tolerance and is a multiple of
                // 5. Otherwise the new top line is written, but never below the floor.
                if ((YRefValDiv5 < (m_YRefValue.Value - marginVal)) || (YRefValDiv5 > (m_YRefValue.Value + marginVal)) ||
                    (!isInteger))
                {
                        m_YRefValue.Value = ((YRefValDiv5 < lowRefVal) ? lowRefVal : YRefValDiv5);
                }

                m_YScalePerDiv.Value = minGrid;
                m_YRefUpdate.Value = false;
            }
        }
    }

    // YRefPosition
    public class YRefPositionDepInfo:DataObjDepInfo
    {
       /// <summary>
       /// Adds no Adjust logic. It lets changes to the reference position act as a dependency of
       /// YRefValueDepInfo.
       /// </summary>
       public YRefPositionDepInfo(IEnumParameter yScaleRefPos):base(yScaleRefPos){}
    }

    // TraceUpdated
    public class TraceUpdatedDepInfo:DataObjDepInfo
    {
       /// <summary>
       /// Adds no Adjust logic, so a new offset peak level can trigger YRefValueDepInfo.
       /// </summary>
       public TraceUpdatedDepInfo(IDoubleParameter OffsetPeakLevel):base(OffsetPeakLevel){}
    }

    //GateViewYRefValue
    public class GateViewYRefValueDepInfo:DataObjDepInfo
    {
        public GateViewYRefValueDepInfo(IDataDictionary dict):base(dict.SafeGet<IDoubleParameter>("GateViewYRefValue"),
                                                                    dict, 
                                                                    new Type[]{typeof(YRefValueDepInfo)})
        {}

        /// <summary>
        /// The gated-view reference is YRefValue plus the channel RBW weighting for SEM_RELATIVE,
        /// and YRefValue itself otherwise. Example: YRefValue -30 with a 30 kHz RBW gives about
        /// 14.77.
        /// </summary>
        public override void Adjust()
        {
            IEnumParameter _MeasType = _data["MeasType"] as IEnumParameter;
            IDoubleParameter _YRefVal = _data["YRefValue"] as IDoubleParameter;
            IDoubleParameter _GateViewRefVal = _data["GateViewYRefValue"] as IDoubleParameter;
            double bwWeighting = 0;
            if ((RefType)_MeasType.Value == RefType.SEM_RELATIVE)
            {
                IIntParameter _currentDeviceIndex = _data.SafeGet<IIntParameter>("RadioDeviceIndex");
                IFrequencyParameterArray _resBW = _data["ChanResBW"] as IFrequencyParameterArray;
                int radioDeviceIndex = _currentDeviceIndex.Value;
                bwWeighting = 10 * Math.Log10(_resBW[radioDeviceIndex].Value);
            }
            _GateViewRefVal.Value = _YRefVal.Value + bwWeighting;
        }
    }
}
