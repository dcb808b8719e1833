using System;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem {
	/// <summary>
    /// These dependency information objects allow us to calculate the sweep and fft sweep times. We know that the
    /// sweep time is a function of a number of input parameters, but they each rely on information that
    /// isn't known until runtime. Therefore these dependency information objects all allow us to hook up the
    /// IThresholdedParameter object to these runtime parameters so that the sweep time threshold will come from these
    /// parameters, and the class implementation of the sweep time calculation will calculate the sweep times based
    /// on these values.
    /// </summary>
    public class FftTimeLimitDepInfo : FftTimeLimitDepInfoBase {
		private readonly IFrequencyParameter _centerFreq;
		private readonly IFrequencyParameter _span;
        private readonly IFrequencyParameter _rbw;
		private readonly IEnumParameter _rbwType;
		private readonly IFrequencyParameter _vbw;
		private readonly IIntParameter _sweepPoints;
		private readonly IEnumParameter _detector;
		private readonly IBooleanParameter _gateState;
		private readonly ITimeParameter _compensatedGateLength;
		private readonly IEnumParameter _gateControl;
		private readonly ISweepTimeRule _sweepTimeRule;
		private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.NoAuto;

		public FftTimeLimitDepInfo(ITimeParameter minFftTime, ITimeParameter estimatedFftTime, IEnumParameter segmentLOModeFft, IEnumParameter sweepTypeRule,
			IFrequencyParameter centerFreq, IFrequencyParameter span, IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, IIntParameter sweepPoints,
			IEnumParameter detector, IBooleanParameter gateState, ITimeParameter compensatedGateLength, IEnumParameter gateControl, ISweepTimeRule sweepTimeRule,
			BriroDor.InstInterfaces.IDataDictionary data, string[] superiors, string depInfoName) : base(minFftTime, estimatedFftTime, segmentLOModeFft, sweepTypeRule, superiors, depInfoName) {
			_data = data;
            _centerFreq = centerFreq;
			_span = span;
			_rbw = rbw;
			_rbwType = rbwType;
			_vbw = vbw;
			_sweepPoints = sweepPoints;
			_detector = detector;
			_gateState = gateState;
			_compensatedGateLength = compensatedGateLength;
			_gateControl = gateControl;
			_sweepTimeRule = sweepTimeRule;
		}
		protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span) {
			centerFreq = _centerFreq.Value;
			span = _span.Value;
		}
		protected override void CalculateSweepTimes(double centerFreq, double span, out double minfFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft) {
			var platformDB = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // In FFT mode the LO mode is chosen from the segment's own center, span and RBW rather
            // than from the distance to the carrier edge.
            var physicsLoFft = MAC.Utilities.GetSemLOMode(centerFreq, span, Rbw.Value, AcquisitionTech.UseFft, SweepTypeRule == SemSweepTypeRule.DynamicRange, platformDB);
			loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(physicsLoFft);
			double stopFreq = centerFreq + span * 0.5;
			// The chunk width is taken at the stop frequency, the top of the segment.
			double chunkWidth = MAC.Sem.CalcAutoFftWidth(stopFreq, platformDB, MicrowavePathStateUtility.SetupUsePreselector(_data));
			// The number of chunks rounds up, so any partial chunk counts as a whole one. A 25 MHz
			// span with 10 MHz chunks gives 3 chunks; a zero span gives 0 chunks and a minimum
			// time of 0.
			int chunks = (int)Math.Ceiling(span / chunkWidth);
			var loType = platformDB.SafeGet<BriroDor.Types.LOTechnology>("LOTechnology");
			minfFftTime = CalculateMinFftTime(span, stopFreq, Rbw.Value, Vbw.Value, chunks);
			estimatedFftTime = EstimateFftTime(span, stopFreq, Rbw.Value, (FilterType)Rbw_Type.Value, Vbw.Value, _sweepPoints.Value, SweepTimeDepInfo.SwitchDetectorEnum(_detector), chunks, _gateState.Value, _compensatedGateLength.Value, loType);
		}
		/// <summary>
		/// Calculate the minimum FFT (Fast Fourier Transform) time based on the given parameters.
		/// </summary>
		/// <returns>The minimum FFT time in seconds</returns>
		public static double CalculateMinFftTime(double span, double stopFreq, double rbw, double vbw, int chunks) {
			// The minimum time scales linearly with the chunk count, with the per-chunk time set
			// only by RBW and VBW.
			double minFftTime = SweepTimeRule.EstimatedMinimumFftTimePerChunk(rbw, vbw);
			return chunks * minFftTime;
		}
		public static double EstimateFftTime(double span, double stopFreq, double rbw, FilterType rbwType, double vbw, int sweepPoints, Detector detector, int chunks, bool gateState, double gateLength, LOTechnology lo) {
            return SweepTimeRule.EstimateFftSweepTime(
                span,
                stopFreq,
                rbw,
                rbwType,
                vbw,
                sweepPoints,
                detector,
                chunks,
                gateState,
                gateLength,
                PhaseNoiseOpt.Optimal,
                lo);
        }
        protected IFrequencyParameter Rbw {
			get {
				return _rbw;
			}
		}
		protected IEnumParameter Rbw_Type {
			get {
				return _rbwType;
			}
		}
		protected IFrequencyParameter Vbw {
			get {
				return _vbw;
			}
		}
	}
}
