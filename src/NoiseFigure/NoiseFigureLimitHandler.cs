/*
 * Owns a fixed set of NoiseFigureLimit objects; it runs their pass/fail checks, combines the
 * verdicts and builds display traces from their points. The constructor creates one limit per
 * slot, all sharing the same data dictionary. Execute checks every displayed limit, and CLimit
 * then summarizes the stored verdicts, so CLimit reflects the last Execute. BuildLimitTraces fills
 * each displayed limit's Trace on a frequency grid. BuildExtrema combines the Trace values of all
 * displayed limits with the same trace and type, so it needs those traces built first.
 */
using System;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Ccl = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureLimitHandler : INoiseFigureLimitHandler
    {
        public static readonly int LIMIT_NUM = 4;
        /// <summary>
        /// Number of evenly spaced grid points in every built trace, start and stop included.
        /// </summary>
        private static readonly int MinLimitExtremaTracePoints = 501;

        private int _numLimits;
        /// <summary>
        /// Set through TestLimits; CLimit reads the LimitTest parameter itself rather than this
        /// field.
        /// </summary>
        private bool _testLimits;
        private NoiseFigureLimit[] _limit;
        private IBooleanParameter _limitTest;


        public NoiseFigureLimitHandler(IDataDictionary dd, int numLimits)
        {
            _numLimits = numLimits;
            _limit = new NoiseFigureLimit[numLimits];
            _testLimits = true;
            _limitTest = dd.SafeGet<IBooleanParameter>("LimitTest");

            for (int i = 0; i < _numLimits; i++)
            {
                _limit[i] = new NoiseFigureLimit(dd, i);
            }
        }

        public int Length
        {
            get { return _numLimits; }
        }

        public NoiseFigureLimit this[int i]
        {
            get { return _limit[i]; }
        }

        /// <summary>
        /// The limit's own SetTraceNum also marks it changed.
        /// </summary>
        public void SetTraceNum(int limit, int trace)
        {
            _limit[limit].SetTraceNum(trace);
        }

        /// <summary>
        /// Only displayed limits are rechecked; others keep their last verdict.
        /// </summary>
        public void Execute()
        {
            for (int i = 0; i < _numLimits; i++)
            {
                if (_limit[i].On)
                {
                    _limit[i].CheckPassFail();
                }
            }
        }

        public bool TestLimits
        {
            get { return _testLimits; }
            set
            {
                _testLimits = value;
            }
        }

        /// <summary>
        /// Combines the verdicts of displayed limits: 0 if LimitTest is off or none is displayed, 1
        /// if all displayed ones pass, and 2 once any fails, since 2 is never lowered. Example:
        /// pass, fail, pass gives 1, then 2, then stays 2.
        /// </summary>
        public int CLimit()
        {
            int flag = 0;
            if (_limitTest.Value)
            {
                for (int j = 0; j < _numLimits; j++)
                {
                    if (_limit[j].On)
                    {
                        if (_limit[j].PassFail == LimitPassEnum.Pass)
                        {
                            if (flag == 0)
                            {
                                flag = 1;
                            }
                        }
                        else
                        {
                            flag = 2;
                        }
                    }
                }
            }
            return flag;
        }


        public void BuildLimitTraces(double startFreq, double stopFreq)
        {
            for (int i = 0; i < _limit.Length; i++)
            {
                BuildLimitTrace(i, startFreq, stopFreq);
            }
        }

        /// <summary>
        /// Builds one displayed limit's trace in three steps. First comes a placeholder grid, then
        /// extra points at the X values of every displayed line with the same trace and type, and
        /// last the Y values taken from this line's own XY. Limits that are off keep their old
        /// Trace.
        /// </summary>
        private void BuildLimitTrace(int limitNum, double startFreq, double stopFreq)
        {
            NoiseFigureLimit limitLine = _limit[limitNum];
            if (!limitLine.On)
                return;

            int traceNumOfLineToBuild = limitLine.TraceNum;
            bool upperTypeOfLineToBuild = limitLine.Upper;
            XYList limitLineToBuild = limitLine.XY;

            int numTracePoints = MinLimitExtremaTracePoints;

            // Grid spacing: start 0 and stop 500 give a step of 1, so the 501 points are 0, 1, and
            // so on up to 500.
            double delta = (stopFreq - startFreq) / (numTracePoints - 1);

            // Initialize new XY list with at least enough values to cover the plot.
            var limit = new XYList(double.PositiveInfinity);
            
            for (int i = 0; i < numTracePoints; i++)
            {
                double freq = startFreq + delta * i;
                AddPointToLimitTrace(limit, freq, upperTypeOfLineToBuild);
            }

            for (int i = 0; i < _limit.Length; i++)
            {
                NoiseFigureLimit line = _limit[i];
                if (i == limitNum)
                    line = limitLine;
                if (!line.On)
                    continue;
                if (line.TraceNum != traceNumOfLineToBuild)
                    continue;
                if (line.Upper != upperTypeOfLineToBuild)
                    continue;
                if (line.XY == null)
                    continue;
                if (line.XY.Length <= 0)
                    continue;

                // Every X of a matching line that lies strictly between the first and last X of
                // the trace is added. The first such X is added twice and the last once more, so
                // the ends of that line's span appear as repeated X values.
                bool inserted = false;
                bool bInternal = false;
                int lastIndex = 0;

                var source = new XYList(double.PositiveInfinity);
                source.Copy(line.XY);

                for (int j = 0; j < source.Length; j++)
                {
                    if (source[j].X > limit[0].X && source[j].X < limit[limit.Length - 1].X)
                    {
                        bInternal = true;
                        AddPointToLimitTrace(limit, source[j].X, upperTypeOfLineToBuild);
                        
                        if (!inserted)
                        {
                            AddPointToLimitTrace(limit, source[j].X, upperTypeOfLineToBuild);
                            inserted = true;
                        }
                        lastIndex = j;
                    }
                }
                if (bInternal)
                {
                    AddPointToLimitTrace(limit, source[lastIndex].X, upperTypeOfLineToBuild);
                }
            }

            // Each point gets its Y from this line's XY, which is read as ascending in X. Outside
            // the line's X span, or when XY has no points, Y is the infinity of the line's type;
            // an equal X takes that point's Y; otherwise Y is interpolated between the two
            // neighbouring points. Example: (10, 2) and (20, 4) give 3 at X 15. The k - 1 access
            // needs k > 0, which holds because freq is at or above the first X.
            for (int j = 0; j < limit.Length; j++)
            {
                var pair = limit[j];
                double freq = pair.X;
                if (limitLineToBuild.Length == 0)
                    pair.Y = upperTypeOfLineToBuild ? double.PositiveInfinity : double.NegativeInfinity;
                else if ((freq < limitLineToBuild[0].X) || (freq > limitLineToBuild[limitLineToBuild.Length - 1].X))
                    pair.Y = upperTypeOfLineToBuild ? double.PositiveInfinity : double.NegativeInfinity;
                else
                {
                    for (int k = 0; k < limitLineToBuild.Length; k++)
                    {
                        if (limitLineToBuild[k].X == freq)
                        {
                            pair.Y = limitLineToBuild[k].Y;
                            break;
                        }
                        if (limitLineToBuild[k].X > freq)
                        {
                            pair.Y = NoiseFigureFunctions.Interpolate(limitLineToBuild[k - 1].X, 
                                limitLineToBuild[k - 1].Y, limitLineToBuild[k].X, limitLineToBuild[k].Y, freq);
                            break;
                        }
                    }
                }
            }
            // Where the trace starts at infinity, the first finite point must share its X with the
            // next point. It then takes the infinite Y of the point before it, giving a vertical
            // edge at that X; otherwise the trace is flagged. The end of the trace is handled the
            // same way in reverse.
            bool weHaveDuplicatedLimitPoints = false;
            if (double.IsInfinity(limit[0].Y))
            {
                for (int j = 0; j < limit.Length - 1; j++)
                {
                    if (!double.IsInfinity(limit[j].Y))
                    {
                        if (limit[j].X != limit[j + 1].X)
                            weHaveDuplicatedLimitPoints = true;
                        else
                            limit[j].Y = limit[j - 1].Y;
                        break;
                    }
                }
            }
            if (double.IsInfinity(limit[limit.Length - 1].Y))
            {
                for (int k = limit.Length - 1; k > 0; k--)
                {
                    if (!double.IsInfinity(limit[k].Y))
                    {
                        if (limit[k].X != limit[k - 1].X)
                            weHaveDuplicatedLimitPoints = true;
                        else
                            limit[k].Y = limit[k + 1].Y;
                        break;
                    }
                }
            }

            // When flagged, Trace keeps its previous value.
            if (!weHaveDuplicatedLimitPoints) //Don't copy duplicated points to the trace
                limitLine.Trace = limit;
        }

        /// <summary>
        /// Point by point, takes the lowest Y of all displayed upper lines on the same trace, or
        /// the highest Y for lower lines, starting from this line's own value. This line's Trace
        /// and every matching line's Trace must be built, and each must be at least as long as this
        /// line's, since the same index x is read from each.
        /// </summary>
        public XYList BuildExtrema(int limitNum)
        {
            var limit = new XYList(double.PositiveInfinity);

            NoiseFigureLimit limitLine = _limit[limitNum];
            int traceNumOfLineToBuild = limitLine.TraceNum;
            bool upperTypeOfLineToBuild = limitLine.Upper;

            for (int x = 0; x < limitLine.Trace.Length; x++)
            {
                var pt = new XYPair();

                pt.X = limitLine.Trace[x].X;
                pt.Y = limitLine.Trace[x].Y;

                for (int i = 0; i < _limit.Length; i++)
                {
                    NoiseFigureLimit line = _limit[i];

                    if (!line.On)
                        continue;
                    if (line.TraceNum != traceNumOfLineToBuild)
                        continue;
                    if (line.Upper != upperTypeOfLineToBuild)
                        continue;
                    if (line.Trace.Length <= 0)
                        continue;

                    pt.Y = upperTypeOfLineToBuild ? Math.Min(pt.Y, line.Trace[x].Y) : Math.Max(pt.Y, line.Trace[x].Y);

                }
                limit.Add(pt);
            }
            return limit;
        }

        /// <summary>
        /// Y stays at positive infinity for upper lines and negative infinity for lower lines until
        /// BuildLimitTrace assigns a real value.
        /// </summary>
        private void AddPointToLimitTrace(XYList xyList, double freq, bool isUpper)
        {
            XYPair pair = new XYPair();
            pair.X = freq;
            pair.Y = isUpper ? double.PositiveInfinity : double.NegativeInfinity;
            xyList.Add(pair);
        }

    }
}
