using System;
using Keysight.SA.Data;

using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;

using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Peak Search utility.  
	/// Peak is determined by using a Rise Start index, a Middle of Slope index, and
	/// a Rise End index.  The Peak index is where the signal changes from rise to fall.
	/// If no distinct Rise Start and Rise End are found, a peak is not found.
    /// 
    /// The algorithm is based on BuildPeakList for TD spectrum.  From the rise start, 
    /// value of the rise start is used to track max value of the signal (start at the 
    /// threshold if signal is below it) through middle of slope until the value
    /// drops by _excursion.  If any value in the middle of slop is below the new
    /// rise start, it becomes the new rise start.  Once the excursion is reached,
    /// the middle of segment has been found.  From there the fall is found by starting
    /// at the middle of segment and tracking the max value back upwards until the value
    /// drops by _excursion.  The middle of segment has been moved back in the process.
    /// If another value exceeds the middle of segment, it becomes the new middle of
    /// segment.  Once the signal drops by _excursion, rise end is found.
	/// 
    /// </summary>
    public class PeakSearchUtil
    {
		// input arguments 
        private double _threshold = -500;
		
		/// <summary>
		/// Default threshold of -500 sits below any trace value in practice, so every point counts
		/// as above threshold until a caller sets a real level.
		/// </summary>
		public double Threshold 
		{ 
			get {return _threshold;}
			set {_threshold = value;}
		}

        /// <summary>
        /// Minimum rise and fall a peak must show; with zero, any single step up and back down
        /// forms a peak.
        /// </summary>
        public double Excursion 
		{ 
			get {return _excursion;}
			set {_excursion = value;}
		}

        // local variables
        private int _riseStart;
        private int _middleOfSlope;
        private int _riseEnd;  
        private int _pkIndex;

        /// <summary>
        /// Next free slot in _peakIndexCollection while peaks are being collected.
        /// </summary>
        private int _currentPeaksIndex;
        private double _excursion;

        // output arguments
        protected int[] _peakIndexCollection;

        private int _numberOfPeaks;
		
		public int[] PeakIndexCollection {get {return _peakIndexCollection;}}
                
		public int NumberOfPeaks {get {return _numberOfPeaks;}}


        /// <summary>
        /// ADEMOD:
		/// Complete next lower workflow, including looking for the peak data 
        /// and updating the X value of the marker.
        /// Some of this is inline code too specialized to go into instrument info
        /// since it concerns the operation of the peak search utility itself.
        /// </summary>
        /// <param name="traceX">trace X values (in Hz)</param>
        /// <param name="traceY">trace Y values [dBm/Hz]</param>
        /// <param name="markerXAbs">marker X [Hz]</param>
        /// <param name="markerYVal">marker Y [dBFs or dBm/Hz]</param>
        public void CalcNextLower(ArraySegmentEx<double> traceX, ArraySegmentEx<double> traceY, IDoubleParameter markerXAbs, double markerYVal, bool doLogConvert)
		{
            // Index 0 doubles as "nothing found", so a peak at the first trace point can never be
            // selected.
            int searchXIndex = 0;

            if (traceY == null)
            {
                throw new System.ApplicationException(ToString() + " - no trace data");
            }

            // check if currentMarkerSpan.TheMarkerX is within current trace span
            if (!double.IsNaN(markerXAbs.Value))
            {
                // Range check is skipped when the marker X is NaN, letting an unplaced marker
                // search the whole trace.
                if ((markerXAbs.Value < traceX[0]) || (markerXAbs.Value > traceX[traceX.Length - 1]))
                {
                    return;     // not in trace range, return without changing marker
                }
            }

            // Find next lower (a lower quantity than the current, not just minimum)

            // 1. Get peaks from trace.
            if (!BuildPeakList(traceY))
            {
                // BuildPeakList always returns true, so an empty peak list is caught later by the
                // searchXIndex check instead.
                return;    // no peaks found, return without changing marker
            }
       
            // 2.  Work down through sorted list of peaks, looking for one below marker position 
            double currentYVal = double.MinValue;
            double currentXVal = 0.0;
            double markerXValue = 0.0;

            if (!double.IsNaN(markerXAbs.Value))
            {
                markerXValue = markerXAbs.Value;
            }

            // With no valid marker Y, MaxValue lets every peak pass the "below marker" test, so
            // the highest peak is chosen.
            double markerYValue = double.MaxValue;
            if (!double.IsNaN(markerYVal))
            {
                if (doLogConvert)
                {
                    // Converts a linear voltage-like value to dB, e.g. 0.1 gives -20; zero gives
                    // negative infinity and then no peak can qualify.
                    markerYValue = 20 * Math.Log10(markerYVal);
                }
                else
                {
                    markerYValue = markerYVal;
                }
            }

            // compare value here since peaks are not in freq order
            for (int i = 0; i < _numberOfPeaks; i++)
            {
                int currentIndex = _peakIndexCollection[i];

                // Keeps the highest peak strictly below the marker level; ">=" makes the later of
                // equal peaks in list order win.
                if ((traceY[currentIndex] < markerYValue) &&        // normal range check
                    (traceY[currentIndex] >= currentYVal) &&        // note ">=", instead of ">"
                    (traceX[currentIndex] != markerXValue))         // not equal x-axis value
                {
                    currentYVal = traceY[currentIndex];
                    currentXVal = traceX[currentIndex];
                    searchXIndex = currentIndex;
                }
            }

            // 3.  return value? 
            if (searchXIndex == 0)
            {
                // Reported through the instrument message service as a SCPI execution error; the
                // marker stays where it was.
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, "No Peak Found");
                return;
            }

            markerXAbs.Value = traceX[searchXIndex];
        }

        /// <summary>
        /// Otherwise, use the trace start value and the step size
        /// </summary>
        public void CalcNextLower(double xStart, double sampleIntvl, ArraySegmentEx<float> traceY, IDoubleParameter markerXAbs, double markerYVal, bool doLogConvert)
        {
            int searchXIndex = 0;

            if (traceY == null)
            {
                throw new System.ApplicationException(ToString() + " - no trace data");
            }

            // check if currentMarkerSpan.TheMarkerX is within current trace span
            if (!double.IsNaN(markerXAbs.Value))
            {
                // Upper bound uses xStart + sampleIntvl * Length.
                if ((markerXAbs.Value < xStart) ||
                    (markerXAbs.Value > xStart + (sampleIntvl * traceY.Length)))
                {
                    return;     // not in trace range, return without changing marker
                }
            }

            // Find next lower (a lower quantity than the current, not just minimum)

            // 1. Get peaks from trace.
            if (!BuildPeakList(traceY))
            {
                return;    // no peaks found, return without changing marker
            }

            // 2.  Work down through sorted list of peaks, looking for one below marker position 
            double currentYVal = double.MinValue;
            double markerXValue = 0.0;

            if (!double.IsNaN(markerXAbs.Value))
            {
                markerXValue = markerXAbs.Value;
            }

            double markerYValue = double.MaxValue;
            if (!double.IsNaN(markerYVal))
            {
                if (doLogConvert)
                {
                    markerYValue = 20 * Math.Log10(markerYVal);
                }
                else
                {
                    markerYValue = markerYVal;
                }
            }

            // compare value here since peaks are not in freq order
            for (int i = 0; i < _numberOfPeaks; i++)
            {
                int currentIndex = _peakIndexCollection[i];

                // A peak's X here is xStart + index * sampleIntvl, matching the value written back
                // to the marker.
                if ((traceY[currentIndex] < markerYValue) &&            // normal range check
                    (traceY[currentIndex] >= currentYVal) &&            // note ">=", instead of ">"
                    (xStart + (currentIndex * sampleIntvl) != markerXValue))     // not equal x-axis value
                {
                    currentYVal = traceY[currentIndex];
                    searchXIndex = currentIndex;
                }
            }

            // 3.  return value? 
            if (searchXIndex == 0)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, "No Peak Found");
                return;
            }

            markerXAbs.Value = xStart + (searchXIndex * sampleIntvl);
        }

        private bool BuildPeakList(ArraySegmentEx<double> trace)
        {
            //prepare output arrays
            int outputSize = ((trace.Length - 3) / 2) + 1;
            _peakIndexCollection = new int[outputSize];

            _riseStart = 0;
            _middleOfSlope = 0;
            // Placeholder only; FindFallingSlope overwrites it before it is read.
            _riseEnd = trace.Length - 1;
            _pkIndex = 0;
            _currentPeaksIndex = 0;

            // Each pass finds one rise then one fall; failing either ends the search with the
            // peaks found so far kept.
            while (_pkIndex < trace.Length - 1)
            {
                if (!FindRisingSlope(trace))
                {
                    break;
                }

                if (!FindFallingSlope(trace))
                {
                    break;
                }

                _peakIndexCollection[_currentPeaksIndex++] = _pkIndex;

                // rise end is adjancent to rise start for next peak
                _riseStart = _riseEnd;
            }

            _numberOfPeaks = _currentPeaksIndex;

            return true;
        }

        private bool BuildPeakList(ArraySegmentEx<float> trace)
        {
            //prepare output arrays
            int outputSize = ((trace.Length - 3) / 2) + 1;
            _peakIndexCollection = new int[outputSize];

            _riseStart = 0;
            _middleOfSlope = 0;
            _riseEnd = trace.Length - 1;
            _pkIndex = 0;
            _currentPeaksIndex = 0;

            while (_pkIndex < trace.Length - 1)
            {
                if (!FindRisingSlope(trace))
                {
                    break;
                }

                if (!FindFallingSlope(trace))
                {
                    break;
                }

                _peakIndexCollection[_currentPeaksIndex++] = _pkIndex;

                // rise end is adjancent to rise start for next peak
                _riseStart = _riseEnd;
            }

            _numberOfPeaks = _currentPeaksIndex;

            return true;
        }

        /// <summary>
        /// If signal is below peak threshold, scan across it until it reaches 
        /// peak threshold, keeping track of any location where the signal drops
        /// below any new rise start level.  Only record peaks if they start above
        /// threshold level.
        /// 
        /// Once peak threshold level is reached, track signal until it reaches
        /// rise start + excursion with respect to the last new rise start point,
        /// marking that point as the middle of slope.  If intervening signal drops
        /// to a new rise start level, it is recorded as such.  If excursion from new
        /// rise start level is reached, that new rise start is recorded.  The middle
        /// of slope is locked at the excursion level reached.
        /// </summary>
        private bool FindRisingSlope(ArraySegmentEx<double> trace)
        {
            // check if currentIndex is below peak threshold.  If so, look for threshold crossing
            double risingSlope;
            // Below threshold, the rise is measured from the threshold, so a peak must climb
            // _excursion above the threshold, not above the noise floor.
            if (trace[_riseStart] < _threshold)
            {
                while (trace[_riseStart] < _threshold)
                {
                    _riseStart++;
                    // Stops one short of the end since at least one more point is needed to make a
                    // rise.
                    if (_riseStart >= trace.Length - 1)
                    {
                        return false;
                    }
                }
                risingSlope = _threshold;
            }
            else
            {
                risingSlope = trace[_riseStart];      
            }

            for (int i = _riseStart; i <= trace.Length - 1; i++)
            {
                // Strict ">" means a rise of exactly _excursion is not enough.
                if (trace[i] > risingSlope + _excursion)
                {
                    _middleOfSlope = i;
                    return true;
                }
                // A new low resets the rise start; the base is clamped to the threshold so low
                // dips never lower the required peak level.
                if (trace[i] < trace[_riseStart])
                {
                    _riseStart = i;
                    risingSlope = Math.Max(trace[_riseStart], _threshold);
                }
            }
            return false;
        }

        private bool FindRisingSlope(ArraySegmentEx<float> trace)
        {
            // check if currentIndex is below peak threshold.  If so, look for threshold crossing
            double risingSlope;
            if (trace[_riseStart] < _threshold)
            {
                while (trace[_riseStart] < _threshold)
                {
                    _riseStart++;
                    if (_riseStart >= trace.Length - 1)
                    {
                        return false;
                    }
                }
                risingSlope = _threshold;
            }
            else
            {
                risingSlope = trace[_riseStart];
            }

            for (int i = _riseStart; i <= trace.Length - 1; i++)
            {
                if (trace[i] > risingSlope + _excursion)
                {
                    _middleOfSlope = i;
                    return true;
                }
                if (trace[i] < trace[_riseStart])
                {
                    _riseStart = i;
                    risingSlope = Math.Max(trace[_riseStart], _threshold);
                }
            }
            return false;
        }

        /// <summary>
        /// Starting at the middle of slope, track signal until it drops by the excursion
        /// level from the middle of slope.  
        /// 
        /// NOTE: Since the rising edge tracking does not actually stop at the middle of slope
        /// until the excursion point, it is possible that it is beyond the peak.  In the
        /// falling trace, if another excursion point is reached without dropping below the
        /// old middle of slope, then the new point is moved back to be the new middle of slope.
        /// </summary>
        private bool FindFallingSlope(ArraySegmentEx<double> trace)
        {
            // The fall search begins right after the point that completed the rise, which may
            // already be past the true maximum.
            _riseEnd = _middleOfSlope + 1;

            //// if peak slope is near upper limit we could have a problem
            while (_riseEnd <= trace.Length - 1)
            {
                // Peak confirmed only after dropping more than _excursion below the highest point
                // seen; a trace ending without that drop yields no peak for this segment.
                if (trace[_riseEnd] < trace[_middleOfSlope] - _excursion)
                {
                    _pkIndex = _middleOfSlope;       // peak index is at middle of slope
                    return true;
                }
                // A higher point replaces the candidate, so the fall is always measured from the
                // running maximum.
                if (trace[_riseEnd] > trace[_middleOfSlope])
                {
                    _middleOfSlope = _riseEnd;       // exceeding peak, move back to new peak position
                }
                _riseEnd++;
            }
            return false;
        }

        private bool FindFallingSlope(ArraySegmentEx<float> trace)
        {
            _riseEnd = _middleOfSlope + 1;

            //// if peak slope is near upper limit we could have a problem
            while (_riseEnd <= trace.Length - 1)
            {
                if (trace[_riseEnd] < trace[_middleOfSlope] - _excursion)
                {
                    _pkIndex = _middleOfSlope;       // peak index is at middle of slope
                    return true;
                }
                if (trace[_riseEnd] > trace[_middleOfSlope])
                {
                    _middleOfSlope = _riseEnd;       // exceeding peak, move back to new peak position
                }
                _riseEnd++;
            }
            return false;
        }
    }
}
