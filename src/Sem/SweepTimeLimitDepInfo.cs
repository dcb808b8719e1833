/*
 * Computes the swept-acquisition sweep time and LO mode for one segment given by a center
 * frequency and span. CalculateCenterFreqAndSpan reads the current center and span values;
 * CalculateSweepTimes takes a center and span, asks MAC for a physics LO mode, converts it to a
 * service LO mode, and passes that with the RBW, VBW, points, detector and gate settings to the
 * static CalculateSweptTime. The static helpers hold no instance state, so the offset and FFT
 * limit classes call them directly. Two switch converters map LO modes between the physics and
 * service enums.
 */
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Physics;
using Agilent.SAPhysics.ExternalMixing;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.Sem {
	/// <summary>
    /// These dependency information objects allow us to calculate the sweep and fft sweep times. We know that the
    /// sweep time is a function of a number of input parameters, but they each rely on information that
    /// isn't known until runtime. Therefore these dependency information objects all allow us to hook up the
    /// IThresholdedParameter object to these runtime parameters so that the sweep time threshold will come from these
    /// parameters, and the class implementation of the sweep time calculation will calculate the sweep times based
    /// on these values.
    /// </summary>
    public class SweepTimeLimitDepInfo : SweepTimeLimitDepInfoBase {
		/// <summary>
		/// Each calculation reads these parameters through Value, so every call sees their current
		/// settings and nothing is cached between calls.
		/// </summary>
		private readonly IFrequencyParameter _centerFreq;
		private readonly IFrequencyParameter _span;
		private readonly IFrequencyParameter _rbw;
		private readonly IEnumParameter _rbwType;
		private readonly IFrequencyParameter _vbw;
		private readonly IIntParameter _sweepPoints;
		private readonly IEnumParameter _detector;
		private readonly IBooleanParameter _gateState;
		private readonly ITimeParameter _compensatedGateDelay;
		private readonly IEnumParameter _gateControl;
		private readonly ISweepTimeRule _sweepTimeRule;
		/// <summary>
		/// Handed to CalcSweptAcqSweepTime as the auto rule on every call; being const, no instance
		/// can choose a different rule.
		/// </summary>
		private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.NoAuto;

		public SweepTimeLimitDepInfo(ITimeParameter sweepTime, IEnumParameter segmentLOMode, IEnumParameter sweepTypeRule, IFrequencyParameter centerFreq, IFrequencyParameter span,
			IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector, IBooleanParameter gateState, ITimeParameter compensatedGateDelay, IEnumParameter gateControl,
			ISweepTimeRule sweepTimeRule, BriroDor.InstInterfaces.IDataDictionary data, string[] superiors, string depInfoName)
			: base(sweepTime, segmentLOMode, sweepTypeRule, superiors, depInfoName) {
			// _data supplies both the platform database and the preselector setup read in
			// CalculateSweepTimes, so a calculation can't run without it.
			_data = data;
			_centerFreq = centerFreq;
			_span = span;
			_rbw = rbw;
			_rbwType = rbwType;
			_vbw = vbw;
			_sweepPoints = sweepPoints;
			_detector = detector;
			_gateState = gateState;
			_compensatedGateDelay = compensatedGateDelay;
			_gateControl = gateControl;
			_sweepTimeRule = sweepTimeRule;
		}
		protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span) {
			centerFreq = _centerFreq.Value;
			span = _span.Value;
		}
		/// <summary>
		/// The LO mode is found first because the sweep time depends on it. UseCalcs selects swept
		/// rather than FFT acquisition, and the dynamic-range flag is true only when SweepTypeRule
		/// is DynamicRange.
		/// </summary>
		protected override void CalculateSweepTimes(double centerFreq, double span, out double sweepTime, out ServiceLoModeType loModeType) {
			var platformDB = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		    var physicsLo = MAC.Utilities.GetSemLOMode(centerFreq, span, Rbw.Value, AcquisitionTech.UseCalcs, SweepTypeRule == SemSweepTypeRule.DynamicRange, platformDB);
		    loModeType = ConvertToServiceLOMode(physicsLo);
            // The service LO mode goes out through loModeType and is also passed on here, where
            // CalculateSweptTime turns it back into a physics enum for the rule.
            sweepTime = CalculateSweptTime(centerFreq, span, Rbw.Value, (FilterType)Rbw_Type.Value, Vbw.Value, _sweepPoints.Value, SweepTimeDepInfo.SwitchDetectorEnum(_detector), (GateControl)_gateControl.Value, _gateState.Value, _compensatedGateDelay.Value, loModeType, _sweepTimeAutoRule, _sweepTimeRule, MicrowavePathStateUtility.SetupUsePreselector(_data));
		}
        /// <summary>
        /// Start and stop are centered on centerFreq, for example center 1 GHz with span 10 MHz
        /// gives 995 MHz to 1005 MHz. The RBW is passed through EffectiveRbwx first; the gate
        /// method is fixed at LTE, the input at A, and image protection at none.
        /// </summary>
        public static double CalculateSweptTime(double centerFreq, double span, double rbw, FilterType rbwType, double vbw, int sweepPoints, Detector detector, GateControl gateControl, bool gateState, double gateDelay, ServiceLoModeType loMode, SwpTimeAutoRule sweepTimeAutoRule, ISweepTimeRule sweepTimeRule, bool usePresel) {
			double startFreq = centerFreq - span * 0.5;
			double stopFreq = centerFreq + span * 0.5;
			return sweepTimeRule.CalcSweptAcqSweepTime(startFreq, stopFreq, EffectiveRbwx(rbw, rbwType), vbw, sweepPoints, detector, sweepTimeAutoRule, GateMethod.LTE, gateState, gateDelay, gateControl, MacEnumConverter.ToPhysicsEnum(loMode), false,
            RFPreselBandLock.AutoUnlocked, RFSignalInput.InputA, RfInputPort.InputPortA, null, usePresel, null, ImageProtectMode.PreselectNone, false, false);

		}
		/// <summary>
		/// A Flattop RBW is scaled down, so 100 kHz becomes 37 kHz; Gaussian, Synchronous and any
		/// other filter type pass through unchanged.
		/// </summary>
		public static double EffectiveRbwx(double rbw, FilterType rbwType) {
			if(rbwType == FilterType.Flattop) {
				//filter bandwidth to AVERAGE gain of filter is 0.37*rbw; merely a step back to do FFT
				return rbw * .37;
			} else {
				return rbw;
			}
		}
		/// <summary>
		/// Maps each of the eleven listed physics modes to the service mode of the same name. Any
		/// other value falls back to NormalRange, so an unlisted mode is timed as NormalRange
		/// rather than throwing.
		/// </summary>
		public static ServiceLoModeType ConvertToServiceLOMode(LOMode loMode) {
			switch(loMode) {
				case LOMode.Wide20Mhz:
					return ServiceLoModeType.Wide20Mhz;
				case LOMode.Narrow20Mhz:
					return ServiceLoModeType.Narrow20Mhz;
				case LOMode.Bypass100khz:
					return ServiceLoModeType.Bypass100khz;
				case LOMode.Bypass20Mhz:
					return ServiceLoModeType.Bypass20Mhz;
				case LOMode.NormalRange:
					return ServiceLoModeType.NormalRange;
				case LOMode.Chirp20Mhz:
					return ServiceLoModeType.Chirp20Mhz;
				case LOMode.Chirp40Mhz:
					return ServiceLoModeType.Chirp40Mhz;
				case LOMode.Chirp2Mhz:
					return ServiceLoModeType.Chirp2Mhz;
				case LOMode.ChirpFast20Mhz:
					return ServiceLoModeType.ChirpFast20Mhz;
				case LOMode.ChirpFast25Mhz:
					return ServiceLoModeType.ChirpFast25Mhz;
				// D30122 Add support for chirp 80 mhz
				case LOMode.Chirp80Mhz:
					return ServiceLoModeType.Chirp80Mhz;
				default:
					return ServiceLoModeType.NormalRange;
			}
		}
		/// <summary>
		/// Inverse of ConvertToServiceLOMode with the same NormalRange fallback, so a round trip
		/// keeps each of the eleven listed modes unchanged.
		/// </summary>
		public static LOMode ConvertToPhyEnumsLOMode(ServiceLoModeType loMode) {
			switch(loMode) {
				case ServiceLoModeType.Wide20Mhz:
					return LOMode.Wide20Mhz;
				case ServiceLoModeType.Narrow20Mhz:
					return LOMode.Narrow20Mhz;
				case ServiceLoModeType.Bypass100khz:
					return LOMode.Bypass100khz;
				case ServiceLoModeType.Bypass20Mhz:
					return LOMode.Bypass20Mhz;
				case ServiceLoModeType.NormalRange:
					return LOMode.NormalRange;
				case ServiceLoModeType.Chirp20Mhz:
					return LOMode.Chirp20Mhz;
				case ServiceLoModeType.Chirp40Mhz:
					return LOMode.Chirp40Mhz;
				case ServiceLoModeType.Chirp2Mhz:
					return LOMode.Chirp2Mhz;
				case ServiceLoModeType.ChirpFast20Mhz:
					return LOMode.ChirpFast20Mhz;
				case ServiceLoModeType.ChirpFast25Mhz:
					return LOMode.ChirpFast25Mhz;
				case ServiceLoModeType.Chirp80Mhz:
					return LOMode.Chirp80Mhz;
				default:
					return LOMode.NormalRange;
			}
		}
		/// <summary>
		/// These protected accessors give subclasses read access to the RBW, RBW type and VBW
		/// parameters without exposing the private fields.
		/// </summary>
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
