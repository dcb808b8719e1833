#define TRACE
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

using BriroDor.Dsp;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.MeasurementOperation
{

    /// <summary>
    /// Auto power ranging class
    /// </summary>
    public class AutoPowerRanging
    {
        public const double DEFAULT_PREFILTER_BW = 7.0E+6;
        public const double INIT_PEAK_POWER = 30.0;             // dBm
        public const double INVALID_POWER_VALUE = -999.0;
        public const int NO_ERROR_AND_WARNING = 0;
        public const int ERROR_DATA_CAPTURE_FAILED = -999;
        public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
        public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;


        #region 2400 - Result Structure Needed for wraping the mac engine results

        /// <summary>
        /// Holds powers in dBm and the ratio in dB. The status is one of the class error constants,
        /// with 0 meaning success.
        /// </summary>
        public struct PeakAvgResult
        {
            private double m_peakPower;
            private double m_avgPower;
            private double m_peakToMeanRatio;
            private int m_resultStatus;

            public double PeakPower
            {
                get { return m_peakPower; }
                set { m_peakPower = value; }
            }//PeakPower

            public double AvgPower
            {
                get { return m_avgPower; }
                set { m_avgPower = value; }

            }//m_AvgPower

            public double PeakToMeanRatio
            {
                get { return m_peakToMeanRatio; }
                set { m_peakToMeanRatio = value; }
            }//PeakToMeanRatio

            public int ResultStatus
            {
                get { return m_resultStatus; }
                set { m_resultStatus = value; }
            }//ResultStatus

            public PeakAvgResult( double peakPower, double avgPower, double peakToMeanRatio, int resultStatus  )
            {
                m_peakPower       = peakPower;
                m_avgPower        = avgPower;
                m_peakToMeanRatio = peakToMeanRatio;
                m_resultStatus    = resultStatus;
            }//PeakAvgResult

            public override string ToString()
            {
                return String.Format( "Peak: {0}, Avg: {1}, PkToMean: {2}, Status: {3}",
                                      m_peakPower.ToString("0.0##"),
                                      m_avgPower.ToString("0.0##"),
                                      m_peakToMeanRatio.ToString("0.0##"),
                                      m_resultStatus );
            }//ToString

        }//PeakAvgResult

        /// <summary>
        /// A flattened copy of the first acquisition of the range object, returned to the caller
        /// together with the success flag.
        /// </summary>
        public struct AutoRangeResults
        {
            private bool    rangeSuccess;
            private IRFInputPowerRange rfInputPowerRange;
            private double  centFreq;
            private double  peakPower;
            private double  mixerLvlOffset;
            private double  peakToMeanRatio;
            private PowerRangingMode powerRangeMode;

            public IRFInputPowerRange RFInputPowerRange
            {
                get { return rfInputPowerRange; }
                set { rfInputPowerRange = value; }
            }//RFInputPowerRange

            public bool RangeSuccess
            {
                get { return rangeSuccess; }
                set { rangeSuccess = value; }
            }//RangeSuccess

            public double PeakPower
            {
                get { return peakPower; }
                set { peakPower = value; }
            }//PeakPower

            public double MixerLvlOffset
            {
                get {return mixerLvlOffset;}
                set {mixerLvlOffset = value;}
            }//MixerLvlOffset

            public double PeakToMeanRatio
            {
                get { return peakToMeanRatio; }
                set { peakToMeanRatio = value; }
            }//PeakToMeanRatio

            public PowerRangingMode PowerRangeMode
            {
                get { return powerRangeMode; }
                set { powerRangeMode = value; }
            }//PowerRangeMode

            public double CentFreq
            {
                get { return centFreq; }
                set { centFreq = value; }
            }//CentFreq


            public AutoRangeResults( bool   mrangeSuccess, IRFInputPowerRange mrfInputPowerRange, double mpeakPower,
                                     double mmixerLvlOffset, double mpeakToMeanRatio, PowerRangingMode mpowerRangeMode,
                                     double mcentFreq)
            {
                rangeSuccess      = mrangeSuccess;
                rfInputPowerRange = mrfInputPowerRange;
                peakPower         = mpeakPower;
                mixerLvlOffset    = mmixerLvlOffset;
                peakToMeanRatio   = mpeakToMeanRatio;
                powerRangeMode    = mpowerRangeMode;
                centFreq          = mcentFreq;
            }//AutoRangeResults
        }//AutoRangeResults
        
        #endregion

        #region 2399 - Variable declaration

        private IDataDictionary        m_data;
        private IMacSyncEngine         m_acqEngine;            // acquisition engine for IQ raw data capture

        AcquisitionDataType            m_acquisitionDataType;
        double                         m_centFreq;
        double                         m_infoBw;
        IFAutomationType               m_ifTypeAuto;
        double                         m_iqAcqTime;            // Time to capture data for IQ raw data mode.
        /// <summary>
        /// Used only by swept capture. The IQ path uses m_iqAcqTime instead.
        /// </summary>
        double                         m_sweepTime = 0.010;    // 10 ms sweep time used for swept capture acquisition.
        double                         m_span;
        double                         m_rbw;
        double                         m_vbw = 1.0E+6;         // 1 Mhz video BW
        int                            m_VideoDecimation = 1;
        DetectorMode                   m_detectorMode;
        Hashtable                      m_platformDatabase;     // make local copy of platformDatabase for performance.

        double                         m_peakPower;
        IRFInputPowerRange             m_RFInputPowerRange;
        IRelativeAmplitudeParameter    m_peakToMeanRatio;
        IRelativeAmplitudeParameter    m_mixerLevelOffset;
        PowerRangingMode               m_PowerRangingMode;
        PeakToMeanType                 m_peakToMeanMod;

        bool                           m_isAmpCorSupported;
        bool                           m_isIfOverload;

        private static TraceSwitch     m_debug = new DiagTraceSwitch("AutoPowerRanging", "Control verbosity of AutoPowerRanging debug output", "Warning");
        
        #endregion

        #region 2391 - Acquisition parameters

        /// <summary>
        /// Center Frequency used for acquisition
        /// </summary>
        /// 
        public double CentFreq {
            get { 
                return m_centFreq; 
            }
            set{
                m_centFreq = value;
            }
        }

        public double InfoBw {
            get { 
                return m_infoBw; 
            }
            set{
                m_infoBw = value;
            }
        }

        public IFAutomationType IfTypeAuto {
            get { 
                return m_ifTypeAuto; 
            }
            set{
                m_ifTypeAuto = value;
            }
        }

        /// <summary>
        /// Time to capture data for IQ raw data mode
        /// </summary>
        public double AcquisitionTime {
            get { 
                return m_iqAcqTime; 
            }
            set{
                m_iqAcqTime = value;
            }
        }

        /// <summary>
        /// Read only. true if an IF overload was caught during the last capture.
        /// </summary>
        public bool IsIfOverload {
            get {
                return m_isIfOverload;
            }
        }

        public int VideoDecimation {
            get { 
                return m_VideoDecimation; 
            }
            set{
                m_VideoDecimation = value;
            }
        }
        
        #endregion

        #region 2386 - Setting parameters for RFInputPowerRange

        /// <summary>
        /// Peak power from results from other acquisition
        /// </summary>
        public double PeakPower {
            get { 
                return m_peakPower; 
            }
            set{
                m_peakPower = value;
            }
        }

        /// <summary>
        /// Peak to mean modulation mode
        /// </summary>
        public PeakToMeanType PeakToMeanMode {
            get { 
                return m_peakToMeanMod; 
            }
            set{
                m_peakToMeanMod = value;
            }
        }

        /// <summary>
        /// Result of last auto range. Needed to setup acquisition.
        /// </summary>
        public IRFInputPowerRange RFInputPowerRange {
            get { 
                return m_RFInputPowerRange; 
            }
            set{
                m_RFInputPowerRange = value;
            }
        }
        /// <summary>
        /// Determines whether the acquisition ranges for: 
        ///    Average, Peak or Min Current power
        /// 
        /// </summary>
        public PowerRangingMode PowerRangingMode {
            get { 
                return m_PowerRangingMode; 
            }
            set{
                m_PowerRangingMode = value;
            }
        }
        #endregion
        /// <summary>
        /// Returns whether the acqisition was VSA-style "IqRaw", or SA-style "Swept".
        /// </summary>
        public AcquisitionDataType AcqDataType {
            get { 
                return m_acquisitionDataType;
            }
            set{
                m_acquisitionDataType = value;
            }
        }

        public double SweepTime {
            get { 
                return m_sweepTime;
            }
            set{
                m_sweepTime = value;
            }
        }

        public double Span {
            get { 
                return m_span;
            }
            set{
                m_span = value;
            }
        }

        public double Rbw {
            get { 
                return m_rbw;
            }
            set{
                m_rbw = value;
            }
        }

        public double Vbw {
            get { 
                return m_vbw;
            }
            set{
                m_vbw = value;
            }
        }

        public DetectorMode DetectorMode {
            get { 
                return m_detectorMode;
            }
            set{
                m_detectorMode = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public AutoPowerRanging( IDataDictionary data )
        {
            m_data = data;
            BindData();
            InitializeData();
        }//AutoPowerRanging


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theAcqEngine"></param>
        /// <param name="data"></param>
        public AutoPowerRanging( IMacSyncEngine theAcqEngine, IDataDictionary data )
        {
            m_acqEngine = theAcqEngine;
            m_data = data;
            BindData();
            InitializeData();
        }//AutoPowerRanging

        /// <summary>
        /// BindData:
        /// Bind to all of the local datamembers that need access to datadictionary
        /// </summary>
        protected virtual void BindData()
        {
            // Kept as a field because the IQ and swept setups both pass it to the engine and read
            // "MaxIFBW" and "LOCanSweep" from it.
            m_platformDatabase = (Hashtable) m_data["PlatformDatabase"];
            m_peakToMeanRatio = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_mixerLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
        }//BindData


        /// <summary>
        /// Initialize Dynamic Variables
        /// </summary>
        protected virtual void InitializeData()
        {
            m_RFInputPowerRange = null;
            // The defaults are a measured ratio and peak ranging. GeneralSetup(mode, ...)
            // overrides the ratio mode for each mode.
            m_peakToMeanMod = PeakToMeanType.Measured;
            m_PowerRangingMode = PowerRangingMode.Peak;
            m_isAmpCorSupported = false;
        }//InitializeData

        #region 2384 - acqTime

        /// <summary>
        /// General Setup for the auto ranging class.  This function is related to the mode of radio and
        /// the parameters to this function are the settings for the capture of the signal.
        /// The acqruisition time is based on the mode of radio.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="centerFrequency"></param>
        /// <param name="ifGainHigh"></param>
        /// <param name="infoBw"></param>
        public virtual void GeneralSetup( MeasMode mode, double centerFrequency, bool ifGainHigh, double infoBw )
        {

            // 5 ms is the default for modes that do not set their own time. 60/13e3 is about 4.615
            // ms.
            double acqTime = 5.0e-3;
            switch( mode )
            {
                case MeasMode.GMSK:
                    acqTime = 60.0 / 13.0e3;
                    PeakToMeanMode = PeakToMeanType.UserEntry;
                    break;

                case MeasMode.EDGE:
                    acqTime = 60.0 / 13.0e3;
                    PeakToMeanMode = PeakToMeanType.UserEntry;
                    break;

                case MeasMode.MSR:
                    // MSR uses an aggregate center frequency and value
                    centerFrequency = BriroDor.Measurements.Msr.MsrEntireCarrierInfo.ChpCenterFrequency;
                    acqTime = 20.0e-3;
                    PeakToMeanMode = PeakToMeanType.Measured;
                    break;

                case MeasMode.FDDLTEADV:
                    // use aggregate center frequency
                    centerFrequency = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.ChpCenterFrequency;

                    // Narrow carriers, at 200 kHz or less, get an 80 ms capture instead of 20 ms.
                    if( infoBw <= 200000.0 )
                    {
                        acqTime = 80.0e-3;
                    }
                    else
                    {
                        acqTime = 20.0e-3;
                    }

                    PeakToMeanMode = PeakToMeanType.Measured;
                    break;

                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    // TDDLTEADV and NR5G are similar to FDDLTEADV, but use the user input peak to mean mode
                    centerFrequency = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.ChpCenterFrequency;
                    acqTime = 20.0e-3;
                    PeakToMeanMode = PeakToMeanType.UserEntry;
                    break;

                case MeasMode.CDMA1XEVDO:
                    IEnumParameter<RadioDevice> radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                    // Base-station devices use the user-entered ratio; any other device measures
                    // it. The time keeps the 5 ms default.
                    if( radioDevice.Value == RadioDevice.BTS )
                    {
                        PeakToMeanMode = PeakToMeanType.UserEntry;
                    }
                    else
                    {
                        PeakToMeanMode = PeakToMeanType.Measured;
                    }
                    break;

                case MeasMode.TDSCDMA:
                case MeasMode.BLUETOOTH:
                    PeakToMeanMode = PeakToMeanType.UserEntry;
                    break;

                case MeasMode.WLAN:
                    IEnumParameter wlanRadioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");

                    if( (WLANRadioStandard)wlanRadioStd.Value == WLANRadioStandard.ieee80211ag ||  
                        (WLANRadioStandard)wlanRadioStd.Value == WLANRadioStandard.ieee80211j ||
                        (WLANRadioStandard)wlanRadioStd.Value == WLANRadioStandard.ieee80211p 
                      )
                    {
                        acqTime = 20.0e-3;
                    }
                    else
                    {
                        acqTime = 10.0e-3;
                    }

                    PeakToMeanMode = PeakToMeanType.UserEntry;
                    break;

                case MeasMode.SAMS:
                case MeasMode.BASIC:
                case MeasMode.WCDMA:
                case MeasMode.WiMAXOFDMA: // WiMAX out of scope - treat as BASIC
                default:
                    PeakToMeanMode = PeakToMeanType.Measured;
                    break;
            }//switch(mode)

            // This must be set before any capture, because DetectPeakAvg reads it to decide
            // whether to apply corrections.
            m_isAmpCorSupported = IsAmpCorrSupported( mode );
            GeneralSetup( centerFrequency, infoBw, acqTime );
        }//GeneralSetup


        /// <summary>
        /// General Setup for the auto ranging class
        /// </summary>
        /// <param name="centerFrequency">Center freq of the signal wide enough to capture all of the energy acoss the whole sweep [linear/log] or entire FFT span [FFT]</param>
        /// <param name="infoBw">RBW for Swept and BW for FFT style data capture with flat amplitude response</param>
        /// <param name="acqTime">Minimum time required to capture all of the data from the signal</param>
        public virtual void GeneralSetup( double centerFrequency, double infoBw, 
                                          double acqTime )
        {
            CentFreq       = centerFrequency;
            InfoBw         = infoBw;
            AcquisitionTime = acqTime;

        }//GeneralSetup


        #endregion

        #region 2382
        public virtual AutoRangeResults Operate()
        {
            IRFInputPowerRange newResult       = new RFInputPowerRange();

            newResult.NumAcquistions           = 1;
            newResult.CenterFrequency[0]       = CentFreq;
            newResult.PeakPower[0]             = PeakPower;
            newResult.PeakToAveragePowerRatio[0]  = m_peakToMeanRatio.Value;
            newResult.MixerLevelOffset[0]      = m_mixerLevelOffset.Value;
            newResult.RangingMode[0]           = PowerRangingMode;
            // External gain is stored negated as attenuation; for example, 10 dB of gain becomes
            // -10 dB of external attenuation.
            newResult.ExternalAtten[0]         = (-1.0) * m_data.SafeGetValue<double>("ExtGainDb");

            m_RFInputPowerRange = newResult;

            // detect the peak AND average power of the signal
            PeakAvgResult peakAvg = DetectPeakAvg();

            AutoRangeResults autorangeresult;

            if( peakAvg.ResultStatus == NO_ERROR_AND_WARNING )
            {
                //Calc the final values for range - spectrum style.
                autorangeresult = CalcAutoRangeResutls( peakAvg.PeakPower, peakAvg.PeakToMeanRatio, m_mixerLevelOffset.Value, true );
            }//if ErrorAndWarning == NO_ERROR_AND_WARNING
            else if( peakAvg.ResultStatus == AutoPowerRanging.ERROR_INDEX_HW_ADC_OVERLOAD )
            {
                // Hardware ADC or IF overload
                //Calc the final values for range - spectrum style.
                autorangeresult = CalcAutoRangeResutlsOverload( peakAvg );
            }//if ErrorAndWarning == ERROR_INDEX_HW_ADC_OVERLOAD
            else
            {
                // Unknown error case
                //Calc the final values for range - spectrum style.
                autorangeresult = CalcAutoRangeResutlsFailed( peakAvg );
            }
            // Both the overload path and the failure path build their result with success false,
            // so they always post this error.
            if(!autorangeresult.RangeSuccess)
            {
                IMessageService mm = InstrumentServiceProvider.GetService<IMessageService>();
                mm.PostErrorMsg( ScpiStatusNumber.SettingsConflict, "Auto Range Failure" );
            }

            return autorangeresult;

        }//Operate
        #endregion

        public virtual void ReleaseResources()
        {
            // The engine's data buffers are cleared only if these variables exist. The constructor
            // that takes only data leaves m_acqEngine null, so calling this then would throw.
            if( m_acqEngine.Variables.Contains( "Data" ) )
            {
                m_acqEngine.Variables["Data"].Value = null;
            }
            if( m_acqEngine.Variables.Contains( "DataFloat" ) )
            {
                m_acqEngine.Variables["DataFloat"].Value = null;
            }
        }

        #region Private Functions

        #region 2799
        /// <summary>
        /// DetectPeakAvg function.  This function calculates the peak and average power of a signal using
        /// traditional spectrum stype information gathering.
        /// </summary>
        private PeakAvgResult DetectPeakAvg()
        {
            double peakPower = 0.0;
            double avgPower = 0.0;

            double magnitudeMax = 0.0;
            double magnitudeMean = 0.0;
            bool captureResultStatus = false;

            if( AcqDataType == AcquisitionDataType.IQPairs )
            {
                captureResultStatus = CaptureIqRawData();

                if( captureResultStatus )
                {
                    float[] data = (float[]) m_acqEngine.Variables["DataFloat"].Value;                  
                    int actualAcqPoints = (int) m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
                    magnitudeMax  = MathUtilities.MagMax( data, 0, actualAcqPoints );
                    magnitudeMean = MathUtilities.MagMean( data, 0, actualAcqPoints );

                    peakPower = MagToDBm(magnitudeMax);
                    avgPower  = MagToDBm(magnitudeMean);

                    if( PeakToMeanMode == PeakToMeanType.Measured )
                    {
                        // The ratio is in dB; for example, a peak of -5 dBm and an average of -15
                        // dBm give 10 dB.
                        m_peakToMeanRatio.Value = peakPower - avgPower;
                    }

                }//if captureResultStatus
                else
                {
                    // Handle Capture failed case.
                    // These signal peak and average power will cause auto-range to raise to the highest level
                    peakPower = INVALID_POWER_VALUE;
                    avgPower = INVALID_POWER_VALUE;
                    m_peakToMeanRatio.Value = INVALID_POWER_VALUE;
                }//else captureResultStatus
            }//AcqDataType.IqRaw
            else //AcqDataType.Swept
            {
                captureResultStatus = CaptureSweptBucket();

                if( captureResultStatus )
                {
                    double[] data = (double[]) m_acqEngine.Variables["Data"].Value;

                    int dataAmount = (int) m_acqEngine.Variables["DataAmount"].Value;

                    // These must be calculated in log domain as this is the data is directly
                    // extracted from the result.
                    peakPower = MathUtilities.Max( data, 0, dataAmount );
                    avgPower  = MathUtilities.DBMean( data, 0, dataAmount );

                    if( PeakToMeanMode == PeakToMeanType.Measured )
                    {
                        m_peakToMeanRatio.Value = peakPower - avgPower;
                    }
                }//if captureResultStatus
                else
                {
                    // Handle Capture failed case.
                    // These signal peak and average power will cause auto-range to raise to the highest level
                    peakPower = INVALID_POWER_VALUE;
                    avgPower = INVALID_POWER_VALUE;
                }//else captureResultStatus
            }//AcqDataType.Swept

            int errorNumber;
            errorNumber = GetErrorNumber( captureResultStatus );

            // The correction is added in dB to both peak and average, so their difference, the
            // ratio, is unaffected. It stays 0 when the mode does not support corrections.
            double ampCor = 0;

            if( m_isAmpCorSupported )
            {
                // The correction table follows the active path: when the multiport adapter is in
                // use, the adapter's own per-port corrections apply instead of those of the RF
                // input port.
                bool maUsed = m_data.SafeGet<IBooleanParameter>( "Multiport Adapter Used" ).Value;
                if( !maUsed )
                {
                    AmplitudeCorrections ac = new AmplitudeCorrections();
                    RfInputPort inputPort = (RfInputPort) m_data.SafeGet<IEnumParameter>( "RF Input Port" ).Value;
                    ampCor = ac.GetAmplitudeCorrection( CentFreq, inputPort );
                }
                else
                {
                    MPAdapterAmplitudeCorrections mpac = new MPAdapterAmplitudeCorrections();
                    MultiportAdapterInputPort inputPort = (MultiportAdapterInputPort) m_data.SafeGet<IEnumParameter>( "Multiport Adapter Input Port" ).Value;
                    ampCor = mpac.GetMPAdapterAmplitudeCorrection( CentFreq, inputPort );
                }
            }

            // The reported ratio is read back from the shared parameter rather than from the local
            // peak and average, so in UserEntry mode it is the user's value.
            PeakAvgResult result = new PeakAvgResult( peakPower + ampCor, avgPower + ampCor, m_peakToMeanRatio.Value, errorNumber );
            if( m_debug.TraceInfo )
            {
                Trace.WriteLine(
                    String.Format( "DetectPeakAvg() capture {0}, returning:", (captureResultStatus ? "OK" : "failed" ))
                    + Environment.NewLine + "\t" + result.ToString(),
                    m_debug.DisplayName );
            }
            return result;

        }//DetectPeakAvg
        #endregion

        #region 2480 - Calculate Auto Rang Results
        /// <summary>
        /// CalcAutoRangeResutls: Function calculates the range results for RFInputPowerRange and its related variables.
        /// </summary>
        /// <param name="inPeakPower"></param>
        /// <param name="inPeakToAveragePowerRatio"></param>
        /// <param name="inmixerLvlOffset"></param>
        /// <param name="inRangSuccess"></param>
        /// <returns></returns>
        private AutoRangeResults CalcAutoRangeResutls( double inPeakPower, double inPeakToAveragePowerRatio,
                                                       double inmixerLvlOffset, bool inRangSuccess )
        {
            // Always a fresh single-acquisition range. External attenuation is not copied into it,
            // unlike the range built in Operate.
            IRFInputPowerRange rangeResult = new RFInputPowerRange();
            rangeResult.NumAcquistions  = 1;
            rangeResult.CenterFrequency[0] = CentFreq;

            rangeResult.PeakPower[0]        = inPeakPower;
            rangeResult.PeakToAveragePowerRatio[0] = inPeakToAveragePowerRatio;
            rangeResult.MixerLevelOffset[0] = inmixerLvlOffset;
            rangeResult.RangingMode[0]      = PowerRangingMode;

            AutoRangeResults autoRangeResult = new AutoRangeResults( inRangSuccess, rangeResult, rangeResult.PeakPower[0],
                                                                     rangeResult.MixerLevelOffset[0], rangeResult.PeakToAveragePowerRatio[0],
                                                                     rangeResult.RangingMode[0], rangeResult.CenterFrequency[0] );

            return autoRangeResult;
        }//CalcAutoRangeResutls
        #endregion

        #region 2481 - Calculate Auto Rang Results based on failed
        /// <summary>
        /// CalcAutoRangeResutlsFailed: Function calculates the range results for RFInputPowerRange and its related variables
        ///                     for an failed case.  This uses the CalcAutoRangeResutlsOverload function to do the calculation.
        /// </summary>
        /// <param name="peakAvg"></param>
        /// <returns></returns>
        private AutoRangeResults CalcAutoRangeResutlsFailed( PeakAvgResult peakAvg )
        {
            // Same calculation as for overload: the measured or -999 values are passed through,
            // and success is marked false.
            return CalcAutoRangeResutlsOverload( peakAvg );
        }//CalcAutoRangeResutlsFailed
        #endregion

        #region 2483 - Calculate Auto Rang Results based on failures
        /// <summary>
        /// CalcAutoRangeResutlsOverload: Function calculates the range results for RFInputPowerRange and its related variables
        ///                     for an overloaded case.  This uses the CalcAutoRangeResutls function to do the calculation.
        /// </summary>
        /// <param name="peakAvg"></param>
        /// <returns></returns>
        private AutoRangeResults  CalcAutoRangeResutlsOverload( PeakAvgResult peakAvg )
        {
            AutoRangeResults autoRangeResult = CalcAutoRangeResutls(  peakAvg.PeakPower,
                                                                      peakAvg.PeakToMeanRatio, 
                                                                      m_mixerLevelOffset.Value, 
                                                                      false );
            return autoRangeResult;
        }//CalcAutoRangeResutls
        #endregion

        #region 2827 - Get Error number
        /// <summary>
        /// Map a boolean captureResultStatus (Success/Failure) to a lower-level error number
        /// </summary>
        /// <param name="captureResultStatus"></param>
        /// <returns></returns>
        private int GetErrorNumber( bool captureResultStatus )
        {
            // Capture failure takes precedence over an overload. An overload is reported only when
            // the capture succeeded and the retry still flagged one.
            if( captureResultStatus == false )
            {
                // catch-all (historical)
                return ERROR_DATA_CAPTURE_FAILED;
            }
            else if( m_isIfOverload )
            {
                return ERROR_INDEX_HW_ADC_OVERLOAD;
            }
            else
            {
                return NO_ERROR_AND_WARNING;
            }
        }//GetErrorNumber
        #endregion

        #region 2491 - Capture IQraw Data
        private bool CaptureIqRawData()
        {
            // Without an engine the capture fails, so Operate returns the failure result.
            if( m_acqEngine == null )
            {
                AssertUtil.DebugAssert( "AutoPowerRanging.CaptureIqRawData()", false,
                                        "No acquisition engine supplied, cannot capture data" );
                return false;
            }
			SetupParameterIQAcquisition();
			
			bool success = m_acqEngine.Execute();
			if( !success )
			    return false;
			
			// Cleared only after a successful Execute, so a failed execution leaves the flag from
			// the previous capture. GetErrorNumber then reports a capture failure first and never
			// reads the flag.
			m_isIfOverload = false; 

			Hashtable errorsAndWarnings = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
			// The error and warning codes both count as an overload, so a warning alone is enough
			// to trigger the retry at maximum range.
			foreach( int key in errorsAndWarnings.Keys )
			{
				if( key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD )
				{
				    m_isIfOverload = true;
				}
            }
			// On overload, the stored range's peak power is raised to the maximum of "RangeInDbm"
			// and the capture runs exactly once more. The flag is then recomputed from that second
			// run only, so a second overload still ends as an overload result and is never retried
			// again.
			if ( m_isIfOverload ) {
               double maxPwr = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").MaxValue;
               // This writes into the same range object Operate stored in m_RFInputPowerRange, so
               // the raised peak power stays in that object after this capture returns.
               m_RFInputPowerRange.PeakPower[0] = maxPwr;
               m_acqEngine.Variables[ "RFInputPowerRange" ].Value = m_RFInputPowerRange;
               success = m_acqEngine.Execute();
               if( !success )
                   return false;

               m_isIfOverload = false; 
               errorsAndWarnings = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
               foreach( int key in errorsAndWarnings.Keys )
               {
                   if( key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD )
                   {
                       m_isIfOverload = true;
                   }
               }
            }
            int actualAcqPoints = (int) m_acqEngine.Variables["ActualAcquisitionPoints"].Value;
            float[] data = (float[]) m_acqEngine.Variables["DataFloat"].Value;
			// An empty buffer or a non-positive point count is treated as a failed capture, so the
			// measurement code never runs on zero samples.
			if( data == null || data.Length == 0 || actualAcqPoints <= 0 )
				return false;

            return true;
        }//CaptureIqRawData
        #endregion

        /// <summary>
        /// SetInfoBw
        /// Sets up the info bw that will be used for the maceengine.  Based on whether or not we are clipping to the max value.
        /// </summary>
        /// <returns></returns>
        private double SetInfoBw()
        {
            double maxIFBW = (double) m_platformDatabase["MaxIFBW"];
            return Math.Min( 5.0 * m_infoBw, maxIFBW );
        }//setInfoBw



        /// <summary>
        /// Configuration for IQ captures
        /// </summary>
        private void SetupParameterIQAcquisition()
        {
            // setup global parameter
            double infoBw = SetInfoBw();

            if( m_debug.TraceVerbose )
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Setting up AcqEngine with:");
                sb.AppendFormat( "\tCenterFrequency: {0} Hz", m_centFreq.ToString( "#,##0.0" ) );
                sb.AppendLine();
                sb.AppendFormat( "\tAcquisitionTime: {0} ms", (1000.0 * m_iqAcqTime).ToString( "0.0##" ) );
                sb.AppendLine();
                sb.AppendFormat( "\t           IFBW: {0} Hz", infoBw.ToString( "#,##0.0") );
                if( m_infoBw != infoBw )
                    sb.AppendFormat( " (clipped from {0} Hz)", m_infoBw.ToString( "#,##0.0" ) );
                sb.AppendLine();
                sb.AppendFormat( "\t     SampleTime: {0} us", (1.0E+6 / infoBw).ToString( "#,##0.0#####" ) );
                Trace.WriteLine( sb.ToString(), m_debug.DisplayName );
            }

            //
            // setup acquisition in MAC
            //

            m_acqEngine.Variables[ "PlatformDatabase" ].Value           = m_platformDatabase;
            m_acqEngine.Variables[ "RFInputPowerRange" ].Value          = m_RFInputPowerRange;
            m_acqEngine.Variables[ "UsePreSelector" ].Value             = MicrowavePathStateUtility.SetupUsePreselector( m_data );
            m_acqEngine.Variables[ "LowBandSwitchBypass" ].Value        = MicrowavePathStateUtility.SetupLowBandSwitchBypass( m_data );
                     
            // Passed as 0 while a time is given, so the engine reports the real length in
            // "ActualAcquisitionPoints", which DetectPeakAvg reads.
            m_acqEngine.Variables[ "AcquisitionPoints" ].Value          = 0;
            m_acqEngine.Variables[ "AcquisitionTime" ].Value            = m_iqAcqTime;
            m_acqEngine.Variables[ "CenterFrequency" ].Value            = m_centFreq;
            m_acqEngine.Variables[ "DataFormat" ].Value                 = DataFormat.Float;           // using float for internal data representation
            m_acqEngine.Variables[ "IFBW" ].Value                       = infoBw;
            m_acqEngine.Variables[ "IFTypeAuto" ].Value                 = m_ifTypeAuto;               // IF-Filter selection
            m_acqEngine.Variables[ "LOMode" ].Value                     = LOMode.Auto;
            m_acqEngine.Variables[ "PreFilterBW" ].Value                = DEFAULT_PREFILTER_BW;
            m_acqEngine.Variables[ "PreFilterEnable" ].Value            = PreFilterEnable.Off;
            // The sample time is the reciprocal of the IF bandwidth; for example, 25 MHz gives 40
            // ns. An infoBw of zero would make this infinite.
            m_acqEngine.Variables[ "SampleTime" ].Value                 = 1.0 / infoBw;               // IQFilter sample time; reciprocal of OutputRate (see MAC engine)
            
            // switch MAC engine path
            m_acqEngine.Variables[ "VideoDecimation" ].Value            = m_VideoDecimation;
            m_acqEngine.Variables[ "ArbitrarySampleRate" ].Value        = true; // setting of FALSE is incompatible with generic GMSK
            // The engine reads this before the range object's peak power is changed by an overload
            // retry.
            m_acqEngine.Variables["ExternalAtten"].Value                = m_RFInputPowerRange.ExternalAtten[0];
            
        }//SetupParameterIQAcquisition  

		#region 2354 - Sweep capture
		/// <summary>
        /// Perform capture with swept timing
		/// </summary>
		/// <returns></returns>
        private bool CaptureSweptBucket()
        {
            // before capture is started, set up variables for the acquisition
            SetupParameterSweptAcquisition();

            bool success = m_acqEngine.Execute();
            if( !success )
                return false;

            // Cleared only after a successful Execute; on failure the earlier flag value remains,
            // but GetErrorNumber returns the capture-failure code before it checks the flag.
            m_isIfOverload = false;
            Hashtable errorsAndWarnings = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
            foreach (int key in errorsAndWarnings.Keys)
            {
                if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                {
                    m_isIfOverload = true;
                }
            }
            if (m_isIfOverload)
            {
                double maxPwr = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").MaxValue;
                // This writes into the same range object Operate stored in m_RFInputPowerRange, so
                // the raised peak power stays in that object after this capture returns.
                m_RFInputPowerRange.PeakPower[0] = maxPwr;
                m_acqEngine.Variables["RFInputPowerRange"].Value = m_RFInputPowerRange;
                success = m_acqEngine.Execute();
                if (!success)
                    return false;

                m_isIfOverload = false;
                errorsAndWarnings = (Hashtable)m_acqEngine.Variables["ErrorsAndWarnings"].Value;
                foreach (int key in errorsAndWarnings.Keys)
                {
                    if (key == ERROR_INDEX_HW_ADC_OVERLOAD || key == WARNING_INDEX_HW_ADC_OVERLOAD)
                    {
                        m_isIfOverload = true;
                    }
                }
            }

            double[] data = (double[]) m_acqEngine.Variables["Data"].Value;
            // An empty trace is treated as a failed capture. The point count itself is not checked
            // here; DetectPeakAvg reads it from "DataAmount".
            if( data == null || data.Length == 0 )
            {
                return false;
            }

            return true;
        }//CaptureSweptBucket
        #endregion

        /// <summary>
        /// Configuration for swept captures
        /// </summary>
        private void SetupParameterSweptAcquisition()
        {
            // FFT-based IF sweep settings are written only when the LO cannot sweep. When it can,
            // these variables are left as the engine already holds them.
            bool isLoSweepCapable = (bool)m_platformDatabase["LOCanSweep"];
            if( !isLoSweepCapable )
            {
                m_acqEngine.Variables["SweepAllowFft"].Value = true;
                m_acqEngine.Variables["SweepMode"].Value = SweepMode.IF;
            }
            
            m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
            m_acqEngine.Variables["RFInputPowerRange"].Value = m_RFInputPowerRange;
            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
            m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.Default;
    
            m_acqEngine.Variables["DetectorMode"].Value = m_detectorMode;
            m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
            m_acqEngine.Variables["Span"].Value = m_span;
            m_acqEngine.Variables["ResolutionBW"].Value = m_rbw;
            m_acqEngine.Variables["VideoBW"].Value = m_vbw;
            m_acqEngine.Variables["SweepTime"].Value = m_sweepTime;
            // Requests a 1001-point trace; DetectPeakAvg reads back "DataAmount" to know how many
            // points to use.
            m_acqEngine.Variables["DataAmount"].Value = 1001;
        }//SetupParameterSweptAcquisition


        /// <summary>
        /// Convert a voltage-squared magnitude to a power value in dBm
        /// </summary>
        /// <param name="x">Linear voltage-squared magnitude (e.g. input magnitude value of squared IQ)</param>
        /// <returns>dBm</returns>
		private double MagToDBm( double x )
		{
		    double magnitude;
		    // Values below 2.5e-15 are clamped there so that zero or tiny magnitudes give a finite
		    // dBm instead of negative infinity. 20*log10(2.5e-15) is about -292 dB before the
		    // input offset is added.
		    if( x < 2.5E-15 ) 
                magnitude = 2.5E-15;
            else 
                magnitude = x;

            // 20*log10 is used because the caller passes magnitudes, with the platform
            // volts-squared-to-dBm offset added.
            return 20 * Math.Log10(magnitude) + IoUtils.GetVoltsSqToDbmForInput();
		}

        /// <summary>
        /// Method that gets whether amplitude correction is supported.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private bool IsAmpCorrSupported(MeasMode mode)
        {
            // The WLAN and Bluetooth modes qualify only when the instrument family carries the
            // WLAN market attribute.
            if( (mode == MeasMode.BASIC) ||
                (mode == MeasMode.SAMS) ||
                ((mode == MeasMode.WLAN) &&
                 (ProductNames.ProductFamilyHasAttribute(LicenseUtil.InstrumentProductFamily, XFamilyMarket.WLAN))) ||
                ((mode == MeasMode.BLUETOOTH) &&
                 (ProductNames.ProductFamilyHasAttribute(LicenseUtil.InstrumentProductFamily, XFamilyMarket.WLAN))) ||
                (mode == MeasMode.WCDMA) ||
                (mode == MeasMode.TDSCDMA) ||
                (mode == MeasMode.DigitalVideo) ||
                (mode == MeasMode.DTMB) ||
                (mode == MeasMode.ISDBT) ||
                (mode == MeasMode.CMMB)
                )
            {
                return true;
            }
            return false;
        }

        #endregion
    }//class AutoPowerRanging
}//namespace AutoPowerRanging
