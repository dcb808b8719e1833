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
	public abstract class OffsetSweepTimeLimitDepInfoBase : SweepTimeLimitDepInfoBase {
		private readonly IFrequencyParameter _rbw;
		private readonly IFrequencyParameter _chanSpan;
		private readonly IFrequencyParameter _chanIntegBw;
        private readonly IFrequencyParameter _chanRbw;
		private readonly IFrequencyParameter _chanCenterFreq;
		private readonly IFrequencyParameter _startFreq;
		private readonly IFrequencyParameter _stopFreq;
		private readonly IIntParameter _measBw;
		private readonly IEnumParameter _frequencyDefine;

		public OffsetSweepTimeLimitDepInfoBase(ITimeParameter sweepTime, IEnumParameter segmentLOMode, IEnumParameter sweepTypeRule, IFrequencyParameter rbw, IFrequencyParameter chanSpan, IFrequencyParameter chanIntegBw, IFrequencyParameter chanRbw,
			IFrequencyParameter chanCenterFreq, IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter measBw, IEnumParameter frequencyDefine, string[] superiors, string depInfoName)
			: base(sweepTime, segmentLOMode, sweepTypeRule, superiors, depInfoName) {
			_rbw = rbw;
			_chanSpan = chanSpan;
			_chanIntegBw = chanIntegBw;
		    _chanRbw = chanRbw;
			_chanCenterFreq = chanCenterFreq;
			_startFreq = startFreq;
			_stopFreq = stopFreq;
			_measBw = measBw;
			_frequencyDefine = frequencyDefine;
		}
		/// <summary>
		/// Turns the segment's start and stop offsets into an absolute center and span about the
		/// carrier center. The sign is flipped on the offset midpoint, so offsets of +1 MHz to +3
		/// MHz about a 1 GHz carrier give center 998 MHz and span 2 MHz.
		/// </summary>
		protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span) {
			double startFreqOffset;
			double stopFreqOffset;
		    SemUtilities.CalcRelativeStartAndStopFreqWithMeasBW(_startFreq.Value, _stopFreq.Value, _chanSpan.Value, _measBw.Value, _rbw.Value, (OffsetFreqDefineType)_frequencyDefine.Value, out startFreqOffset, out stopFreqOffset);
			centerFreq = -(startFreqOffset + stopFreqOffset) * 0.5 + _chanCenterFreq.Value;
			// Span is positive only when the stop offset is above the start offset; equal offsets
			// give a zero span.
			span = stopFreqOffset - startFreqOffset;
		}
		protected IFrequencyParameter Rbw {
			get {
				return _rbw;
			}
		}
		protected IFrequencyParameter ChanSpan {
			get {
				return _chanSpan;
			}
		}
		protected IFrequencyParameter ChanIntegBw {
			get {
				return _chanIntegBw;
			}
		}
        protected IFrequencyParameter ChanRbw {
            get {
                return _chanRbw;
            }
        }
		protected IFrequencyParameter ChanCenterFreq {
			get {
				return _chanCenterFreq;
			}
		}
		protected IFrequencyParameter StartFreq {
			get {
				return _startFreq;
			}
		}
		protected IFrequencyParameter StopFreq {
			get {
				return _stopFreq;
			}
		}
		protected IIntParameter MeasBw {
			get {
				return _measBw;
			}
		}
		protected IEnumParameter FrequencyDefine {
			get {
				return _frequencyDefine;
			}
		}
	}

	/// <summary>
	/// These dependency information objects allow us to calculate the sweep and fft sweep times. We know that the
	/// sweep time is a function of a number of input parameters, but they each rely on information that
	/// isn't known until runtime. Therefore these dependency information objects all allow us to hook up the
	/// IThresholdedParameter object to these runtime parameters so that the sweep time threshold will come from these
	/// parameters, and the class implementation of the sweep time calculation will calculate the sweep times based
	/// on these values.
	/// </summary>
	public class OffsetSweepTimeLimitDepInfo : OffsetSweepTimeLimitDepInfoBase {
		private readonly IEnumParameter _rbwType;
		private readonly IFrequencyParameter _vbw;
		private readonly IIntParameter _sweepPoints;
		private readonly IEnumParameter _detector;
		private readonly IBooleanParameter _gateState;
		private readonly ITimeParameter _compensatedGateDelay;
		private readonly IEnumParameter _gateControl;
		private readonly ISweepTimeRule _sweepTimeRule;
		private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.NoAuto;

		public OffsetSweepTimeLimitDepInfo(ITimeParameter sweepTime, IEnumParameter segmentLOMode, IEnumParameter sweepTypeRule, IFrequencyParameter rbw, IFrequencyParameter chanSpan, IFrequencyParameter chanIntegBw, IFrequencyParameter chanRbw,
			IFrequencyParameter chanCenterFreq, IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter measBw, IEnumParameter frequencyDefine, IEnumParameter rbwType, IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector, IBooleanParameter gateState, ITimeParameter compensatedGateDelay, IEnumParameter gateControl, ISweepTimeRule sweepTimeRule, BriroDor.InstInterfaces.IDataDictionary data, string[] superiors, string depInfoName)
			: base(sweepTime, segmentLOMode, sweepTypeRule, rbw, chanSpan, chanIntegBw, chanRbw, chanCenterFreq, startFreq, stopFreq, measBw, frequencyDefine, superiors, depInfoName) {
			_data = data;
			_rbwType = rbwType;
			_vbw = vbw;
			_sweepPoints = sweepPoints;
			_detector = detector;
			_gateState = gateState;
			_compensatedGateDelay = compensatedGateDelay;
			_gateControl = gateControl;
			_sweepTimeRule = sweepTimeRule;
		}
		protected override void CalculateSweepTimes(double centerFreq, double span, out double sweepTime, out ServiceLoModeType loModeType) {
			var platformDB = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
			// Using Classes Channel Bandwidth, Channel Center Frequencys to determine clossest Carrier to OffsetCenterFreq
			double closestOffsetDeltaFreq;
			double farthestOffsetDeltaFreq;
			// The nearest carrier edge is found before the LO mode is picked, because the mode
			// depends on how far the segment's near and far edges sit from that edge.
			SearchClosestCarrier(ChanCenterFreq.Value, ChanIntegBw.Value, centerFreq, span, out closestOffsetDeltaFreq, out farthestOffsetDeltaFreq);
            // in dynamic range mode (aka: optimized sweep type rule mode) MAC ignores the rbw, vbw and SEM rbw when deciding service lo mode, but claims it's better
		    // to have 1 sweep for all offsets because switching between service lo modes take an additional 300ms. You would then think that the worse case sweep time
            // is when we trigger the SA's calibration on (ie: NR lo mode). However, MAC's rule is the opposite, they use the best sweep time. This triggers a new
            // sweep every time we cross from positive to negative offsets (or visaversa). So while in this mode we must ignore MAC and use the NR sweep times for all
            // offsets because otherwise the SEM relative sweep times will report different SweepTimeDepInfo thresholded parameters, and a line will appear where the
            // sweep times change.
		    var physicsLo = MAC.Utilities.GetSemLOMode(closestOffsetDeltaFreq, farthestOffsetDeltaFreq, AcquisitionTech.UseCalcs, SweepTypeRule == SemSweepTypeRule.DynamicRange, platformDB);
			// LO mode values with no service equivalent fall back to NormalRange in
			// ConvertToServiceLOMode.
			loModeType = SweepTimeLimitDepInfo.ConvertToServiceLOMode(physicsLo);
			sweepTime = CalculateOffsetSweepTime(centerFreq, span, loModeType);
		}
		protected double CalculateOffsetSweepTime(double centerFreq, double span, ServiceLoModeType loModeType) {
			// This is the swept-acquisition time for the chosen LO mode; for a non-synchronous
			// filter it is only the starting point for the limit below.
			double sweepTime = SweepTimeLimitDepInfo.CalculateSweptTime(centerFreq, span, Rbw.Value, (FilterType)Rbw_Type.Value, Vbw.Value, _sweepPoints.Value, SweepTimeDepInfo.SwitchDetectorEnum(_detector), (GateControl)_gateControl.Value, _gateState.Value, _compensatedGateDelay.Value, loModeType, _sweepTimeAutoRule, _sweepTimeRule, MicrowavePathStateUtility.SetupUsePreselector(_data));
			// This first check is to intialize factors that make up
			// the SWEEP TIME LIMIT VALUE
            // rules.xml <!ENUM name="FilterType" align="left" type="int" description="Filter types.">  Gaussian, Flattop or Synchronous hard-coded.
            if ((FilterType)Rbw_Type.Value != FilterType.Synchronous) {
				// MEAS BW for SEM overall offset measurements
				double denominator1 = CalculateDenominator1();
				// Optional adjustments for marker tables to provide option for sweep time to be calculated for narrower RBW if necessary
				double denominator2 = CalculateDenominator2();
				// The larger denominator wins, so the VBW term below can only get smaller from
				// taking the marker-table width. For example, a skirt width of 100 kHz and a
				// channel width of 5 MHz give max(100e3, 0.01*5e6 = 50e3) = 100e3.
				double denominator = Math.Max(denominator1, denominator2);
				// Sweep Time Limit
				// If the VBW is Auto, it just takes MAC value
				// formula for VBW is VBW = 3 * (RBW / B), 3 is the VBW to RBW ratio, RBW is Offset Channel RBW and B is MeasBW ... the B is the distnace between sweep end-to-end that we try to measure.
				// end-to-end = min edge of pre-seg step 3 to max edge of post seg of step 3.  Sweep time limit check is the MIN sweep time.
				double b = (3.0 * (span / denominator)) / (Math.PI * Vbw.Value * Math.Log10(Math.E));
				// Once the VBW term is above 100 s, the limit is pinned at 100 s and the swept
				// time is dropped.
				if (b > 100) {
					//SA version of : kDetVbwMax = 100e3;
					sweepTime = 100;
				} else {
					// The two times are added in quadrature rather than summed. A 3 ms swept time
					// and a 4 ms VBW term give 5 ms.
					sweepTime = Math.Sqrt((b * b) + (sweepTime * sweepTime));
				}
			}
			return sweepTime;
		}
		protected virtual double CalculateDenominator1() {
			// this equation becomes the denominator of VBW equation VBW = 3 * (RBW / B),
			// this meas BW is a specialized measurement bandwidth to support the measurement of skirt response requirements of fixed and mobile services
			// if there is no discrete carrier, B gets adjusted and the sweep time limit check gets larger
			double measBw = SemUtilities.CalcSkirtMargin(
				StartFreq.Value,
				ChanSpan.Value,
				ChanIntegBw.Value,
				MeasBw.Value,
				Rbw.Value,
				(OffsetFreqDefineType)FrequencyDefine.Value);
			// Half of the channel RBW is taken off the skirt margin. If the channel RBW is larger
			// than twice the margin, this value goes negative and Max falls back to denominator 2.
			return (measBw - ChanRbw.Value * 0.5);
		}
		protected virtual double CalculateDenominator2() {
			//X60 added algorithm that, if it set denominator to widest value, it sometimes impacted the sweep time limit
			// when speed was not a factor. The testcode had to yield extra logic to reset the sweep time limit to max sweep time. Not user friendly.
			return 0.01 * Math.Max(ChanIntegBw.Value, ChanRbw.Value);
		}
		public static void SearchClosestCarrier(double chanCenterFreq, double chanIntegBw, double offsetCenterFreq, double offsetSpan, out double closestOffsetDeltaFreq, out double farthestOffsetDeltaFreq) {
			double minimumDeltaFreq = double.MaxValue;
			double closestCarrierEdge = 0;
			// The search is seeded with MaxValue so the first carrier is always accepted, and with
			// edge 0 when none matches.
			SearchClosestCarrierEdgeFreq(chanCenterFreq, chanIntegBw, offsetCenterFreq, offsetSpan, ref minimumDeltaFreq, ref closestCarrierEdge);
            // These are the distances from the carrier edge to both ends of the segment. For a
            // carrier edge at 1002.5 MHz and a segment from 1003 to 1005 MHz, they are 0.5 MHz and
            // 2.5 MHz.
            closestOffsetDeltaFreq = Math.Abs((offsetCenterFreq - offsetSpan / 2) - closestCarrierEdge);
            farthestOffsetDeltaFreq = Math.Abs((offsetCenterFreq + offsetSpan / 2) - closestCarrierEdge);
			// Makes sure closest is never larger than farthest, whichever side of the carrier the
			// segment is on.
			if(farthestOffsetDeltaFreq < closestOffsetDeltaFreq) {
				var swap = closestOffsetDeltaFreq;
				closestOffsetDeltaFreq = farthestOffsetDeltaFreq;
				farthestOffsetDeltaFreq = swap;
			}
		}
		public static void SearchClosestCarrierEdgeFreq(double carrierCenterFreq, double carrierIntegBW, double offsetCenterFreq, double offsetSpan, ref double minimumDeltaFreq, ref double closestCarrierEdgeFreq) {
			// True when the segment's center is above the carrier center; the segment is then
			// compared against the carrier's upper edge. Equal centers take the lower-edge branch.
			bool segmentBelowCarrier = carrierCenterFreq < offsetCenterFreq;
			double deltaFreq;
			if(segmentBelowCarrier) {
				// lower edge of offset Rx band - upper edge of ChannelBandwidth
				deltaFreq = (offsetCenterFreq - offsetSpan / 2) - (carrierCenterFreq + carrierIntegBW / 2);
			} else {
				// lower edge of ChannelBandwidth - upper edge of offset Rx band
				deltaFreq = (carrierCenterFreq - carrierIntegBW / 2) - (offsetCenterFreq + offsetSpan / 2);
			}
			// The absolute value is compared here, but the signed value is stored, so a negative
			// delta stored once makes any later comparison fail.
			if(Math.Abs(deltaFreq) < minimumDeltaFreq) {
				minimumDeltaFreq = deltaFreq;
				if(segmentBelowCarrier) {
					closestCarrierEdgeFreq = carrierCenterFreq + carrierIntegBW / 2;
				} else {
					closestCarrierEdgeFreq = carrierCenterFreq - carrierIntegBW / 2;
				}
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
		protected IIntParameter SweepPoints {
			get {
				return _sweepPoints;
			}
		}
		protected IEnumParameter DetectorEnum {
			get {
				return _detector;
			}
		}
		protected IBooleanParameter GateState {
			get {
				return _gateState;
			}
		}
	}
}
