/*
 * Turns a piecewise-linear XY limit list into a per-point limit trace (m_spectrum) aligned with
 * the measured trace's X values, optionally shifted in frequency by the center frequency and in
 * amplitude by the reference level. The same rebuild also derives a margin trace and a list of
 * display regions where the limit is below the 1000 floor. CheckPassFail then compares one data
 * trace against that limit trace. Every shaping setter goes through BuildFromXY, which does
 * nothing until the limit is On and an XY list is set, so turning the limit on is what first fills
 * the trace. Several setters invoke DataChanged, so that delegate must be assigned before they
 * run.
 */
using System;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using System.Collections.Generic;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MonitorSpectrumLimit
    {
        /// <summary>
        /// Index of this limit within its owner; passed to the meter update so the right limit's
        /// readouts are refreshed.
        /// </summary>
        private int m_limitNum;
        private int m_traceNum;
        private XYList xy;
        private bool m_on;
        private bool m_upper;
        private LimitPassEnum m_limitPass;
        private double m_margin;
        /// <summary>
        /// Margin line, one value per limit point; null whenever the margin is zero.
        /// </summary>
        private double[] m_marginY;
        private bool m_changed;
        private ISpectrum m_spectrum;
        private bool m_logFreq;
        private bool m_logAmpl;
        private bool m_relToCF;
        private bool m_relToRL;
        private double m_xOffset;
        private double m_yOffset;
        private double m_rl;
        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;
        private SAListParameter<double> m_traceX;

        public Action DataChanged;
        /// <summary>
        /// Count of consecutive at-floor points seen; one isolated floor point does not close a
        /// display region.
        /// </summary>
        private int m_maxCount;
        /// <summary>
        /// Count of in-range points seen while a region is open; it is reset by each floor point.
        /// </summary>
        private int m_nonMaxCount;
        private bool m_isDispRegionStarted;
        /// <summary>
        /// Alternating start and stop point indices of the visible stretches of the limit line.
        /// </summary>
        private List<int> m_displayRegions = new List<int>();

        public MonitorSpectrumLimit(
            IDataDictionary data,
            IMeasurement meas,
            int limitNum)
        {
            m_data = data;
            m_meas = meas as MonitorSpectrumMeasurement;
            m_limitNum = limitNum;
            // Two limits share each trace by default: limits 0 and 1 test trace 0, limits 2 and 3
            // test trace 1.
            m_traceNum = limitNum / 2;
            m_logFreq = false;
            m_logAmpl = true;
            m_upper = true;
            m_on = false;
            m_margin = 0.0;
            m_changed = true;
            m_relToCF = m_relToRL = false;
            m_spectrum = new BriroDor.GPSA.Spectrum(2001);
            // Returns at once here, because xy is still null and the limit is off.
            BuildFromXY();
        }

        public void SetTraceNum(int trace)
        {
            m_traceNum = trace;
            // DataChanged must already be assigned, or this call throws.
            DataChanged();
            m_changed = true;
        }

        public void BuildFromXY()
        {
            if (xy == null || !m_on)
            {
                return;
            }

            ForceBuildFromXY();
        }

        /// <summary>
        /// Rebuilds even when the limit is off or XY is unset, unlike the public BuildFromXY.
        /// </summary>
        public void ForceBuildFromXY()
        {
            m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            try
            {
                double span = m_data.SafeGet<IFrequencyParameter>("Span").Value;
                double centFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;

                // When the limit trace no longer matches the trace length, span and center are
                // taken from the trace's end points instead of the dictionary. For example, X from
                // 1e6 to 3e6 gives span 2e6 and center 2e6, and that center is the one passed on
                // for the relative-to-CF offset.
                if (m_spectrum == null || m_spectrum.NumPoints != m_traceX.Value.Length)
                {
                    //Try to build m_spectrum if it has not been instantiated or its size differs from the trace
                    span = m_traceX.Value[m_traceX.Value.Length - 1] - m_traceX.Value[0];
                    centFreq = span / 2 + m_traceX.Value[0];
                    m_spectrum = new BriroDor.GPSA.Spectrum(m_traceX.Value.Length);
                    m_spectrum.CenterFreq = centFreq;
                    m_spectrum.Span = span;
                }

                for (int i = 0; i < m_traceX.Value.Length; ++i)
                {
                    m_spectrum.X[i] = m_traceX.Value[i];
                }

                BuildFromXY(m_spectrum.X, centFreq);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Sets PassFail to Fail on the first point beyond the limit and stops scanning. A point
        /// within Margin of the limit sets FailMargin and the scan goes on. If the trace has fewer
        /// points than the limit trace, it returns early and PassFail keeps its previous value.
        /// </summary>
        public void CheckPassFail()
        {
            Keysight.SA.Data.SAListParameterArray<float> traceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>(NameStrings.DataTrace);

            int begin = 0;
            int end = m_spectrum.NumPoints;

            if (m_meas.GetTraceYLength(m_traceNum) < end)
            {
                return;
            }

            m_limitPass = LimitPassEnum.Pass;
            LimitPassEnum limitFail = LimitPassEnum.Pass;
            for (int i = begin; i < end; ++i)
            {
                // Sign convention: a positive diff means the trace crosses the limit. It is above
                // an upper limit, or below a lower one once negated.
                double diff = traceArray[m_traceNum].Value[i] - m_spectrum.Y[i];
                if (!m_upper)
                {
                    diff = -diff;
                }

                if (diff > 0.0)
                {
                    m_limitPass = LimitPassEnum.Fail;
                    limitFail = LimitPassEnum.Fail;
                    return;
                }
                // Example: upper limit -10, margin 3, trace -12 gives diff -2, which is greater
                // than -3, so the result is FailMargin.
                if (diff > -m_margin)
                {
                    if (limitFail == LimitPassEnum.Pass)
                    {
                        if (m_limitPass != LimitPassEnum.Fail)
                        {
                            m_limitPass = LimitPassEnum.FailMargin;
                        }
                    }
                    if (limitFail == LimitPassEnum.Pass)
                    {
                        limitFail = LimitPassEnum.FailMargin;
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the limit at one frequency with the same offsets as the trace rebuild, but
        /// reads the center frequency from the dictionary. Example: vertices (1e6,-20) and
        /// (2e6,-30) at 1.5e6 give index 0 and a limit of -25.
        /// </summary>
        public double GetFixedFrequencyLimit(double freq)
        {
            double xOffset = m_xOffset;
            double yOffset = m_yOffset;

            if (m_relToCF)
            {
                // Relative to CF, the center frequency is added to the offset.
                xOffset += m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            }
            if (m_relToRL)
            {
                yOffset += m_rl;
            }

            double repFreq = freq - xOffset;

            double limit = 0;
            int index = -1;
            int xylen = xy.Length;
            // The cursor stops at the last vertex strictly below the frequency; XY must be sorted
            // by X for this scan to work.
            while (index + 1 < xylen && xy[index + 1].X < repFreq)
            {
                index++;
            }

            if (index + 1 >= xylen)
            {
                limit = xy.DefaultValue;
            }
            else
            {
                limit = SegmentYAtX(index, repFreq);

                // Vertices sitting exactly at the frequency form a vertical step, and the tighter
                // side of the step wins. If the frequency lies before the first vertex, index is
                // -1 and SegmentYAtX yields the default value, so this loop supplies the real
                // value.
                while (index + 1 < xylen && xy[index + 1].X == repFreq)
                {
                    index++;
                    limit = m_upper ? Math.Min(limit, xy[index].Y) : Math.Max(limit, xy[index].Y);
                }
            }

            // The default value stays unshifted, so points beyond the XY list remain at the floor
            // or ceiling.
            limit += (limit == xy.DefaultValue) ? 0.0 : yOffset;

            return limit;
        }

        // x (in), m_spectrum (out)
        private void BuildFromXY(double[] x,
                                    double centFreq)
        {
            double xOffset = m_xOffset;
            double yOffset = m_yOffset;

            if (m_relToCF)
            {
                xOffset += centFreq;
            }
            if (m_relToRL)
            {
                yOffset += m_rl;
            }

            int index = -1;

            int i;
            int xylen = xy.Length;

            m_displayRegions.Clear();
            m_isDispRegionStarted = false;

            m_nonMaxCount = 0;
            m_maxCount = 0;

            // Each display point covers the interval between the midpoints to its neighbours, and
            // it takes the most restrictive limit in that interval. For example, x = 100, 110, 120
            // gives point 1 the interval 105 to 115. The vertex cursor only moves forward, so both
            // x and XY must be ascending.
            for (i = 0; i < m_spectrum.NumPoints; ++i)
            {
                // The first and last points use their own X as the outer edge of their interval.
                double repFreqLow = (i == 0) ? x[i] : (x[i] + x[i - 1]) / 2.0;
                double repFreqHigh = (i == (m_spectrum.NumPoints - 1))
                    ? x[i] : (x[i] + x[i + 1]) / 2.0;

                repFreqLow -= xOffset;
                repFreqHigh -= xOffset;

                while (index + 1 < xylen && xy[index + 1].X < repFreqLow)
                {
                    index++;
                }

                if (index + 1 >= xylen)
                {  // Off end of x-y input points, must take default
                    m_spectrum.Y[i] = xy.DefaultValue;
                    FindDispRegionStopIndex(i);
                }
                else
                {  // Compute limit line from piecewise linear input points into low and high
                   // bounds of representative display point
                   // Even if display point indicates bounds bracket multiple input points -
                   // we must find intersections since straight line connects them.
                    double newVal = SegmentYAtX(index, repFreqLow);
                    // Every vertex inside the interval is included, so a narrow notch between two
                    // display points is not lost.
                    while (index + 1 < xylen && xy[index + 1].X <= repFreqHigh)
                    {
                        index++;
                        newVal = m_upper ? Math.Min(newVal, xy[index].Y) : Math.Max(newVal, xy[index].Y);
                    }

                    double endVal = SegmentYAtX(index, repFreqHigh);
                    newVal = m_upper ? Math.Min(newVal, endVal) : Math.Max(newVal, endVal);

                    // A default value gets no offset.
                    m_spectrum.Y[i] = newVal + ((newVal == xy.DefaultValue) ? 0.0 : yOffset);

                    // A value at or above 1000 is treated as the floor. Two such points in a row
                    // end a display region, and any lower value starts or continues one.
                    if (m_spectrum.Y[i] >= 1000.0)
                    {
                        FindDispRegionStopIndex(i);
                    }
                    else
                    {
                        FindDispRegionStartIndex(i);
                    }
                }
            }

            // A region still open at the end is closed at the last point, so the list always holds
            // start and stop pairs.
            if (m_isDispRegionStarted)
            {
                m_displayRegions.Add((int)(m_spectrum.NumPoints - 1));
            }

            // incase everything is at floor, punt by showing the first point in display
            // so the screen is not totally blank
            if (m_displayRegions.Count == 0)
            {
                m_displayRegions.Add(0);
                m_displayRegions.Add(0);
            }

            m_spectrum.NumValidPoints = m_spectrum.NumPoints;
            BuildMargin();
            m_changed = true;
        }

        /// <summary>
        /// Interpolates between vertices i and i+1. The axis modes choose whether X is taken in log
        /// form and whether Y is interpolated in dB or in linear voltage. Example: (1,-20) and
        /// (3,-40) at x=2 give -30 in dB mode. In linear mode the values 0.1 and 0.01 average to
        /// 0.055, which is about -25.19 dB.
        /// </summary>
        public double SegmentYAtX(int i, double x)
        {
            if (xy == null)
            {
                return 0;
            }
            // Index -1 or the last vertex has no segment to the right, so the default value is
            // returned.
            if (i < 0 || i + 1 >= xy.Length)
            {
                return xy.DefaultValue;
            }

            double x1 = xy[i].X;
            double x2 = xy[i + 1].X;
            double y1 = xy[i].Y;
            double y2 = xy[i + 1].Y;

            if (!m_logFreq)
            {
                if (m_logAmpl)
                {
                    return ((x - x1) * (y2 - y1) / (x2 - x1)) + y1;
                }
                else
                {
                    return ToDB((x - x1) * (ToLin(y2) - ToLin(y1)) / (x2 - x1) + ToLin(y1));
                }
            }
            else
            {
                // A log of zero or a negative frequency is undefined, so the left vertex's value
                // is used instead.
                if (x1 <= 0.0)
                {
                    return y1;
                }
                if (m_logAmpl)
                {
                    // The factor of 20 inside ToDB cancels in this ratio, so this is plain
                    // interpolation on log10 of the frequency.
                    return ((ToDB(x) - ToDB(x1)) * (y2 - y1) / (ToDB(x2) - ToDB(x1))) + y1;
                }
                else
                {
                    return ToDB((ToDB(x) - ToDB(x1)) * (ToLin(y2) - ToLin(y1)) / (ToDB(x2) - ToDB(x1))
                        + ToLin(y1));
                }
            }
        }

        private double ToDB(double y)
        {
            return 20 * Math.Log10(y);
        }
        private double ToLin(double y)
        {
            return Math.Pow(10, y / 20);
        }

        /// <summary>
        /// Moves the limit inward by the size of the margin whatever its sign. For an upper limit
        /// of -10, a margin of 3 or -3 gives a margin line of -13. For a lower limit, the same
        /// margins give -7.
        /// </summary>
        private void BuildMargin()
        {
            if (m_spectrum == null || m_margin == 0.0)
            {
                m_marginY = null;
                return;
            }

            double marginSign = m_margin;

            if (m_upper && m_margin >= 0.0 || !m_upper && m_margin < 0.0)
            {
                marginSign = -m_margin;
            }

            // The existing array is reused when the point count is unchanged.
            if (m_marginY == null || m_marginY.Length != m_spectrum.Y.Length)
            {
                m_marginY = new double[m_spectrum.Y.Length];
            }
            for (int i = 0; i < m_spectrum.Y.Length; ++i)
            {
                m_marginY[i] = m_spectrum.Y[i] + marginSign;
            }
        }

        public bool Upper
        {
            get
            {
                return m_upper;
            }
            set
            {
                if (m_upper == value)
                {
                    return;
                }

                m_upper = value;
                if (xy != null)
                {
                    // The default is set beyond any trace value in the passing direction, so
                    // points outside the XY range never fail. It also marks those points as floor
                    // for the display regions.
                    xy.DefaultValue = m_upper ? 1000 : -1000;
                    BuildFromXY();
                    DataChanged();
                }
            }
        }

        private void FindDispRegionStartIndex(int index)
        {
            if (m_nonMaxCount == 0 && !m_isDispRegionStarted)
            {
                m_displayRegions.Add(index);
                m_isDispRegionStarted = true;
            }
            else
            {
                m_nonMaxCount++;
            }
            m_maxCount = 0;
        }

        private void FindDispRegionStopIndex(int index)
        {
            if (m_maxCount == 0)
            {
                m_maxCount++;
            }
            else if (m_isDispRegionStarted)
            {
                m_displayRegions.Add(index - 2);
                m_isDispRegionStarted = false;
            }
            m_nonMaxCount = 0;
        }

        //
        // Accessors
        //

        public ISpectrum Spectrum
        {
            get
            {
                return m_spectrum;
            }
        }

        public XYList XY
        {
            get
            {
                return xy;
            }
            // There is no equality check, so every assignment rebuilds, refreshes the meters and
            // raises DataChanged.
            set
            {
                xy = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        // Limit On
        public bool On
        {
            get
            {
                return m_on;
            }
            set
            {
                if (m_on == value)
                {
                    return;
                }

                m_on = value;
                // Only rebuild for a change from off to on
                if (value)
                {
                    BuildFromXY();
                    DataChanged();
                }
                else
                {
                    // Marks the limit trace as having no valid points while its values are kept;
                    // the next switch to on rebuilds them.
                    m_spectrum.NumValidPoints = 0;
                }
                m_changed = true;
            }
        }

        public bool Changed
        {
            get
            {
                return m_changed;
            }
            set
            {
                m_changed = value;
            }
        }

        // Margin
        public double Margin
        {
            get
            {
                return m_margin;
            }
            set
            {
                if (m_margin == value)
                {
                    return;
                }

                m_margin = value;
                // Only the margin line is recomputed, from the current limit trace; the limit
                // trace itself is unchanged.
                BuildMargin();
                DataChanged();
                Changed = true;
            }
        }

        public double[] MarginY
        {
            get
            {
                return m_marginY;
            }
        }

        // Log Amplitude
        public bool LogAmpl
        {
            get
            {
                return m_logAmpl;
            }
            set
            {
                m_logAmpl = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        // Log Frequency
        public bool LogFreq
        {
            get
            {
                return m_logFreq;
            }
            set
            {
                m_logFreq = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        public double XOffset
        {
            get
            {
                return m_xOffset;
            }
            set
            {
                m_xOffset = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        public double YOffset
        {
            get
            {
                return m_yOffset;
            }
            set
            {
                m_yOffset = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        public bool RelToCF
        {
            get
            {
                return m_relToCF;
            }
            set
            {
                if (value == m_relToCF)
                {
                    return;
                }
                m_relToCF = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        public bool RelToRL
        {
            get
            {
                return m_relToRL;
            }
            set
            {
                if (value == m_relToRL)
                {
                    return;
                }
                m_relToRL = value;
                BuildFromXY();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                DataChanged();
            }
        }

        public double RL
        {
            get
            {
                return m_rl;
            }
            set
            {
                m_rl = value;
                // The reference level only shifts the limit when RelToRL is set; otherwise the
                // value is just stored.
                if (m_relToRL)
                {
                    BuildFromXY();
                    EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                    DataChanged();
                }
            }
        }

        public int TraceNum
        {
            get
            {
                return m_traceNum;
            }
        }

        public LimitPassEnum PassFail
        {
            get
            {
                return m_limitPass;
            }
        }

        /// <summary>
        /// Returns the live list, which BuildFromXY clears and refills in place.
        /// </summary>
        public List<int> DisplayRegions
        {
            get
            {
                return m_displayRegions;
            }
        }
    }
}
