/*
 * Turns a limit's XYList of breakpoints into arrays that the measurement can draw and test
 * against, writing into ArraySegmentEx buffers that the caller allocates and passes in. Assigning
 * XY stores the points, rebuilds only when the limit is On and has points, and then raises
 * DataChanged. A rebuild first copies every point, shifted by the x and y offsets, into the X/Y
 * arrays. It then clips and resamples that copy to the x window given by the "XReferenceLevel5",
 * "XScalePerDiv5" and "XReferencePosition5" parameters, and writes the result into the display
 * arrays. A separate private path resamples the points onto an evenly spaced float line, keeping
 * the most restrictive y in each step.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;

using BriroDor.Application;
using BriroDor.Types;
using Keysight.Ccl.Api;



namespace BriroDor.Measurements.ADemod
{
    #region Limits
    // ----------------------------------------------
    // ADemodLimit
    //
    // This is where all the limit stuff is.
    // ----------------------------------------------
    public class ADemodLimit
    {
        /// <summary>
        /// The XY setter invokes this directly, so it must be assigned before XY is set; the
        /// handler assigns it when it creates each limit.
        /// </summary>
        public Action DataChanged;

        private int _limitNum;
        private int _traceNum;
        private XYList _xy;
        private bool _on;
        private bool _upper;
        private bool _changed;

        private ArraySegmentEx<float> _currentLimitLine;
        private ArraySegmentEx<double> _limitLineXArray;
        private ArraySegmentEx<double> _limitLineYArray;
        private ArraySegmentEx<double> _limitLineXDisplay;
        private ArraySegmentEx<double> _limitLineYDisplay;

        private bool _logFreq;
        private bool _logAmpl;
        private double _xOffset;
        private double _yOffset;
        private double _startPosition;

        private IDataDictionary _data;
        private ADemodMeasurement _meas;

        /// <summary>
        /// Constructor for the evenly resampled float line; with this one the X/Y and display
        /// arrays stay null. Both constructors start the limit Off and Upper, with linear x and dB
        /// y interpolation.
        /// </summary>
        public ADemodLimit(IDataDictionary data, IMeasurement meas, int limitNum, ArraySegmentEx<float> currentLimitLine)
        {
            _data = data;
            _meas = meas as ADemodMeasurement;
            _limitNum = limitNum;
            // Two limits share each trace index: limits 0 and 1 give trace 0, and limits 2 and 3
            // give trace 1.
            _traceNum = limitNum / 2;

            _logFreq = false;
            _logAmpl = true;
            _upper = true;
            _on = false;
            _changed = false;

            _currentLimitLine = currentLimitLine;
        }

        /// <summary>
        /// Constructor for the point-list form that ForceBuildFromXY works on. The four arrays are
        /// filled in place, so their MaxLength caps how many points a limit can hold.
        /// </summary>
        public ADemodLimit(IDataDictionary data, IMeasurement meas, int limitNum, ArraySegmentEx<double> limitLineXArray, ArraySegmentEx<double> limitLineYArray, ArraySegmentEx<double> limitLineXDisplayArray, ArraySegmentEx<double> limitLineYDisplayArray)
        {
            _data = data;
            _meas = meas as ADemodMeasurement;
            _limitNum = limitNum;
            _traceNum = limitNum / 2;

            _logFreq = false;
            _logAmpl = true;
            _upper = true;
            _on = false;
            _changed = false;

            _limitLineXArray = limitLineXArray;
            _limitLineYArray = limitLineYArray;
            _limitLineXDisplay = limitLineXDisplayArray;
            _limitLineYDisplay = limitLineYDisplayArray;
        }

        public void BuildFromXY()
        {
            // While the limit is Off or has no points nothing is rebuilt, and the arrays keep
            // their previous contents.
            if (_xy == null || !_on)
            {
                return;
            }
            ForceBuildFromXY();
        }
        public void ForceBuildFromXY()
        {
            // The display window is always taken from the "5" x-axis parameters, whichever trace
            // this limit belongs to.
            var xRefParam = _data.SafeGet<Keysight.SA.Data.ITimeParameter>("XReferenceLevel5");
            var xScaleParam = _data.SafeGet<Keysight.SA.Data.ITimeParameter>("XScalePerDiv5");
            var xRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("XReferencePosition5");
            try
            {
                // The X/Y arrays are built first because the display pass reads them as its input.
                BuildLimitLineFromXY();
                BuildLimitLineForDisplay(xRefParam.Value, xScaleParam.Value, (XRefPosition)xRefPos.Value, _limitLineXArray, _limitLineYArray, _limitLineXDisplay, _limitLineYDisplay);
            }
            catch (ArgumentOutOfRangeException)
            {
                // retain the previous state
            }
        }

        private void BuildFromXY(double xDelta)
        {
            // smooth xy change to limit change
            double xs = _xOffset;  // shorthand
            double ys = _yOffset;
            // Recorded so that StartPosition reports where point 0 of the resampled line sits.
            _startPosition = _xy[0].X;
            double startPosition = _startPosition;
            int i = -1;  // the segment index of xy
            int c;
            int cLim = _xy.Length;
            // The count covers the span from the first to the last breakpoint in steps of xDelta.
            // For example, breakpoints from x 0 to 10 with xDelta 2.5 give floor(10 / 2.5) + 1 = 5
            // points, at 0, 2.5, 5, 7.5 and 10.
            int cLineLim = ((int)Math.Floor((_xy.LastX - startPosition) / xDelta) + 1);
            // If the count would exceed the buffer's capacity, an error is posted and the line is
            // left unchanged.
            if (cLineLim > _currentLimitLine.MaxLength)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SCPI_STATUS_NUM_ILLEGAL_PARAMETER_VALUE, "Exceeding the max limit line length (4000001).");
                return;
            }

            _currentLimitLine.Resize(cLineLim);

            for (c = 0; c < cLineLim; c++) // for every point in the limit line
            {
                // find the x range (bounded by f1, f2) for this point
                double f1 = (c == 0) ? startPosition : ((startPosition + c * xDelta) + (startPosition + (c - 1) * xDelta)) / 2;
                double f2 = (c == cLineLim - 1) ? startPosition + c * xDelta : ((startPosition + c * xDelta) + (startPosition + (c + 1) * xDelta)) / 2;
                // The range is shifted back by the x offset so that it can be compared with the
                // unshifted breakpoints.
                f1 -= xs;
                f2 -= xs;
                // advance i such that xy[i].X <= f1 < xy[i+1].X
                for (i = i; i + 1 < cLim && _xy[i + 1].X < f1; i++)
                { }
                // Past the last segment there is nothing to interpolate, so the point takes the
                // list's DefaultValue.
                if (i + 1 >= cLim)
                {
                    _currentLimitLine[c] = (float)_xy.DefaultValue;
                    continue;
                }

                // An upper limit keeps the lowest y in the range and a lower limit keeps the
                // highest. The candidates are the interpolated ends and every breakpoint inside,
                // so each step is never looser than the segments it covers.
                double y = SegmentYAtX(i, f1);  // y at "f1"
                while (i + 1 < cLim && _xy[i + 1].X <= f2)	// while xy[i+1].X <= f2
                {
                    i++;
                    y = _upper ? Math.Min(y, _xy[i].Y) : Math.Max(y, _xy[i].Y);
                }
                // y at "f2"
                double yf2 = SegmentYAtX(i, f2);
                y = _upper ? Math.Min(y, yf2) : Math.Max(y, yf2);
                // The y offset is skipped when y equals DefaultValue, so such points keep exactly
                // that value.
                _currentLimitLine[c] = (float)(y + (y == _xy.DefaultValue ? 0 : ys));
            }
            BuildMargin();
            _changed = true;
        }
        /// <summary>
        /// Interpolates y between breakpoints i and i+1; an index of -1, or one at the last
        /// breakpoint, returns DefaultValue. With linear x and dB y, x1 0, x2 10, y1 -20, y2 0 and
        /// x 5 give -10.
        /// </summary>
        private double SegmentYAtX(int i, double x)
        {
            if (i < 0 || i + 1 >= _xy.Length)
            {
                return _xy.DefaultValue;
            }
            double x1 = _xy[i].X;
            double x2 = _xy[i + 1].X;
            double y1 = _xy[i].Y;
            double y2 = _xy[i + 1].Y;
            // With _logFreq the position is measured in 20·log10 of x. A first breakpoint at or
            // below zero just returns y1, because its logarithm is undefined.
            if (_logFreq)
            {
                if (x1 <= 0)
                {
                    return y1;
                }
                else if (_logAmpl)
                {
                    return (ToDB(x) - ToDB(x1)) * (y2 - y1) / (ToDB(x2) - ToDB(x1)) + y1;
                }
                else
                {
                    return ToDB((ToDB(x) - ToDB(x1)) * (ToLin(y2) - ToLin(y1)) / (ToDB(x2) - ToDB(x1)) + ToLin(y1));
                }
            }
            else
            {
                // Without _logAmpl the y values are converted to linear, interpolated and
                // converted back. In the example above, 0.1 and 1 average to 0.55, which is about
                // -5.2 dB rather than -10.
                if (_logAmpl)
                    return (x - x1) * (y2 - y1) / (x2 - x1) + y1;
                else
                    return ToDB((x - x1) * (ToLin(y2) - ToLin(y1)) / (x2 - x1) + ToLin(y1));
            }
        }
        /// <summary>
        /// Amplitude ratio in dB: ToDB(10) is 20, and ToLin(-20) is 0.1.
        /// </summary>
        private double ToDB(double y)
        {
            return 20 * Math.Log10(y);
        }
        private double ToLin(double y)
        {
            return Math.Pow(10, y / 20.0);
        }
        private void BuildMargin()
        {

        }

        /// <summary>
        /// Copies each breakpoint into the X/Y arrays with the offsets added; no resampling happens
        /// here.
        /// </summary>
        private void BuildLimitLineFromXY()
        {
            double xs = _xOffset;
            double ys = _yOffset;
            int cXYlim = _xy.Length;
            int cPointlim = _xy.Length;

            // An empty list, or one larger than the arrays' capacity, posts an error and empties
            // both arrays. The display pass then turns that into an empty display.
            if (cXYlim <= 0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SCPI_STATUS_NUM_ILLEGAL_PARAMETER_VALUE, "The input data length is 0.");

                _limitLineXArray.Resize(0);
                _limitLineYArray.Resize(0);
            }
            else if (cXYlim > _limitLineXArray.MaxLength)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SCPI_STATUS_NUM_ILLEGAL_PARAMETER_VALUE, "Exceeding the max limit line length (999).");

                _limitLineXArray.Resize(0);
                _limitLineYArray.Resize(0);
            }
            else
            {
                _limitLineXArray.Resize(cPointlim);
                _limitLineYArray.Resize(cPointlim);
                for (int c = 0; c < cPointlim; c++)
                {
                    _limitLineXArray[c] = xs + _xy[c].X;
                    _limitLineYArray[c] = ys + _xy[c].Y;
                }
                BuildMargin();
                // _changed stays true until it is cleared through the Changed property.
                _changed = true;
            }
        }

        /// <summary>
        /// build what we're to display for the limit lines.
        /// </summary>
        /// <param name="inXTrace">limit line we want to display x</param>
        /// <param name="inYTrace">limit line we want to display y</param>
        /// <param name="displayXTrace">limit of display x</param>
        /// <param name="displayYTrace">limit of display y</param>
        public void BuildLimitLineForDisplay(double xRef, double scalePerDiv, XRefPosition xRefPos, ArraySegmentEx<double> inXTrace, ArraySegmentEx<double> inYTrace, ArraySegmentEx<double> displayXTrace, ArraySegmentEx<double> displayYTrace)
        {
            // An empty input gives an empty display.
            int lenIn = inXTrace.Length;
            if (lenIn < 1)
            {
                displayXTrace.Resize(0); // set length to 0
                displayYTrace.Resize(0); // set length to 0
                return;
            }
            double bvX = 0, bvY = 0, dvX = 0, dvY = 0;
            double fBuff = 0, fDenom = 0, fNumer = 0, fScalePerDiv = 0, fXref = 0, fXstart = 0, xend = 0, yend = 0;
            int second = 0, starti = 0, endi = 0;


            // The window spans ten divisions placed by the reference position. With xRef 0 and 1
            // ms per division, Left gives 0 to 10 ms, Center gives -5 to 5 ms and Right gives -10
            // to 0 ms; any other value leaves both bounds at 0.
            switch (xRefPos)
            {
                case XRefPosition.Left:
                    fXstart = xRef;
                    xend = xRef + (10.0f * scalePerDiv);
                    break;
                case XRefPosition.Center:
                    fXstart = xRef - (5.0f * scalePerDiv);
                    xend = xRef + (5.0f * scalePerDiv);
                    break;
                case XRefPosition.Right:
                    fXstart = xRef - (10.0f * scalePerDiv);
                    xend = xRef;
                    break;
            }
            
            //Try to locate index of input x that we should start scan
            for (starti=0; starti < lenIn; starti++)
            {
                // starti ends as the first index whose x lies beyond the window start, or lenIn if
                // none does. endi below is found the same way against the window end.
                if (inXTrace[starti] > fXstart)
                {
                    break;
                }
            }
            //Try to locate index of input x that we should stop scan
            for (endi = 0; endi < lenIn; endi++)
            {
                if (inXTrace[endi] > xend)
                {
                    break;
                }
            }

            double xprev=0, xcurr=0, yprev=0, ycurr=0;

            // If no point lies after the window start, or the first point is already beyond the
            // end, nothing is in view.
            if ((starti > lenIn - 1) || (endi < 1))
            {
                displayXTrace.Resize(0); // set length to 0
                displayYTrace.Resize(0); // set length to 0
                return;
            }
            
            // When the input begins inside the window, its first point is used as the start
            // unchanged. Otherwise the start is interpolated at the window edge between the points
            // on either side, or their y values are averaged if the two share an x.
            if (starti < 1)
            {
                bvX = inXTrace[0];
                bvY = inYTrace[0];
                second = 1;
            }
            else
            {
                //Linear re-sampling at display start, say: bvX, bvY
                xprev = inXTrace[starti - 1];
                yprev = inYTrace[starti - 1];
                xcurr = inXTrace[starti];
                ycurr = inYTrace[starti];
                second = starti;
                if (xprev.Equals(xcurr))
                {
                    bvX = fXstart;
                    bvY = (yprev + ycurr) / 2;
                }
                else
                {
                    fXref = fXstart;
                    // weigth average: yval = (xx-x1)*(y2-y1)/(x2-x1)+y1
                    bvX = fXref;
                    bvY = yprev + (bvX - xprev) * (ycurr - yprev) / (xcurr - xprev);

                }
            }

            // If the input ends inside the window, its last point is the end; otherwise the end is
            // interpolated at the window end in the same way. From here on, fScalePerDiv holds
            // endi.
            if (endi > lenIn - 1)
            {
                dvX = inXTrace[lenIn - 1];
                dvY = inYTrace[lenIn - 1];
                fScalePerDiv = endi;
            }
            else
            {
                // Linear re-sampling at display stop, say: dvX, dvY
                xprev = inXTrace[endi - 1];
                yprev = inYTrace[endi - 1];
                xcurr = inXTrace[endi];
                ycurr = inYTrace[endi];
                fScalePerDiv = endi;
                if (xprev.Equals(xcurr))
                {
                    dvX = xend;
                    dvY = (yprev + ycurr) / 2;
                }
                else
                {
                    fNumer = xend;
                    // wgt average: yval = (xx-x1)*(y2-y1)/(x2-x1)+y1
                    fDenom = xcurr - xprev;
                    fBuff = yprev + (fNumer - xprev) * (ycurr - yprev) / fDenom;
                    dvX = fNumer;
                    dvY = fBuff;
                }
            }

            // Input x 0, 2, 4, 6, 8 with a window of 1 to 5 gives starti 1, endi 3 and len 3 - 1 +
            // 2 = 4, so the display x values are 1, 2, 4, 5. When endi equals lenIn, the interior
            // copy also reaches the last input point, so that point appears again just before the
            // end point.
            int len = (int)fScalePerDiv - second + 2;

            //Create two arrays for display in this function.
            displayXTrace.Resize(len);
            displayYTrace.Resize(len);
            displayXTrace[0] = bvX;
            displayYTrace[0] = bvY;

            displayXTrace[len - 1] = dvX;
            displayYTrace[len - 1] = dvY;

            // Interior points are copied unchanged from index second up to endi - 1.
            for (int i = 1; i < len - 1; i++, second++)
            {
                displayXTrace[i] = inXTrace[second];
                displayYTrace[i] = inYTrace[second];
            }
        }

        public ArraySegmentEx<float> CurrentLimitLine { get { return _currentLimitLine; } }
        public ArraySegmentEx<double> LimitLineX { get { return _limitLineXArray; } }
        public ArraySegmentEx<double> LimitLineY { get { return _limitLineYArray; } }
        public ArraySegmentEx<double> LimitLineXDisplay { get { return _limitLineXDisplay; } }
        public ArraySegmentEx<double> LimitLineYDisplay { get { return _limitLineYDisplay; } }
        public bool Upper { get { return _upper; } set { _upper = value; } }
        /// <summary>
        /// Setting XY rebuilds when possible, then raises DataChanged even if nothing was rebuilt.
        /// </summary>
        public XYList XY
        {
            get {return _xy;}
            set
            {
                _xy = value;
                BuildFromXY();
                DataChanged();

            }
        }
        /// <summary>
        /// Changing On does not rebuild by itself; the next XY assignment or ForceBuildFromXY call
        /// does.
        /// </summary>
        public bool On { get {return _on; } set {_on = value; }}
        public bool Changed { get { return _changed; } set { _changed = value; } }
        /// <summary>
        /// Set only by the evenly resampled path.
        /// </summary>
        public double StartPosition { get { return _startPosition;} }
    }
    #endregion
}
