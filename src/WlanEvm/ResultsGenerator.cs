/*
 * Holds the state of a partial results class and exposes its indexed result sets as double arrays.
 * The fields are mostly handles to typed parameter objects (int, double, enum, boolean, frequency,
 * time, relative amplitude and list parameters), plus a few plain doubles, flags and arrays. The
 * public ScpiIndexNResults getters build their arrays on every read, either by calling a matching
 * GetScpiIndexNResult helper or by wrapping a stored value. ScpiIndex1Results also reads a flag
 * from m_data at read time, so its result follows the current setting rather than a cached one.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.MAC;

using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Being const, these values are copied into any code that reads them when that code is
        /// compiled. A change only reaches derived types after they are rebuilt.
        /// </summary>
        protected const int SEM_OFFSET_NUMBER = 6;
        protected const int SEM_OFFSET_NUMBER_TWO80M = 18;


        /// <summary>
        /// The averaging settings are kept as parameter handles rather than plain int and bool
        /// copies. Code reads their current values through the handle when it needs them, as
        /// ScpiIndex1Results does with its flag via Value.
        /// </summary>
        protected IIntParameter      m_averageNumber;
        protected IIntParameter      m_averageCounter;
        protected IBooleanParameter  m_averageState;
        protected IExpRepeatParameter m_averageMode;
        private IBooleanParameter    m_smoothState;
        private IIntParameter        m_smoothWindowLength;
        private IDoubleParameter     m_detectedPeakPower;

        /// <summary>
        /// Keep the names exactly as spelled, m_sucCarrierType here and m_actural… further down,
        /// because other parts of the class refer to these fields by these names.
        /// </summary>
        private IIntParameter m_subCarrierNum;
        private IEnumParameter m_sucCarrierType;

        protected IEnumParameter     m_radioStd;

        protected IBooleanParameter m_degreeRotationState;
        private IDoubleParameter    m_degreeRotation;

        private IIntParameter m_totalSubCarrierNum;
        protected IFrequencyParameter    m_subCarrierSpacing;
		protected IFrequencyParameter    m_heSubCarrierSpacing;

        private ITimeParameter m_actualSampleInterval;
        private IFrequencyParameter m_actualIfbw;
        private IIntParameter m_actualNumOfSamples;
        private ITimeParameter m_actualAcqTime;


		/// <summary>
		/// These fields hold the values actually in effect for a run, as opposed to the requested
		/// settings. They are protected, so derived types can read them, and renaming or narrowing
		/// one changes the class's contract.
		/// </summary>
		protected IIntParameter m_acturalResultLen;
        protected IIntParameter m_acturalCarriewNum;
        protected IEnumParameter m_ofdmActuralModeFormat;
        private IEnumParameter m_dsssActuralModeFormat;
        protected IDoubleParameter m_acturalDataRate;
        protected IDoubleParameter m_acturalGuardInterval;

        private IEnumParameter m_subCarrierStd11N;

        private IIntParameter m_measOffset;

        /// <summary>
        /// Each field holds one status enum for one signal field: HT-SIG, VHT-SIG-A and -B,
        /// HE-SIG-A and -B, and L-SIG. The 11ah ones are declared separately below.
        /// </summary>
        protected IEnumParameter m_ofdm11nHtsigStat;
        protected IEnumParameter m_ofdm11acVhtSigAStat;
        protected IEnumParameter m_ofdm11axHESigAStat;
        protected IEnumParameter m_ofdm11axHESigBStat;
        private IEnumParameter m_ofdm11acVhtSigBStat;
        protected IEnumParameter m_ofdm11nLsigStat;
        protected IEnumParameter m_ofdm11NStd;

        protected IIntParameter m_ofdm11NStreamsOut;
        protected SAListParameter<double> m_axActualDataRate;

        protected IEnumParameter m_GuardIntervalSel;
        protected IEnumParameter m_HeLTFSize;
        protected IEnumParameter m_Modformat;

        private IEnumParameter m_subCarrierStd11ah;

        private IEnumParameter m_ofdm11ahSigStat;
        private IEnumParameter m_ofdm11ahSigAStat;
        private IEnumParameter m_ofdm11ahSigBStat;
        private IEnumParameter m_ofdm11ahStd;
        private IBooleanParameter m_ofdm11ahSU;
        private IBooleanParameter m_ofdm11ahFixPilot;


        /// <summary>
        /// Starts as true, so ClimitsFail reports a failure until some code in the class assigns
        /// false. Only the ClimitsFail getter reads it in this file.
        /// </summary>
        protected bool m_climitsFail = true;

        /// <summary>
        /// These processing flags start false explicitly. A plain bool field would also default to
        /// false, so the initializers document the starting state and do not change behaviour.
        /// </summary>
        private bool m_segmentUpdate = false;
        private bool m_segmentOnly = false;
        private bool m_reProcess = false;

        protected IFrequencyParameter m_centerFrequency;
        protected IFrequencyParameter m_segment1Frequency;
        protected IFrequencyParameter m_segment2Frequency;
        private IEnumParameter m_segmentNumber;

        private IEnumParameter m_acMimoUsgType;
        private IIntParameter m_acChans;

        //FFT SEM
        protected IBooleanParameter m_fftSemWideSpanNonT80;
        /// <summary>
        /// Most results come in Max/Avg pairs of the same parameter type. When adding a result, add
        /// both halves so the pairing stays consistent. m_maxPeakEvmIndex is an int parameter
        /// holding a position, not a level.
        /// </summary>
        private IDoubleParameter m_rmsEvmMax; 
        protected IDoubleParameter m_rmsEvmAvg;
        private IDoubleParameter m_peakEvmMax; 
        private IDoubleParameter m_peakEvmAvg;  
        private IIntParameter m_maxPeakEvmIndex;
        private IDoubleParameter m_pilotEvmMax;  
        private IDoubleParameter m_pilotEvmAvg;  
        private IDoubleParameter m_dataEvmMax;  
        private IDoubleParameter m_dataEvmAvg;  
        /// <summary>
        /// Frequency error is stored twice, as a frequency parameter in Hz and as a double in ppm.
        /// Each pair has its own Max and Avg, so the two units are separate fields, not one value
        /// converted on read.
        /// </summary>
        private IFrequencyParameter m_freqErrorMaxHz;  
        private IFrequencyParameter m_freqErrorAvgHz;  
        private IDoubleParameter m_freqErrorMaxPpm;  
        private IDoubleParameter m_freqErrorAvgPpm;  
        private IDoubleParameter m_clockErrorMax;  
        private IDoubleParameter m_clockErrorAvg;  
        private IDoubleParameter m_iqOffsetMax;  
        private IDoubleParameter m_iqOffsetAvg;  
        private IDoubleParameter m_gainImbalanceMax;  
        private IDoubleParameter m_gainImbalanceAvg; 
        private IDoubleParameter m_quadrErrorMax;  
        private IDoubleParameter m_quadrErrorAvg;  
        private IDoubleParameter m_avgBurstPowerAvg;
        private IDoubleParameter m_avgBurstPowerMax;
        private IDoubleParameter m_peakBurstPowerAvg;
        private IDoubleParameter m_peakBurstPowerMax;
        private IDoubleParameter m_peakToAvgRatioAvg;
        private IDoubleParameter m_peakToAvgRatioMax;
        private IDoubleParameter m_timeOffset;
        private IDoubleParameter m_CPEAvg;
        private IDoubleParameter m_CPEMax;
        private IDoubleParameter m_CPEAvg_Deg;
        private IDoubleParameter m_CPEMax_Deg;
        private IDoubleParameter m_PEDuration;
        protected IEnumParameter m_Ofdm11acStdMode;
        
        /// <summary>
        /// The two index fields are int parameters, and the four level fields are doubles arranged
        /// as Max/Avg of both the maximum and the average figure.
        /// </summary>
        private IIntParameter	m_MaxInBandEmissionRuIdx;
		private IIntParameter	m_MaxInBandEmissionSymbolIdx;
		private IDoubleParameter	m_MaxInBandEmissionMax;
		private IDoubleParameter	m_MaxInBandEmissionAvg;
		private IDoubleParameter	m_AvgInBandEmissionMax;
		private IDoubleParameter	m_AvgInBandEmissionAvg;


        protected IIntParameter		m_activeRuIndex;
        protected IIntParameter		m_RuCountFromSIGBCommonPart;
        /// <summary>
        /// The ByPercent fields repeat the EVM Max/Avg set as separate handles. Updating one set
        /// leaves the other unchanged.
        /// </summary>
        private IDoubleParameter m_rmsEvmMaxByPercent;  
        protected IDoubleParameter m_rmsEvmAvgByPercent;  
        private IDoubleParameter m_peakEvmMaxByPercent;  
        private IDoubleParameter m_peakEvmAvgByPercent;  
        private IDoubleParameter m_pilotEvmMaxByPercent;  
        private IDoubleParameter m_pilotEvmAvgByPercent;  
        private IDoubleParameter m_dataEvmMaxByPercent;  
        private IDoubleParameter m_dataEvmAvgByPercent;  
        /// <summary>
        /// The timing skew values use ITimeParameter, not IDoubleParameter, so they carry a time
        /// type like m_actualAcqTime. Carrier suppression is the one pair that uses Min instead of
        /// Max.
        /// </summary>
        private ITimeParameter m_iqTimingSkewMax;
        private ITimeParameter m_iqTimingSkewAvg;
        private IDoubleParameter m_chipPeakEvmMax;  
        private IDoubleParameter m_chipPeakEvmAvg;  
        private IDoubleParameter m_rmsMagErrorMax;  
        private IDoubleParameter m_rmsMagErrorAvg;  
        private IDoubleParameter m_peakMagErrorMax;  
        private IDoubleParameter m_peakMagErrorAvg;  
        private IIntParameter m_maxPeakMagErrorIndex;
        private IDoubleParameter m_rmsPhaseErrorMax;  
        private IDoubleParameter m_rmsPhaseErrorAvg;  
        private IDoubleParameter m_peakPhaseErrorMax;  
        private IDoubleParameter m_peakPhaseErrorAvg;  
        private IIntParameter m_maxPeakPhaseErrorIndex;
        private IDoubleParameter m_carrSupprMin;  
        private IDoubleParameter m_carrSupprAvg; 
        private IDoubleParameter m_txBFGain;

        private IIntParameter m_numPsduBytes;
        private IIntParameter m_numSymbols;
        /// <summary>
        /// These are plain doubles, not parameter handles, so they start at 0.0 and hold only what
        /// this class stores in them.
        /// </summary>
        private double semWorstDeltaLimit;
        private double semWorstDeltaFreq;
        private double semFailed;

        /// <summary>
        /// These arrays are null until assigned. Code that indexes them before assignment throws
        /// NullReferenceException.
        /// </summary>
        protected bool[] rsmEvmFailStatus;

        protected double[] _axUserPowerMax;
        protected double[] _axUserPowerMin;

        protected IIntParameter m_mcsIndex;

        private IEnumParameter m_cbw; //ht
        private IIntParameter  m_htDataLen; //ht
        private IEnumParameter m_smooth; // ht
        private IEnumParameter m_notSounding; // ht
        private IIntParameter  m_htSigReserved; //ht
        private IEnumParameter m_aggregation; // ht
        protected IIntParameter  m_stbc; // ht
        private IEnumParameter m_fecCoding; // ht
        private IEnumParameter m_shortGi; // ht
        private IIntParameter  m_extStreamsNumber; //ht
        private IIntParameter  m_crcResult; //ht
        private IIntParameter  m_htSigTail; //ht
        private IDoubleParameter m_lDataRate; // Legacy 
        private IIntParameter  m_lReserved; // Legacy 
        private IIntParameter  m_lDataLen; // Legacy 
        private IIntParameter  m_lParity; // Legacy 
        private IIntParameter  m_lSigTail; // Legacy 

        /// <summary>
        /// A plain double that starts at 0.0. ScpiIndex18Results reads it as is, so a read before
        /// any assignment returns { 0.0 }.
        /// </summary>
        private double m_obwResult;

        /// <summary>
        /// Each test enum is declared next to a boolean fail status with the matching prefix, for
        /// RMS EVM, frequency error, clock error, IQ offset, chip EVM and RF carrier suppression.
        /// </summary>
        protected IEnumParameter m_rmsEvmTest;
        protected IBooleanParameter m_rmsEvmFailStatus;

        protected IEnumParameter m_freqErrorTest;
        protected IBooleanParameter m_freqErrorFailStatus;

        protected IEnumParameter m_clockErrorTest;
        protected IBooleanParameter m_clockErrorFailStatus;

        protected IEnumParameter m_iqOffsetTest;
        protected IBooleanParameter m_iqOffsetFailStatus;

        private IEnumParameter m_chipsEvmTest;
        private IBooleanParameter m_chipsEvmFailStatus;

        private IEnumParameter m_rfCarrSuppTest;
        private IBooleanParameter m_rfCarrSuppFailStatus;

        /// <summary>
        /// m_limitOfdmRmsEvm is an IDoubleParameter, while the per-rate and per-modulation limits
        /// below are IRelativeAmplitudeParameter. The two kinds are not interchangeable when
        /// reading or assigning.
        /// </summary>
        protected IDoubleParameter m_limitOfdmRmsEvm;
        private IRelativeAmplitudeParameter m_limit6MRmsEvm;
        private IRelativeAmplitudeParameter m_limit9MRmsEvm;
        private IRelativeAmplitudeParameter m_limit12MRmsEvm;
        private IRelativeAmplitudeParameter m_limit18MRmsEvm;
        private IRelativeAmplitudeParameter m_limit24MRmsEvm;
        private IRelativeAmplitudeParameter m_limit36MRmsEvm;
        private IRelativeAmplitudeParameter m_limit48MRmsEvm;
        private IRelativeAmplitudeParameter m_limit54MRmsEvm;

        protected IDoubleParameter m_limitFreqError;
        protected IDoubleParameter m_limitClockError;
        protected IRelativeAmplitudeParameter m_limitIqOffset;

        private IRelativeAmplitudeParameter m_limitBpskR1B2Rep2RmsEvm;
        private IRelativeAmplitudeParameter m_limitBpskR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_limitBpskR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_limitQpskR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_limitQpskR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_limit16QamR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_limit16QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_limit64QamR2B3RmsEvm;
        private IRelativeAmplitudeParameter m_limit64QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_limit64QamR5B6RmsEvm;
        private IRelativeAmplitudeParameter m_limit256QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_limit256QamR5B6RmsEvm;

        private IRelativeAmplitudeParameter m_limitRfCarrSuppress;

        private IDoubleParameter m_limitRmsEvm;
        private IDoubleParameter m_limit1000ChipsEvm;

		/// <summary>
		/// These limits are array parameters, one handle holding several values. The DCM variants
		/// mirror the non-DCM ones field for field.
		/// </summary>
		private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7RmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedRmsEvmArray;
        protected IRelativeAmplitudeParameterArray m_LimitAxCommonRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7DcmRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedDcmRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxCommonDcmRmsEvmArray;

		private IAmplitudeParameter m_MaxPowerOfMcs7;
        private IIntParameter m_AxTriggerBasedMcs;
        private IBooleanParameter m_AxTriggerBasedDcm;

        /// <summary>
        /// A bool list and a float list kept side by side. Nothing in this file ties their lengths
        /// together.
        /// </summary>
        private SAListParameter<bool>	m_UnusedToneErrorFailIndicatorV;
		private SAListParameter<float>	m_UnusedToneErrorMarginV;


        protected IBooleanParameter m_carrIQ;

        /// <summary>
        /// m_iqRawDataV is protected, while the other traces in this group are private. Only the
        /// protected ones can be reached from derived types.
        /// </summary>
        protected SAListParameter<float> m_iqRawDataV;
        private SAListParameter<float>    m_iqPolarV;
        private SAListParameter<float>    m_magErrorV;
        private SAListParameter<float>    m_phaseErrorV;
        private SAListParameter<float>    m_evmChipV;
        private SAListParameter<float>    m_evmSymbolV;
        private SAListParameter<float>    m_smoothedEvmSymbolV;
        private SAListParameter<float>    m_evmCarrierV;
        private SAListParameter<float>    m_demodBitsV;

        protected SAListParameter<float> m_ofdm11nHtSigBitV;
        protected SAListParameter<float> m_ofdm11acVhtSigBitV;
        protected SAListParameter<float> m_ofdm11nLSigBitV;
        protected SAListParameter<float> m_ofdm11NBurstInfoV;
        protected SAListParameter<float> m_ofdm11acUserInfoV;

        private SAListParameter<float> m_ofdmPreFreqErrV;
        private SAListParameter<float> m_ofdmIqGainImbV;
        private SAListParameter<float> m_ofdmIqQuarErrorV;
        private SAListParameter<float> m_ofdmIqTimeSkewV;
        protected SAListParameter<float> m_sigBitsVector;
        protected SAListParameter<float> m_macHeaderVector;
        protected IStringParameter m_macHeaderVectorString;
        protected SAListParameter<float> m_ofdm11axPowerVsSubCarrier;
        protected SAListParameter<float> m_ofdm11axUnusedToneErrorVsRu;
        protected SAListParameter<float> m_unusedToneErrorLimitMask;
        protected SAListParameter<float> m_unusedToneErrorDistanceV;
        protected IIntParameter			 m_unusedToneError_R;
        protected IDoubleParameter m_UsedToneErrorRms;
        protected SAListParameter<float> m_ofdm11ahSigBitV;
        protected SAListParameter<float> m_ofdm11ahSigAplusBBitV;
        protected SAListParameter<float> m_ofdm11ahTravelPilotLocV;
        protected SAListParameter<float> m_ofdm11axSigABitV;
        protected SAListParameter<float> m_ofdm11axSigBCommonBitV1;
        protected SAListParameter<float> m_ofdm11axSigBCommonBitV2;
        protected SAListParameter<float> m_ofdm11axSigBBitV1;
        protected SAListParameter<float> m_ofdm11axSigBBitV2;


        private SAListParameter<float> m_dsssPreambleBitsV;        
        private SAListParameter<float> m_dsssHeaderBitsV;
        private SAListParameter<float> m_dsssDataBitsV;

        protected SAListParameter<float> m_iPolarV; 
        protected SAListParameter<float> m_qPolarV;
        protected SAListParameter<float> m_iFullPolarV; 
        protected SAListParameter<float> m_qFullPolarV;
        protected SAListParameter<float> m_statePositionV;

        private SAListParameter<float> m_fftSemSpectrum;     //N control
        private SAListParameter<float> m_fftSemSpectrumNormalized;
        private SAListParameter<float> m_fftSemRelLimit;     //R control
        private SAListParameter<float> m_fftSemFailedPoints; //G control
        /// <summary>
        /// m_fftSemInfo is a double list, while the SEM traces around it are float lists.
        /// </summary>
        private SAListParameter<double> m_fftSemInfo;
        private SAListParameter<float> m_flatnessTrace;
        private SAListParameter<float> m_flatnessUpperLimitTrace;
        private SAListParameter<float> m_flatnessLowerLimitTrace;
        private SAListParameter<float> m_bfCalAngleV;   //A control  Phase difference between chain0 and chainX
        private SAListParameter<float> m_bfCalMagV;   //M control   Magnitude difference between chain0 and chainX


        //Flatness
        private int m_burstNumber;
        /// <summary>
        /// The flatness results come in two mirrored sets, A and B. Each set has the largest value
        /// against the upper limit and the smallest against the lower limit, their deltas, and the
        /// int positions where they occur.
        /// </summary>
        private double m_maxValueInUpperA;
        private double m_minValueInLowerA;
        private double m_maxDeltaToUpperA;
        private double m_minDeltaToLowerA;
        private int m_maxIndexInUpperA;
        private int m_minIndexInLowerA;
        private double m_maxValueInUpperB;
        private double m_minValueInLowerB;
        private double m_maxDeltaToUpperB;
        private double m_minDeltaToLowerB;
        private int m_maxIndexInUpperB;
        private int m_minIndexInLowerB;
        /// <summary>
        /// The worst margin is a single value with its position, kept apart from the A and B sets.
        /// </summary>
        private double m_worstMargin;
        private int m_worstMarginIndex;

        private bool m_flatnessPassFail;
        protected double m_bandwidthFromSigA;
        private IDoubleParameter m_BurstLength;

        /// <summary>
        /// These are public arrays that start null, so any caller can replace or read them
        /// directly. Readers must check for null, and nothing here requires the three arrays to
        /// match in length.
        /// </summary>
        public double[] Two80StartFreqMHz = null;
        public double[] Two80StopFreqMHz = null;
        public double[] Two80Slant = null;

        /// <summary>
        /// Each read calls the helper again and returns a new array. A caller that needs the values
        /// several times should keep the returned array instead of re-reading the property.
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get
            {
                // The flag is looked up on every get with SafeGet on
                // NameStrings.ExpandingScpiResults. A change to that setting therefore affects the
                // next read without any refresh step.
                bool isExpandingResult = m_data.SafeGet<IBooleanParameter>(NameStrings.ExpandingScpiResults).Value;
                return GetScpiIndex1Result(isExpandingResult);
            }
        }

        /// <summary>
        /// This getter, like those for indexes 16, 34 and 35, only forwards to its helper.
        /// Behaviour lives in the helper, and the property adds no caching or checks.
        /// </summary>
        public double[] ScpiIndex9Results
        {
            get
            {
                return GetScpiIndex9Result();
            }
        }

        public double[] ScpiIndex16Results
        {
            get
            {
                return GetScpiIndex16Result();
            }
        }

        public double[] ScpiIndex18Results
        {
            get
            {
                // A new one-element array is built on every read. A caller can change the returned
                // array without affecting m_obwResult.
                return new double[] { m_obwResult };
            }
        }

        //Wlan FFT SEM Indexs for 80M
        public double[] ScpiIndex34Results
        {
            get
            {
                return GetScpiIndex34Result();
            }
        }

        //Wlan FFT SEM Index for non-80M
        public double[] ScpiIndex35Results
        {
            get
            {
                return GetScpiIndex35Result();
            }
        }

        /// <summary>
        /// A read-only view of m_climitsFail. With no setter, only code inside the class can change
        /// what it reports.
        /// </summary>
        public bool ClimitsFail
        {
            get { return this.m_climitsFail; }
        }

        /// <summary>
        /// Returns m_validData as it stands at read time. Callers should check it before trusting
        /// the ScpiIndex arrays.
        /// </summary>
        public bool ValidData
        {
            get { return m_validData; }
        }
    }
}
