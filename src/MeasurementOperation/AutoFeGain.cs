/*
 * Chooses a front-end gain by taking one acquisition at a fixed starting gain, measuring its peak
 * and average power, and passing the peak to an RF auto-ranging request. The caller sets
 * properties, or calls GeneralSetup, and then calls Operate. Operate runs DetectPeakAvg, which
 * captures either IQ pairs or swept buckets through the engine's Variables table, and
 * GetErrorNumber turns the outcome into a status. That status selects one of three result
 * builders. The capture methods set m_isIfOverload and GetErrorNumber reads it, so the flag
 * carries state between those calls. Operate and ReleaseResources use m_acqEngine, which only the
 * two-argument constructor sets.
 */
using System;
using System.Collections;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.InstInterfaces;
using Agilent.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using BriroDor.MACServices;
using Agilent.SAPhysics.RFAutoRanging;
using BriroDor.Dsp;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.WCDMA;
using BriroDor.Measurements.LteAdvCommon;
using Agilent.SAPhysics.SweptBuckets;
using MiscEnums = BriroDor.MAC.MiscEnums;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.MeasurementOperation
{
    
    /// <summary>
    /// This is a class containing the processing algorithm for the
    /// FE gain auto ranging
    /// </summary>
    public class AutoFeGain
    {

        #region Private Member Variables

		// measurement parameter
		private AcquisitionDataType m_acquisitionDataType = AcquisitionDataType.IQPairs;
		/// <summary>
		/// Written to the engine as CenterFrequency and passed as the single frequency in the RF
		/// auto-ranging request.
		/// </summary>
		private double m_centFreq = 0.0;
		/// <summary>
		/// Used only by IQ acquisition: sent as IFBW, its inverse is sent as SampleTime, and it
		/// caps InfoBw for IQ pairs. GeneralSetup never sets it.
		/// </summary>
		private double m_ifbw = 0.0;
		private MiscEnums.IFAutomationType m_ifTypeAuto;
        /// <summary>
        /// Sent as AcquisitionTime for IQ captures; AcquisitionPoints is sent as 0 alongside it.
        /// </summary>
        private double m_iqAcqTime = 0.0;
		public const double DEFAULT_PREFILTER_BW = 7E6;
		/// <summary>
		/// Gain for the first acquisition. InitializeData sets it to INIT_FE_GAIN_VALUE and no code
		/// here changes it afterwards.
		/// </summary>
		private double m_FeGain;
		private double m_FeGainStep;
		/// <summary>
		/// Read from the platform database key MaxFeGain, like the step and minimum values below.
		/// </summary>
		private double m_maxFeGainValue;
		/// <summary>
		/// Gain used for the overload retry, and the gain reported in both failure results.
		/// </summary>
		private double m_minFeGainValue;
		/// <summary>
		/// Subtracted from the average power when building the overload result.
		/// </summary>
		private double m_amplitudeAdjustment;
		private double m_sweepTime = 0.01;
		private double m_span = 0.0;
		private double m_rbw = 0.0;
		private double m_vbw = 1E6;
		private int m_VideoDecimation = 1;
		private DetectorMode m_detectorMode;
		private bool m_ifGainHigh = false;
		public const double INIT_FE_GAIN_VALUE = -26.0;
		/// <summary>
		/// Sentinel power returned when a capture fails; it also becomes the reported peak in
		/// CalcFeGainCaptureFailed.
		/// </summary>
		public const double INVALID_POWER_VALUE = -999.0;
        /// <summary>
        /// GeneralSetup always overwrites this value, because its second switch clamps it to the IF
        /// or resolution bandwidth.
        /// </summary>
        private double m_infoBw = 0.0;
		
		/// <summary>
		/// Status codes carried in PeakAvgResult.ResultStatus. Operate treats 0 as success and 1011
		/// as overload, and handles every other value as a failed capture.
		/// </summary>
		public const int NO_ERROR_AND_WARNING = 0;
		public const int ERROR_DATA_CAPTURE_FAILED = -999;
		/// <summary>
		/// Both this key and the warning key below mark an overload when they appear in the
		/// engine's ErrorsAndWarnings table, but only this code is ever returned as a status.
		/// </summary>
		public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
		public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;

		/// <summary>
		/// Noise floor put into results whenever the auto-ranging request does not supply one.
		/// </summary>
		public const double DEFAULT_NOISE_FLOOR = -147.0;

        // hardware
        private IDataDictionary m_data;
		private IMacSyncEngine m_acqEngine;
		private Hashtable m_platformDatabase; // Platform Data base, for min/max and auto gain
		/// <summary>
		/// Null when RF auto range is unavailable or the request cannot be built; CalcFeGain checks
		/// this before using it.
		/// </summary>
		private RFAutoRangingRequest m_rfAutoRangingReq;

		// flag
        private bool m_isIfOverload = false;

		#endregion

        /// <summary>
        /// Autorange algorithm constructor
        /// </summary>
        /// <param name="data"></param>
		public AutoFeGain(IDataDictionary data)
		{
			// Both constructors build the auto-ranging request in the same way. A missing request
			// is only reported as an error, and construction still goes on.
			IPhysicsRequestFactories requestFactories = 
				InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			PhysicsRequestFactory requestFactory = 
				(Agilent.Physics.PhysicsRequestFactory)requestFactories.SAPhysicsRequestFactory;
			
			var messageServices	= InstrumentServiceProvider.GetService<IMessageService>();
			// When auto range is unavailable, an execution error is posted and the object is still
			// usable, but CalcFeGain will then report RangeSuccess false.
			if (BriroDor.Utils.IoUtils.AutoRFRangeAvailable())
			{
				m_rfAutoRangingReq = (RFAutoRangingRequest) requestFactory.ConstructRequest("RFAutoRanging");
				if (m_rfAutoRangingReq == null)			
					messageServices.PostErrorMsg( ScpiStatusNumber.Execution_Error, " Unable to create rfAutoRangingReq.");
			}
			else
			{
				m_rfAutoRangingReq = null;
				messageServices.PostErrorMsg( ScpiStatusNumber.Execution_Error, " RF Auto Range not available");
			}

			// m_data must be assigned before BindData reads PlatformDatabase from it, and
			// InitializeData in turn needs m_platformDatabase filled in by BindData.
			m_data = data;
			BindData();
            InitializeData();
		}


        /// <summary>
        /// Autorange Algorithm Constructor
        /// </summary>
        /// <param name="theAcqEngine"></param>
        /// <param name="data"></param>
		public AutoFeGain(IMacSyncEngine theAcqEngine, IDataDictionary data)
		{
            // Stored first so the engine is available to everything that runs later in
            // construction.
            m_acqEngine = theAcqEngine;
			
			IPhysicsRequestFactories requestFactories = 
				InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			PhysicsRequestFactory requestFactory = 
				(Agilent.Physics.PhysicsRequestFactory)requestFactories.SAPhysicsRequestFactory;
			
			var messageServices	= InstrumentServiceProvider.GetService<IMessageService>();
			if (BriroDor.Utils.IoUtils.AutoRFRangeAvailable())
			{
				m_rfAutoRangingReq = (RFAutoRangingRequest) requestFactory.ConstructRequest("RFAutoRanging");
				if (m_rfAutoRangingReq == null)			
					messageServices.PostErrorMsg( ScpiStatusNumber.Execution_Error, " Unable to create rfAutoRangingReq.");
			}
			else
			{
				m_rfAutoRangingReq = null;
				messageServices.PostErrorMsg( ScpiStatusNumber.Execution_Error, " RF Auto Range not available");
			}
			
			m_data = data;
			BindData();
			InitializeData();
		}

        /// <summary>
        /// Bind data.
        /// </summary>
        /// <remarks>
        /// Important: Must not call any method in this class that
        /// that references bound data. Otherwise, may have a 
        /// NullReferenceException, due sub-classes overriding 
        /// BindData() and BindData() not being called until 
        /// after the initializer of a sub-class is executed.
        /// </remarks>
		protected virtual void BindData()
		{
			m_platformDatabase = (Hashtable) m_data["PlatformDatabase"];

		}

        /// <summary>
        /// Intialize data.
        /// </summary>
		protected virtual void InitializeData()
		{
            m_FeGain = INIT_FE_GAIN_VALUE;
			// Each value is unboxed as double. A key stored as an int would throw
			// InvalidCastException, and a missing key gives null, which throws
			// NullReferenceException.
			m_FeGainStep = (double) m_platformDatabase["FeGainStepSize"];
			m_maxFeGainValue = (double) m_platformDatabase["MaxFeGain"];
			m_minFeGainValue = (double) m_platformDatabase["MinFeGain"];
		}

		/// <summary>
		/// AcqDataType property
		/// </summary>
		public AcquisitionDataType AcqDataType
		{
			get 
			{
				return m_acquisitionDataType;
			}
			set 
			{
				m_acquisitionDataType = value;
			}
		}

		/// <summary>
		/// CentFreq property
		/// </summary>
		public double CentFreq
		{
			get 
			{
				return m_centFreq;
			}
			set 
			{
				m_centFreq = value;
			}
		}

		/// <summary>
		/// IFBw property
		/// </summary>
		public double IfBw
		{
			get 
			{
				return m_ifbw;
			}
			set 
			{
				m_ifbw = value;
			}
		}

		/// <summary>
		/// IFTypeAuto property
		/// </summary>
		public MiscEnums.IFAutomationType IfTypeAuto
		{
			get 
			{
				return m_ifTypeAuto;
			}
			set 
			{
				m_ifTypeAuto = value;
			}
		}

		/// <summary>
		/// IQAcqTime property
		/// </summary>
		public double IqAcqTime
		{
			get 
			{
				return m_iqAcqTime;
			}
			set 
			{
				m_iqAcqTime = value;
			}
		}

		/// <summary>
		/// SweepTime property
		/// </summary>
		public double SweepTime
		{
			get 
			{
				return m_sweepTime;
			}
			set 
			{
				m_sweepTime = value;
			}
		}

		/// <summary>
		/// Span property
		/// </summary>
		public double Span
		{
			get 
			{
				return m_span;
			}
			set 
			{
				m_span = value;
			}
		}
		
		/// <summary>
		/// RBW property
		/// </summary>
		public double Rbw
		{
			get 
			{
				return m_rbw;
			}
			set 
			{
				m_rbw = value;
			}
		}

		/// <summary>
		/// VBW property
		/// </summary>
		public double Vbw
		{
			get 
			{
				return m_vbw;
			}
			set 
			{
				m_vbw = value;
			}
		}

		/// <summary>
		/// DetectorMode property
		/// </summary>
		public DetectorMode DetectorMode
		{
			get 
			{
				return m_detectorMode;
			}
			set 
			{
				m_detectorMode = value;
			}
		}

		/// <summary>
		/// IfGainHigh property
		/// </summary>
		public bool IfGainHigh
		{
			get
			{
				return m_ifGainHigh;
			}

			set
			{
				m_ifGainHigh = value;
			}
		}

		/// <summary>
		/// External gain property
		/// </summary>
		public double AmplitudeAdjustment
		{
			get
			{
				return m_amplitudeAdjustment;
			}

			set
			{
				m_amplitudeAdjustment = value;
			}
		}

		/// <summary>
		/// IsIfOverload property
		/// </summary>
		public bool IsIfOverload
		{
			get 
			{
			    return m_isIfOverload;
			}
		}

		/// <summary>
		/// VideoDecimation property
		/// </summary>
		public int VideoDecimation
		{
			get 
			{
				return m_VideoDecimation;
			}
			set 
			{
				m_VideoDecimation = value;
			}
		}

        public double InfoBw
        {
            get
            {
                return m_infoBw;
            }
            set
            {
                m_infoBw = value;
            }
        }

        /// <summary>
        /// Setup parameters necessary for the algorithm before calling Operate.
        /// </summary>
        /// <param name="mode">Meas mode.</param>
        /// <param name="centerFrequency">Center frequency.</param>
        /// <param name="ifGainHigh">IF Gain state (high/low).</param>
        /// <param name="extGain">External gain.</param>
        /// <param name="infoBw">Information bandwidth from waveform.</param>
        public virtual void GeneralSetup(MeasMode mode, double centerFrequency,
			bool ifGainHigh, double extGain, double infoBw)
		{
			// Every branch below sets AcqDataType to SweptBuckets. The MSR and LTE-advanced/NR5G
			// cases replace this center frequency with the carrier-aggregate center.
			this.CentFreq = centerFrequency;
			this.AmplitudeAdjustment = extGain;
			this.IfGainHigh = ifGainHigh;
            
            switch (mode)
			{
				case MeasMode.GMSK:
                    AcqDataType = AcquisitionDataType.SweptBuckets;
                    // GMSK and EDGE do not set Vbw, so those modes keep the field's default of 1E6
                    // or whatever value an earlier call left.
                    SweepTime = 0.004615384615384616;
                    Rbw = 8E6;
					Span = 0.0;
					DetectorMode = DetectorMode.Normal;
					// Overwritten just below by the bandwidth clamp, so the infoBw argument
					// decides the final value.
					InfoBw = 106000;
					break;
				case MeasMode.EDGE:
                    AcqDataType = AcquisitionDataType.SweptBuckets;
                    SweepTime = 0.004615384615384616;
                    Rbw = 8E6;
					Span = 0.0;
					DetectorMode = DetectorMode.Normal;
					InfoBw = 106000;
					break;
				case MeasMode.MSR:
					// Center frequency and span come from the static MSR carrier information, not
					// from the centerFrequency argument.
					CentFreq = MsrEntireCarrierInfo.ChpCenterFrequency;
					Span = MsrEntireCarrierInfo.ChpSpan;
					AcqDataType = AcquisitionDataType.SweptBuckets;
					Rbw = 8E6;
					Vbw = 50E6;
					SweepTime = 25E-3;
					DetectorMode = DetectorMode.Normal;
					break;
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    // LTE-advanced FDD and TDD share this path with NR5G, taking center and span
                    // from LteAdvEntireCarrierInfo.
                    CentFreq = LteAdvEntireCarrierInfo.ChpCenterFrequency;
                    Span = LteAdvEntireCarrierInfo.ChpSpan;
                    AcqDataType = AcquisitionDataType.SweptBuckets;
                    Rbw = 8E6;
                    Vbw = 50E6;
                    SweepTime = 25E-3;
                    DetectorMode = DetectorMode.Normal;
					break;
                case MeasMode.SAMS:
                case MeasMode.WCDMA:
                case MeasMode.WiMAXOFDMA:
                case MeasMode.AnalogDemod:
                case MeasMode.Vma:
				// Every other mode, including those not listed, zero-spans at the given center
				// with the same bandwidth and sweep settings.
				default:
					AcqDataType = AcquisitionDataType.SweptBuckets;
					Rbw = 8E6;
					Vbw = 50E6;
					SweepTime = 25E-3;
					Span = 0.0;
					DetectorMode = DetectorMode.Normal;
					break;
			}

			// The information bandwidth is clamped to the acquisition bandwidth. For example,
			// infoBw of 20e6 with Rbw of 8e6 gives InfoBw = 8e6. The IQPairs case uses IfBw, which
			// GeneralSetup leaves untouched.
			switch (AcqDataType)
			{
				case AcquisitionDataType.IQPairs:
					InfoBw = Math.Min(infoBw, IfBw);
					break;

				case AcquisitionDataType.SweptBuckets:
					InfoBw = Math.Min(infoBw, Rbw);
					break;
			}
		}

        /// <summary>
        /// Struct holding the peak and average power calculated during auto ranging
        /// </summary>
        public struct PeakAvgResult {
            /// <summary>
            /// The status is an error code, not a flag: 0, -999 or 1011 as produced by
            /// GetErrorNumber.
            /// </summary>
            private double m_peakPower;
            private double m_avgPower;
            private int m_resultStatus;

            /// <summary>
            /// Peak power.
            /// </summary>
            public double PeakPower {
                set { m_peakPower = value; }
                get { return m_peakPower; }
            }
            /// <summary>
            /// Average power.
            /// </summary>
            public double AvgPower {
                set { m_avgPower = value; }
                get { return m_avgPower; }
            }
            /// <summary>
            /// Status of the operation.  If zero, then successful.  
            /// Otherwise it is a non-zero value corresponding
            /// to an error code.
            /// </summary>
            public int ResultStatus {
                set { m_resultStatus = value; }
                get { return m_resultStatus; }
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="peakPower">Peak power.</param>
            /// <param name="avgPower">Avg power.</param>
            /// <param name="resultStatus">Result status.</param>
            public PeakAvgResult(double peakPower, double avgPower, 
                int resultStatus) {
                m_peakPower = peakPower;
                m_avgPower = avgPower;
                m_resultStatus = resultStatus;
            }
        }

        /// <summary>
        /// Struct returned from Operate as a result of autoranging.
        /// </summary>
        public struct AutoRangeResults {
            /// <summary>
            /// FeGain, NoiseFloor and MpaPreAmpState come from the auto-ranging request on success.
            /// Otherwise they hold the fallback values set by the builder that produced the result.
            /// </summary>
            private double m_peakPower;
            private double m_FeGain;
            private double m_noiseFloor;
            private bool m_mpaPreAmpState;
            private bool m_rangeSuccess;

            /// <summary>
            /// Peak power.
            /// </summary>
            public double PeakPower {
                set { m_peakPower = value; }
                get { return m_peakPower; }
            }
            /// <summary>
            /// FE Gain.
            /// </summary>
            public double FeGain {
                set { m_FeGain = value; }
                get { return m_FeGain; }
            }
            /// <summary>
            /// Noise floor.
            /// </summary>
            public double NoiseFloor {
                set { m_noiseFloor = value; }
                get { return m_noiseFloor; }
            }
            /// <summary>
            /// State of MPA pre-amp.
            /// (High-Band preamp, Low-Band preamp, or bypass)
            /// </summary>
            public bool MpaPreAmpState {
                set { m_mpaPreAmpState = value; }
                get { return m_mpaPreAmpState; }
            }
            /// <summary>
            /// If autoranging was successful or not.
            /// </summary>
            public bool RangeSuccess {
                set { m_rangeSuccess = value; }
                get { return m_rangeSuccess; }
            }

            public AutoRangeResults(double peakPower, double FeGain,
                double noiseFloor, bool mpaPreAmpState, bool rangeSuccess) {
                m_peakPower = peakPower;
                m_FeGain = FeGain;
                m_noiseFloor = noiseFloor;
                m_mpaPreAmpState = mpaPreAmpState;
                m_rangeSuccess = rangeSuccess;
            }
        }
        /// <summary>
        /// Runs one acquisition and turns its outcome into a gain choice. Each call rewrites the
        /// engine settings, so calls can be repeated.
        /// </summary>
        public virtual AutoRangeResults Operate() {
                PeakAvgResult peakAvgResult = DetectPeakAvg();

                AutoRangeResults autoRangeResults;
                // Only a clean capture is passed to the auto-ranging request, and only its peak
                // power is used.
                if (peakAvgResult.ResultStatus == NO_ERROR_AND_WARNING) {
                    autoRangeResults = CalcFeGain(peakAvgResult.PeakPower);
                } else if (peakAvgResult.ResultStatus == ERROR_INDEX_HW_ADC_OVERLOAD) {
                    autoRangeResults = CalcFeGainOverload(peakAvgResult);
                } else {
                    // Any other status, in practice -999, means no usable data was captured.
                    autoRangeResults = CalcFeGainCaptureFailed();
                }

                // Both failure builders always set RangeSuccess false, so any overload or failed
                // capture also posts Settings_Conflict.
                if (!autoRangeResults.RangeSuccess) {
                    var messageServices = InstrumentServiceProvider.GetService<IMessageService>();
                    messageServices.PostErrorMsg(ScpiStatusNumber.Settings_Conflict, 
                        "Auto Range Failure");
                }
                
                return autoRangeResults;
        }

        /// <summary>
        /// Clears the engine's Data and DataFloat values so the acquisition arrays are no longer
        /// referenced from the engine. Call it after the results have been read.
        /// </summary>
        public virtual void ReleaseResources() {
            if (m_acqEngine.Variables.Contains("Data")) {
                ((IMacEngine) m_acqEngine).Variables["Data"].Value = null; 
            }
			if (m_acqEngine.Variables.Contains("DataFloat")) {
				((IMacEngine)m_acqEngine).Variables["DataFloat"].Value = null;
			}
        }

        /// <summary>
        /// Acquire data and detect peak and average power.
        /// </summary>
        /// <returns></returns>
        private PeakAvgResult DetectPeakAvg() {
            // Both branches report powers in dBm. IQ magnitudes go through MagToDBm, while the
            // swept-bucket values are used as they come from the engine, with no conversion.
            double peakPower;
            double avgPower;
            bool captureResultStatus;
            if (AcqDataType == AcquisitionDataType.IQPairs)
            {
                captureResultStatus = CaptureIqRawData();
				if (captureResultStatus) {
					// Only the first ActualAcquisitionPoints entries are scanned, even if the
					// array is longer.
					float[] dataFloat = (float[])((IMacEngine)m_acqEngine).Variables["DataFloat"].Value;
					int numPoints = (int)((IMacEngine)m_acqEngine).Variables["ActualAcquisitionPoints"].Value;
					peakPower = BriroDor.Dsp.MathUtilities.MagMax(dataFloat, 0, numPoints);
					avgPower = BriroDor.Dsp.MathUtilities.MagMean(dataFloat, 0, numPoints);

					peakPower = MagToDBm(peakPower);
					avgPower = MagToDBm(avgPower);
				}
				else {
					peakPower = INVALID_POWER_VALUE;
					avgPower = INVALID_POWER_VALUE;
				}
            }
            else
            {
                captureResultStatus = CaptureSweptBucket();
				if (captureResultStatus) {
					double[] data = (double[])((IMacEngine)m_acqEngine).Variables["Data"].Value;
					// The point count is read back from DataAmount, which
					// SetupParameterSweptAcquisition sets to 1001.
					int numPoints = (int)((IMacEngine)m_acqEngine).Variables["DataAmount"].Value;
					peakPower = BriroDor.Dsp.MathUtilities.Max<double>((double[])data, 0, numPoints);
					avgPower = BriroDor.Dsp.MathUtilities.DBMean(data, 0, numPoints);
				}
				else {
					peakPower = INVALID_POWER_VALUE;
					avgPower = INVALID_POWER_VALUE;
				}
            }

			// Runs after the capture, so it sees the overload flag from the final attempt.
			int errorNumber = GetErrorNumber(captureResultStatus);

            return new PeakAvgResult(peakPower, avgPower, errorNumber);
        }

        /// <summary>
        /// Starts from fixed fallback values. Without a request, only PeakPower and RangeSuccess
        /// (false) are replaced, so FeGain stays -6.0 and NoiseFloor stays DEFAULT_NOISE_FLOOR.
        /// </summary>
        public AutoRangeResults CalcFeGain(double autoPeakPower) {
            AutoRangeResults autoRangeResults = 
                new AutoRangeResults(10.0, -6.0,
                DEFAULT_NOISE_FLOOR, false, true);
            if (m_rfAutoRangingReq != null) {
                // The request takes arrays, one entry per acquisition. With NumAcquisitions = 1,
                // each array holds a single element and every result is read from index 0.
                double[] m_freqArray = new double[1];
                double[] m_peakPower = new double[1];
                m_freqArray[0] = m_centFreq;
                m_peakPower[0] = autoPeakPower;
                m_rfAutoRangingReq.NumAcquisitions = 1;
                m_rfAutoRangingReq.CenterFrequency = m_freqArray;
                m_rfAutoRangingReq.PeakPower = m_peakPower;
                m_rfAutoRangingReq.RFRangingMode = AutoRangingMode.Peak;

                // PreviewSettings returns the computed gain, noise floor, preamp state and success
                // flag per acquisition, and they are copied into the result.
                CompleteEventArgs args = m_rfAutoRangingReq.PreviewSettings();
                autoRangeResults.PeakPower = autoPeakPower;
                autoRangeResults.FeGain = args.AutoFeGain[0];
                autoRangeResults.NoiseFloor = args.NoiseFloor[0];
                autoRangeResults.MpaPreAmpState = args.MPARxPreampOn[0];
                autoRangeResults.RangeSuccess = args.Success[0];
            } else {
                autoRangeResults.PeakPower = autoPeakPower;
                autoRangeResults.RangeSuccess = false;
            }

            return autoRangeResults;
        }

        /// <summary>
        /// No power could be measured, so the result reports INVALID_POWER_VALUE and the minimum
        /// gain.
        /// </summary>
        private AutoRangeResults CalcFeGainCaptureFailed() {
            AutoRangeResults autoRangeResults = 
                new AutoRangeResults(INVALID_POWER_VALUE, m_minFeGainValue,
                DEFAULT_NOISE_FLOOR, false, false);
            
            return autoRangeResults;
        }

        /// <summary>
        /// The peak is estimated from the average power minus the amplitude adjustment, and the
        /// minimum gain is used. For example, an average of -5 dBm with an adjustment of 10 reports
        /// -15.
        /// </summary>
        private AutoRangeResults CalcFeGainOverload(PeakAvgResult peakAvg) {
            AutoRangeResults autoRangeResults = 
                new AutoRangeResults(peakAvg.AvgPower - AmplitudeAdjustment,
                m_minFeGainValue, DEFAULT_NOISE_FLOOR, false, false);
            
            return autoRangeResults;
        }

        private int GetErrorNumber(bool captureResultStatus) {
            // Checking capture failure first means a stale overload flag, left over when Execute
            // failed before the flag was reset, never changes the status.
            if (captureResultStatus == false)
                return ERROR_DATA_CAPTURE_FAILED;
            
            if (m_isIfOverload)//must be after the capture step
                return ERROR_INDEX_HW_ADC_OVERLOAD;
            
            return NO_ERROR_AND_WARNING;   
        }

        /// <summary>
		/// Setup the parameter and call the engine to run RawIQ acquisition
		/// at minimum RF gain. Return the peak and average power
		/// </summary>
		/// <returns></returns>
		private bool CaptureIqRawData()
		{
			// search peak and avg power 
			SetupParameterIQAcquisition();

			// On failure the method returns before resetting m_isIfOverload.
			bool ret = m_acqEngine.Execute();

			if (!ret) {
				return false;
			}
            // The flag is reset and then rebuilt from the table on every capture. Each key is cast
            // to int, so any non-int key would throw InvalidCastException.
            m_isIfOverload = false;
			Hashtable errorLog = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
			foreach( int index in errorLog.Keys)
			{
                if ((index == ERROR_INDEX_HW_ADC_OVERLOAD) || 
                    (index == WARNING_INDEX_HW_ADC_OVERLOAD)) {
                    m_isIfOverload = true;
                }
			}
			// On overload, the capture is repeated once at minimum gain, and the retry's error
			// table alone sets the final flag. If it is still overloaded, the method returns true
			// with the flag set.
			if (m_isIfOverload)// overload. Re acquire at low gain level
			{
				// Only the engine variable changes here; m_FeGain keeps its value, so the next
				// Setup call starts again from the initial gain.
				m_acqEngine.Variables["FrontEndGain"].Value = m_minFeGainValue;

				ret = m_acqEngine.Execute();

				if (!ret) {
					return false;
				}
                m_isIfOverload = false;
				errorLog = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
                foreach (int index in errorLog.Keys)
				{
                    if ((index == ERROR_INDEX_HW_ADC_OVERLOAD) || 
                        (index == WARNING_INDEX_HW_ADC_OVERLOAD)) {
                        m_isIfOverload = true;
                    }
				}
			}

			// The capture counts as successful only if float data exists and the engine reports at
			// least one point.
			int actualAcquisitionPoints = 
				(int)m_acqEngine.Variables["ActualAcquisitionPoints"].Value;

			float[] dataFloat = (float [])m_acqEngine.Variables["DataFloat"].Value;
			if ((dataFloat == null) || (dataFloat.Length == 0) || 
				(actualAcquisitionPoints <= 0)) {
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Setup the parameter and call the engine to run swept acquisition
		/// just for converged spectrum and peak search
		/// </summary>
		/// <returns></returns>
		private bool CaptureSweptBucket()
		{
			// search peak and avg power 
			SetupParameterSweptAcquisition();

			// Same overload-and-retry sequence as the IQ capture. Success here depends only on
			// Data being non-null and non-empty; DataAmount is not checked.
			bool ret = m_acqEngine.Execute();

			if (!ret) {
				return false;
			}
			m_isIfOverload = false;
			Hashtable errorLog = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
			foreach( int index in errorLog.Keys)
			{
				if ((index == ERROR_INDEX_HW_ADC_OVERLOAD) ||
                 (index == WARNING_INDEX_HW_ADC_OVERLOAD)) {
                    m_isIfOverload = true;
                }
			}
			if (m_isIfOverload)// overload. Re acquire at low gain level
			{
				m_acqEngine.Variables["FrontEndGain"].Value = 
					m_minFeGainValue;
				
				ret = m_acqEngine.Execute();

				if (!ret) {
					return false;
				}
                m_isIfOverload = false;
				errorLog = (Hashtable) m_acqEngine.Variables["ErrorsAndWarnings"].Value;
                foreach (int index in errorLog.Keys)
				{
                    if ((index == ERROR_INDEX_HW_ADC_OVERLOAD) || 
                        (index == WARNING_INDEX_HW_ADC_OVERLOAD)) {
                        m_isIfOverload = true;
                    }
				}
			}

			double[] data = (double[])m_acqEngine.Variables["Data"].Value;

			if ((data == null) || (data.Length == 0))
				return false;

			return true;
		}

        private void SetupParameterIQAcquisition()
		{
            // m_ifbw must be set before this runs. At its default of 0, SampleTime becomes
            // positive infinity; with IfBw = 10e6 it is 1e-7 s.
            m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
            m_acqEngine.Variables["FrontEndGain"].Value = m_FeGain;
            m_acqEngine.Variables["FrontEndGainMode"].Value = ManualAutoOff.Manual;
            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
            m_acqEngine.Variables["AcquisitionPoints"].Value = 0;
            m_acqEngine.Variables["AcquisitionTime"].Value = m_iqAcqTime;
            m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
            m_acqEngine.Variables["DataFormat"].Value = DataFormat.FloatData;
            m_acqEngine.Variables["IFBW"].Value = m_ifbw;
            m_acqEngine.Variables["IFTypeAuto"].Value = m_ifTypeAuto;
            m_acqEngine.Variables["LOMode"].Value = LOMode.AutoDontMove;
            m_acqEngine.Variables["PreFilterBW"].Value = DEFAULT_PREFILTER_BW;
            m_acqEngine.Variables["PreFilterEnable"].Value = PreFilterEnable.AutoBySetting;
            m_acqEngine.Variables["SampleTime"].Value = 1.0/m_ifbw;
			m_acqEngine.Variables["VideoDecimation"].Value = m_VideoDecimation;
        }

		/// <summary>
		/// Setup the parameter and call the engine to run swept bucket acquisition
		/// </summary>
		private void SetupParameterSweptAcquisition()
		{
            m_acqEngine.Variables["PlatformDatabase"].Value = m_platformDatabase;
            m_acqEngine.Variables["FrontEndGain"].Value = m_FeGain;
            m_acqEngine.Variables["FrontEndGainMode"].Value = ManualAutoOff.Manual;
            m_acqEngine.Variables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_acqEngine.Variables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
            // The preamp is forced off and the gain is manual, so the measured peak reflects only
            // m_FeGain or the retry's minimum gain.
            m_acqEngine.Variables["PreAmpMode"].Value = PreAmpMode.ForceOff;
            m_acqEngine.Variables["DetectorMode"].Value = m_detectorMode;
            m_acqEngine.Variables["CenterFrequency"].Value = m_centFreq;
            m_acqEngine.Variables["Span"].Value = m_span;
            m_acqEngine.Variables["ResolutionBW"].Value = m_rbw;
            m_acqEngine.Variables["VideoBW"].Value = m_vbw;
            m_acqEngine.Variables["SweepTime"].Value = m_sweepTime;
            // Requests 1001 points; DetectPeakAvg reads DataAmount back as the point count.
            m_acqEngine.Variables["DataAmount"].Value = 1001;
        }

        private double MagToDBm(double x) {
            double linPower;
            // The clamp keeps Log10 away from zero or negative input. At the floor,
            // 20·log10(2.5e-15) ≈ -292.04, added to the volts-squared-to-dBm offset from IoUtils.
            if (x < 2.5e-15) {
                linPower = 2.5e-15;
            } else {
                linPower = x;
            }

            // 20·log10 treats x as an amplitude; x = 1 yields just the IoUtils offset.
            return 20 * Math.Log10(linPower) + IoUtils.GetVoltsSqToDbmForInput();
        }
    }
}
