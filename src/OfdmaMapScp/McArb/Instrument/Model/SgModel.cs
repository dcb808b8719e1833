/*
 * Holds signal generator settings as public fields, each either given an explicit default or left
 * at its type default. Frequency and amplitude, IQ adjustment, ALC and power search, clocks, IQ
 * modulation and filters, markers, triggers and real-time noise are grouped in that order. Copy is
 * the only behaviour: it overwrites this instance's fields from another model, one assignment per
 * field. Callers keep their reference to the same object and see the new settings.
 */
using BriroDor.Vsa;
using BriroDor.Instrument;
#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.McArb.Instrument.Model
{
	public class SgModel
	{
		/// <summary>
		/// Fields with an initializer start at that value. The rest start at false, 0m or the
		/// enum's zero value, which is also what a new instance carries into Copy.
		/// </summary>
		public TargetInstType	TargetInst = TargetInstType.E4438C;
        public bool				AutoRetrieveInstType = true;
        public ParamOptimizeMode ParamOptimize;
        public RetrieveInstrumentMode RetriveInstrument;
		
        /// <summary>
        /// Numeric settings are decimal with m literals, so values such as 1.0e9m are stored
        /// exactly rather than as binary floating point.
        /// </summary>
        public decimal			EsgFrequency = 1.0e9m;
        public decimal			EsgAmplitude = -10.0m;
        public bool				EsgRfOutput = true;
        public bool EsgArbMode;
        public bool EsgModState = false;
        /// <summary>
        /// The explicit false initializers here equal the bool default and change nothing.
        /// </summary>
        public bool IQ_State                = false;
        public bool IQ_ADJUST_ON            = false;
        public decimal I_OFFSET;
        public decimal Q_OFFSET;
        public decimal IQ_GAIN_BAL;
        public decimal IQ_SKEW;
	    public SG_IqTimeSkewPath IQ_TSKEW_PATH;
	    public IQ_CorrOptPath IQ_CorrectionOptimizePath;
        public decimal IQ_TSKEW;
        public decimal IQ_DELAY;
        public bool ENABLE_AUTO_DC_CAL;
        public SG_RFDuringPSearchType RFduringPowerSearch;
        public bool ALC_ENABLE              = true;
        public SG_AlcBWType ALC_Bandwidth   = SG_AlcBWType.OneHundredHz;
        public SG_PSearchRefType PowerSearchRef = SG_PSearchRefType.Modulation;

        public decimal SamplingClock        = 100000000m;

        public SG_VcoClock VcoSource;
        public decimal RuntimeScaling       = 85.0m;
        
        public SG_IqModAttType IqModType;
        public decimal IqModValue           = 6.0m;
        public SG_IqModFilter IqModFilter   = SG_IqModFilter.F40MHz;
        
        public SG_IqOutFilter IqOutputFilter = SG_IqOutFilter.F40MHz;
        public bool HighCrestMode           = true;
        
        /// <summary>
        /// Three marker roles each hold an SG_Markers value; ALT_POWER_SOURCE has no initializer
        /// and starts at the enum's zero value.
        /// </summary>
        public SG_Markers ALC_HOLD_SOURCE   = SG_Markers.MARKER4;
        public SG_Markers ALT_POWER_SOURCE;
        public SG_Markers BURST_PULSE_SOURCE= SG_Markers.MARKER3;
        public SG_Polarity Marker1Polarity;
        public SG_Polarity Marker2Polarity;
        public SG_Polarity Marker3Polarity;
        public SG_Polarity Marker4Polarity;
        public SG_BBRef BbgRefSource;
        public decimal BBRefFreq            = 10.0e6m;
        public decimal RmsValue             = -1.0m;
 
        /// <summary>
        /// Trigger fields without initializers take the zero value of their enum.
        /// </summary>
        public SG_TrigType TriggerMode;
        public SG_TrigContMode TriggerContinuousMode;
        public SG_TrigGateActive TriggerGateActive       = SG_TrigGateActive.High;
        public SG_TrigSAdvanceMode TriggerSAdvanceMode;
        public SG_TrigSource TriggerSource               = SG_TrigSource.EXT;
        public SG_TrigExtSource TriggerExternalSource;
        public decimal TriggerExternalDelay              = 0.001m;
        public bool TriggerExternalDelayState            = false;
        public SG_Polarity TriggerExternalPolarity       = SG_Polarity.NEGATIVE;
        public SG_RetriggerMode TriggerRetriggerMode     = SG_RetriggerMode.On;

        /// <summary>
        /// The five real-time noise values are independent fields; nothing here derives one from
        /// another.
        /// </summary>
        public bool RealTimeNoiseState      = false;
        public decimal RealTimeNoiseCNRatio = 0.0m;
        public decimal RealTimeNoiseCarrierBandwidth = 1m;
        public decimal RealTimeNoiseBandwidthFactor = 1m;
        public decimal RealTimeNoiseBandwidth = 1m;


		/// <summary>
		/// body must be non-null. Every field is assigned, and no assignment depends on another, so
		/// their order does not matter. A field added to the class must also be added here, or
		/// copies keep its earlier value.
		/// </summary>
		public void Copy(SgModel body)
		{
			TargetInst = body.TargetInst;
            AutoRetrieveInstType = body.AutoRetrieveInstType;
            ParamOptimize = body.ParamOptimize;
            RetriveInstrument = body.RetriveInstrument;

			EsgFrequency = body.EsgFrequency;
			EsgAmplitude = body.EsgAmplitude;
			EsgRfOutput = body.EsgRfOutput;

			EsgArbMode = body.EsgArbMode;
			EsgModState = body.EsgModState;
			
			IQ_State = body.IQ_State;
			
			IQ_ADJUST_ON = body.IQ_ADJUST_ON;
	        I_OFFSET = body.I_OFFSET;
	        Q_OFFSET = body.Q_OFFSET;
	        IQ_GAIN_BAL = body.IQ_GAIN_BAL;
	        IQ_SKEW	= body.IQ_SKEW;
	        IQ_TSKEW_PATH = body.IQ_TSKEW_PATH;
	        IQ_TSKEW = body.IQ_TSKEW;
            IQ_CorrectionOptimizePath = body.IQ_CorrectionOptimizePath;
	        IQ_DELAY = body.IQ_DELAY;
	        ENABLE_AUTO_DC_CAL = body.ENABLE_AUTO_DC_CAL;
	        ALC_ENABLE = body.ALC_ENABLE;
	        ALC_Bandwidth = body.ALC_Bandwidth;
	        PowerSearchRef = body.PowerSearchRef;
	        RFduringPowerSearch = body.RFduringPowerSearch;
	        SamplingClock = body.SamplingClock;
	        VcoSource = body.VcoSource;
	        RuntimeScaling = body.RuntimeScaling;
	        IqModType = body.IqModType;
	        IqModValue = body.IqModValue;
	        IqModFilter = body.IqModFilter;
	        IqOutputFilter = body.IqOutputFilter;
	        HighCrestMode = body.HighCrestMode;
	        ALC_HOLD_SOURCE = body.ALC_HOLD_SOURCE;
	        ALT_POWER_SOURCE = body.ALT_POWER_SOURCE;
	        BURST_PULSE_SOURCE = body.BURST_PULSE_SOURCE;
	        Marker1Polarity = body.Marker1Polarity;
	        Marker2Polarity = body.Marker2Polarity;
	        Marker3Polarity = body.Marker3Polarity;
	        Marker4Polarity = body.Marker4Polarity;
	        BbgRefSource = body.BbgRefSource;
	        BBRefFreq = body.BBRefFreq;
	        RmsValue = body.RmsValue;
	        TriggerMode = body.TriggerMode;
	        TriggerContinuousMode = body.TriggerContinuousMode;
	        TriggerGateActive = body.TriggerGateActive;
	        TriggerSAdvanceMode	= body.TriggerSAdvanceMode;
	        TriggerSource = body.TriggerSource;
	        TriggerExternalSource = body.TriggerExternalSource;
	        TriggerExternalDelay = body.TriggerExternalDelay;
	        TriggerExternalDelayState = body.TriggerExternalDelayState;
	        TriggerExternalPolarity = body.TriggerExternalPolarity;
	        TriggerRetriggerMode = body.TriggerRetriggerMode;

	        RealTimeNoiseState = body.RealTimeNoiseState;
	        RealTimeNoiseCNRatio = body.RealTimeNoiseCNRatio;
	        RealTimeNoiseCarrierBandwidth = body.RealTimeNoiseCarrierBandwidth;
            RealTimeNoiseBandwidthFactor = body.RealTimeNoiseBandwidthFactor;
            RealTimeNoiseBandwidth = body.RealTimeNoiseBandwidth;
		}
	}
}
