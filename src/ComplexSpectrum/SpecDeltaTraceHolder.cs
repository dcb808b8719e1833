/*
 * Keeps the result trace array and a center frequency for the SPECTRUM measurement, on top of the
 * point counts held by DeltaTraceHolder. PrepareResources gets the trace array from ArrayUtil, and
 * ReleaseResources frees it and resets the point counts, so the two are meant to bracket any use
 * of ResultTrace.
 */
using BriroDor.Utils;
using BriroDor.Hooks;
using Agilent.TMFramework;
using Agilent.Common.MemoryManager;
using Keysight.NativeMemory.Arrays;
using Agilent.TMFramework.DataVisualization;
using Agilent.Common.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// This class is used to store information about the arrays of data used by the SPECTRUM measurement.
	/// </summary>
	public class SpecDeltaTraceHolder : DeltaTraceHolder
    {
		#region Member Data

        SingleArray _resultTraceSegment;
        double _CenterFreq = 0.0;

        Agilent.Common.MemoryManager.ArrayManager<float> _arrayMgr;
		/// <summary>
		/// Any array set here is the one ReleaseResources later frees.
		/// </summary>
		public Keysight.NativeMemory.Arrays.SingleArray ResultTrace {
			get { return _resultTraceSegment; }
			set { _resultTraceSegment = value; }
		}
		#endregion

        #region Construction
        public SpecDeltaTraceHolder(ArrayManager<float> arrayMgr) : base() {
            _arrayMgr = arrayMgr;
        }
		#endregion

		#region Methods

		public void PrepareResources() {
			_resultTraceSegment = ArrayUtil.Allocate(_resultTraceSegment, 1);
		}
		public void ReleaseResources() {
			ArrayUtil.Release(ref _resultTraceSegment);
			// Zeroing both counts after the release keeps the base class from reporting points for
			// a trace that no longer exists.
			NumberOfPoints = 0;
			ValidNumberOfPoints = 0;
		}
        public double CenterFreq { 
            get { return _CenterFreq; }
            set { _CenterFreq = value; }
        }
		#endregion
	}
}
