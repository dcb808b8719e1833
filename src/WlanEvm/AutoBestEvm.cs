/*
 * Works out attenuator, preamp and IF-gain settings for an IQ capture by taking trial acquisitions
 * and measuring the result. Operate first reads peak and mean power from a capture taken with the
 * preamp off and IF gain 0 (DetectPeakAvg), retrying once at high attenuation if the ADC
 * overloads. It then derives the settings from those powers against the mixer and clip levels
 * chosen by GetInputMixerLevel. Where the result allows, it refines the IF gain by repeated
 * captures that raise the gain until the hardware reports ADC overload. Every capture writes
 * settings into the shared engine's Variables and calls Execute. Each capture overwrites engine
 * state and the m_isIfOverload flag, and later steps read both. An overloaded or failed first
 * capture skips the search and returns fallback attenuation instead.
 */
using System;
using Environment = System.Environment;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

using BriroDor.Graph.DrawEngine;
using BriroDor.Utils;
using BriroDor.Licensing;

using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.TMFrameworkInternal;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;
using BriroDor.Types;
using BriroDor.Dsp;

using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;

using Keysight.SA.Data;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.WlanEvm
{
    #region class AutoBestEvm
    /// <summary>
    /// Per-measurement settings are set through the properties before Operate runs. The static
    /// fields hold attenuator limits, read once from the platform database and shared by every
    /// instance.
    /// </summary>
    public class AutoBestEvm
    {
        #region local types

        /// <summary>
        /// Peak and average power together with the attenuation used to measure them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PeakAvgAndAttenResult
        {
            /// <summary>
            /// DetectPeakAvg fills this with the first-capture powers in dBm, the mechanical and
            /// electrical attenuation the engine holds afterwards, and a status. The status is
            /// NO_ERROR_AND_WARNING, ERROR_INDEX_HW_ADC_OVERLOAD or ERROR_DATA_CAPTURE_FAILED.
            /// Being a struct, it is copied when assigned or passed as an argument.
            /// </summary>
            private double m_peakPower;
            private double m_avgPower;
            private double m_mAttenValue;
            private double m_eAttenValue;
            private int m_resultStatus;

            public double PeakPower
            {
                get { return m_peakPower; }
                set { m_peakPower = value; }
            }

            public double AvgPower
            {
                get { return m_avgPower; }
                set { m_avgPower = value; }
            }

            public double MAttenValue
            {
                get { return m_mAttenValue; }
                set { m_mAttenValue = value; }
            }

            public double EAttenValue
            {
                get { return m_eAttenValue; }
                set { m_eAttenValue = value; }
            }

            public int ResultStatus
            {
                get { return m_resultStatus; }
                set { m_resultStatus = value; }
            }

            public PeakAvgAndAttenResult(double peakPower, double avgPower, double mAttenValue, double eAttenValue, int resultStatus)
            {
                m_peakPower = peakPower;
                m_avgPower = avgPower;
                m_mAttenValue = mAttenValue;
                m_eAttenValue = eAttenValue;
                m_resultStatus = resultStatus;
            }
        }

        /// <summary>
        /// The best EVM data
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BestEvmResults
        {
            /// <summary>
            /// In every construction in this class, PeakPower and AvgPower already have
            /// AmplitudeAdjustment subtracted, and IFGainValue is a whole-dB value produced by an
            /// int cast that truncates toward zero.
            /// </summary>
            private double m_mAttenValue;
            private double m_eAttenValue;
            private int m_ifGainValue;
            private bool m_preampState;
            private double m_peakPower;
            private double m_avgPower;
            private double m_maxPowerValue;
            private int m_resultStatus;
            private PreampBand m_preampBand;

            public double MAttenValue
            {
                get { return m_mAttenValue; }
                set { m_mAttenValue = value; }
            }

            public double EAttenValue
            {
                get { return m_eAttenValue; }
                set { m_eAttenValue = value; }
            }

            public int IFGainValue
            {
                get { return m_ifGainValue; }
                set { m_ifGainValue = value; }
            }

            public bool PreampState
            {
                get { return m_preampState; }
                set { m_preampState = value; }
            }

            public PreampBand PreampBand
            {
                get { return m_preampBand; }
                set { m_preampBand = value; }
            }

            public double MaxPowerValue
            {
                get { return m_maxPowerValue; }
                set { m_maxPowerValue = value; }
            }

            public double PeakPower
            {
                get { return m_peakPower; }
                set { m_peakPower = value; }
            }

            public double AvgPower
            {
                get { return m_avgPower; }
                set { m_avgPower = value; }
            }

            public int ResultStatus
            {
                get { return m_resultStatus; }
                set { m_resultStatus = value; }
            }

            /// <summary>
            /// The parameter order is avg before peak, the reverse of PeakAvgAndAttenResult's
            /// constructor; every call in this class passes them in this order.
            /// </summary>
            public BestEvmResults(double mAttenValue, double eAttenValue, int ifGainVale, bool preampState, PreampBand preampBand, double avgPower, double peakPower, double maxPowerValue, int resultStatus)
            {
                m_mAttenValue = mAttenValue;
                m_eAttenValue = eAttenValue;
                m_ifGainValue = ifGainVale;
                m_preampState = preampState;
                m_preampBand = preampBand;
                m_avgPower = avgPower;
                m_peakPower = peakPower;
                m_maxPowerValue = maxPowerValue;
                m_resultStatus = resultStatus;
            }
        }

        #endregion
        
        #region private member
        
        /// <summary>
        /// Supplies the platform database, the IF gain, step and frequency parameters bound in
        /// BindData, and the ActiveDB read by GetFixedAtten.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// This engine is shared by every capture: a setup writes its Variables, Execute runs the
        /// capture, and the results (DataFloat, ActualAcquisitionPoints, ErrorsAndWarnings,
        /// attenuations) are read back from the same Variables. Any setting a step does not rewrite
        /// keeps the value from the previous capture.
        /// </summary>
        private IMacSyncEngine m_acqEngine;
        private AcquisitionDataType m_acquisitionDataType;
        private PowerSearchModeType m_powerSearchMode;
        private PeakToMeanType m_peakToMeanMode;
        private double m_centFreq;
        private double m_ifbw;
        private IFAutomationType m_ifTypeAuto;
        private double m_iqAcqTime;
        private double m_sweepTime = 0.01;
        private double m_span;
        private double m_rbw;
        private double m_vbw = 1E+06;
        private double m_internalPreampFullRangeGain;
        private double m_internalPreampLowBandGain;
        private DetectorMode m_detectorMode;
        private double m_infoBw;
        /// <summary>
        /// The initial -10 is replaced at the start of every Operate call by GetInputMixerLevel
        /// with MIXERLEVEL or MIXERLEVEL_ABOVE255MHZ. CalcAutoLevelPeakMode compares the peak
        /// power, plus preamp gain when the preamp is on, against it.
        /// </summary>
        private double m_mixerInputLevel = -10;
        /// <summary>
        /// Only LowNoise versus any other value matters here: it picks the 25 MHz or 40 MHz
        /// info-bandwidth threshold in GetInputMixerLevel. InitializeData sets it to LowNoise
        /// during construction.
        /// </summary>
        private IFPathSelectionScheme m_IFPathSelectionScheme = IFPathSelectionScheme.LowNoise;

        // Platform database
        private Hashtable m_platformDatabase;

        /// <summary>
        /// Holds the attenuation read back from the engine after the peak-power capture, including
        /// any overload retry; DetectPeakAvg copies it into its result.
        /// </summary>
        double m_mAttenCurrValue;
        double m_eAttenCurrValue;


        /// <summary>
        /// Gives the mechanical attenuation for the first capture in the ElectricalAttenOnly and
        /// MechanicalAttenOnly modes. AdjustElecAttenOnly also uses its integer part as the fixed
        /// mechanical share.
        /// </summary>
        double m_mAttenInitValue;
        /// <summary>
        /// Set through AttenCombination, which forces MechanicalAttenOnly on single-attenuator
        /// platforms. CalcAutoLevelPeakMode also writes MechanicalAttenOnly here directly when it
        /// chooses the preamp, and that value stays on the instance for later calls.
        /// </summary>
        AttenCombinationType m_attenCombination;

        /// <summary>
        /// In every branch, GetInputMixerLevel gives both clip levels the same constant. So once
        /// Operate has started, AdcClipLevel returns that value whatever the dither state, and the
        /// dither headroom in ChanAttenToMaxPower is 0.
        /// </summary>
        double m_ADC_Clipping_DitherOff_dBm = -10;
        double m_ADC_Clipping_DitherOn_dBm = -10;
        int m_VideoDecimation = 1;

        double m_extAttenValue;
        double m_amplitudeAdjustment = 0;

        BriroDor.Types.TriggerSource m_triggerSource = BriroDor.Types.TriggerSource.Immediate;

        /// <summary>
        /// Preamp turn-on thresholds in dBm of measured peak power. GetInputMixerLevel overwrites
        /// them on each Operate call; the initializers here are not the values used.
        /// </summary>
        double m_preampOnPowerForFullRange = -24.0;
        double m_preampOnPowerForLowBand = -12.0;
        IRelativeAmplitudeParameter m_mAttenStep;
        /// <summary>
        /// Holds the IF gain computed by CalcAutoLevelPeakMode, forced to 0 in the mmWave
        /// wide-bandwidth case; Operate runs FindBestEVM when it is positive. The -100 is replaced
        /// before Operate reads it.
        /// </summary>
        double m_IfGainToSwtich_Preamp = -100.0;
        /// <summary>
        /// Starting gain for FindBestEVM. Both main branches of GetInputMixerLevel assign it, and
        /// that method runs first in Operate, so -100 is never the value used.
        /// </summary>
        double m_InitialIfGainForBestEvm = -100.0;
        IRelativeAmplitudeParameter m_IFGainValue;
        IFrequencyParameter m_CenterFrequency;
        /// <summary>
        /// Additional RF loss from ActiveDB. CalcAutoLevelPeakMode subtracts it from the requested
        /// mechanical attenuation, and both calculation paths add it back when computing max power.
        /// </summary>
        double m_fixedAtten;
        /// <summary>
        /// True for wide-bandwidth cases judged by the Center Frequency parameter's MaxValue above
        /// 30 GHz. It zeroes m_IfGainToSwtich_Preamp, so only the preamp state can then trigger
        /// FindBestEVM.
        /// </summary>
        bool m_IsmmWaveAndWBDIF = false;	

        bool m_isPartialCalc;
        double m_calcTimeOffset;
        double m_calcTimeInterval;
        /// <summary>
        /// CaptureIqRawDataForPeakPower and CaptureIqRawData set this from the ErrorsAndWarnings
        /// keys after each successful Execute; a failed Execute leaves the previous value.
        /// CheckOverload does not touch it.
        /// </summary>
        bool m_isIfOverload;
        /// <summary>
        /// Static because the static constructor reads it; it drives the AttenCombination setter
        /// for all instances.
        /// </summary>
        static bool m_singleAtten;
        #endregion

        #region dithering
        bool m_isDitherOn = false;
        double m_peakToMeanRatio = 0.0;

        // Runtime state variables
        double MAXIFGIAN;
        double MINIFGIAN;
        double Extended_MAXIFGIAN;
        double Extended_MINIFGIAN;
        #endregion

        #region public members
        /// <summary>
        /// Set in the static constructor; stays 0 when no ISystemDataService is available, as do
        /// the total limits.
        /// </summary>
        public static readonly double MAX_M_ATTEN_VALUE;
        public const double MIN_M_ATTEN_VALUE = 0.0;
        public const double REF_M_ATTEN_VALUE_W_EATT = 10.0;
        public const double REF_M_ATTEN_VALUE_WO_EATT = 2 * 3.0; // value related EncoderDrvrMoveFactor
        public static readonly double MAX_E_ATTEN_VALUE;
        public const double MIN_E_ATTEN_VALUE = 0.0;
        /// <summary>
        /// Mechanical share used for combined attenuation above 34 dB, and the mechanical setting
        /// of the combined-mode overload retry.
        /// </summary>
        public const double LIMIT_M_ATTEN_VALUE = 10 * 3.0; // value related EncoderDrvrMoveFactor
        /// <summary>
        /// Cap for mechanical-only attenuation: AdjustMechAttenOnly clamps to it, FindBestEVM's
        /// mechanical stepping stops at it, and the mechanical-only overload retry uses it.
        /// </summary>
        public const double LIMIT_M_ATTEN_ONLY_VALUE = 40.0;
        public static readonly double MAX_TOTAL_ATTEN_VALUE;
        public static readonly double MIN_TOTAL_ATTEN_VALUE;
        public const double DEFAULT_PREFILTER_BW = 7.0E+06;
        /// <summary>
        /// Marks the powers from a failed capture. It is numerically equal to
        /// ERROR_DATA_CAPTURE_FAILED but is used as a dBm value, and is also the level passed to
        /// TriggerUtils.SetMacParameters.
        /// </summary>
        public const double INVALID_POWER_VALUE = -999.0;

        public const int NO_ERROR_AND_WARNING = 0;
        public const int ERROR_DATA_CAPTURE_FAILED = -999;
        /// <summary>
        /// Every ErrorsAndWarnings scan treats both the error and the warning code as ADC overload,
        /// but only the error code is ever returned as a status.
        /// </summary>
        public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
        public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;
        /// <summary>
        /// Mixer and ADC clip levels in dBm. The ABOVE255MHZ values apply when the info bandwidth
        /// exceeds the threshold on the 255 MHz, 510 MHz or aux 1 GHz IF path; the others apply in
        /// every remaining case.
        /// </summary>
        public const double MIXERLEVEL = -12.0;
        public const double MIXERLEVEL_ABOVE255MHZ = -8.0;
        public const double ADC_Clipping_Dither_dBm = -12.0;
        public const double ADC_Clipping_Dither_dBm_ABOVE255MHZ = -8.0;

        public const double PREAMPONPOWERFORFULLRAGNE = -24.0;
        public const double mmWave_PREAMPONPOWERFORFULLRAGNE = -40.0;
        public const double PREAMPONPOWERFORLOWBAND = 0.0;
        public const double PREAMPONPOWERFORFULLRAGNE_ABOVE255MHZ = -24.0;
        public const double PREAMPONPOWERFORLOWBAND_ABOVE255MHZ = -4.0;
        /// <summary>
        /// Starting IF gains in dB for the capture searches: the 5G values apply above a 5 GHz
        /// center frequency, the 2G values otherwise. CalcAutoLevelPeakMode's own search uses only
        /// the two values without ABOVE255MHZ.
        /// </summary>
        public const double INITIALIFGAINFOR5GBAND_ABOVE255MHZ = -14.0;
        public const double INITIALIFGAINFOR5GBAND = -20.0;        
        public const double INITIALIFGAINFOR2GBAND_ABOVE255MHZ = -12.0;
        public const double INITIALIFGAINFOR2GBAND = -14.0;

        #endregion

        #region diagnostics and tracing
        protected static DiagTraceSwitch m_debug;

        /// <summary>
        /// Runs once before the class is first used and reads limits from the system data service
        /// rather than from an instance's dictionary. On a single-attenuator platform the totals
        /// span the mechanical range only; otherwise the ranges add, e.g. 70 dB mechanical plus 30
        /// dB electrical gives MAX_TOTAL_ATTEN_VALUE 100.
        /// </summary>
        static AutoBestEvm()
        {
            m_debug = new DiagTraceSwitch("AutoBestEVM", "Control debug output from AutoRange instances");
            ISystemDataService s = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (s != null)
            {
                Hashtable db = s.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                MAX_M_ATTEN_VALUE = db.SafeGet<Double>("MaxMechAttenuation");
                MAX_E_ATTEN_VALUE = db.SafeGet<Double>("MaxElecAttenuation");
                m_singleAtten = db.SafeGet<bool>("SingleAttenuator");
                if (m_singleAtten)
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = MIN_M_ATTEN_VALUE;
                }
                else
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE + MAX_E_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = MIN_M_ATTEN_VALUE + MIN_E_ATTEN_VALUE;
                }
            }
        }
        #endregion

        #region props

        public AcquisitionDataType AcqDataType
        {
            get { return m_acquisitionDataType; }
            set { m_acquisitionDataType = value; }
        }

        public PowerSearchModeType PowerSearchMode
        {
            get { return m_powerSearchMode; }
            set { m_powerSearchMode = value; }
        }

        public PeakToMeanType PeakToMeanMode
        {
            get { return m_peakToMeanMode; }
            set { m_peakToMeanMode = value; }
        }

        public double CentFreq
        {
            get { return m_centFreq; }
            set { m_centFreq = value; }
        }

        public double IfBw
        {
            get { return m_ifbw; }
            set { m_ifbw = value; }
        }

        public IFAutomationType IfTypeAuto
        {
            get { return m_ifTypeAuto; }
            set { m_ifTypeAuto = value; }
        }

        public double IqAcqTime
        {
            get { return m_iqAcqTime; }
            set { m_iqAcqTime = value; }
        }

        public double SweepTime
        {
            get { return m_sweepTime; }
            set { m_sweepTime = value; }
        }

        public double Span
        {
            get { return m_span; }
            set { m_span = value; }
        }

        public double Rbw
        {
            get { return m_rbw; }
            set { m_rbw = value; }
        }

        public double Vbw
        {
            get { return m_vbw; }
            set { m_vbw = value; }
        }		

        public DetectorMode DetectorMode
        {
            get { return m_detectorMode; }
            set { m_detectorMode = value; }
        }

        public double MAttenInitValue
        {
            get { return m_mAttenInitValue; }
            set { m_mAttenInitValue = value; }
        }

        public AttenCombinationType AttenCombination
        {
            get { return m_attenCombination; }
            set
            {
                if (m_singleAtten)
                {
                    // there are no Elec Attenuators, this is the best we can do.
                    m_attenCombination = AttenCombinationType.MechanicalAttenOnly;
                }
                else
                {
                    m_attenCombination = value;
                }

            }
        }

        public bool IsDitherOn
        {
            get { return m_isDitherOn; }
            set { m_isDitherOn = value; }
        }

        public double PeakToMeanRatio
        {
            get { return m_peakToMeanRatio; }
            set { m_peakToMeanRatio = value; }
        }

        public double ExtAttenValue
        {
            get { return m_extAttenValue; }
            set { m_extAttenValue = value; }
        }

        /// <summary>
        /// Amplitude correction subtracted from the measured powers
        /// </summary>
	    public double AmplitudeAdjustment
	    {
		    get { return m_amplitudeAdjustment; }
		    set { m_amplitudeAdjustment = value; }
	    }

        public BriroDor.Types.TriggerSource TriggerSource
        {
            get { return m_triggerSource; }
            set { m_triggerSource = value; }
        }

        #region IQ
        // This property (and the related m_isPartialCalc) is only useful for IQ measurements.
        public bool IsPartialCalc
        {
            get { return m_isPartialCalc; }
            set { m_isPartialCalc = value; } 
        }

        public double CalcTimeOffset
        {
            get { return m_calcTimeOffset; }
            set { m_calcTimeOffset = value; }
        }

        public double CalcTimeInterval
        {
            get { return m_calcTimeInterval; }
            set { m_calcTimeInterval = value; }
        }
        #endregion

        /// <summary>
        /// Detect IF overload while capturing of raw data,
        /// </summary>
        public bool IsIfOverload
        {
            get { return m_isIfOverload; }
        }
        #endregion

        #region construct

        public int VideoDecimation
        {
            set { m_VideoDecimation = value; }
            get { return m_VideoDecimation; }
        }

        public double InfoBw
        {
            get { return m_infoBw; }
            set { m_infoBw = value; }
        }

        public IFPathSelectionScheme IFPathSelectionScheme
        {
	        get { return m_IFPathSelectionScheme ; }
	        set { m_IFPathSelectionScheme = value; }
        }

        /// <summary>
        /// BindData must run before InitializeData because InitializeData reads the platform
        /// database bound there. Both methods are virtual, so an override runs from this
        /// constructor before the derived constructor body.
        /// </summary>
        public AutoBestEvm(IMacSyncEngine theAcqEngine, IDataDictionary data)
        {
            m_acqEngine = theAcqEngine;
            m_data = data;

            BindData();
            InitializeData();
        }

        /// <summary>
        /// Stores the parameter objects themselves, so Operate and AdjustMechAttenOnly read
        /// MaxValue, MinValue and the step Value at call time. The Hashtable cast on
        /// PlatformDatabase throws if the entry holds another type.
        /// </summary>
        protected virtual void BindData()
        {
            // single-db
            m_platformDatabase = (Hashtable)m_data["PlatformDatabase"];
            m_mAttenStep = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            m_IFGainValue = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue);
            m_CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        /// <summary>
        /// The casts unbox the stored entries, so each must be a boxed double; a missing key
        /// returns null from the Hashtable and the cast throws.
        /// </summary>
        protected virtual void InitializeData()
        {
            m_internalPreampLowBandGain = (double)m_platformDatabase["PreampLowBandGainDb"];
            m_internalPreampFullRangeGain = (double)m_platformDatabase["PreampHighBandGainDb"];
            m_IFPathSelectionScheme = IFPathSelectionScheme.LowNoise; 
        }
        #endregion

        #region public methods

        /// <summary>
        /// The call order matters. GetInputMixerLevel sets the thresholds and start gains used
        /// later, DetectPeakAvg sets m_isIfOverload and the first-capture powers, and GetFixedAtten
        /// must come before both calculation paths because they read m_fixedAtten.
        /// </summary>
        public virtual BestEvmResults Operate()
        {
            
            MAXIFGIAN =  m_IFGainValue.MaxValue;
            MINIFGIAN = m_IFGainValue.MinValue;
            Extended_MAXIFGIAN = m_IFGainValue.MaxValue;
            Extended_MINIFGIAN = m_IFGainValue.MinValue;

            // Only the computation range is clamped. For example, a parameter range of -20 to 30
            // dB gives MINIFGIAN -12 and MAXIFGIAN 12, while the searches may still reach 30.
            if (MAXIFGIAN > 12.0)
                MAXIFGIAN = 12.0;
            if (MINIFGIAN < -12.0)
                MINIFGIAN = -12.0;
            
            GetInputMixerLevel();

            PeakAvgAndAttenResult peakAvgAndAtten = DetectPeakAvg();

            GetFixedAtten();

            BestEvmResults bestEvmResults;
            // On a clean first capture, levels are computed from peak power. The preamp-on search
            // then runs when the preamp was chosen or the computed IF gain is positive.
            if (peakAvgAndAtten.ResultStatus == NO_ERROR_AND_WARNING)
            {
                bestEvmResults = CalcAutoLevelPeakMode(peakAvgAndAtten);
                if (bestEvmResults.PreampState ||  m_IfGainToSwtich_Preamp > 0)
                    bestEvmResults = FindBestEVM(bestEvmResults);
            }
            else if (peakAvgAndAtten.ResultStatus == AutoBestEvm.ERROR_INDEX_HW_ADC_OVERLOAD)
            {
                // Overload persisted through the retry in CaptureIqRawDataForPeakPower, so the
                // result falls back to large attenuation with the preamp off and IF gain 0.
                bestEvmResults = CalcAutoAttenOverload(peakAvgAndAtten);
            }
            else
            {
                // Status ERROR_DATA_CAPTURE_FAILED. DetectPeakAvg has already set both powers to
                // INVALID_POWER_VALUE, so the result's powers are that value less
                // AmplitudeAdjustment.
                bestEvmResults = CalcAutoAttenValueCaptureFailed(peakAvgAndAtten);
            }
            return bestEvmResults;
        }

        /// <summary>
        /// Second pass with the preamp forced on and the electrical attenuator at 0. Starting from
        /// mech 0, mechanical attenuation rises 2 dB per capture until the data no longer
        /// overloads, a capture fails, or LIMIT_M_ATTEN_ONLY_VALUE is reached. The IF gain is then
        /// raised 1 dB per capture from the band's starting value,
        /// and on the first overload it backs off 3 dB. The powers, band, maximum power and status
        /// are carried over from the first pass.
        /// </summary>
        private BestEvmResults FindBestEVM(BestEvmResults bestEvmResults)
        {
            double mAttenValue = MIN_M_ATTEN_VALUE;
            double ifGainValue = m_InitialIfGainForBestEvm;
            bool preampStateValue = true;
            // A start gain below the parameter minimum is raised to that minimum; mechanical
            // attenuation starts at 0.
            if (ifGainValue < Extended_MINIFGIAN)
                ifGainValue = Extended_MINIFGIAN;

            CaptureIqRawData(mAttenValue, ifGainValue, preampStateValue);

            // Each overloaded capture adds 2 dB. For example, overload at 0, 2 and 4 dB but not at
            // 6 leaves mAttenValue at 6. If 40 dB is reached while still overloaded, or a capture
            // fails after an overload, the flag stays true and the gain loop below does not run.
            while (m_isIfOverload && mAttenValue + 2 <= LIMIT_M_ATTEN_ONLY_VALUE)
            {
                mAttenValue += 2;
                if (!CaptureIqRawData(mAttenValue, ifGainValue, preampStateValue))
                    break;
            }

            // Worked case: start at -14 with clean captures up to -9; overload at -8 sets the gain
            // to -11 and ends the loop. With no overload the loop ends after capturing the first
            // gain above Extended_MAXIFGIAN. A failed capture leaves the flag false, so the loop
            // continues.
            while (ifGainValue <= Extended_MAXIFGIAN && !m_isIfOverload)
            {
                ifGainValue = ifGainValue + 1;
                CaptureIqRawData(mAttenValue, ifGainValue, preampStateValue);
                if (m_isIfOverload)
                    ifGainValue = ifGainValue - 3;
            }

            // Electrical attenuation is reported as 0 because every capture here bypasses the
            // electrical attenuator.
            BestEvmResults bestEvmResultsValue = new BestEvmResults(mAttenValue, MIN_E_ATTEN_VALUE, (int)ifGainValue, preampStateValue,
                bestEvmResults.PreampBand, bestEvmResults.AvgPower, bestEvmResults.PeakPower, bestEvmResults.MaxPowerValue, bestEvmResults.ResultStatus);

            return bestEvmResultsValue;
        }

        /// <summary>
        /// Clears the engine's Data and DataFloat entries, dropping the engine's references to the
        /// last capture buffers. The IDictionary cast supplies Contains, so a missing key is
        /// skipped rather than indexed.
        /// </summary>
        public virtual void ReleaseResources()
        {
            if (((IDictionary)m_acqEngine.Variables).Contains("Data"))
            {
                m_acqEngine.Variables["Data"].Value = null;
            }
            if (((IDictionary)m_acqEngine.Variables).Contains("DataFloat"))
            {
                m_acqEngine.Variables["DataFloat"].Value = null;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Use a first partial set of raw IQ data to find the peak and mean power and atten setting.
        /// </summary>
        /// <returns></returns>
        private PeakAvgAndAttenResult DetectPeakAvg()
        {
            // Peak and mean magnitude are taken over the first ActualAcquisitionPoints samples of
            // DataFloat and converted with MagToDBm. The result's attenuation comes from
            // m_mAttenCurrValue, which a failed Execute does not update, so it keeps an earlier
            // value (0 on a new instance).
            double peakPowerValue;
            double avgPowerValue;
            double localPeakPower;
            double localAvgPower;

            bool captureResultStatus = CaptureIqRawDataForPeakPower();

            if (captureResultStatus)
            {
                // The float[] cast matches the DataFormat.Single that the peak-power setup
                // requests.
                float[] rawData = (float[])m_acqEngine.Variables["DataFloat"].Value;
                int actualPoints = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
                
                localPeakPower = MathUtilities.MagMax(rawData, 0, actualPoints);
                localAvgPower = MathUtilities.MagMean(rawData, 0, actualPoints);

                peakPowerValue = MagToDBm(localPeakPower);
                avgPowerValue = MagToDBm(localAvgPower);
            }
            else
            {
                peakPowerValue = INVALID_POWER_VALUE;
                avgPowerValue = INVALID_POWER_VALUE;
            }

            int errorNumber = GetErrorNumber(captureResultStatus);

            PeakAvgAndAttenResult peakAvgAndAtten = new PeakAvgAndAttenResult(peakPowerValue, avgPowerValue,
                    m_mAttenCurrValue, m_eAttenCurrValue, errorNumber);
            return peakAvgAndAtten;
        }

        private BestEvmResults CalcAutoAttenValueCaptureFailed(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            // As capture failed attempt to adjust attenuation to get rid of ADC Overload.
            BestEvmResults bestEvmResults = CalcAutoAttenOverload(peakAvgAndAtten);
            // But since the capture failed, we can't set the peak and avg power values accurately.
            // Mark the peak and avg as invalid.
            peakAvgAndAtten.PeakPower = INVALID_POWER_VALUE;
            peakAvgAndAtten.AvgPower = INVALID_POWER_VALUE;
            return bestEvmResults;
        }

        /// <summary>
        /// Capture failure outranks overload: a capture that returned no samples reports
        /// ERROR_DATA_CAPTURE_FAILED even when m_isIfOverload was set.
        /// </summary>
        private int GetErrorNumber(bool captureResultStatus)
        {
            int errorNumber = NO_ERROR_AND_WARNING;
            if (! captureResultStatus)
            {
                errorNumber = ERROR_DATA_CAPTURE_FAILED;
            }
            else if (m_isIfOverload)
            {
                errorNumber = ERROR_INDEX_HW_ADC_OVERLOAD;
            }
            return errorNumber;
        }

        /// <summary>
        /// Runs at most two captures: one at the starting attenuation and, if ADC overload is
        /// reported, a retry at the largest setting the combination uses. Those settings are
        /// maximum electrical, 40 dB mechanical, or maximum electrical plus 30 dB mechanical. The
        /// retry changes only attenuation, so IF gain 0, preamp off and the rest stay from the
        /// first setup.
        /// </summary>
        private bool CaptureIqRawDataForPeakPower()
        {
            SetupParameterIQAcquisitionForPeakPower();

            bool resultStatus = m_acqEngine.Execute();
            if (!resultStatus)
            {
                return false;
            }

            // Know if any warnings or errors have occurred.
            m_isIfOverload = false;
            // Only the keys are inspected. The flag is cleared first so an overload seen by an
            // earlier capture does not carry into this one.
            Hashtable errandwarns = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
            foreach (int key in errandwarns.Keys)
            {
                if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                {
                    m_isIfOverload = true;
                }
            }

	        if (m_isIfOverload)
	        {
		        if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly )
		        {
			         m_acqEngine.Variables["ElecAttBypass"].Value = false;
                     m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
		        }
		        else if ( m_attenCombination == AttenCombinationType.MechanicalAttenOnly )
		        {
			         m_acqEngine.Variables["ElecAttBypass"].Value = true;
                     m_acqEngine.Variables["ElecAttenuation"].Value = MIN_E_ATTEN_VALUE;
                     m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_ONLY_VALUE;
		        }
		        else
		        {
			        m_acqEngine.Variables["ElecAttBypass"].Value = false;
                    m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                    m_acqEngine.Variables["MechAttenuation"].Value = LIMIT_M_ATTEN_VALUE;
		        }

                resultStatus = m_acqEngine.Execute();
                if (!resultStatus)
                {
                    return false;
                }

                // Know if any warnings or errors have occurred.
                m_isIfOverload = false;
                errandwarns = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
                foreach (int key in errandwarns.Keys)
                {
                    if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                    {
                        m_isIfOverload = true;
                    }
                }
	        }  // End of if overload.

            // Read back after the final capture, so the result reports the attenuation the engine
            // holds, including a retry's higher value.
            m_mAttenCurrValue = (double)m_acqEngine.Variables["MechAttenuation"].Value;
            m_eAttenCurrValue = (double)m_acqEngine.Variables["ElecAttenuation"].Value;

            int samples = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
            float[] Xin = (float[])m_acqEngine.Variables["DataFloat"].Value;

            // An empty or missing buffer counts as a failed capture even when Execute succeeded.
            if (Xin == null || Xin.Length == 0 || samples <= 0)
            {
                return false;
            }				

            return true;
        }

        /// <summary>
        /// First-capture settings, with the preamp off and IF gain 0 so that powers are measured
        /// without either. Combined mode uses maximum electrical plus REF_M_ATTEN_VALUE_W_EATT
        /// mechanical, while the other two modes use MAttenInitValue mechanical.
        /// </summary>
        private void SetupParameterIQAcquisitionForPeakPower()
        {
            if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly)
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = false;
                m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;
            }
            else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = true;
                m_acqEngine.Variables["ElecAttenuation"].Value = MIN_E_ATTEN_VALUE;
                m_acqEngine.Variables["MechAttenuation"].Value = m_mAttenInitValue;
            }
            else
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = false;
                m_acqEngine.Variables["ElecAttenuation"].Value = MAX_E_ATTEN_VALUE;
                m_acqEngine.Variables["MechAttenuation"].Value = REF_M_ATTEN_VALUE_W_EATT;
            }

            m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            // The point count is left at 0 and the length is given through AcquisitionTime.
            // SampleTime is the reciprocal of IfBw, e.g. 20 MHz gives 50 ns.
            m_acqEngine.Variables["AcquisitionPoints"].Value = 0;
            m_acqEngine.Variables["AcquisitionTime"].Value = m_iqAcqTime;
            m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
            
            m_acqEngine.Variables["DataFormat"].Value = DataFormat.Single;
            m_acqEngine.Variables["IFTypeAuto"].Value = m_ifTypeAuto;
            m_acqEngine.Variables["IFBW"].Value = m_ifbw;
            m_acqEngine.Variables["LOMode"].Value = LOMode.Step;
            m_acqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW;
            m_acqEngine.Variables["PreFilterEnable"].Value = PreFilterEnable.OffBypass;
            m_acqEngine.Variables["SampleTime"].Value = 1.0 / m_ifbw;
            m_acqEngine.Variables["VideoDecimation"].Value = m_VideoDecimation;
            m_acqEngine.Variables["IFGain"].Value = 0.0;
            m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;

            TriggerUtils.SetMacParameters(m_acqEngine, m_data, INVALID_POWER_VALUE);

            // Written after TriggerUtils.SetMacParameters, so these are the final values of the
            // two auto-trigger variables for this capture.
            m_acqEngine.Variables["AutoTrigger"].Value = true;
            m_acqEngine.Variables["AutoTriggerTime"].Value = 1.0;
            
        }

        /// <summary>
        /// Unlike the peak-power capture, this does no overload retry and no attenuation readback.
        /// It returns false when Execute fails or no samples arrive; in the Execute-failure case
        /// m_isIfOverload keeps its previous value.
        /// </summary>
        private bool CaptureIqRawData(double MechAttenuation, double IFGain, bool preampState)
        {
            SetupParameterIQAcquisition(MechAttenuation, IFGain, preampState);

            bool resultStatus = m_acqEngine.Execute();
            if (!resultStatus)
            {
                return false;
            }

            // Know if any warnings or errors have occurred.
            m_isIfOverload = false;
            Hashtable errandwarns = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
            foreach (int key in errandwarns.Keys)
            {
                if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                {
                    m_isIfOverload = true;
                }
            }

            int samples = (int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
            float[] Xin = (float[])m_acqEngine.Variables["DataFloat"].Value;
            if (Xin == null || Xin.Length == 0 || samples <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the same variable set as the peak-power setup, so each search capture does not
        /// depend on CheckOverload's partial writes. The electrical attenuator is always bypassed.
        /// The band is High only when a high-band preamp exists and the center frequency is above
        /// PreampLowBandMaxFreq.
        /// </summary>
        private void SetupParameterIQAcquisition(double MechAttenuation, double IFGain, bool preampState)
        {
            PreampBand preampBand = PreampBand.Low;

            bool fullRangePreampState = PreampBandUtilities.HighbandPreampExists(m_data);
            double preampLowBandMaxFreq = (double)m_platformDatabase["PreampLowBandMaxFreq"];
            if (fullRangePreampState && (m_centFreq > preampLowBandMaxFreq))
                preampBand = PreampBand.High;
            else
                preampBand = PreampBand.Low;

            // Set up IQ acquition engine as per the preamp state and current MechAttenuation
            // Variables due to atten setting
            m_acqEngine.Variables["ElecAttBypass"].Value = true;
            m_acqEngine.Variables["ElecAttenuation"].Value = 0.0;
            m_acqEngine.Variables["MechAttenuation"].Value = MechAttenuation;

            m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            m_acqEngine.Variables["AcquisitionPoints"].Value = 0;
            m_acqEngine.Variables["AcquisitionTime"].Value = m_iqAcqTime;
            m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;

            m_acqEngine.Variables["DataFormat"].Value = DataFormat.Single;
            m_acqEngine.Variables["IFTypeAuto"].Value = m_ifTypeAuto;
            m_acqEngine.Variables["IFBW"].Value = m_ifbw;
            m_acqEngine.Variables["LOMode"].Value = LOMode.Step;
            m_acqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW; 
            m_acqEngine.Variables["PreFilterEnable"].Value = PreFilterEnable.OffBypass;
            
            m_acqEngine.Variables["SampleTime"].Value = 1.0 / m_ifbw;
            m_acqEngine.Variables["VideoDecimation"].Value = m_VideoDecimation;
            m_acqEngine.Variables["IFGain"].Value = IFGain;

            if (preampState)
            {
                if (preampBand == PreampBand.High)
                    m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.On_FullRange;
                else
                    m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.On_LowBand;
            }
            else
                m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;

            TriggerUtils.SetMacParameters(m_acqEngine, m_data, INVALID_POWER_VALUE);

            m_acqEngine.Variables["AutoTrigger"].Value = true;
            m_acqEngine.Variables["AutoTriggerTime"].Value = 1.0;
        }

        /// <summary>
        /// Fallback split of the largest single-attenuator value (mechanical maximum on
        /// single-attenuator platforms, else electrical maximum) under the current combination. The
        /// int argument NO_ERROR_AND_WARNING is 0, giving IF gain 0; the preamp is reported off in
        /// the Low band, and the first capture's status is kept.
        /// </summary>
        private BestEvmResults CalcAutoAttenOverload(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            double MaxB1;
            if (m_platformDatabase.SafeGet<bool>("SingleAttenuator"))
            {
                MaxB1 = MAX_M_ATTEN_VALUE;
            }
            else
            {
                MaxB1 = MAX_E_ATTEN_VALUE;
            }
            double mAttenValue;
            double eAttenValue;
            AdjustAttenValueToHwConfig(MaxB1, out mAttenValue, out eAttenValue);

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            BestEvmResults bestEvmResults = new BestEvmResults(mAttenValue, eAttenValue, NO_ERROR_AND_WARNING, false,
                PreampBand.Low, peakAvgAndAtten.AvgPower - m_amplitudeAdjustment, peakAvgAndAtten.PeakPower - m_amplitudeAdjustment, maxPowerValue, peakAvgAndAtten.ResultStatus);

            return bestEvmResults;
        }

        /// <summary>
        /// Uses peak P, preamp gain G, mixer level L and clip level C, all from the first capture.
        /// The preamp goes on when P is below the band threshold. If P+G ≤ L (or P ≤ L with the
        /// preamp off), mechanical is 0 and the gain is min(C−P−G, MAXIFGIAN). Otherwise the excess
        /// E=P+G−L gives a gain of max(−E, MINIFGIAN) and mechanical E plus that gain. For example,
        /// preamp off with L −12 and P 10 gives E 22, gain −12 and mechanical 10.
        /// </summary>
        private BestEvmResults CalcAutoLevelPeakMode(PeakAvgAndAttenResult peakAvgAndAtten)
        {
            double internalPreampGain;
            double preampOnPowerValue;

            bool preampBandOverload = false;
            double ifGainValue = 0.0;
            PreampBand preampBand = PreampBand.Low;

            // The band test matches SetupParameterIQAcquisition, so the gain and threshold chosen
            // here belong to the preamp path the later captures use.
            bool fullRangePreampState = PreampBandUtilities.HighbandPreampExists(m_data);
            double preampLowBandMaxFreq = (double)m_platformDatabase["PreampLowBandMaxFreq"];
            if (fullRangePreampState && (m_centFreq > preampLowBandMaxFreq))
            {
                internalPreampGain = m_internalPreampFullRangeGain;
                preampOnPowerValue = m_preampOnPowerForFullRange;
                preampBand = PreampBand.High;
            }
            else
            {
                internalPreampGain = m_internalPreampLowBandGain;
                preampOnPowerValue = m_preampOnPowerForLowBand;
                preampBand = PreampBand.Low;
            }

            double mAttenValue;
            double eAttenValue;

            if (peakAvgAndAtten.PeakPower < preampOnPowerValue) // Pre-amp should be on
            {
                preampBandOverload = true;
                if (peakAvgAndAtten.PeakPower + internalPreampGain <= m_mixerInputLevel)  // Reference level is achievable
                {
                    mAttenValue = 0.0;
                    //Take IF gain as negative when we are over ADC Clipping Level
                    ifGainValue = Math.Min(AdcClipLevel() - peakAvgAndAtten.PeakPower - internalPreampGain, MAXIFGIAN);
                }
                else  // Reference level is NOT achievable
                {
                    ifGainValue = Math.Max(-(peakAvgAndAtten.PeakPower + internalPreampGain - m_mixerInputLevel), MINIFGIAN);
                    mAttenValue = peakAvgAndAtten.PeakPower + internalPreampGain - m_mixerInputLevel + ifGainValue;
                }
            }
            else      // Pre-amp should be off
            {
                preampBandOverload = false;
                if (peakAvgAndAtten.PeakPower <= m_mixerInputLevel)  // Reference level is achievable
                {
                    mAttenValue = 0.0;
                    //Take IF gain as negative when we are over ADC Clipping Level
                    ifGainValue = Math.Min(AdcClipLevel() - peakAvgAndAtten.PeakPower, MAXIFGIAN);
                }
                else       // Reference level is NOT achievable
                {
                    ifGainValue = Math.Max(-(peakAvgAndAtten.PeakPower - m_mixerInputLevel), MINIFGIAN);
                    mAttenValue = peakAvgAndAtten.PeakPower - m_mixerInputLevel + ifGainValue;
                }
            }

            // If fixed atten is selected then compute actual atten using requested atten and fixed atten value
            mAttenValue -= m_fixedAtten;
            // Finish the calculations. Now to make the results more realistic...
            mAttenValue = Math.Ceiling(mAttenValue);
            if (mAttenValue < 0)
                mAttenValue = 0;

            //If pre-amp state is on, use the mechanical attenuator only.
            if (preampBandOverload)
            {
                m_attenCombination = AttenCombinationType.MechanicalAttenOnly;
            }

            AdjustAttenValueToHwConfig(mAttenValue, out mAttenValue, out eAttenValue);
            ifGainValue = Math.Ceiling(ifGainValue);
            // A negative gain is checked by trial captures. While CheckOverload reports overload,
            // 2 dB moves from gain to attenuation, or all of it once less than 2 dB of negative
            // gain remains. For example, −12 gain with 10 attenuation becomes −10/12, then −8/14
            // (before re-splitting). The loop ends when there is no overload or the gain reaches
            // 0.
            if (ifGainValue < 0)
            {
                while (CheckOverload(ifGainValue, mAttenValue, eAttenValue, preampBandOverload, preampBand) && ifGainValue < 0)
                {
                    if (ifGainValue + 2 > 0)
                    {
                        mAttenValue -= ifGainValue;
                        ifGainValue = 0;
                    }
                    else
                    {
                        mAttenValue = mAttenValue + 2;
                        ifGainValue = ifGainValue + 2;
                    }
                    AdjustAttenValueToHwConfig(mAttenValue + eAttenValue, out mAttenValue, out eAttenValue);
                }
            }

            double maxPowerValue = ChanAttenToMaxPower(mAttenValue + eAttenValue + m_fixedAtten);

            // Fill up the results
            BestEvmResults bestEvmResults = new BestEvmResults(mAttenValue, eAttenValue, (int)ifGainValue, preampBandOverload,
                preampBand, peakAvgAndAtten.AvgPower - m_amplitudeAdjustment, peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
                maxPowerValue, peakAvgAndAtten.ResultStatus);

            // While SEARCHING for best EVM IF Gain will be > 0 for DITHER / NO DITHER cases
            // or User can select NO DITHER case with .. > 0
            m_IfGainToSwtich_Preamp = ifGainValue;

            if (m_IsmmWaveAndWBDIF)
                m_IfGainToSwtich_Preamp = 0;

            // With the preamp off and a gain that is not positive, the computed gain is replaced
            // by a capture search that keeps the attenuation. The search starts at −20 dB above 5
            // GHz or −14 dB otherwise, and ends 3 dB below the first overloading gain. If the
            // start is below the parameter minimum, the method returns the computed result
            // unchanged.
            if (!preampBandOverload && ifGainValue <= 0)
            {
                double MechAtten = mAttenValue;
                double IFGain = INITIALIFGAINFOR5GBAND;

                if (m_centFreq > 5.0E+09)
                {
                    if (IFGain < Extended_MINIFGIAN)
                        return bestEvmResults;

                    CaptureIqRawData(MechAtten, IFGain, preampBandOverload);
                    while (IFGain <= Extended_MAXIFGIAN && !m_isIfOverload)
                    {
                        IFGain = IFGain + 1;
                        CaptureIqRawData(MechAtten, IFGain, preampBandOverload);
                        if (m_isIfOverload)
                            IFGain = IFGain - 3;
                    }
                }
                else
                {
                    IFGain = INITIALIFGAINFOR2GBAND;
                    if (IFGain < Extended_MINIFGIAN)
                        return bestEvmResults;

                    CaptureIqRawData(MechAtten, IFGain, preampBandOverload);
                    while (IFGain <= Extended_MAXIFGIAN && !m_isIfOverload)
                    {
                        IFGain = IFGain + 1;
                        CaptureIqRawData(MechAtten, IFGain, preampBandOverload);
                        if (m_isIfOverload)
                            IFGain = IFGain - 3;
                    }
                }

                // maxPowerValue still matches the attenuation, which this search does not change;
                // the int cast truncates the found gain.
                bestEvmResults = new BestEvmResults(mAttenValue, eAttenValue, (int)IFGain, preampBandOverload,
                    preampBand, peakAvgAndAtten.AvgPower - m_amplitudeAdjustment, peakAvgAndAtten.PeakPower - m_amplitudeAdjustment,
                    maxPowerValue, peakAvgAndAtten.ResultStatus);
            }
            return bestEvmResults;
        }

        /// <summary>
        /// Writes only attenuation, preamp mode and IF gain; every other setting remains from the
        /// previous setup, here the peak-power capture. In ElectricalAttenOnly mode the mechanical
        /// value is not written. A failed Execute counts as overload, so the caller's loop keeps
        /// stepping; m_isIfOverload is not updated.
        /// </summary>
        private bool CheckOverload(double ifGain, double mAtten, double eAtten, bool preampState, PreampBand preampBand)
        {
            if (m_attenCombination == AttenCombinationType.ElectricalAttenOnly)
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = false;
                m_acqEngine.Variables["ElecAttenuation"].Value = eAtten;
            }
            else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = true;
                m_acqEngine.Variables["ElecAttenuation"].Value = eAtten;
                m_acqEngine.Variables["MechAttenuation"].Value = mAtten;
            }
            else
            {
                m_acqEngine.Variables["ElecAttBypass"].Value = false;
                m_acqEngine.Variables["ElecAttenuation"].Value = eAtten;
                m_acqEngine.Variables["MechAttenuation"].Value = mAtten;
            }

            if (preampState)
            {
                if (preampBand == PreampBand.High)
                    m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.On_FullRange;
                else
                    m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.On_LowBand;
            }
            else
                m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Off;

            m_acqEngine.Variables["IFGain"].Value = ifGain;

            bool resultStatus = m_acqEngine.Execute();
            if (!resultStatus)
            {
                return true;
            }

            Hashtable errandwarns = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
            errandwarns = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
            foreach (int key in errandwarns.Keys)
            {
                if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                {
                    return true;
                }
            }

            return false;
        }

        private double AdcClipLevel()
        {
            double clipLevel = m_isDitherOn ? m_ADC_Clipping_DitherOn_dBm : m_ADC_Clipping_DitherOff_dBm;
            return clipLevel;
        }

        /// <summary>
        /// Splits a total attenuation into mechanical and electrical parts. In combined mode,
        /// totals below 10 dB use mechanical only, 10 to 34 dB use 10 dB mechanical multiples, and
        /// above 34 dB use 30 dB multiples. Any combination other than combined or mechanical-only
        /// takes the electrical-only split.
        /// </summary>
        private void AdjustAttenValueToHwConfig(double attenValueIn, out double mAttenValue, out double eAttenValue)
        {
            double attenValue = attenValueIn;
            if (m_attenCombination == AttenCombinationType.MechAndElecAttenCombined)
            {
                if (attenValue < REF_M_ATTEN_VALUE_W_EATT)
                {
                    AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);
                    return;
                }
                else if (attenValue > 34.0)
                {
                    AdjustBothMechAndElecAtten(attenValue, LIMIT_M_ATTEN_VALUE, out mAttenValue, out eAttenValue);
                    return;
                }
                else
                {
                    AdjustBothMechAndElecAtten(attenValue, REF_M_ATTEN_VALUE_W_EATT, out mAttenValue, out eAttenValue);
                    return;
                }
            }
            else if (m_attenCombination == AttenCombinationType.MechanicalAttenOnly)
            {
                AdjustMechAttenOnly(attenValue, out mAttenValue, out eAttenValue);
                return;
            }
            else
            {
                AdjustElecAttenOnly(attenValue, out mAttenValue, out eAttenValue);
                return;
            }
        }

        /// <summary>
        /// Mechanical is the largest whole multiple of the given step not above the total, or 10 dB
        /// when the total is below one step. The rest goes to electrical: negative values become 0
        /// and odd values round up to even. For example, 25 dB with step 10 gives mechanical 20 and
        /// electrical 6, total 26; 40 dB with step 30 gives 30 and 10.
        /// </summary>
        private static void AdjustBothMechAndElecAtten(double attenValue, double calibratedMAttenWithEAtten, out double mAttenValue, out double eAttenValue)
        {
            // Get the mechanical atten first based on calibration atten or on the initial setting

            int numOfCalAttenInAttenVal = (int)(attenValue / calibratedMAttenWithEAtten);
            if (numOfCalAttenInAttenVal != 0)
                mAttenValue = calibratedMAttenWithEAtten * numOfCalAttenInAttenVal;
            else
                mAttenValue = REF_M_ATTEN_VALUE_W_EATT;

            eAttenValue = attenValue - (int)mAttenValue;
            if (eAttenValue < MIN_E_ATTEN_VALUE)
                eAttenValue = 0.0;  // just throw it away

            int eAttenStepFactor = (int)eAttenValue % 2;  // atten value has to be in step of 2 dB
            if (eAttenStepFactor == 1)
                eAttenValue = eAttenValue + 1;
        }

        /// <summary>
        /// Mechanical stays at the integer part of MAttenInitValue, and the remainder rounds up to
        /// an even electrical value. For example, a total of 25 with init 10 leaves 15, which is 7
        /// steps plus one for the odd remainder, giving electrical 16. A total at or below the
        /// mechanical value gives electrical 0.
        /// </summary>
        private void AdjustElecAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
        {
            mAttenValue = (int)m_mAttenInitValue;
            attenValue -= mAttenValue;
            if (attenValue > MIN_E_ATTEN_VALUE)
            {
                // Why does electrical attenuator move in steps of two?
                int eAttenStepFactor = (int)(attenValue / 2.0);
                int eAttenStepFactorReminder = (int)attenValue % 2;
                if (eAttenStepFactorReminder != 0)
                    eAttenStepFactor = eAttenStepFactor + 1;
                eAttenValue = 2.0 * eAttenStepFactor;
            }
            else
                eAttenValue = MIN_E_ATTEN_VALUE;
        }

        /// <summary>
        /// Rounds the total up to a multiple of the step parameter, then caps it at 40 dB. For
        /// example, with step 2 a total of 7 is 3 steps with remainder 1, so 4 steps and 8 dB; a
        /// total of 45 rounds to 46 and is capped at 40.
        /// </summary>
        private void AdjustMechAttenOnly(double attenValue, out double mAttenValue, out double eAttenValue)
        {
            eAttenValue = MIN_E_ATTEN_VALUE;

            // adjust step size
            int mAttenStepFactor = (int)(attenValue / m_mAttenStep.Value);
            int mAttenStepFactorReminder = (int)(attenValue % m_mAttenStep.Value);
            if (mAttenStepFactorReminder != 0)
                mAttenStepFactor = mAttenStepFactor + 1;
            mAttenValue = m_mAttenStep.Value * mAttenStepFactor;

            if (mAttenValue >= LIMIT_M_ATTEN_ONLY_VALUE)
                mAttenValue = LIMIT_M_ATTEN_ONLY_VALUE;    // in case mechanical
        }

        /// <summary>
        /// Returns dither headroom minus PeakToMeanRatio plus external attenuation plus the total
        /// attenuation clamped to the total limits, with the lower clamp at 0. For example, 26 dB
        /// attenuation with ratio 10 and external 0 gives 16; with MAX_TOTAL_ATTEN_VALUE 70, an
        /// input of 80 gives 60.
        /// </summary>
        private double ChanAttenToMaxPower(double inputAttenDbIn)
        {
            double maxPower=0;

            double ditherHeadRoom = m_isDitherOn ? (m_ADC_Clipping_DitherOn_dBm - m_ADC_Clipping_DitherOff_dBm) : 0.0;

            if (inputAttenDbIn <= MIN_TOTAL_ATTEN_VALUE)
            {
                maxPower = ditherHeadRoom
                           - m_peakToMeanRatio
                           + (MIN_M_ATTEN_VALUE + MIN_E_ATTEN_VALUE)
                           + m_extAttenValue;
            }
            else if ( (inputAttenDbIn > MIN_TOTAL_ATTEN_VALUE) && (inputAttenDbIn <= MAX_TOTAL_ATTEN_VALUE) )
            {
                maxPower = ditherHeadRoom
                           - m_peakToMeanRatio
                           + inputAttenDbIn
                           + m_extAttenValue;
            }
            else if (inputAttenDbIn > MAX_TOTAL_ATTEN_VALUE)
            {
                maxPower = ditherHeadRoom 
                           - m_peakToMeanRatio
                           + MAX_TOTAL_ATTEN_VALUE
                           + m_extAttenValue;
            }

            return maxPower;
        }

        /// <summary>
        /// Magnitudes below 2.5e-15 are floored so Math.Log10 never receives 0, which would return
        /// negative infinity; the floor maps to about −292 dB before the input conversion term is
        /// added. The 20·log10 form treats the value as an amplitude, e.g. 0.1 gives −20 dB plus
        /// that term.
        /// </summary>
        private double MagToDBm(double x)
        {
            double xx;
            if (x < 2.5e-15)
            {
                xx = 2.5e-15;
            }
            else
            {
                xx = x;
            }

            return 20 * Math.Log10(xx) + IoUtils.GetVoltsSqToDbmForInput();
        }

        private void GetFixedAtten()
        {
            // The unboxing cast requires AdditionalRfLoss to be stored as a double.
            ActiveDatabase ActiveDB = m_data.SafeGet<ActiveDatabase>("ActiveDB");
            m_fixedAtten = (double)ActiveDB["AdditionalRfLoss"];
        }

        /// <summary>
        /// Sets the per-call thresholds from info bandwidth, IF path and frequency. The bandwidth
        /// threshold is 25 MHz under LowNoise and 40 MHz otherwise. The mmWave tests use the Center
        /// Frequency parameter's MaxValue, while the 5 GHz start-gain choice uses m_centFreq.
        /// </summary>
        private void GetInputMixerLevel()
        {
            bool isWBDIF255MHz = IFPathStateHelpers.IsWBDIF255MHz(m_platformDatabase);
            bool isWBDIF510MHz = IFPathStateHelpers.IsWBDIF510MHz(m_platformDatabase);
            bool isWBDIFAux1GHz = IFPathStateHelpers.IsAuxWbDIF1GHz(m_platformDatabase);
            bool isWBDIF85MHz = IFPathStateHelpers.IsWBDIF85MHz(m_platformDatabase);
            bool isWBDIF125MHz = IFPathStateHelpers.IsWBDIF125MHz(m_platformDatabase);
           
            bool isWBDIF160MHz = IFPathStateHelpers.IsWBDIF160MHz(m_platformDatabase);
            double scaleFactor = 0.0;
            double cenFreq = m_CenterFrequency.MaxValue;
            m_IsmmWaveAndWBDIF = false;
            if (m_IFPathSelectionScheme == IFPathSelectionScheme.LowNoise)
                scaleFactor = 25.0E+06;
            else
                scaleFactor = 40.0E+06;

            if ((m_infoBw > scaleFactor) && (isWBDIF255MHz || isWBDIF510MHz || isWBDIFAux1GHz))
            {
                m_mixerInputLevel = MIXERLEVEL_ABOVE255MHZ;
                m_ADC_Clipping_DitherOn_dBm = ADC_Clipping_Dither_dBm_ABOVE255MHZ;
                m_ADC_Clipping_DitherOff_dBm = ADC_Clipping_Dither_dBm_ABOVE255MHZ;
                m_preampOnPowerForFullRange = PREAMPONPOWERFORFULLRAGNE_ABOVE255MHZ;
                m_preampOnPowerForLowBand = PREAMPONPOWERFORLOWBAND_ABOVE255MHZ;
                if (m_centFreq > 5.0E+09)
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR5GBAND_ABOVE255MHZ;
                else
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR2GBAND_ABOVE255MHZ;

                if (cenFreq > 30.0E+09)
                    m_IsmmWaveAndWBDIF = true;
                else
                    m_IsmmWaveAndWBDIF = false;
            }
            else
            {
                m_mixerInputLevel = MIXERLEVEL;
                m_ADC_Clipping_DitherOn_dBm = ADC_Clipping_Dither_dBm;
                m_ADC_Clipping_DitherOff_dBm = ADC_Clipping_Dither_dBm;
                m_preampOnPowerForFullRange = PREAMPONPOWERFORFULLRAGNE;
                m_preampOnPowerForLowBand = PREAMPONPOWERFORLOWBAND;
                if (m_centFreq > 5.0E+09)
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR5GBAND;
                else
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR2GBAND;
            }
            // case of a mmWave measurement with BW > 25 MHz but NOMINAL DIF (85 MHZ, 125 MHz, 160MHz ) 
            if ((m_infoBw > scaleFactor) && (cenFreq > 30.0E+09) && (isWBDIF85MHz || isWBDIF125MHz || isWBDIF160MHz))
            {
                // This override sets the full-range preamp threshold to −40 but leaves the
                // low-band threshold from the branch above. An example trigger is a 50 MHz info
                // bandwidth on the 160 MHz path with the parameter's maximum above 30 GHz.
                m_IsmmWaveAndWBDIF = true;
                m_mixerInputLevel = MIXERLEVEL;
                m_ADC_Clipping_DitherOn_dBm = ADC_Clipping_Dither_dBm;
                m_ADC_Clipping_DitherOff_dBm = ADC_Clipping_Dither_dBm;
                m_preampOnPowerForFullRange = mmWave_PREAMPONPOWERFORFULLRAGNE;
                if (m_centFreq > 5.0E+09)
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR5GBAND;
                else
                    m_InitialIfGainForBestEvm = INITIALIFGAINFOR2GBAND;
            }
        }

        #endregion
       
        #region diagnostics
        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined, and the text is built only
        /// when the trace switch's info level is on.
        /// </summary>
        [Conditional("DEBUG")]
        void PrintParameters()
        {
           if (m_debug.TraceInfo)
            {
                StringBuilder sb = new StringBuilder();
                string crlf = Environment.NewLine;

                sb.Append("// common to IQ and Sweep" + crlf);
                sb.Append(string.Format("CentFreq={0}" + crlf, CentFreq));
                sb.Append(string.Format("AcqDataType={0}" + crlf, AcqDataType.ToString()));
                sb.Append(string.Format("PowerSearchMode={0}" + crlf, PowerSearchMode.ToString()));
                sb.Append(string.Format("DetectorMode={0}" + crlf, DetectorMode.ToString()));
                sb.Append(string.Format("IsDitherOn={0}" + crlf, IsDitherOn));
                sb.Append(string.Format("PeakToMeanMode={0}" + crlf, PeakToMeanMode.ToString()));
                sb.Append(string.Format("PeakToMeanRatio={0}" + crlf, PeakToMeanRatio));
                sb.Append(string.Format("ExtAttenValue={0}" + crlf, ExtAttenValue));
                sb.Append(string.Format("AmplitudeAdjustment={0}" + crlf, AmplitudeAdjustment));

                sb.Append(string.Format("MAttenInitValue={0}" + crlf, MAttenInitValue));
                sb.Append(string.Format("AttenCombination={0}" + crlf, AttenCombination.ToString()));

                sb.Append("// IQ" + crlf);
                sb.Append(string.Format("IfBw={0}" + crlf, IfBw));
                sb.Append(string.Format("InfoBw={0}" + crlf, InfoBw));
                sb.Append(string.Format("IfTypeAuto={0}" + crlf, IfTypeAuto.ToString()));
                sb.Append(string.Format("IqAcqTime={0}" + crlf, IqAcqTime));
                sb.Append(string.Format("IsPartialCalc={0}" + crlf, IsPartialCalc));
                sb.Append(string.Format("CalcTimeOffset={0}" + crlf, CalcTimeOffset));
                sb.Append(string.Format("CalcTimeInterval={0}" + crlf, CalcTimeInterval));
                sb.Append(string.Format("VideoDecimation={0}" + crlf, VideoDecimation));

                sb.Append("// Sweep" + crlf);
                sb.Append(string.Format("Span={0}" + crlf, Span));
                sb.Append(string.Format("Rbw={0}" + crlf, Rbw));
                sb.Append(string.Format("Vbw={0}" + crlf, Vbw));
                sb.Append(string.Format("SweepTime={0}" + crlf, SweepTime));
            }
        }
        #endregion

        #region helpers
        /// <summary>
        /// Maps trigger sources one to one. The names differ for Frame (MeasurementFrame), the two
        /// IF power slopes (video slopes), Count (CountEvent) and GSM (GsmBurst); any other value
        /// throws ArgumentException carrying its name.
        /// </summary>
        private Types.TriggerSource ToPhysics(BriroDor.Types.TriggerSource t)
        {
            switch (t)
            {
                case BriroDor.Types.TriggerSource.Immediate:
                    return Types.TriggerSource.Immediate;
                case BriroDor.Types.TriggerSource.External:
                    return Types.TriggerSource.External;
                case BriroDor.Types.TriggerSource.Frame:
                    return Types.TriggerSource.MeasurementFrame;
                case BriroDor.Types.TriggerSource.Line:
                    return Types.TriggerSource.Line;
                case BriroDor.Types.TriggerSource.IFPowerPositiveSlope:
                    return Types.TriggerSource.VideoPositiveSlope;
                case BriroDor.Types.TriggerSource.IFPowerNegativeSlope:
                    return Types.TriggerSource.VideoNegativeSlope;
                case BriroDor.Types.TriggerSource.Count:
                    return Types.TriggerSource.CountEvent;
                case BriroDor.Types.TriggerSource.CountEdge0:
                    return Types.TriggerSource.CountEdge0;
                case BriroDor.Types.TriggerSource.CountEdge1:
                    return Types.TriggerSource.CountEdge1;
                case BriroDor.Types.TriggerSource.CountEdge2:
                    return Types.TriggerSource.CountEdge2;
                case BriroDor.Types.TriggerSource.RfBurst:
                    return Types.TriggerSource.RfBurst;
                case BriroDor.Types.TriggerSource.Periodic:
                    return Types.TriggerSource.Periodic;
                case BriroDor.Types.TriggerSource.GSM:
                    return Types.TriggerSource.GsmBurst;
                default:
                    throw new ArgumentException(t.ToString());
            }
        }
        #endregion
    }
    #endregion
}
