using System;
using System.ComponentModel;
using System.Linq;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Factory class for storing similar results values together in order to 
    /// abstract fetch, read, res, meas commands.
    /// </summary>
    [DesignerCategory("")]
    public class ResultsStateFactory : StateFactoryBase
    {

        /// <summary>
        /// This array holds every vector result that is bound to a fixed slot index. The slot
        /// numbers used in InitializeListParameters define the layout, so renumbering a slot
        /// changes which result that index returns.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;

        /// <summary>
        /// This array runs parallel to m_ResultsVectors and has the same size. Each slot is preset
        /// to a single NaN, so every result position has a ready "no valid data" value.
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;

        /// <summary>
        /// Initializes a new instance of the ResultsStateFactory class.
        /// </summary>
        public ResultsStateFactory()
        {
            // Data objects are configured first and list parameters second. The second step builds
            // m_ResultsVectors and m_InvalidResults, and every slot alias taken from them must
            // come after that array exists and is sized.
            this.InitializeDataObjects();
            // This step creates both 37-slot arrays and binds the per-carrier, per-segment and
            // per-layer fields to fixed slot indices. The numbered slots are how these results are
            // reached through the shared MeasReadFetch key.
            this.InitializeListParameters();
        }

        /// <summary>
        /// This field indicates whether results are updated
        /// </summary>
        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();

        /// <summary>
        /// This field indicates the Channel Power result.
        /// </summary>
        private IDoubleParameter m_ChannelPower = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Channel Power result.
        /// </summary>
        private IDoubleParameter m_ChannelPowerNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the current MER result.
        /// </summary>
        private IDoubleParameter m_MER = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average MER result.
        /// </summary>
        private IDoubleParameter m_MERNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the MER Peak result value.
        /// </summary>
        private IDoubleParameter m_MERpk = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER Peak position result.
        /// </summary>
        private IIntParameter m_MERpkPos = new IntParameter();

        /// <summary>
        /// This field indicates the MER vs Data result value.
        /// </summary>
        private IDoubleParameter m_MERvsData = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER vs Data result val averaged across results over time.
        /// </summary>
        private IDoubleParameter m_MERvsDataNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the MER vs Pilot result value.
        /// </summary>
        private IDoubleParameter m_MERvsPilot = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER vs Pilot result val averaged across results over time.
        /// </summary>
        private IDoubleParameter m_MERvsPilotNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the MER vs TMCC result value.
        /// </summary>
        private IDoubleParameter m_MERvsTMCC = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER vs TMCC result val averaged across results over time.
        /// </summary>
        private IDoubleParameter m_MERvsTMCCNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the MER vs AC1 result value.
        /// </summary>
        private IDoubleParameter m_MERvsAC1 = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER vs AC1 result val averaged across results over time.
        /// </summary>
        private IDoubleParameter m_MERvsAC1NAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the MER vs AC2 result value.
        /// </summary>
        private IDoubleParameter m_MERvsAC2 = new DoubleParameter();

        /// <summary>
        /// This parameter holds the MER vs AC2 result val averaged across results over time.
        /// </summary>
        private IDoubleParameter m_MERvsAC2NAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the current EVM result.
        /// </summary>
        private IDoubleParameter m_EVM = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average EVM result.
        /// </summary>
        private IDoubleParameter m_EVMNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the EVM Peak result value.
        /// </summary>
        private IDoubleParameter m_EVMpk = new DoubleParameter();

        /// <summary>
        /// This parameter holds the EVM Peak position result.
        /// </summary>
        private IIntParameter m_EVMpkPos = new IntParameter();

        /// <summary>
        /// This field indicates the EVM vs Data result value.
        /// </summary>
        private IDoubleParameter m_EVMvsData = new DoubleParameter();

        /// <summary>
        /// This field indicates the EVM vs Pilot result value.
        /// </summary>
        private IDoubleParameter m_EVMvsPilot = new DoubleParameter();

        /// <summary>
        /// This field indicates the EVM vs TMCC result value.
        /// </summary>
        private IDoubleParameter m_EVMvsTMCC = new DoubleParameter();

        /// <summary>
        /// This field indicates the EVM vs AC1 result value.
        /// </summary>
        private IDoubleParameter m_EVMvsAC1 = new DoubleParameter();

        /// <summary>
        /// This field indicates the EVM vs AC2 result value.
        /// </summary>
        private IDoubleParameter m_EVMvsAC2 = new DoubleParameter();

        /// <summary>
        /// This field indicates the Magnitude Error (%) result value.
        /// </summary>
        private IDoubleParameter m_MagErms = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Magnitude Error (%) result value.
        /// </summary>
        private IDoubleParameter m_MagErmsNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the Magnitude Error Peak result value.
        /// </summary>
        private IDoubleParameter m_MagEpk = new DoubleParameter();

        /// <summary>
        /// This parameter holds the Magnitude Error Peak position result.
        /// </summary>
        private IIntParameter m_MEpkPos = new IntParameter();

        /// <summary>
        /// This field indicates the Phase Error result value.
        /// </summary>
        private IDoubleParameter m_PErms = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Phase Error result value.
        /// </summary>
        private IDoubleParameter m_PErmsNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the Phase Error Peak result value.
        /// </summary>
        private IDoubleParameter m_PEpk = new DoubleParameter();

        /// <summary>
        /// This parameter holds the Phase Error Peak position result.
        /// </summary>
        private IIntParameter m_PEpkPos = new IntParameter();

        /// <summary>
        /// This field indicates the Data MER Peak result value.
        /// </summary>
        private IDoubleParameter m_DataMERpk = new DoubleParameter();

        /// <summary>
        /// This field indicates the Data EVM Peak result value.
        /// </summary>
        private IDoubleParameter m_DataEVMpk = new DoubleParameter();

        /// <summary>
        /// This field indicates the magnitude error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataMagE = new DoubleParameter();

        /// <summary>
        /// This field stores the average magnitude error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataMagENAvg = new DoubleParameter();

        /// <summary>
        /// This field stores the peak magnitude error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataMagEpk = new DoubleParameter();

        /// <summary>
        /// This field indicates the phase error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataPhaseE = new DoubleParameter();

        /// <summary>
        /// This field stores the average phase error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataPhaseENAvg = new DoubleParameter();

        /// <summary>
        /// This field stores the peak phase error of all the bits generated so far
        /// </summary>
        private IDoubleParameter m_DataPhaseEpk = new DoubleParameter();

        /// <summary>
        /// This field indicates the Frequency Error.
        /// </summary>
        private IDoubleParameter m_FrequencyError = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Frequency Error.
        /// </summary>
        private IDoubleParameter m_FrequencyErrorNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the Sampling Frequency Error.
        /// </summary>
        private IDoubleParameter m_ClockError = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Sampling Frequency Error.
        /// </summary>
        private IDoubleParameter m_ClockErrorNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the Quadrature Error (deg) result value.
        /// </summary>
        private IDoubleParameter m_QE = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average Quadrature Error (deg) result value.
        /// </summary>
        private IDoubleParameter m_QENAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the A/I (dB) result value.
        /// </summary>
        private IDoubleParameter m_AIdB = new DoubleParameter();

        /// <summary>
        /// This field indicates the Average A/I (dB) result value.
        /// </summary>
        private IDoubleParameter m_AIdBNAvg = new DoubleParameter();

        /// <summary>
        /// This field indicates the Amplitude(dB) vs Frequency Max value.
        /// </summary>
        public IDoubleParameter AmpvsFreqMaxSubCF = new DoubleParameter();

        /// <summary>       
        /// This parameter holds the Amplitude(dB) vs Frequency Max position
        /// </summary>
        public IIntParameter AmpvsFreqMaxPos = new IntParameter();

        /// <summary>
        /// This field indicates the Amplitude(dB) vs Frequency Min value.
        /// </summary>
        public IDoubleParameter AmpvsFreqMinSubCF = new DoubleParameter();

        /// <summary>       
        /// This parameter holds the Amplitude(dB) vs Frequency Min position
        /// </summary>
        public IIntParameter AmpvsFreqMinPos = new IntParameter();

        // This field indicates the PkToPkAmptdvsFreq result value.
        private IDoubleParameter pkToPkAmptd = new DoubleParameter();

        // This field indicates the PkToPkPvsFreq result value.
        private IDoubleParameter pkToPkPhase = new DoubleParameter();

        // This field indicates the PkToPkGroupDelayvsFreq result value.
        private IDoubleParameter pkToPkGroupDelay = new DoubleParameter();

        /// <summary>
        /// Gets or sets the result System ID
        /// </summary>
        private IStringParameter SystemID = new StringParameter();

        /// <summary>
        /// Gets or sets whether the number of transmission parameter switchs has changed
        /// </summary>
        private IStringParameter Indicator_TransParaSwitch = new StringParameter();

        /// <summary>
        /// Gets or sets the result Startup Control
        /// </summary>
        private IStringParameter StartupControl = new StringParameter();

        /// <summary>
        /// Gets or sets the result Phase Correction
        /// </summary>
        private IStringParameter PhaseCorrection = new StringParameter();

        /// <summary>
        /// Gets or sets the result Partial Reception Flag
        /// </summary>
        private IStringParameter PRCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of PRCurr. It is kept as a separate parameter
        /// so the current and next values can be reported independently.
        /// </summary>
        private IStringParameter PRNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer A Modulation Scheme
        /// </summary>
        private IStringParameter LAModSchemeCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LAModSchemeCurr. The Curr and Next pairs
        /// for layers A, B and C follow the same pattern.
        /// </summary>
        private IStringParameter LAModSchemeNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer A Code Rate
        /// </summary>
        private IStringParameter LACodeRateCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LACodeRateCurr.
        /// </summary>
        private IStringParameter LACodeRateNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer A Time Interleaving Length
        /// </summary>
        private IStringParameter LAInterleavingLenCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LAInterleavingLenCurr.
        /// </summary>
        private IStringParameter LAInterleavingLenNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer A Number of Segments
        /// </summary>
        private IStringParameter LASegsCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LASegsCurr.
        /// </summary>
        private IStringParameter LASegsNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer B Modulation Scheme
        /// </summary>
        private IStringParameter LBModSchemeCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LBModSchemeCurr.
        /// </summary>
        private IStringParameter LBModSchemeNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer B Code Rate
        /// </summary>
        private IStringParameter LBCodeRateCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LBCodeRateCurr.
        /// </summary>
        private IStringParameter LBCodeRateNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer B Time Interleaving Length
        /// </summary>
        private IStringParameter LBInterleavingLenCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LBInterleavingLenCurr.
        /// </summary>
        private IStringParameter LBInterleavingLenNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer B Number of Segments
        /// </summary>
        private IStringParameter LBSegsCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LBSegsCurr.
        /// </summary>
        private IStringParameter LBSegsNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer C Modulation Scheme
        /// </summary>
        private IStringParameter LCModSchemeCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LCModSchemeCurr.
        /// </summary>
        private IStringParameter LCModSchemeNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer C Code Rate
        /// </summary>
        private IStringParameter LCCodeRateCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LCCodeRateCurr.
        /// </summary>
        private IStringParameter LCCodeRateNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer C Time Interleaving Length
        /// </summary>
        private IStringParameter LCInterleavingLenCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LCInterleavingLenCurr.
        /// </summary>
        private IStringParameter LCInterleavingLenNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result Layer C Number of Segments
        /// </summary>
        private IStringParameter LCSegsCurr = new StringParameter();
        /// <summary>
        /// This is the next-configuration counterpart of LCSegsCurr.
        /// </summary>
        private IStringParameter LCSegsNext = new StringParameter();

        /// <summary>
        /// Gets or sets the result AC Bits Value from 1 to 64
        /// </summary>
        private IStringParameter ACBits1to64 = new StringParameter();

        /// <summary>
        /// Gets or sets the result AC Bits Value from 65 to 128
        /// </summary>
        private IStringParameter ACBits65to128 = new StringParameter();

        /// <summary>
        /// Gets or sets the result AC Bits Value from 129 to 192
        /// </summary>
        private IStringParameter ACBits129to192 = new StringParameter();

        /// <summary>
        /// Gets or sets the result AC Bits Value from 193 to 203
        /// </summary>
        private IStringParameter ACBits193to203 = new StringParameter();

        /// <summary>
        /// Gets or sets the result Signal Type Bits
        /// </summary>
        private IStringParameter SignalTypeBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Start-Stop Flag Bits
        /// </summary>
        private IStringParameter StartStopFlagBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Update Flag Bits
        /// </summary>
        private IStringParameter UpdateFlagBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Identification Bits
        /// </summary>
        private IStringParameter IdentificationBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Current Time Bits
        /// </summary>
        private IStringParameter CurrTimeBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Information Type Bits
        /// </summary>
        private IStringParameter InfoTypeBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Information Number Bits
        /// </summary>
        private IStringParameter EarthquakeInfoNumBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Information Identification Bits
        /// </summary>
        private IStringParameter EarthquakeInfoIDBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Alarm Identification Bits
        /// </summary>
        private IStringParameter AlarmIDBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Alarm State Bits
        /// </summary>
        private IStringParameter AlarmStateBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Position Bits
        /// </summary>
        private IStringParameter PositionBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Depth Bits
        /// </summary>
        private IStringParameter EarthquakeDepthBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Occur Time Bits
        /// </summary>
        private IStringParameter OccurTimeBits = new StringParameter();

        /// <summary>
        /// Gets or sets the result Signal Type String
        /// </summary>
        private IStringParameter SignalType = new StringParameter();

        /// <summary>
        /// Gets or sets the result Start-Stop Flag String
        /// </summary>
        private IStringParameter StartStopFlag = new StringParameter();

        /// <summary>
        /// Gets or sets the result Update Flag String
        /// </summary>
        private IStringParameter UpdateFlag = new StringParameter();

        /// <summary>
        /// Gets or sets the result Identification String
        /// </summary>
        private IStringParameter Identification = new StringParameter();

        /// <summary>
        /// Gets or sets the result Current Time String
        /// </summary>
        private IStringParameter CurrTime = new StringParameter();

        /// <summary>
        /// Gets or sets the result Information Type String
        /// </summary>
        private IStringParameter InfoType = new StringParameter();

        /// <summary>
        /// Gets or sets the result Area Information String
        /// </summary>
        private IStringParameter AreaInfo = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Information Number
        /// </summary>
        private IStringParameter EarthquakeInfoNum = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Information Identification String
        /// </summary>
        private IStringParameter EarthquakeInfoIdentification = new StringParameter();

        /// <summary>
        /// Gets or sets the result Alarm Identification String
        /// </summary>
        private IStringParameter AlarmIdentification = new StringParameter();

        /// <summary>
        /// Gets or sets the result Alarm State String
        /// </summary>
        private IStringParameter AlarmState = new StringParameter();

        /// <summary>
        /// Gets or sets the result Position String
        /// </summary>
        private IStringParameter Position = new StringParameter();

        /// <summary>
        /// Gets or sets the result Earthquake Depth String
        /// </summary>
        private IStringParameter EarthquakeDepth = new StringParameter();

        /// <summary>
        /// Gets or sets the result Occur Time String
        /// </summary>
        private IStringParameter OccurTime = new StringParameter();

        /// <summary>This field indicates the EVM vs Segment result value.
        /// This is the EVM in each segment or Layer averaged over all bits in that segment or layer.
        /// </summary>
        private SAListParameter<float> EVMvsSegment = new SAListParameter<float>();

        /// <summary>This field indicates the EVM vs Layer result value.
        /// This is the EVM in each Layer averaged over all bits in that segment or layer.
        /// </summary>
        private SAListParameter<float> EVMvsLayer = new SAListParameter<float>();

        /// <summary>This field indicates the MER vs Super Segment result value.
        /// This is the MER in each segment or Layer averaged over all bits in that segment or layer and the average of all segments or layers for each super segment. 
        /// </summary>
        private SAListParameter<float> MERvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the MER Peak Position vs Super Segment result value.
        /// Within the Super Segment, the layer peak MER. 
        /// </summary>
        private SAListParameter<float> PkMERvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the EVM vs Super Segment result value.
        /// This is the EVM in each segment or Layer averaged over all bits in that segment or layer and the average of all segments or layers for each super segment. 
        /// </summary>
        private SAListParameter<float> EVMvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the Magnitude Error (Erms) vs Super Segment result value.
        /// This is the Magnitude Error (Erms) in each segment or Layer averaged over all bits in that segment or layer and the average of all segments or layers for each super segment.
        /// </summary>
        private SAListParameter<float> MagEvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the Magnitude Error Peak Position vs Super Segment result value.
        /// Within the Super Segment, the layer peak Magnitude Error Peak.
        /// </summary>
        private SAListParameter<float> PkMagEvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the Phase Error vs Super Segment result value.
        /// This is the Phase Error in each segment or Layer averaged over all bits in that segment or layer and the average of all segments or layers for each super segment. 
        /// </summary>
        private SAListParameter<float> PEvsSuperSegment = new SAListParameter<float>();

        /// <summary>This field indicates the Phase Error Peak Position vs Super Segment result value.
        /// Within the Super Segment, the layer peak Phase Error Peak.
        /// </summary>
        private SAListParameter<float> PkPEvsSuperSegment = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the I/Q raw data values.
        /// </summary>
        private SAListParameter<float> m_IqRawData = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the I/Q measured data values.
        /// </summary>
        private SAListParameter<float> m_IqMeas;

        /// <summary>
        /// This parameter array holds the I/Q measured data values.
        /// </summary>
        private SAListParameter<float> m_IqMeasData = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the I/Q reference data values.
        /// </summary>
        private SAListParameter<float> m_IqRefData = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the I/Q segment data values.
        /// </summary>
        private SAListParameter<float> m_IqSegment = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the I/Q reference values.
        /// </summary>
        private SAListParameter<float> m_IqRef = new SAListParameter<float>();

        /// <summary>
        /// This holds the reference signal for all the segments used to calculate the metrics
        /// </summary>
        private SAListParameter<float> m_IqAllRef = new SAListParameter<float>();

        /// <summary>
        /// This parameter array holds the Segment reference lengths.
        /// </summary>
        private SAListParameter<float> m_SegRefLen = new SAListParameter<float>();

        /// <summary>
        /// This holds the MER vs Segment.
        /// </summary>
        private SAListParameter<float> MERvsSegment;

        /// <summary>
        /// This holds the MER Peak vs Segment.
        /// </summary>
        private SAListParameter<float> PkMERvsSegment;

        /// <summary>
        /// This holds the Magnitude Error vs Segment.
        /// </summary>
        private SAListParameter<float> MagEvsSegment;

        /// <summary>
        /// This holds the Magnitude Error Peak vs Segment.
        /// </summary>
        private SAListParameter<float> PkMagEvsSegment;

        /// <summary>
        /// This holds the Phase Error vs Segment.
        /// </summary>
        private SAListParameter<float> PEvsSegment;

        /// <summary>
        /// This holds the Phase Error Peak vs Segment.
        /// </summary>
        private SAListParameter<float> PkPEvsSegment;

        /// <summary>
        /// This holds the MER vs Layer.
        /// </summary>
        private SAListParameter<float> MERvsLayer;

        /// <summary>
        /// This holds the MER Peak vs Layer.
        /// </summary>
        private SAListParameter<float> PkMERvsLayer;

        /// <summary>
        /// This holds the Magnitude Error vs Layer.
        /// </summary>
        private SAListParameter<float> MagEvsLayer;

        /// <summary>
        /// This holds the Magnitude Error Peak vs Layer.
        /// </summary>
        private SAListParameter<float> PkMagEvsLayer;

        /// <summary>
        /// This holds the Phase Error vs Layer.
        /// </summary>
        private SAListParameter<float> PEvsLayer;

        /// <summary>
        /// This holds the Phase Error Peak vs Layer.
        /// </summary>
        private SAListParameter<float> PkPEvsLayer;

        /// <summary>
        /// This holds the EVM vs Carrier Number.
        /// </summary>
        private SAListParameter<float> EVMvsCarrier;

        /// <summary>
        /// This parameter array holds the MER vs Carrier.
        /// </summary>
        private SAListParameter<float> m_MERVsCarrier;

        /// <summary>
        /// This parameter array holds the original TMCC bits.
        /// </summary>
        private SAListParameter<float> TMCCOriginalBits_remote;

        /// <summary>
        /// This parameter array holds the ACBits.
        /// </summary>
        private SAListParameter<float> ACBitsCombined;

        /// <summary>
        /// This parameter array holds the ACBits per carrier.
        /// </summary>
        private SAListParameter<float> ACBitsCarrier;

        /// <summary>
        /// This parameter array holds the Amplitude data values for current trace.
        /// </summary>
        private SAListParameter<float> m_AmpvsCarrier;

        /// <summary>
        /// This parameter array holds the Phase data values for current trace.
        /// </summary>
        private SAListParameter<float> m_PhasevsCarrier;

        /// <summary>
        /// This parameter array holds the Group Delay data values for current trace.
        /// </summary>
        private SAListParameter<float> m_GDvsCarrier;

        /// <summary>
        /// This parameter array holds the Amplitude time domain values for current trace.
        /// </summary>
        private SAListParameter<float> m_AmpvsTime;

        /// <summary>
        /// This parameter array holds the Amplitude data values for the current trace store.
        /// </summary>
        private SAListParameter<float> m_CurrentTraceStore;

        /// <summary>
        /// This parameter array holds the Amplitude data values for the reference trace store.
        /// </summary>
        private SAListParameter<float> m_RefTraceStore;

        /// <summary>
        /// Initializes object parameters 
        /// </summary>
        private void InitializeDataObjects()
        {
            #region Results

            // F2 gives two decimals, so -23.456 formats as "-23.46". The suffix then labels the
            // text as dBm.
            this.m_ChannelPower.FormatString = "{0:F2}";
            this.m_ChannelPower.Key = "ChannelPower";
            ((INumericParameter)this.m_ChannelPower).FormattedValueSuffix = "dBm";
            // Results are measurement output, not settings, so they are excluded from save and
            // recall.
            this.m_ChannelPower.SaveRecallType = SaveRecallType.None;
            // NaN is allowed so that "no valid result" can be stored without being rejected. Every
            // double result below sets this for the same reason.
            this.m_ChannelPower.NanAllowed = true;

            // The averaged channel power uses the same two-decimal format but has no dBm suffix
            // set.
            this.m_ChannelPowerNAvg.FormatString = "{0:F2}";
            this.m_ChannelPowerNAvg.Key = "ChannelPowerNAvg";
            this.m_ChannelPowerNAvg.SaveRecallType = SaveRecallType.None;
            this.m_ChannelPowerNAvg.NanAllowed = true;

            // MER and its variants all use two decimals. For example, 31.987 formats as "31.99".
            this.m_MER.FormatString = "{0:F2}";
            this.m_MER.Key = "MER";
            this.m_MER.SaveRecallType = SaveRecallType.None;
            this.m_MER.NanAllowed = true;

            this.m_MERNAvg.FormatString = "{0:F2}";
            this.m_MERNAvg.Key = "MERNAvg";
            this.m_MERNAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERNAvg.NanAllowed = true;

            this.m_MERpk.FormatString = "{0:F2}";
            this.m_MERpk.Key = "MERpk";
            this.m_MERpk.SaveRecallType = SaveRecallType.None;
            this.m_MERpk.NanAllowed = true;

            // D formats the integer peak position without decimals, so 42 becomes "42". Int
            // parameters do not set NanAllowed, because an int has no NaN.
            this.m_MERpkPos.FormatString = "{0:D}";
            this.m_MERpkPos.Key = "MERpkPos";
            this.m_MERpkPos.SaveRecallType = SaveRecallType.None;

            // MER versus data, pilot, TMCC, AC1 and AC2 each come as a current value plus an NAvg
            // value, and every one of them is configured identically.
            this.m_MERvsData.FormatString = "{0:F2}";
            this.m_MERvsData.Key = "MERvsData";
            this.m_MERvsData.SaveRecallType = SaveRecallType.None;
            this.m_MERvsData.NanAllowed = true;

            this.m_MERvsDataNAvg.FormatString = "{0:F2}";
            this.m_MERvsDataNAvg.Key = "MERvsDataNAvg";
            this.m_MERvsDataNAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERvsDataNAvg.NanAllowed = true;

            this.m_MERvsPilot.FormatString = "{0:F2}";
            this.m_MERvsPilot.Key = "MERvsPilot";
            this.m_MERvsPilot.SaveRecallType = SaveRecallType.None;
            this.m_MERvsPilot.NanAllowed = true;

            this.m_MERvsPilotNAvg.FormatString = "{0:F2}";
            this.m_MERvsPilotNAvg.Key = "MERvsPilotNAvg";
            this.m_MERvsPilotNAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERvsPilotNAvg.NanAllowed = true;

            this.m_MERvsTMCC.FormatString = "{0:F2}";
            this.m_MERvsTMCC.Key = "MERvsTMCC";
            this.m_MERvsTMCC.SaveRecallType = SaveRecallType.None;
            this.m_MERvsTMCC.NanAllowed = true;

            this.m_MERvsTMCCNAvg.FormatString = "{0:F2}";
            this.m_MERvsTMCCNAvg.Key = "MERvsTMCCNAvg";
            this.m_MERvsTMCCNAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERvsTMCCNAvg.NanAllowed = true;

            this.m_MERvsAC1.FormatString = "{0:F2}";
            this.m_MERvsAC1.Key = "MERvsAC1";
            this.m_MERvsAC1.SaveRecallType = SaveRecallType.None;
            this.m_MERvsAC1.NanAllowed = true;

            this.m_MERvsAC1NAvg.FormatString = "{0:F2}";
            this.m_MERvsAC1NAvg.Key = "MERvsAC1NAvg";
            this.m_MERvsAC1NAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERvsAC1NAvg.NanAllowed = true;

            this.m_MERvsAC2.FormatString = "{0:F2}";
            this.m_MERvsAC2.Key = "MERvsAC2";
            this.m_MERvsAC2.SaveRecallType = SaveRecallType.None;
            this.m_MERvsAC2.NanAllowed = true;

            this.m_MERvsAC2NAvg.FormatString = "{0:F2}";
            this.m_MERvsAC2NAvg.Key = "MERvsAC2NAvg";
            this.m_MERvsAC2NAvg.SaveRecallType = SaveRecallType.None;
            this.m_MERvsAC2NAvg.NanAllowed = true;

            // The EVM values follow the same F2 and NaN pattern as MER.
            this.m_EVM.FormatString = "{0:F2}";
            this.m_EVM.Key = "EVM";
            this.m_EVM.SaveRecallType = SaveRecallType.None;
            this.m_EVM.NanAllowed = true;

            this.m_EVMNAvg.FormatString = "{0:F2}";
            this.m_EVMNAvg.Key = "EVMNAvg";
            this.m_EVMNAvg.SaveRecallType = SaveRecallType.None;
            this.m_EVMNAvg.NanAllowed = true;

            this.m_EVMpk.FormatString = "{0:F2}";
            this.m_EVMpk.Key = "EVMpk";
            this.m_EVMpk.SaveRecallType = SaveRecallType.None;
            this.m_EVMpk.NanAllowed = true;

            // This is the EVM peak position, an integer formatted with D.
            this.m_EVMpkPos.FormatString = "{0:D}";
            this.m_EVMpkPos.Key = "EVMpkPos";
            this.m_EVMpkPos.SaveRecallType = SaveRecallType.None;

            // The EVM breakdowns by data, pilot, TMCC, AC1 and AC2 have no NAvg counterparts in
            // this class.
            this.m_EVMvsData.FormatString = "{0:F2}";
            this.m_EVMvsData.Key = "EVMvsData";
            this.m_EVMvsData.SaveRecallType = SaveRecallType.None;
            this.m_EVMvsData.NanAllowed = true;

            this.m_EVMvsPilot.FormatString = "{0:F2}";
            this.m_EVMvsPilot.Key = "EVMvsPilot";
            this.m_EVMvsPilot.SaveRecallType = SaveRecallType.None;
            this.m_EVMvsPilot.NanAllowed = true;


            this.m_EVMvsTMCC.FormatString = "{0:F2}";
            this.m_EVMvsTMCC.Key = "EVMvsTMCC";
            this.m_EVMvsTMCC.SaveRecallType = SaveRecallType.None;
            this.m_EVMvsTMCC.NanAllowed = true;


            this.m_EVMvsAC1.FormatString = "{0:F2}";
            this.m_EVMvsAC1.Key = "EVMvsAC1";
            this.m_EVMvsAC1.SaveRecallType = SaveRecallType.None;
            this.m_EVMvsAC1.NanAllowed = true;


            this.m_EVMvsAC2.FormatString = "{0:F2}";
            this.m_EVMvsAC2.Key = "EVMvsAC2";
            this.m_EVMvsAC2.SaveRecallType = SaveRecallType.None;
            this.m_EVMvsAC2.NanAllowed = true;


            // The magnitude error values use two decimals and allow NaN.
            this.m_MagErms.FormatString = "{0:F2}";
            this.m_MagErms.Key = "MagErms";
            this.m_MagErms.SaveRecallType = SaveRecallType.None;
            this.m_MagErms.NanAllowed = true;

            this.m_MagErmsNAvg.FormatString = "{0:F2}";
            this.m_MagErmsNAvg.Key = "MagErmsNAvg";
            this.m_MagErmsNAvg.SaveRecallType = SaveRecallType.None;
            this.m_MagErmsNAvg.NanAllowed = true;

            this.m_MagEpk.FormatString = "{0:F2}";
            this.m_MagEpk.Key = "MagEpk";
            this.m_MagEpk.SaveRecallType = SaveRecallType.None;
            this.m_MagEpk.NanAllowed = true;

            // The key is "MagEpkPos" while the field is m_MEpkPos. Lookups go by the key.
            this.m_MEpkPos.FormatString = "{0:D}";
            this.m_MEpkPos.Key = "MagEpkPos";
            this.m_MEpkPos.SaveRecallType = SaveRecallType.None;

            // The phase error values follow the same pattern as the magnitude error values.
            this.m_PErms.FormatString = "{0:F2}";
            this.m_PErms.Key = "PErms";
            this.m_PErms.SaveRecallType = SaveRecallType.None;
            this.m_PErms.NanAllowed = true;

            this.m_PErmsNAvg.FormatString = "{0:F2}";
            this.m_PErmsNAvg.Key = "PErmsNAvg";
            this.m_PErmsNAvg.SaveRecallType = SaveRecallType.None;
            this.m_PErmsNAvg.NanAllowed = true;

            this.m_PEpk.FormatString = "{0:F2}";
            this.m_PEpk.Key = "PEpk";
            this.m_PEpk.SaveRecallType = SaveRecallType.None;
            this.m_PEpk.NanAllowed = true;

            // This is the phase error peak position, formatted as an integer with D.
            this.m_PEpkPos.FormatString = "{0:D}";
            this.m_PEpkPos.Key = "PEpkPos";
            this.m_PEpkPos.SaveRecallType = SaveRecallType.None;

            // The data-only peak values are separate from the overall MERpk and EVMpk.
            this.m_DataMERpk.FormatString = "{0:F2}";
            this.m_DataMERpk.Key = "DataMERpk";
            this.m_DataMERpk.SaveRecallType = SaveRecallType.None;
            this.m_DataMERpk.NanAllowed = true;

            this.m_DataEVMpk.FormatString = "{0:F2}";
            this.m_DataEVMpk.Key = "DataEVMpk";
            this.m_DataEVMpk.SaveRecallType = SaveRecallType.None;
            this.m_DataEVMpk.NanAllowed = true;

            // The data-carrier magnitude error and phase error each have current, NAvg and peak
            // parameters.
            this.m_DataMagE.FormatString = "{0:F2}";
            this.m_DataMagE.Key = "DataMagE";
            this.m_DataMagE.SaveRecallType = SaveRecallType.None;
            this.m_DataMagE.NanAllowed = true;

            this.m_DataMagENAvg.FormatString = "{0:F2}";
            this.m_DataMagENAvg.Key = "DataMagENAvg";
            this.m_DataMagENAvg.SaveRecallType = SaveRecallType.None;
            this.m_DataMagENAvg.NanAllowed = true;

            this.m_DataMagEpk.FormatString = "{0:F2}";
            this.m_DataMagEpk.Key = "DataMagEpk";
            this.m_DataMagEpk.SaveRecallType = SaveRecallType.None;
            this.m_DataMagEpk.NanAllowed = true;

            this.m_DataPhaseE.FormatString = "{0:F2}";
            this.m_DataPhaseE.Key = "DataPhaseE";
            this.m_DataPhaseE.SaveRecallType = SaveRecallType.None;
            this.m_DataPhaseE.NanAllowed = true;

            this.m_DataPhaseENAvg.FormatString = "{0:F2}";
            // The key is "DataPhaseNAvg" without the E, unlike the field name. Lookups must use
            // this exact key.
            this.m_DataPhaseENAvg.Key = "DataPhaseNAvg";
            this.m_DataPhaseENAvg.SaveRecallType = SaveRecallType.None;
            this.m_DataPhaseENAvg.NanAllowed = true;

            this.m_DataPhaseEpk.FormatString = "{0:F2}";
            this.m_DataPhaseEpk.Key = "DataPhaseEpk";
            this.m_DataPhaseEpk.SaveRecallType = SaveRecallType.None;
            this.m_DataPhaseEpk.NanAllowed = true;

            // The frequency error shows two decimals with an Hz suffix, so 12.345 formats as
            // "12.35 Hz"-style text.
            this.m_FrequencyError.FormatString = "{0:F2}";
            this.m_FrequencyError.Key = "FrequencyError";
            ((INumericParameter)this.m_FrequencyError).FormattedValueSuffix = "Hz";
            this.m_FrequencyError.SaveRecallType = SaveRecallType.None;
            this.m_FrequencyError.NanAllowed = true;

            // The averaged frequency error carries its own Hz suffix, unlike ChannelPowerNAvg.
            this.m_FrequencyErrorNAvg.FormatString = "{0:F2}";
            this.m_FrequencyErrorNAvg.Key = "FrequencyErrorNAvg";
            ((INumericParameter)this.m_FrequencyErrorNAvg).FormattedValueSuffix = "Hz";
            this.m_FrequencyErrorNAvg.SaveRecallType = SaveRecallType.None;
            this.m_FrequencyErrorNAvg.NanAllowed = true;

            // The sampling clock error is also labelled in Hz, in both its current and averaged
            // forms.
            this.m_ClockError.FormatString = "{0:F2}";
            this.m_ClockError.Key = "ClockError";
            ((INumericParameter)this.m_ClockError).FormattedValueSuffix = "Hz";
            this.m_ClockError.SaveRecallType = SaveRecallType.None;
            this.m_ClockError.NanAllowed = true;

            this.m_ClockErrorNAvg.FormatString = "{0:F2}";
            this.m_ClockErrorNAvg.Key = "ClockErrorNAvg";
            ((INumericParameter)this.m_ClockErrorNAvg).FormattedValueSuffix = "Hz";
            this.m_ClockErrorNAvg.SaveRecallType = SaveRecallType.None;
            this.m_ClockErrorNAvg.NanAllowed = true;

            // Quadrature error uses four decimals, so 0.12345 formats as "0.1235", shown in
            // degrees.
            this.m_QE.FormatString = "{0:F4}";
            this.m_QE.Key = "QE";
            ((INumericParameter)this.m_QE).FormattedValueSuffix = "deg";
            this.m_QE.SaveRecallType = SaveRecallType.None;
            this.m_QE.NanAllowed = true;

            this.m_QENAvg.FormatString = "{0:F4}";
            this.m_QENAvg.Key = "QENAvg";
            ((INumericParameter)this.m_QENAvg).FormattedValueSuffix = "deg";
            this.m_QENAvg.SaveRecallType = SaveRecallType.None;
            this.m_QENAvg.NanAllowed = true;

            // A/I uses four decimals in dB. For example, -0.00042 formats as "-0.0004".
            this.m_AIdB.FormatString = "{0:F4}";
            this.m_AIdB.Key = "AIdB";
            ((INumericParameter)this.m_AIdB).FormattedValueSuffix = "dB";
            this.m_AIdB.SaveRecallType = SaveRecallType.None;
            this.m_AIdB.NanAllowed = true;

            this.m_AIdBNAvg.FormatString = "{0:F4}";
            this.m_AIdBNAvg.Key = "AIdBNAvg";
            ((INumericParameter)this.m_AIdBNAvg).FormattedValueSuffix = "dB";
            this.m_AIdBNAvg.SaveRecallType = SaveRecallType.None;
            this.m_AIdBNAvg.NanAllowed = true;

            // These public extremum values carry a "Res" key prefix and four decimals but no unit
            // suffix.
            this.AmpvsFreqMaxSubCF.FormatString = "{0:F4}";
            this.AmpvsFreqMaxSubCF.Key = "ResAmpvsFreqMaxSubCF";
            this.AmpvsFreqMaxSubCF.SaveRecallType = SaveRecallType.None;
            this.AmpvsFreqMaxSubCF.NanAllowed = true;

            // The max and min positions are integers formatted with D and have no NaN setting.
            this.AmpvsFreqMaxPos.FormatString = "{0:D}";
            this.AmpvsFreqMaxPos.Key = "ResAmpvsFreqMaxPos";
            this.AmpvsFreqMaxPos.SaveRecallType = SaveRecallType.None;
            
            this.AmpvsFreqMinSubCF.FormatString = "{0:F4}";
            this.AmpvsFreqMinSubCF.Key = "ResAmpvsFreqMinSubCF";
            this.AmpvsFreqMinSubCF.SaveRecallType = SaveRecallType.None;
            this.AmpvsFreqMinSubCF.NanAllowed = true;

            this.AmpvsFreqMinPos.FormatString = "{0:D}";
            this.AmpvsFreqMinPos.Key = "ResAmpvsFreqMinPos";
            this.AmpvsFreqMinPos.SaveRecallType = SaveRecallType.None;

            // The string results have an empty format string, so their text is used as stored.
            // They are not saved or recalled.
            this.SystemID.FormatString = "";
            this.SystemID.Key = "SystemID";
            this.SystemID.SaveRecallType = SaveRecallType.None;

            this.Indicator_TransParaSwitch.FormatString = "";
            this.Indicator_TransParaSwitch.Key = "Indicator_TransParaSwitch";
            this.Indicator_TransParaSwitch.SaveRecallType = SaveRecallType.None;

            this.StartupControl.FormatString = "";
            this.StartupControl.Key = "StartupControl";
            this.StartupControl.SaveRecallType = SaveRecallType.None;

            this.PhaseCorrection.FormatString = "";
            this.PhaseCorrection.Key = "PhaseCorrection";
            this.PhaseCorrection.SaveRecallType = SaveRecallType.None;

            // Partial reception is stored as a current and next pair with separate keys, and the
            // key spells out "Current" in full.
            this.PRCurr.FormatString = "";
            this.PRCurr.Key = "PartialReceptionCurrent";
            this.PRCurr.SaveRecallType = SaveRecallType.None;
            this.PRNext.FormatString = "";
            this.PRNext.Key = "PartialReceptionNext";
            this.PRNext.SaveRecallType = SaveRecallType.None;

            // The layer A, B and C parameters each come as Curr and Next pairs. Their keys use
            // "Current" except for the segment counts.
            this.LAModSchemeCurr.FormatString = "";
            this.LAModSchemeCurr.Key = "LAModSchemeCurrent";
            this.LAModSchemeCurr.SaveRecallType = SaveRecallType.None;
            this.LAModSchemeNext.FormatString = "";
            this.LAModSchemeNext.Key = "LAModSchemeNext";
            this.LAModSchemeNext.SaveRecallType = SaveRecallType.None;

            this.LACodeRateCurr.FormatString = "";
            this.LACodeRateCurr.Key = "LACodeRateCurrent";
            this.LACodeRateCurr.SaveRecallType = SaveRecallType.None;
            this.LACodeRateNext.FormatString = "";
            this.LACodeRateNext.Key = "LACodeRateNext";
            this.LACodeRateNext.SaveRecallType = SaveRecallType.None;

            this.LAInterleavingLenCurr.FormatString = "";
            this.LAInterleavingLenCurr.Key = "LAInterleavingLenCurrent";
            this.LAInterleavingLenCurr.SaveRecallType = SaveRecallType.None;
            this.LAInterleavingLenNext.FormatString = "";
            this.LAInterleavingLenNext.Key = "LAInterleavingLenNext";
            this.LAInterleavingLenNext.SaveRecallType = SaveRecallType.None;

            // The segment count keys end in "Curr", not "Current", unlike the modulation, code
            // rate and interleaving keys.
            this.LASegsCurr.FormatString = "";
            this.LASegsCurr.Key = "LASegsCurr";
            this.LASegsCurr.SaveRecallType = SaveRecallType.None;
            this.LASegsNext.FormatString = "";
            this.LASegsNext.Key = "LASegsNext";
            this.LASegsNext.SaveRecallType = SaveRecallType.None;

            this.LBModSchemeCurr.FormatString = "";
            this.LBModSchemeCurr.Key = "LBModSchemeCurrent";
            this.LBModSchemeCurr.SaveRecallType = SaveRecallType.None;
            this.LBModSchemeNext.FormatString = "";
            this.LBModSchemeNext.Key = "LBModSchemeNext";
            this.LBModSchemeNext.SaveRecallType = SaveRecallType.None;

            this.LBCodeRateCurr.FormatString = "";
            this.LBCodeRateCurr.Key = "LBCodeRateCurrent";
            this.LBCodeRateCurr.SaveRecallType = SaveRecallType.None;
            this.LBCodeRateNext.FormatString = "";
            this.LBCodeRateNext.Key = "LBCodeRateNext";
            this.LBCodeRateNext.SaveRecallType = SaveRecallType.None;

            this.LBInterleavingLenCurr.FormatString = "";
            this.LBInterleavingLenCurr.Key = "LBInterleavingLenCurrent";
            this.LBInterleavingLenCurr.SaveRecallType = SaveRecallType.None;
            this.LBInterleavingLenNext.FormatString = "";
            this.LBInterleavingLenNext.Key = "LBInterleavingLenNext";
            this.LBInterleavingLenNext.SaveRecallType = SaveRecallType.None;

            this.LBSegsCurr.FormatString = "";
            this.LBSegsCurr.Key = "LBSegsCurr";
            this.LBSegsCurr.SaveRecallType = SaveRecallType.None;
            this.LBSegsNext.FormatString = "";
            this.LBSegsNext.Key = "LBSegsNext";
            this.LBSegsNext.SaveRecallType = SaveRecallType.None;

            this.LCModSchemeCurr.FormatString = "";
            this.LCModSchemeCurr.Key = "LCModSchemeCurrent";
            this.LCModSchemeCurr.SaveRecallType = SaveRecallType.None;
            this.LCModSchemeNext.FormatString = "";
            this.LCModSchemeNext.Key = "LCModSchemeNext";
            this.LCModSchemeNext.SaveRecallType = SaveRecallType.None;

            this.LCCodeRateCurr.FormatString = "";
            this.LCCodeRateCurr.Key = "LCCodeRateCurrent";
            this.LCCodeRateCurr.SaveRecallType = SaveRecallType.None;
            this.LCCodeRateNext.FormatString = "";
            this.LCCodeRateNext.Key = "LCCodeRateNext";
            this.LCCodeRateNext.SaveRecallType = SaveRecallType.None;

            this.LCInterleavingLenCurr.FormatString = "";
            this.LCInterleavingLenCurr.Key = "LCInterleavingLenCurrent";
            this.LCInterleavingLenCurr.SaveRecallType = SaveRecallType.None;
            this.LCInterleavingLenNext.FormatString = "";
            this.LCInterleavingLenNext.Key = "LCInterleavingLenNext";
            this.LCInterleavingLenNext.SaveRecallType = SaveRecallType.None;

            this.LCSegsCurr.FormatString = "";
            this.LCSegsCurr.Key = "LCSegsCurr";
            this.LCSegsCurr.SaveRecallType = SaveRecallType.None;
            this.LCSegsNext.FormatString = "";
            this.LCSegsNext.Key = "LCSegsNext";
            this.LCSegsNext.SaveRecallType = SaveRecallType.None;

            // The AC bits are split into four strings covering bit ranges 1–64, 65–128, 129–192
            // and 193–203. The last chunk holds 11 bits.
            this.ACBits1to64.FormatString = "";
            this.ACBits1to64.Key = "ACBits1to64";
            this.ACBits1to64.SaveRecallType = SaveRecallType.None;

            this.ACBits65to128.FormatString = "";
            this.ACBits65to128.Key = "ACBits65to128";
            this.ACBits65to128.SaveRecallType = SaveRecallType.None;

            this.ACBits129to192.FormatString = "";
            this.ACBits129to192.Key = "ACBits129to192";
            this.ACBits129to192.SaveRecallType = SaveRecallType.None;

            this.ACBits193to203.FormatString = "";
            this.ACBits193to203.Key = "ACBits193to203";
            this.ACBits193to203.SaveRecallType = SaveRecallType.None;

            // Each emergency-alert field has a raw "Bits" string and a separate decoded string
            // with a matching key.
            this.SignalTypeBits.FormatString = "";
            this.SignalTypeBits.Key = "SignalTypeBits";
            this.SignalTypeBits.SaveRecallType = SaveRecallType.None;

            this.StartStopFlagBits.FormatString = "";
            this.StartStopFlagBits.Key = "StartStopFlagBits";
            this.StartStopFlagBits.SaveRecallType = SaveRecallType.None;

            this.UpdateFlagBits.FormatString = "";
            this.UpdateFlagBits.Key = "UpdateFlagBits";
            this.UpdateFlagBits.SaveRecallType = SaveRecallType.None;

            this.IdentificationBits.FormatString = "";
            this.IdentificationBits.Key = "IdentificationBits";
            this.IdentificationBits.SaveRecallType = SaveRecallType.None;

            this.CurrTimeBits.FormatString = "";
            this.CurrTimeBits.Key = "CurrTimeBits";
            this.CurrTimeBits.SaveRecallType = SaveRecallType.None;

            this.InfoTypeBits.FormatString = "";
            this.InfoTypeBits.Key = "InfoTypeBits";
            this.InfoTypeBits.SaveRecallType = SaveRecallType.None;

            this.EarthquakeInfoNumBits.FormatString = "";
            this.EarthquakeInfoNumBits.Key = "EarthquakeInfoNumBits";
            this.EarthquakeInfoNumBits.SaveRecallType = SaveRecallType.None;

            this.EarthquakeInfoIDBits.FormatString = "";
            this.EarthquakeInfoIDBits.Key = "EarthquakeInfoIDBits";
            this.EarthquakeInfoIDBits.SaveRecallType = SaveRecallType.None;

            this.AlarmIDBits.FormatString = "";
            this.AlarmIDBits.Key = "AlarmIDBits";
            this.AlarmIDBits.SaveRecallType = SaveRecallType.None;

            this.AlarmStateBits.FormatString = "";
            this.AlarmStateBits.Key = "AlarmStateBits";
            this.AlarmStateBits.SaveRecallType = SaveRecallType.None;

            this.PositionBits.FormatString = "";
            this.PositionBits.Key = "PositionBits";
            this.PositionBits.SaveRecallType = SaveRecallType.None;

            this.EarthquakeDepthBits.FormatString = "";
            this.EarthquakeDepthBits.Key = "EarthquakeDepthBits";
            this.EarthquakeDepthBits.SaveRecallType = SaveRecallType.None;

            this.OccurTimeBits.FormatString = "";
            this.OccurTimeBits.Key = "OccurTimeBits";
            this.OccurTimeBits.SaveRecallType = SaveRecallType.None;

            // These are the decoded string forms of the alert bit fields above. AreaInfo has no
            // Bits counterpart here.
            this.SignalType.FormatString = "";
            this.SignalType.Key = "SignalType";
            this.SignalType.SaveRecallType = SaveRecallType.None;

            this.StartStopFlag.FormatString = "";
            this.StartStopFlag.Key = "StartStopFlag";
            this.StartStopFlag.SaveRecallType = SaveRecallType.None;

            this.UpdateFlag.FormatString = "";
            this.UpdateFlag.Key = "UpdateFlag";
            this.UpdateFlag.SaveRecallType = SaveRecallType.None;

            this.Identification.FormatString = "";
            this.Identification.Key = "Identification";
            this.Identification.SaveRecallType = SaveRecallType.None;

            this.CurrTime.FormatString = "";
            this.CurrTime.Key = "CurrTime";
            this.CurrTime.SaveRecallType = SaveRecallType.None;

            this.InfoType.FormatString = "";
            this.InfoType.Key = "InfoType";
            this.InfoType.SaveRecallType = SaveRecallType.None;

            this.AreaInfo.FormatString = "";
            this.AreaInfo.Key = "AreaInfo";
            this.AreaInfo.SaveRecallType = SaveRecallType.None;

            this.EarthquakeInfoNum.FormatString = "";
            this.EarthquakeInfoNum.Key = "EarthquakeInfoNum";
            this.EarthquakeInfoNum.SaveRecallType = SaveRecallType.None;

            this.EarthquakeInfoIdentification.FormatString = "";
            this.EarthquakeInfoIdentification.Key = "EarthquakeInfoIdentification";
            this.EarthquakeInfoIdentification.SaveRecallType = SaveRecallType.None;

            this.AlarmIdentification.FormatString = "";
            this.AlarmIdentification.Key = "AlarmIdentification";
            this.AlarmIdentification.SaveRecallType = SaveRecallType.None;

            this.AlarmState.FormatString = "";
            this.AlarmState.Key = "AlarmState";
            this.AlarmState.SaveRecallType = SaveRecallType.None;

            this.Position.FormatString = "";
            this.Position.Key = "Position";
            this.Position.SaveRecallType = SaveRecallType.None;

            this.EarthquakeDepth.FormatString = "";
            this.EarthquakeDepth.Key = "EarthquakeDepth";
            this.EarthquakeDepth.SaveRecallType = SaveRecallType.None;

            this.OccurTime.FormatString = "";
            this.OccurTime.Key = "OccurTime";
            this.OccurTime.SaveRecallType = SaveRecallType.None;

            // The peak-to-peak amplitude, phase and group delay values use two decimals, allow
            // NaN, and have keys ending in "VsFreq".
            this.pkToPkAmptd.FormatString = "{0:F2}";
            this.pkToPkAmptd.Key = "PkToPkAmptdVsFreq";
            this.pkToPkAmptd.SaveRecallType = SaveRecallType.None;
            this.pkToPkAmptd.NanAllowed = true;

            this.pkToPkPhase.FormatString = "{0:F2}";
            this.pkToPkPhase.Key = "PkToPkPhaseVsFreq";
            this.pkToPkPhase.SaveRecallType = SaveRecallType.None;
            this.pkToPkPhase.NanAllowed = true;

            this.pkToPkGroupDelay.FormatString = "{0:F2}";
            this.pkToPkGroupDelay.Key = "PkToPkGroupDelayVsFreq";
            this.pkToPkGroupDelay.SaveRecallType = SaveRecallType.None;
            this.pkToPkGroupDelay.NanAllowed = true;
          #endregion

        }

        /// <summary>
        /// Initializes list parameters. 
        /// </summary>
        private void InitializeListParameters()
        {
            #region Results

            // Indicates whether results is updated.
            this.m_IsResultsUpdated.Key = "IsResultsUpdated";
            // The default is false so that a reset state reports no updated results.
            this.m_IsResultsUpdated.DefaultValue = false;
            // The value is also set to false so the flag starts as "not updated" before any
            // measurement completes.
            this.m_IsResultsUpdated.Value = false;

            // Initialize metrics storage array for the measured results.
            this.m_ResultsVectors = new SAListParameterArray<float>();
            // MeasReadFetch is the single key for the whole slot array. Individual vectors are
            // told apart by their slot index, and some slots also get their own key below.
            this.m_ResultsVectors.Key = "MeasReadFetch";
            // The size must stay at least 37, because slots are addressed up to index 36
            // (RefCFRTraceStore). Indices 0 through 36 give 37 entries, and shrinking the size
            // would leave the later slot bindings below without a slot.
            this.m_ResultsVectors.Size = 37;
            this.m_ResultsVectors.SaveRecallType = SaveRecallType.None;

            // Initialize metrics storage parameter for determining valid or invalid measurement results.
            this.m_InvalidResults = new SAListParameterArray<float>();
            // The key contains spaces and slashes and is used as given. Any lookup must match this
            // exact string.
            this.m_InvalidResults.Key = "MEAS/READ/FETC Invalid Results";
            // This size matches m_ResultsVectors so that every result slot index has an
            // invalid-result entry at the same index. Changing one size without the other breaks
            // that pairing.
            this.m_InvalidResults.Size = 37;
            this.m_InvalidResults.SaveRecallType = SaveRecallType.None;
          
            // This is a one-element list holding NaN. It stands for a result that has not been
            // measured or could not be computed, rather than an empty list.
            SAListValue<float> defaultvalue = new SAListValue<float>(new float[] { float.NaN });
            // The same defaultvalue object is assigned to every one of the 37 slots. Slots 0
            // through 36 must all be covered, so that any slot index read before a measurement
            // yields NaN.
            this.m_InvalidResults[0].Value = defaultvalue;
            this.m_InvalidResults[1].Value = defaultvalue;
            this.m_InvalidResults[2].Value = defaultvalue;
            this.m_InvalidResults[3].Value = defaultvalue;
            this.m_InvalidResults[4].Value = defaultvalue;
            this.m_InvalidResults[5].Value = defaultvalue;
            this.m_InvalidResults[6].Value = defaultvalue;
            this.m_InvalidResults[7].Value = defaultvalue;
            this.m_InvalidResults[8].Value = defaultvalue;
            this.m_InvalidResults[9].Value = defaultvalue;
            this.m_InvalidResults[10].Value = defaultvalue;
            this.m_InvalidResults[11].Value = defaultvalue;
            this.m_InvalidResults[12].Value = defaultvalue;
            this.m_InvalidResults[13].Value = defaultvalue;
            this.m_InvalidResults[14].Value = defaultvalue;
            this.m_InvalidResults[15].Value = defaultvalue;
            this.m_InvalidResults[16].Value = defaultvalue;
            this.m_InvalidResults[17].Value = defaultvalue;
            this.m_InvalidResults[18].Value = defaultvalue;
            this.m_InvalidResults[19].Value = defaultvalue;
            this.m_InvalidResults[20].Value = defaultvalue;
            this.m_InvalidResults[21].Value = defaultvalue;
            this.m_InvalidResults[22].Value = defaultvalue;
            this.m_InvalidResults[23].Value = defaultvalue;
            this.m_InvalidResults[24].Value = defaultvalue;
            this.m_InvalidResults[25].Value = defaultvalue;
            this.m_InvalidResults[26].Value = defaultvalue;
            this.m_InvalidResults[27].Value = defaultvalue;
            this.m_InvalidResults[28].Value = defaultvalue;
            this.m_InvalidResults[29].Value = defaultvalue;
            this.m_InvalidResults[30].Value = defaultvalue;
            this.m_InvalidResults[31].Value = defaultvalue;
            this.m_InvalidResults[32].Value = defaultvalue;
            this.m_InvalidResults[33].Value = defaultvalue;
            this.m_InvalidResults[34].Value = defaultvalue;
            this.m_InvalidResults[35].Value = defaultvalue;
            // This is the last slot, index 36, which is Size minus 1. If Size is raised, the new
            // slots need the same NaN preset.
            this.m_InvalidResults[36].Value = defaultvalue;

            // The raw I/Q data list is standalone and is not bound to a slot, so it gets its own
            // key and SaveRecallType.None.
            this.m_IqRawData.Key = "IqRawData";
            this.m_IqRawData.SaveRecallType = SaveRecallType.None;
            // I/Q measured data is bound to slot 2 of MeasReadFetch. Slots 0 and 1 are not bound
            // to a named field here.
            this.m_IqMeas = m_ResultsVectors[2];
            // This gives slot 2 its own key in addition to its slot index.
            this.m_IqMeas.Key = "IqMeas";
            this.m_IqMeasData.Key = "ResIqMeasData";
            this.m_IqMeasData.SaveRecallType = SaveRecallType.None;

            // Slots 3 through 8 hold the per-carrier and trace results in a fixed order: MER,
            // amplitude, phase and group delay per carrier, then amplitude versus time, then TMCC
            // bits.
            this.m_MERVsCarrier = m_ResultsVectors[3];
            this.m_MERVsCarrier.Key = "MERvsCarrier";
            this.m_AmpvsCarrier = m_ResultsVectors[4];
            this.m_AmpvsCarrier.Key = "AmpvsCarrier";
            this.m_PhasevsCarrier = m_ResultsVectors[5];
            this.m_PhasevsCarrier.Key = "PhasevsCarrier";
            this.m_GDvsCarrier = m_ResultsVectors[6];
            this.m_GDvsCarrier.Key = "GDvsCarrier";
            this.m_AmpvsTime = m_ResultsVectors[7];
            // The key is spelled "ChanelAmpResponse" as it stands. Lookups must use this exact
            // spelling, not the field name.
            this.m_AmpvsTime.Key = "ChanelAmpResponse";
            this.TMCCOriginalBits_remote = m_ResultsVectors[8];
            // The key "ResTMCC" differs from the field name. Lookups must use the key.
            this.TMCCOriginalBits_remote.Key = "ResTMCC";

            // The reference and segment I/Q lists are standalone and are not bound to slots.
            this.m_IqRef.Key = "IqRef";
            this.m_IqRef.SaveRecallType = SaveRecallType.None;
            this.m_IqAllRef.Key = "IqAllRef";
            this.m_IqAllRef.SaveRecallType = SaveRecallType.None;
            this.m_IqRefData.Key = "ResIqRefData";
            this.m_IqRefData.SaveRecallType = SaveRecallType.None;
            this.m_IqSegment.Key = "IqSegment";
            this.m_IqSegment.SaveRecallType = SaveRecallType.None;
            // The segment reference lengths are stored as floats in a list, like every other
            // vector in this class.
            this.m_SegRefLen.Key = "SegRefLen";
            this.m_SegRefLen.SaveRecallType = SaveRecallType.None;
            // Slots 9 through 14 hold the per-segment results in this order: MER, peak MER,
            // magnitude error, peak magnitude error, phase error and peak phase error.
            this.MERvsSegment = m_ResultsVectors[9];
            this.MERvsSegment.Key = "MERvsSegment";

           
            this.PkMERvsSegment = m_ResultsVectors[10];
            this.PkMERvsSegment.Key = "PkMERvsSegment";

            this.MagEvsSegment = m_ResultsVectors[11];
            this.MagEvsSegment.Key = "MagEvsSegment";

            this.PkMagEvsSegment = m_ResultsVectors[12];
            this.PkMagEvsSegment.Key = "PkMagEvsSegment";

            this.PEvsSegment = m_ResultsVectors[13];
            this.PEvsSegment.Key = "PEvsSegment";

            this.PkPEvsSegment = m_ResultsVectors[14];
            this.PkPEvsSegment.Key = "PkPEvsSegment";

            // EVM per segment is not bound to a slot in MeasReadFetch. It is a standalone list, so
            // it has to be marked SaveRecallType.None itself.
            this.EVMvsSegment.Key = "EVMvsSegment";
            this.EVMvsSegment.SaveRecallType = SaveRecallType.None;


            // Slots 15 through 20 hold the per-layer results in the same order as the segment
            // slots, offset by six.
            this.MERvsLayer = m_ResultsVectors[15];
            this.MERvsLayer.Key = "MERvsLayer";

            this.PkMERvsLayer = m_ResultsVectors[16];
            this.PkMERvsLayer.Key = "PkMERvsLayer";

            this.MagEvsLayer = m_ResultsVectors[17];
            this.MagEvsLayer.Key = "MagEvsLayer";

            this.PkMagEvsLayer = m_ResultsVectors[18];
            this.PkMagEvsLayer.Key = "PkMagEvsLayer";

            this.PEvsLayer = m_ResultsVectors[19];
            this.PEvsLayer.Key = "PEvsLayer";

            this.PkPEvsLayer = m_ResultsVectors[20];
            this.PkPEvsLayer.Key = "PkPEvsLayer";

            // EVM per layer is, like EVM per segment, a standalone list that is not bound to a
            // slot.
            this.EVMvsLayer.Key = "EVMvsLayer";
            this.EVMvsLayer.SaveRecallType = SaveRecallType.None;


            // None of the super-segment lists are bound to MeasReadFetch slots. Each one carries
            // its own key and its own SaveRecallType.None.
            this.MERvsSuperSegment.Key = "MERvsSuperSegment";
            this.MERvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.PkMERvsSuperSegment.Key = "PkMERvsSuperSegment";
            this.PkMERvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.EVMvsSuperSegment.Key = "EVMvsSuperSegment";
            this.EVMvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.MagEvsSuperSegment.Key = "MagEvsSuperSegment";
            this.MagEvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.PkMagEvsSuperSegment.Key = "PkMagEvsSuperSegment";
            this.PkMagEvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.PEvsSuperSegment.Key = "PEvsSuperSegment";
            this.PEvsSuperSegment.SaveRecallType = SaveRecallType.None;

            this.PkPEvsSuperSegment.Key = "PkPEvsSuperSegment";
            this.PkPEvsSuperSegment.SaveRecallType = SaveRecallType.None;



            // EVM per carrier is bound to slot 21. The next bound slot is 33, and slots 22 through
            // 32 are not bound to a named field here.
            this.EVMvsCarrier = m_ResultsVectors[21];
            this.EVMvsCarrier.Key = "EVMvsCarrier";


            // Slots 33 and 34 hold the AC bits, first combined and then per carrier.
            this.ACBitsCombined = m_ResultsVectors[33];
            this.ACBitsCombined.Key = "ACBitsCombined";

            
            this.ACBitsCarrier = m_ResultsVectors[34];
            this.ACBitsCarrier.Key = "ACBitsCarrier";

            // Slots 35 and 36 hold the current and reference CFR trace stores. Slot 36 is the
            // highest index in use, and it sets the minimum array size of 37.
            this.m_CurrentTraceStore = m_ResultsVectors[35];
            this.m_CurrentTraceStore.Key = "CurrentCFRTraceStore";

            this.m_RefTraceStore = m_ResultsVectors[36];
            this.m_RefTraceStore.Key = "RefCFRTraceStore";


            #endregion
        }
    }
}
