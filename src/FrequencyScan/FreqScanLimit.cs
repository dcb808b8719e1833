/*
 * Holds one limit line for a frequency scan trace and turns its breakpoint list into per-point
 * limit arrays: a compare array sampled at the trace's decimated X values and a display array
 * spread across the start-stop span on a log or linear grid. Each property setter stores its
 * value, rebuilds the X and Y arrays that depend on it, may refresh meters through EmiUtilities,
 * and invokes the LimitChanged callback, so that callback must be assigned before those setters
 * run. BuildY takes the most stringent interpolated limit over each point's frequency cell.
 * CheckPassFail compares a copy of the spectrum against the compare array across parallel tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Agilent.Common.MemoryManager;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Application;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.SpuriousEmission;

namespace BriroDor.Measurements.FrequencyScan
{
    public class FreqScanLimit
    {
        /// <summary>
        /// Index into the per-trace parameter arrays; starts as limitNum / 2 and can be moved by
        /// SetTraceNum.
        /// </summary>
        private int m_traceNum;
        /// <summary>
        /// Breakpoint list; its DefaultValue (1000 for upper, -1000 for lower once Upper is set)
        /// marks points where no limit applies.
        /// </summary>
        private XYList _xy;
        private bool m_on;
        private bool m_upper;
        private double m_margin;
        private bool m_changed;
        /// <summary>
        /// Compare arrays line up index for index with the trace data; display arrays follow their
        /// own evenly spaced grid.
        /// </summary>
        private ArraySegmentEx<double> _xCompare = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> _yCompare = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> _xDisplay = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> _yDisplay = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_marginY = new ArraySegmentEx<float>();
        /// <summary>
        /// Snapshot of the spectrum that the Compare tasks read while CheckPassFail runs.
        /// </summary>
        private ArraySegmentEx<float> m_traceData = new ArraySegmentEx<float>();
        private int m_traceLength;
        private int m_limitNum;
        private bool m_logFreq;
        private bool m_logAmpl;
        private bool m_relToCF;
        private bool m_relToRL;
        private double m_xOffset;
        private double m_yOffset;
        private double m_rl;
        private ScaleTypeEnum _scaleType;
        /// <summary>
        /// Flat list read as (start, end) index pairs of display points that carry a real limit
        /// value.
        /// </summary>
        private List<int> m_displayRegions = new List<int>();
        private IDataDictionary m_data;
        private FreqScanMeasurement m_meas;
        private ArrayManagerObserver m_arrayManagerObserver;
        private LimitPassEnum m_limitResult;

        private double _startFreq;
        private double _stopFreq;
        private Action _limitChanged;

        public FreqScanLimit(IDataDictionary data, IMeasurement meas, int limitNum)
        {
            this.m_meas = meas as FreqScanMeasurement;
            this.m_data = data;
            this.m_limitNum = limitNum;
            // Two limits share each trace, for example limits 4 and 5 both map to trace 2.
            m_traceNum = limitNum / 2;
            m_logFreq = false;
            m_logAmpl = true;
            m_upper = true;
            m_on = false;
            m_margin = 0;
            m_changed = true;
            m_relToCF = m_relToRL = false;
            _scaleType = ScaleTypeEnum.Log;
           
            m_arrayManagerObserver = new ArrayManagerObserver();
            // The segments have no capacity until the observer raises AllocateArraySegments.
            m_arrayManagerObserver.AllocateArraySegments += OnAllocateArraySegments;
        }

        public ArraySegmentEx<double> X
        {
            get { return _xDisplay; }
        }

        public ArraySegmentEx<float> Y
        {
            get { return _yDisplay; }
        }

        public ArraySegmentEx<float> MarginY
        {
            get { return m_marginY; }
        }

        public int TraceLength
        {
            get { return m_traceLength; }
        }

        public int TraceNum
        {
            get { return m_traceNum; }
        }

        public bool Changed
        {
            get { return m_changed; }
            set { m_changed = value; }
        }

        public double Margin
        {
            get { return m_margin; }
            set
            {
                // An unchanged margin returns early, so neither the rebuild nor the callback runs.
                if (m_margin == value)
                {
                    return;
                }
                m_margin = value;
                BuildMargin();
                LimitChanged();
                Changed = true;
            }
        }

        public bool LogAmpl
        {
            get { return m_logAmpl; }
            set
            {
                m_logAmpl = value;
                // Only Y is rebuilt, since the interpolation mode changes limit values but not the
                // X grids.
                BuildYCompare();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public bool LogFreq
        {
            get { return m_logFreq; }
            set
            {
                m_logFreq = value;
                BuildYCompare();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public bool On
        {
            get { return m_on; }
            set
            {
                if (m_on == value)
                {
                    return;
                }
                m_on = value;
                // X arrays are built before Y because BuildY sizes each Y array from its X array;
                // when the limit is turned off every builder returns early and the arrays keep
                // their previous contents.
                BuildXCompare();
                BuildYCompare();
                BuildXDisplay();
                BuildYDisplay();
                LimitChanged();
                Changed = true;
            }
        }


        public bool RelToCF
        {
            get { return m_relToCF; }
            set
            {
                if (value == m_relToCF)
                {
                    return;
                }
                m_relToCF = value;
                // X is rebuilt too because relative-to-CF mode centres the limit on the midpoint
                // of the X array.
                BuildXCompare();
                BuildYCompare();
                BuildXDisplay();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public bool RelToRL
        {
            get { return m_relToRL; }
            set
            {
                if (value == m_relToRL)
                {
                    return;
                }
                m_relToRL = value;
                BuildYCompare();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public double RL
        {
            get { return m_rl; }
            set
            {
                m_rl = value;
                // The reference level is only used in relative-to-RL mode, so other modes just
                // store it.
                if (m_relToRL)
                {
                    BuildYCompare();
                    BuildYDisplay();
                    EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                    LimitChanged();
                }
            }
        }

        public ScaleTypeEnum ScaleType
        {
            get { return _scaleType; }
            set
            {
                if (_scaleType == value)
                {
                    return;
                }
                // BuildXDisplay reloads _scaleType from the ScaleType parameter in m_data, so the
                // display grid follows that parameter rather than this setter's value alone.
                _scaleType = value;
                BuildXCompare();
                BuildYCompare();
                BuildXDisplay();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public LimitPassEnum PassFail
        {
            get { return m_limitResult; }
        }

        public bool Upper
        {
            get { return m_upper; }
            set
            {
                if (m_upper == value)
                {
                    return;
                }
                m_upper = value;
                if (_xy != null)
                {
                    // The sentinel sits far outside normal levels, so a point with no limit never
                    // fails the compare and is treated as a gap by BuildDisplayRegions.
                    _xy.DefaultValue = m_upper ? 1000 : -1000;
                    BuildYCompare();
                    BuildYDisplay();
                    LimitChanged();
                }
            }
        }

        public double XOffset
        {
            get { return m_xOffset; }
            set
            {
                m_xOffset = value;
                // The offset shifts where each point looks up the breakpoint list, so Y values
                // change while the compare X grid, taken from the trace, does not.
                BuildYCompare();
                BuildXDisplay();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public XYList XY
        {
            get { return _xy; }
            set
            {
                // A new breakpoint list invalidates every derived array, so all four are rebuilt.
                _xy = value;
                BuildXCompare();
                BuildYCompare();
                BuildXDisplay();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public double YOffset
        {
            get { return m_yOffset; }
            set
            {
                m_yOffset = value;
                BuildYCompare();
                BuildYDisplay();
                EmiUtilities.UpdateMetersLimit(m_data, m_limitNum, m_meas);
                LimitChanged();
            }
        }

        public List<int> DisplayRegions
        {
            get { return m_displayRegions; }
        }

        public Action LimitChanged
        {
            get { return _limitChanged; }
            set { _limitChanged = value; }
        }

        /// <summary>
        /// Compare X is copied from the trace's decimated X values so that Compare can index the
        /// trace and the limit with the same i.
        /// </summary>
        public void BuildXCompare()
        {
            if (!BuildXSanityChecks())
                return;

            if (_xy.Length == 0)
                _xCompare.Resize(0);

            SAListParameter<double> xData = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.MaxDecimatedTraceX)[m_traceNum];
            _xCompare.Resize(xData.Value.Length);
            for (int i = 0; i < xData.Value.Length; i++)
            {
                _xCompare[i] = xData.Value[i];
            }
        }

        public void BuildXDisplay()
        {
            if (!BuildXSanityChecks())
                return;

            // The scale type is read from the data dictionary each time, overriding the cached
            // field.
            _scaleType = (ScaleTypeEnum)((IDataObject)m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType)).Value;
            int length = 0;
            // Zero breakpoints give an empty grid, one breakpoint gives a single point at its
            // frequency, and two or more fill the full segment capacity across start to stop.
            if (_xy.Length == 0)
            {
                _xDisplay.Resize(length);
            }
            else if (_xy.Length == 1)
            {
                length = 1;
                _xDisplay.Resize(length);
                _xDisplay[0] = _xy[0].X;
            }
            else
            {
                length = _xDisplay.MaxLength;
                _xDisplay.Resize(length);

                if (_scaleType == ScaleTypeEnum.Log)
                {
                    // Geometric spacing: start 1e6, stop 1e8 and length 3 give factors 0, 0.5 and
                    // 1, so points at 1e6, 1e7 and 1e8.
                    for (int i = 0; i < length; i++)
                    {
                        double factor = (double)i / (length - 1);
                        _xDisplay[i] = Math.Pow(_stopFreq / _startFreq, factor) * _startFreq;
                    }
                }
                else if (_scaleType == ScaleTypeEnum.Lin)
                {
                    // Even spacing: start 0, stop 100 and length 5 give a step of 25, so points 0,
                    // 25, 50, 75 and 100.
                    double step = (_stopFreq - _startFreq) / (length - 1);
                    for (int i = 0; i < length; i++)
                    {
                        _xDisplay[i] = _startFreq + i * step;
                    }
                }
            }

            // TraceLength reports the display grid length, 0 for an empty breakpoint list.
            m_traceLength = length;
        }

        /// <summary>
        /// Besides validating, this caches _startFreq and _stopFreq, which BuildXDisplay needs for
        /// its grid, so it must run first. It rejects a reversed span, missing or empty trace X, no
        /// breakpoint list and a limit that is off; equal start and stop pass.
        /// </summary>
        private bool BuildXSanityChecks()
        {
            SAListParameter<double> xData = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.MaxDecimatedTraceX)[m_traceNum];
            _startFreq = ((IParameter<double>)m_data.SafeGet<IFrequencyParameter>("Start Frequency")).Value;
            _stopFreq = ((IParameter<double>)m_data.SafeGet<IFrequencyParameter>("Stop Frequency")).Value;
            if (_stopFreq < _startFreq)
                return false;

            if (xData == null || xData.Value.Length == 0)
                return false;

            if (_xy == null || !m_on)
                return false;

            return true;
        }

        /// <summary>
        /// Only the index changes; Changed is set so consumers re-read the limit.
        /// </summary>
        public void SetTraceNum(int trace)
        {
            m_traceNum = trace;
            LimitChanged();
            Changed = true;
        }

        public void CheckPassFail()
        {
            SAListParameterArray<float> yDataArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.MaxDecimatedSpectrum);
            // The spectrum is copied first so all tasks compare against one stable snapshot.
            ListValueUtil.Copy(yDataArray[m_traceNum].Value, m_traceData);

            // With an empty trace or empty compare array no comparison runs and the result is
            // Pass.
            if (yDataArray[m_traceNum].Value.Length != 0 && _yCompare.Length != 0)
            {
                // Points are interleaved across one task per processor: with 4 processors and 10
                // points, task 1 checks indices 1, 5 and 9.
                int threadCount = Environment.ProcessorCount;
                Task<int>[] tArray = new Task<int>[threadCount];

                for (int i = 0; i < threadCount; i++)
                {
                    int offset = i;
                    // The third tuple item is the last index, which Compare treats as inclusive.
                    Task<int> t = new Task<int>(Compare, new Tuple<int, int, int>(offset, threadCount, yDataArray[m_traceNum].Value.Length - 1)); ;
                    t.Start();
                    tArray[i] = t;
                }

                Task[] taskArray = tArray;
                // Waits at most 10 seconds for all tasks.
                bool tasksFinished = Task.WaitAll(taskArray, 10000);

                if (tasksFinished)
                {
                    for (int i = 0; i < threadCount; i++)
                    {
                        // A hard failure in any task outranks a margin failure, so this loop runs
                        // before the margin loop.
                        if (tArray[i].Result == 0) //Fail, return immediately
                        {
                            m_limitResult = LimitPassEnum.Fail;
                            return;
                        }
                    }

                    for (int i = 0; i < threadCount; i++)
                    {
                        if (tArray[i].Result == 2) //Fail margin
                        {
                            m_limitResult = LimitPassEnum.FailMargin;
                            return;
                        }
                    }
                }
                else
                {
                    // When the tasks do not finish in time, display of this limit is switched off
                    // through the LimitDisplay flag for its limit number.
                    IBooleanParameterArray limitDisplayArray = m_data.SafeGet<IBooleanParameterArray>("LimitDisplay");
                    limitDisplayArray[m_limitNum].Value = false;
                }
            }

            m_limitResult = LimitPassEnum.Pass;
        }

        /// <summary>
        /// Each output point j covers a cell running from the midpoint with its left neighbour to
        /// the midpoint with its right one; the first and last points use their own X as the outer
        /// edge.
        /// </summary>
        private void BuildY(ArraySegmentEx<float> yArray, ArraySegmentEx<double> xArray)
        {
            yArray.Resize(xArray.Length);
            if (yArray.Length == 0)
            {
                m_changed = true;
                return;
            }

            // Midpoint of the first and last X, added to the X offset in relative-to-CF mode, so a
            // breakpoint at 0 lands at the centre: X from 1e6 to 3e6 puts it at 2e6.
            double sanityCheck = (xArray[0] + xArray[xArray.Length - 1]) / 2;
            double XOffset = m_xOffset;
            double YOffset = m_yOffset;

            if (m_relToCF)
            {
                XOffset += sanityCheck;
            }
            if (m_relToRL)
            {
                YOffset += m_rl;
            }

            // i only moves forward across all j, so the breakpoint walk is a single pass when X
            // ascends.
            int i = -1;
            int n = _xy.Length;
            for (int j = 0; j < xArray.Length; j++)
            {
                double pointStart = j == 0 ? xArray[j] : (xArray[j] + xArray[j - 1]) / 2;
                double pointEnd = j == xArray.Length - 1 ? xArray[j] : (xArray[j] + xArray[j + 1]) / 2;

                // A cell does not extend back past the start of a scan range, so a range start
                // frequency clips the cell to the point itself.
                int count = m_meas.FreqScanEngine.RangeParametersArray.Cast<RangeParameters>().Where(range => range.StartFrequency == xArray[j]).Count();
                if (count > 0)
                {
                    pointStart = xArray[j];
                }

                // Likewise a range stop frequency keeps the cell from reaching into the next
                // range.
                count = m_meas.FreqScanEngine.RangeParametersArray.Cast<RangeParameters>().Where(range => range.StopFrequency == xArray[j]).Count();
                if (count > 0)
                {
                    pointEnd = xArray[j];
                }

                // Subtracting the offset converts the cell into the breakpoint list's own
                // frequency space.
                pointStart -= XOffset;
                pointEnd -= XOffset;

                while (i + 1 < n && _xy[i + 1].X < pointStart)
                {
                    i++;
                }

                // When every breakpoint lies below the cell start, no limit applies and the
                // sentinel is used.
                if (i + 1 >= n)
                {
                    yArray[j] = (float)_xy.DefaultValue;
                }
                else
                {
                    // Starts from the interpolated value at the cell start, then folds in every
                    // breakpoint inside the cell and the value at the cell end, keeping the
                    // minimum for an upper limit or maximum for a lower one. Example: upper
                    // breakpoints (1e6, 50) and (2e6, 40) with a cell from 1.4e6 to 1.6e6 in
                    // linear mode give 46 and 44, so 44.
                    double minAmp = SegmentYAtX(i, pointStart);
                    while (i + 1 < n && _xy[i + 1].X <= pointEnd)
                    {
                        i++;
                        minAmp = m_upper ? Math.Min(minAmp, _xy[i].Y) : Math.Max(minAmp, _xy[i].Y);
                    }
                    double lastY = SegmentYAtX(i, pointEnd);
                    minAmp = m_upper ? Math.Min(minAmp, lastY) : Math.Max(minAmp, lastY);
                    // The Y offset is not added to the sentinel, so it stays at exactly the
                    // default value.
                    yArray[j] = (float)(minAmp + (minAmp == _xy.DefaultValue ? 0 : YOffset));
                }
            }
        }

        public void BuildYCompare()
        {
            // Nothing is built without a limit handler, a breakpoint list and the limit switched
            // on.
            if (m_meas.LimitHandler == null || _xy == null || !m_on)
                return;

            BuildY(_yCompare, _xCompare);
            m_changed = true;
        }

        public void BuildYDisplay()
        {
            if (m_meas.LimitHandler == null || _xy == null || !m_on)
                return;

            BuildY(_yDisplay, _xDisplay);
            // Display regions and the margin line are derived from the display Y, so they must
            // follow BuildY.
            BuildDisplayRegions(_yDisplay);
            BuildMargin();
            m_changed = true;
        }

        /// <summary>
        /// Values of 1000 or more, and NaN since the test is negated, are gaps. Example: Y = [10,
        /// 1000, 1000, 20, 30] adds 0, then 0 when the gap opens, 3 when it closes and 4 at the
        /// end, giving pairs (0, 0) and (3, 4).
        /// </summary>
        private void BuildDisplayRegions(ArraySegmentEx<float> yArray)
        {
            m_displayRegions.Clear();
            bool skip = false;
            if (yArray.Length == 0)
            {
                // An empty array still yields one (0, 0) pair so readers always find at least one
                // pair.
                m_displayRegions.Add(0);
                m_displayRegions.Add(0);
                return;
            }

            m_displayRegions.Add(0);
            for (int i = 0; i < yArray.Length; i++)
            {
                if (!(yArray[i] < 1000))
                {
                    if (!skip)
                    {
                        m_displayRegions.Add(i - 1);
                        skip = true;
                    }
                    if (skip)
                    {
                        if (i == yArray.Length - 1 || yArray[i + 1] < 1000)
                        {
                            m_displayRegions.Add(i + 1);
                            skip = false;
                        }
                    }
                }
            }

            if (skip)
            {
                m_displayRegions.RemoveAt(m_displayRegions.Count - 1);
            }

            m_displayRegions.Add(yArray.Length - 1);//last segment included by default

            // Pairs are checked two entries at a time; a gap at the very start or end makes an
            // inverted pair, such as (0, -1) for Y = [1000, 10] or (2, 1) for Y = [10, 1000], and
            // it is removed.
            for (int i = 0; i < m_displayRegions.Count; i++)
            {
                if (m_displayRegions[i] > m_displayRegions[i + 1])
                {
                    m_displayRegions.RemoveAt(i);
                    m_displayRegions.RemoveAt(i);
                    i--;
                }
                else
                {
                    i++;
                }
            }

            // If every pair was removed, a single (0, 0) pair is restored.
            if (m_displayRegions.Count == 0)
            {
                m_displayRegions.Add(0);
                m_displayRegions.Add(0);
            }
        }

        /// <summary>
        /// Single-frequency form of BuildY with a zero-width cell; in relative-to-CF mode the
        /// centre comes from the compare X array.
        /// </summary>
        public double GetFixedFrequencyLimit(double freq)
        {
            double XOffset = m_xOffset;
            double YOffset = m_yOffset;

            if (m_relToCF)
            {
                XOffset += (_xCompare[0] + _xCompare[_xCompare.Length - 1]) / 2;
            }
            if (m_relToRL)
            {
                YOffset += m_rl;
            }

            double XValue = freq - XOffset;
            double YValue = 0;

            int i = -1;
            int n = _xy.Length;
            // Finds the last breakpoint strictly below the frequency, leaving i at -1 if none is.
            while (i + 1 < n && _xy[i + 1].X < XValue)
            {
                i++;
            }

            if (i + 1 >= n)
            {
                YValue = _xy.DefaultValue;
            }
            else
            {
                YValue = SegmentYAtX(i, XValue);
                // Breakpoints sitting exactly at the frequency, as in a vertical step, are folded
                // in so the most stringent value wins.
                while (i + 1 < n && _xy[i + 1].X == XValue)
                {
                    i++;
                    YValue = m_upper ? Math.Min(YValue, _xy[i].Y) : Math.Max(YValue, _xy[i].Y);
                }
            }

            // The sentinel is returned without the Y offset, matching BuildY.
            YValue += (YValue == _xy.DefaultValue ? 0 : YOffset);
            return YValue;
        }

        /// <summary>
        /// Multi-threading function, 0 -> fail, 1 -> pass, 2 -> failMargin.
        /// </summary>
        private int Compare(object arg)
        {
            // The tuple carries the first index, the stride and the inclusive last index.
            Tuple<int, int, int> bounds = (Tuple<int, int, int>)arg;
            int startPoint = bounds.Item1;
            int increment = bounds.Item2;
            int stopPoint = bounds.Item3;

            bool pass = true;
            for (int i = startPoint; i <= stopPoint; i += increment)
            {
                float trace = m_traceData[i];
                float y = _yCompare[i];
                float delta = trace - y;

                // Flipping the sign for a lower limit means a positive delta always signals a
                // violation.
                if (!m_upper)
                {
                    delta = -delta;
                }

                // A violation ends this task at once with 0.
                if (delta > 0)
                {
                    return 0;
                }
                else if (delta > -m_margin)
                {
                    // A point within the margin of the limit marks a margin failure but scanning
                    // continues, since a later hard failure still outranks it. Example: upper
                    // limit 50, margin 3, trace 48 gives delta -2, inside the margin; trace 46
                    // gives -4 and passes.
                    pass = false;
                }
            }

            if (pass == true)
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Interpolates the limit between breakpoints i and i + 1 using the current log settings
        /// for frequency and amplitude.
        /// </summary>
        private double SegmentYAtX(int i, double x)
        {
            if (_xy == null)
            {
                return 0;
            }

            // Outside the list, including i = -1 before the first breakpoint, the sentinel
            // applies.
            if ((i < 0) || (i + 1 >= _xy.Length))
            {
                return _xy.DefaultValue;
            }

            double x1 = _xy[i].X;
            double x2 = _xy[i + 1].X;
            double y1 = _xy[i].Y;
            double y2 = _xy[i + 1].Y;

            if (!m_logFreq)
            {
                if (m_logAmpl)
                {
                    // Linear frequency with log amplitude draws a straight line in dB.
                    return (x - x1) * (y2 - y1) / (x2 - x1) + y1;
                }
                // With linear amplitude the interpolation runs on voltage ratios: 0 dB and 20 dB
                // become 1 and 10, the midpoint is 5.5, which converts back to about 14.8 dB.
                return ToDB((x - x1) * (ToLin(y2) - ToLin(y1)) / (x2 - x1) + ToLin(y1));
            }

            // A logarithmic frequency axis needs a positive left breakpoint, so otherwise the left
            // Y is held.
            if (x1 <= 0)
            {
                return y1;
            }

            if (m_logAmpl)
            {
                // ToDB serves as the log scale here; the factor 20 cancels in the ratio, leaving
                // plain log10 interpolation.
                return (ToDB(x) - ToDB(x1)) * (y2 - y1) / (ToDB(x2) - ToDB(x1)) + y1;
            }
            return ToDB((ToDB(x) - ToDB(x1)) * (ToLin(y2) - ToLin(y1)) / (ToDB(x2) - ToDB(x1)) + ToLin(y1));
        }

        /// <summary>
        /// Amplitude ratio to dB; 0 gives negative infinity and negative input gives NaN.
        /// </summary>
        private double ToDB(double y)
        {
            return 20 * Math.Log10(y);
        }

        private double ToLin(double y)
        {
            return Math.Pow(10, y / 20);
        }

        private void BuildMargin()
        {
            // A zero margin leaves the margin array empty, meaning no margin line is drawn.
            if (m_margin == 0)
            {
                m_marginY.Resize(0);
                return;
            }

            int yLen = _yDisplay.Length;
            if (m_marginY.Length != yLen)
            {
                m_marginY.Resize(yLen);
            }

            float offset = (float)m_margin;
            if ((m_upper && m_margin >= 0) || (!m_upper && m_margin < 0))
            {
                // must have the margin go outward
                offset = (float)(-m_margin);
            }

            for (int i = 0; i < yLen; ++i)
            {
                m_marginY[i] = _yDisplay[i] + offset;
            }
        }

        /// <summary>
        /// All six segments get the same decimated-trace capacity so compare and display arrays can
        /// hold a full trace.
        /// </summary>
        protected void OnAllocateArraySegments(object sender, EventArgs args)
        {
            AllocSegment(_xCompare, FreqScanMeasurement.DECIMATED_TRACE_POINT);
            AllocSegment(_yCompare, FreqScanMeasurement.DECIMATED_TRACE_POINT);
            AllocSegment(_xDisplay, FreqScanMeasurement.DECIMATED_TRACE_POINT);
            AllocSegment(_yDisplay, FreqScanMeasurement.DECIMATED_TRACE_POINT);
            AllocSegment(m_marginY, FreqScanMeasurement.DECIMATED_TRACE_POINT);
            AllocSegment(m_traceData, FreqScanMeasurement.DECIMATED_TRACE_POINT);
        }
        /// <summary>
        /// Capacity is granted through the observer rather than allocated here.
        /// </summary>
        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrayManagerObserver.AllocSegment(segmentToAllocate, maxLength);
        }
        /// <summary>
        /// Links this limit's observer to a parent observer.
        /// </summary>
        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrayManagerObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }
    }
}
