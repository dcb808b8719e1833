/*
 * Turns a limit line given as X/Y breakpoints into a limit trace sampled at log-spaced
 * frequencies, and checks a result trace against it. Setting LimitXYParameters or changing
 * NumberOfTracePoints rebuilds the trace. The rebuild uses the start and stop offsets and this
 * limit's Y offset, all read from the shared data dictionary, and stores the trace in the limit
 * trace array at this limit's index. CheckPassFail then compares that stored array point by point
 * with the result trace at ResultTraceIndex.
 */
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.MeasCore.LogPlot;

// ReSharper disable  CheckNamespace
namespace BriroDor.Measurements.LogPlot
{
    public class LogPlotLimit
    {
        private IDataDictionary _dataDictionary;
        /// <summary>
        /// Selects this limit's entry in the LimitYOffset and limit trace arrays; ResultTraceIndex
        /// starts equal to it.
        /// </summary>
        private int _limitIndex;
        private XYList _limitXYParameters;

        private double[] _limitTraceX;
        private double[] _limitTraceY;
        private int _numberOfTracePoints;

        public LimitPassEnum PassFail { get; private set; }

        public int ResultTraceIndex { get; set; }

        public bool ResultTraceDisplayOn { get; set; }

        /// <summary>
        /// Rebuilds only on a real change; with no breakpoints set, the rebuild returns at once.
        /// </summary>
        public int NumberOfTracePoints
        {
            get { return _numberOfTracePoints; }
            set
            {
                if (_numberOfTracePoints != value)
                {
                    _numberOfTracePoints = value;
                    BuildLimitTrace();
                }
            }
        }

        public XYList LimitXYParameters
        {
            get { return _limitXYParameters; }
            set
            {
                _limitXYParameters = value;
                BuildLimitTrace();
            }
        }

        public bool LimitTraceDisplayOn { get; set; }

        public LogPlotLimit(IDataDictionary dataDictionary, int limitIndex)
        {
            _dataDictionary = dataDictionary;
            _limitIndex = limitIndex;
            ResultTraceIndex = limitIndex;
            LimitTraceDisplayOn = false;
        }

        internal void BuildLimitTrace()
        {
            if (_limitXYParameters == null)
            {
                return;
            }
            var fStart = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StartOffset).Value;
            var fStop = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StopOffset).Value;
            var yAmpOffsetdB = _dataDictionary.SafeGet<IDoubleParameterArray>("LimitYOffset")[_limitIndex].Value;

            // The buffers are reused while the point count is unchanged and reallocated otherwise.
            if (_limitTraceX == null || _limitTraceX.Length != _numberOfTracePoints)
            {
                _limitTraceX = new double[_numberOfTracePoints];
            }

            if (_limitTraceY == null || _limitTraceY.Length != _numberOfTracePoints)
            {
                _limitTraceY = new double[_numberOfTracePoints];
            }

            for (var i = 0; i < _numberOfTracePoints; i++)
            {
                var f = ConvertIndexToLogFrequency(fStart, fStop, i, _numberOfTracePoints);
                _limitTraceX[i] = f;
            }

            int limitSegmentIndex = -1;
            int limitSegmentCount = _limitXYParameters.Length;
            for (var i = 0; i < _numberOfTracePoints; i++)
            {
                // Each trace point covers a bin that runs from the midpoint with its left
                // neighbour to the midpoint with its right one; the first and last bins start or
                // end at the point itself.
                var x1 = (i == 0) ? _limitTraceX[i] : (_limitTraceX[i] + _limitTraceX[i - 1]) / 2.0;
                var x2 = (i == _numberOfTracePoints - 1) ? _limitTraceX[i] : (_limitTraceX[i] + _limitTraceX[i + 1]) / 2.0;

                // The segment index only moves forward, which relies on breakpoints sorted by X,
                // because the trace frequencies rise with i.
                while (limitSegmentIndex + 1 < limitSegmentCount && _limitXYParameters[limitSegmentIndex + 1].X < x1)
                {
                    limitSegmentIndex++;
                }

                double y = SegmentYAtX(limitSegmentIndex, x1);
                // The bin's limit is the lowest of the interpolated value at its left edge, every
                // breakpoint inside it and the value at its right edge, so a narrow dip between
                // two trace points is not lost.
                while (limitSegmentIndex + 1 < limitSegmentCount && _limitXYParameters[limitSegmentIndex + 1].X <= x2)
                {
                    limitSegmentIndex++;
                    y = System.Math.Min(y, _limitXYParameters[limitSegmentIndex].Y);
                }
                double y2 = SegmentYAtX(limitSegmentIndex, x2);
                y = System.Math.Min(y, y2);

                // The Y offset is added except where y equals the list's default value, as it does
                // where no segment covers the bin.
                _limitTraceY[i] = y + ((y == _limitXYParameters.DefaultValue) ? 0 : yAmpOffsetdB);
            }

            var ly = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.LimitTraceArray)[_limitIndex];
            // The array value is replaced only when it is missing or has a different length.
            if (ly.Value == null || ly.Value.Length != _numberOfTracePoints)
            {
                ly.Value = new SAListValue(_limitTraceY);
            }
        }

        /// <summary>
        /// Spacing is geometric: start 10, stop 1000 and 3 points give 10, 100 and 1000.
        /// </summary>
        private static double ConvertIndexToLogFrequency(double startOffset, double stopOffset, double index, double numberOfTracePoints)
        {
            return (startOffset * System.Math.Pow((stopOffset / startOffset), index / ((numberOfTracePoints) - 1.0)));
        }

        private double SegmentYAtX(int i, double x)
        {
            if (i < 0 || i + 1 >= _limitXYParameters.Length)
            {
                return _limitXYParameters.DefaultValue;
            }
            var x1 = _limitXYParameters[i].X;
            var x2 = _limitXYParameters[i + 1].X;
            var y1 = _limitXYParameters[i].Y;
            var y2 = _limitXYParameters[i + 1].Y;
            // A non-positive X has no decibel value, so such a segment holds its first Y.
            if (x1 <= 0)
            {
                return y1;
            }
            // Interpolates linearly in 20·log10 of X: between (10, -80) and (1000, -120), x = 100
            // lies 20 of 40 dB along, giving -100.
            return (ToDB(x) - ToDB(x1)) * (y2 - y1) / (ToDB(x2) - ToDB(x1)) + y1;
        }

        private static double ToDB(double y)
        {
            return 20 * System.Math.Log10(y);
        }

        /// <summary>
        /// Starts at Pass and stays there when the two arrays differ in length.
        /// </summary>
        internal void CheckPassFail()
        {
            PassFail = LimitPassEnum.Pass;

            var resultTrace = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray")[ResultTraceIndex];
            var limitTrace = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.LimitTraceArray)[_limitIndex];

            double[] result = (double[]) resultTrace.Value.ToArray();
            double[] limit = (double[]) limitTrace.Value.ToArray();

            if (result.Length != limit.Length)
            {
                return;
            }

            for (int i = 0; i < result.Length; i++)
            {
                var diff = result[i] - limit[i];
                // Fails at the first point where the result exceeds the limit by a finite amount;
                // infinite or NaN differences are skipped.
                if (double.IsInfinity(diff) == false &&
                    diff > 0)
                {
                    PassFail = LimitPassEnum.Fail;
                    return;
                }
            }
        }
    }
}
