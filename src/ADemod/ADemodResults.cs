/*
 * Collects the traces and scalar readings of an analog demodulation measurement (AM, FM, PM and FM
 * stereo) and keeps them in step with instrument parameters. The constructor takes the array
 * managers that PrepareResources uses to reserve capacity in each trace segment and leave it
 * empty, while Initialize sets working lengths for the point count and demod type, binds
 * parameters from a data dictionary and subscribes handlers that rebuild X axes or push units and
 * states into the nested MetricsType. Trace setters either copy incoming data or average it with
 * the current average count, and ResetMaxholdMetrics reseeds maxhold readings. Marker helpers
 * convert X positions to point indices and back and read Y values. ResultsComplete is raised when
 * the dirty flag clears or a display unit or view changes, and ReleaseResources removes the
 * handlers Initialize added.
 */
using System;
using Agilent;
using BriroDor.MacUtilities;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
	/// <summary>
	/// Scalar readings live in Metrics, and traces live in the segment fields below. Units, average
	/// state, detector state and X axes are updated by the handlers that Initialize subscribes, so
	/// the order of steps in Initialize decides which values are valid when each handler first
	/// runs.
	/// </summary>
	public class ADemodResults
	{
		/// <summary>
		/// Minimum limit on demod trace for FM demod.
		/// ADemod Defect - ADemod Validation - 2/26/2013
		/// </summary>
		private const double FMMinDemodValue = -1000000000d;
		/// <summary>
		/// Maximum limit on demod trace for FM demod.
		/// ADemod Defect - ADemod Validation - 2/26/2013
		/// </summary>
		private const double FMMaxDemodValue = 1000000000d;
		/// <summary>
		/// Minimum limit on demod trace for PM demod.
		/// ADemod Defect - ADemod Validation - 2/26/2013
		/// </summary>
		private const double PMMinDemodValue = -10000d;
		/// <summary>
		/// Maximum limit on demod trace for PM demod.
		/// ADemod Defect - ADemod Validation - 2/26/2013
		/// </summary>
		private const double PMMaxDemodValue = 10000d;

		/// <summary>
		/// Minimum limit on demod trace for AM demod.
		/// Revised for FR1: ADemod Defect <11016> - US97408 - AM Demod Specifications - 4/10/2014
		/// </summary>
		private const double AMMinDemodValue = -100d;
		/// <summary>
		/// Maximum limit on demod trace for AM demod.
		/// Revised for FR1: ADemod Defect <11016> - US97408 - AM Demod Specifications - 4/10/2014
		/// </summary>
		private const double AMMaxDemodValue = 10000d;

		private const double _minimumRatioValue = Double.NaN;		// Update for RBW ratio values.

		/// <summary>
		/// Starting bounds for maxhold metrics, chosen per demod type by the switch in Initialize
		/// from the constants above; both stay 0 for a demod type that switch does not list.
		/// ResetMaxholdMetrics seeds positive peak and RMS maxhold with the minimum bound and
		/// negative peak maxhold with the maximum bound, so for FM positive peak maxhold starts at
		/// -1e9 and negative peak maxhold at +1e9.
		/// </summary>
		private double _defaultMinTraceValue = 0d;
		private double _defaultMaxTraceValue = 0d;
		/// <summary>
		/// Set by Initialize; decides which arrays Initialize sizes, which dictionary parameters
		/// are bound, which handlers ReleaseResources removes, how the demod time axis is built and
		/// which overload the IEnumParameter marker methods dispatch to.
		/// </summary>
		private DemodType _demodType;

		/// <summary>
		/// Span and center frequency build the RF spectrum X axis and the RfSpectrum marker range.
		/// They are read with an as-cast, so they are null when the entry is missing or of another
		/// type, and StartSpan then returns NaN for RF spectrum markers.
		/// </summary>
		private IFrequencyParameter _span;
		private IFrequencyParameter _cf;
		
		/// <summary>
		/// Sweep time is the span of every demod time axis: OnSweepTimeChanged divides it by the
		/// point count minus one, and StartSpan returns it as the span for time-domain marker
		/// traces.
		/// </summary>
		private ITimeParameter _sweepTime;

		/// <summary>
		/// Mono/Left/Right demod trace offset time.
		/// </summary>
		private ITimeParameter _demodWaveformOffsetTime;

		/// <summary>
		/// Mono/Left/Right demod waveform points.
		/// </summary>
		private IIntParameter _demodWaveformPoints;
		
		/// <summary>
		/// AF start and stop frequencies bound the AF spectrum X axis and the range StartSpan uses
		/// for AF spectrum markers, including all five stereo spectrum traces.
		/// </summary>
		private IFrequencyParameter _afStartFreq;
		private IFrequencyParameter _afStopFreq;

		/// <summary>
		/// DirtyMarker parameter; its value is copied into Dirty, whose setter either reseeds
		/// maxhold readings or raises ResultsComplete.
		/// </summary>
		private IBooleanParameter _dirtyParm;

		/// <summary>
		/// Average Counter is read on every trace update and passed as the averaging count. The
		/// same parameter object is handed to Metrics, so scalar and trace averaging see the same
		/// current count.
		/// </summary>
		private IIntParameter _averageCounter;
		private IBooleanParameter _averageStateParm;

		/// <summary>
		/// Unit and state parameters whose handlers forward the new value into Metrics; only the
		/// unit handlers also raise ResultsComplete.
		/// </summary>
		private IEnumParameter _distortionUnitParm;

		private IBooleanParameter _modRateStateParm;
		private IBooleanParameter _distStateParm;
		private IEnumParameter _detectorStateParm;
		private IEnumParameter _carrierPowerUnitParm;

		/// <summary>
		/// Cached average state; OnAverStateChanged compares it with the new parameter value before
		/// overwriting it, which is how the on-to-off transition is detected.
		/// </summary>
		private bool _averageState;
		private bool _dirty;
		/// <summary>
		/// Point count passed to Initialize. It bounds every copy loop in the trace setters, the
		/// index range given to AverageCore, and the RF, AF and stereo X axes.
		/// </summary>
		private int _points;

		/// <summary>
		/// ADemod E5053-FRA-0005 DT402, placed here for convenience
		/// </summary>
		private ITimeParameter _sampleIntvl_PreDemod;
		/// <summary>
		/// Post-demod sample interval and actual start time give the time step and start for
		/// RfEnvelope and DemodRaw markers. They are bound only for FM, so for other types
		/// StartSpan finds the interval null and returns NaN.
		/// </summary>
		private ITimeParameter _sampleIntvl_PostDemod;
		private ITimeParameter _actualStartTime;

		/// <summary>
		/// Supplied by the constructor and used only by PrepareResources to reserve backing storage
		/// for each segment.
		/// </summary>
		private ArrayManager<float> _arrayManagerFloat;
		private ArrayManager<double> _arrayManagerDouble;

		/// <summary>
		/// PM demod measurement: y-axis unit - Created for WLAN - March 2013
		/// </summary>
		private IEnumParameter _yAxisUnitPM;

		/// <summary>
		/// PM demod measurement: Demod waveform trace unit - Created for WLAN - March 2013
		/// </summary>
		private IEnumParameter _demodWfmUnitPm;

		/// <summary>
		/// PM demod measurement: AF spectrum trace unit - Created for WLAN - March 2013
		/// </summary>
		private IEnumParameter _afSpectrumUnitPm;

		/// <summary>
		/// "Broadcast FM EVM" measurement support
		/// Reference FM representative deviation for RMS ratio calculation in FM and Stereo MPX metrics
		/// </summary>
		private IFrequencyParameter _refDeviation;

		/// <summary>
		/// Stereo measurement display VIEW selection parameter - MPX/Left/Right/Monon/Stereo - 10 Feb 2014
		/// </summary>
		private IEnumParameter _view;

		/// <summary>
		/// Raised when Dirty is set to false, when the distortion or carrier power unit changes,
		/// and when the stereo View parameter changes; state and frequency handlers do not raise
		/// it.
		/// </summary>
		public event EventHandler ResultsComplete;


		/// <summary>
		/// Holds the scalar readings. Most setters pass the new value through Set, which applies
		/// scalar averaging with the shared counter when averaging is on. Distortion and carrier
		/// power setters first convert the incoming value into the current display unit, and the
		/// unit setters convert already-stored values, so a stored value is always in the unit
		/// being shown. PM angle getters instead convert radians to degrees on read.
		/// </summary>
		public class MetricsType
		{
			/// <summary>
			/// Copies of the outer average state and counter, written through AverageState and
			/// AverageCounter; every averaged setter reads both.
			/// </summary>
			private bool _averageState;
			private IIntParameter _averageCounter;

			public double CenterFrequency = 0;
			private double m_CarrierPower = 0;
			private double m_CarrierFreqError = 0;
			private bool m_ModulationRateState;
			private double m_ModulationRate = 0;
			private bool m_DistortionState;
			private double m_SINAD = 0;
			private double m_SNR = 0;

            /// <summary>
            /// Display units start at dBm and dB. Initialize then sets them from the dictionary,
            /// and the unit setters convert stored values only when the unit actually differs from
            /// the current one.
            /// </summary>
            private CarrierPowerDisplay m_carrierPowerUnit = CarrierPowerDisplay.dBm;
			private DistortionDisplay m_distortionUnit = DistortionDisplay.dB;
			/// <summary>
			/// NoiseDistortionOverCarrier
			/// </summary>
			private double m_DistortionOverTotalPower = 0;			
			private double m_THD = 0;
			private DetectorMetricState m_DetectorState;
			/// <summary>
			/// Set by Initialize, true only for PM; together with IsYAxisUnitInDeg it makes the
			/// angle getters return degrees.
			/// </summary>
			public bool IsPM = false;

            /// <summary>
            /// E5053-FRA-3481
            /// </summary>
            public bool IsYAxisUnitInDeg = false;
			/// <summary>
			/// Peaks and RMS are stored as received; for PM they stay in radians, and conversion
			/// happens only in the getters, so a unit switch needs no stored-value conversion.
			/// </summary>
			private double m_PosPeak = 0;
			private double m_NegPeak = 0;
			private double m_RMS = 0;
			/// <summary>
			/// The RMS reference and ratio start as NaN, so RMSRatio reports NaN until a nonzero
			/// reference is set.
			/// </summary>
			private double m_RMSRatio = Double.NaN;	// DEFECT RBW ratio = NaN
			private double m_RMSRef = Double.NaN;		// DEFECT RBW ratio = NaN
			/// <summary>
			/// Maxhold values start as NaN. They get numeric seeds only when ResetMaxholdMetrics
			/// runs with averaging on, and they go back to NaN when averaging is switched off.
			/// </summary>
			private double m_PosPeakMaxhold = Double.NaN;	// DEFECT Maxhold, Starts from NaN instead of Infinite
			private double m_NegPeakMaxhold = Double.NaN;  // DEFECT Maxhold, Starts from NaN instead of Zero
			/// <summary>
			/// Public field with no averaging or conversion; ResetMaxholdMetrics and
			/// OnAverStateChanged both set it to NaN.
			/// </summary>
			public  double RMSRatioMaxHold;			// Update for RBW ratio maxhold values.
			private double m_RMSMaxhold = Double.NaN;		// DEFECT RMS and Ratio maxhold
			private double m_LeftToRightInDB = 0;
			private double m_MonoToStereoInDB = 0;

			/// <summary>
			/// "Broadcast FM EVM" measurement support
			/// Reference FM representative deviation for RMS ratio calculation in FM and Stereo MPX metrics
			/// </summary>
			private double _refDeviation = 0.0;

			#region Stereo FM demod metrics

			//////////////////////

			private double m_MPXDevPosPk = 0;
			/// <summary>
			/// Each stereo channel group follows one pattern: averaged positive peak, negative peak
			/// and RMS; an RMS reference and ratio that start as NaN; public maxhold fields written
			/// without averaging; and per-channel modulation frequency and distortion readings.
			/// </summary>
			private double m_MPXDevNegPk = 0;
			private double m_MPXDevRMS = 0;
			private double m_MPXDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_MPXDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			/// <summary>
			/// Public maxhold fields start at the double default of 0 until ResetMaxholdMetrics or
			/// OnAverStateChanged sets them. Because every _dBFS getter treats 0 as no reading, a
			/// fresh value shows as NaN in dB form.
			/// </summary>
			public  double MPXDevPosPkMaxhold;
			public  double MPXDevNegPkMaxhold;
			public  double MPXDevRMSMaxhold;
			public  double MPXDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_MPXModFreq = 0;
			private double m_MPXSINAD = 0;
            private double m_MPXDistortion = 0;
			private double m_MPXTHD = 0;

			//////////////////////

			private double m_monoDevPosPk = 0;
			private double m_monoDevNegPk = 0;
			private double m_monoDevRMS = 0;
			private double m_monoDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_monoDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double MonoDevPosPkMaxhold;
			public  double MonoDevNegPkMaxhold;
			public  double MonoDevRMSMaxhold;
			public  double MonoDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_monoModFreq = 0;
			private double m_monoSINAD = 0;
			private double m_monoDistortion = 0;
			private double m_monoTHD = 0;

			//////////////////////

			private double m_stereoDevPosPk = 0;
			private double m_stereoDevNegPk = 0;
			private double m_stereoDevRMS = 0;
			private double m_stereoDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_stereoDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double StereoDevPosPkMaxhold;
			public  double StereoDevNegPkMaxhold;
			public  double StereoDevRMSMaxhold;
			public  double StereoDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_stereoModFreq = 0;
			private double m_stereoPhaseErr = 0;
			private double m_stereoFreqErr = 0;

			//////////////////////

			private double m_leftDevPosPk = 0;
			private double m_leftDevNegPk = 0;
			private double m_leftDevRMS = 0;
			private double m_leftDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_leftDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double LeftDevPosPkMaxhold;
			public  double LeftDevNegPkMaxhold;
			public  double LeftDevRMSMaxhold;
			public  double LeftDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_leftModFreq = 0;
			private double m_leftSINAD = 0;
			private double m_leftDistortion = 0;
			private double m_leftTHD = 0;

			//////////////////////

			private double m_rightDevPosPk = 0;
			private double m_rightDevNegPk = 0;
			private double m_rightDevRMS = 0;
			private double m_rightDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_rightDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double RightDevPosPkMaxhold;
			public  double RightDevNegPkMaxhold;
			public  double RightDevRMSMaxhold;
			public  double RightDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_rightModFreq = 0;
			private double m_rightSINAD = 0;
			private double m_rightDistortion = 0;
			private double m_rightTHD = 0;
			
			//////////////////////


			private bool   m_pilotDetected = false;
			/// <summary>
			/// Pilot readings use the same peak, RMS and ratio pattern as the channels above. The
			/// detected flag is only stored and returned.
			/// </summary>
			private double m_pilotDevPosPk = 0;
			private double m_pilotDevNegPk = 0;
			private double m_pilotDevRMS = 0;
			private double m_pilotDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_pilotDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double PilotDevPosPkMaxhold;
			public  double PilotDevNegPkMaxhold;
			public  double PilotDevRMSMaxhold;
			public  double PilotDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_pilotModFreq = 0;

			//////////////////////

			private bool   m_RDSDetected = false;
			/// <summary>
			/// RDS readings add frequency and phase error (both averaged), a message bit string
			/// with its length, and block counts and block error rate, which are stored as given.
			/// </summary>
			private double m_RDSDevPosPk = 0;
			private double m_RDSDevNegPk = 0;
			private double m_RDSDevRMS = 0;
			private double m_RDSDevRMSRatio = Double.NaN;			// Update for RBW ratio values.
			private double m_RDSDevRMSRef = Double.NaN;			// Update for RBW ratio values.
			public  double RDSDevPosPkMaxhold;
			public  double RDSDevNegPkMaxhold;
			public  double RDSDevRMSMaxhold;
			public  double RDSDevRMSRatioMaxhold;		// Update for RBW ratio maxhold values.
			private double m_RDSFreqError = 0;
			private double m_RDSPhaseError = 0;
			private int    m_RDSMsgVLen = 0;
			private string m_RDSMsgBits;
			private double m_RDSErrBlockCount = 0;
			private double m_RDSTotalBlockCount = 0;
			private double m_RDSBLER  = 0;

			//////////////////////
			//////////////////////

			private string m_RDS_GroupType0_TA = "---";
			/// <summary>
			/// These RDS group fields hold decoded text, start as "---" until assigned, and pass
			/// through their properties unchanged.
			/// </summary>
			private string m_RDS_GroupType0_MS = "---";
			private string m_RDS_GroupType0_PS = "---";
			private string m_RDS_GroupType0_AFS = "---";
			private string m_RDS_GroupType0_AF = "---";
			
			private string m_RDS_GroupType0_PTY = "---";
			private string m_RDS_GroupType0_Compress = "---";
			private string m_RDS_GroupType0_Artificial = "---";
			private string m_RDS_GroupType0_Stereo = "---";
			
			private string m_RDS_GroupType1_LA = "---";
			private string m_RDS_GroupType1_ECC = "---";
			private string m_RDS_GroupType1_PINC = "---";
			private string m_RDS_GroupType1_Langurage = "---";
			
			private string m_RDS_GroupType2_Text = "---";

			private string m_RDS_GroupType4_MJD = "---";
			private string m_RDS_GroupType4_UTCH = "---";
			private string m_RDS_GroupType4_UTCM = "---";
			private string m_RDS_GroupType4_LTO = "---";

			#endregion
			
			#region FM/AM/PM Measurement common metrics functions

			//03 Aug 2012: Revised for PM measurement implementation.
			private double ConvertToDB(double value)
			{
                if (value > 0.0)
                {
                    return 20 * Math.Log10(value / 100.0);
                }
                else
                {
                    return double.NaN;
                }
			}

			//03 Aug 2012: Added for PM measurement implementation.
			private double ConvertToPct(double value)
			{
				// Inverse of ConvertToDB: -40 dB gives 100*10^(-2) = 1 percent. NaN stays NaN, so
				// a value blanked by a zero reading in dB does not come back as 0 percent after a
				// unit switch.
				return 100 * Math.Pow(10, (double) value / 20);
			}

			/// <summary>
			/// 09/14/2010: Updated for CR247: ADemod Avg dwell support 
			/// </summary>
			private double Set(double NewValue, double OldValue, bool averState, IIntParameter averCountParm)
			{
				// Scalar averaging helper used by most setters. With averaging off, or a count of
				// 0 or 1, the new value replaces the old one. With a larger count, the new and old
				// values are combined through Averaging.DoAverage in scalar mode using that count.
				// The counter is read only when averaging is on.
				if (averState)
				{
					//Since these metrics are not trace, so defaulting to scalar averaging.

					//E5053-FRA-3542: Ambient Test - When average is ON, avg counter is LONG_MAX.
					int averCount = averCountParm.Value;
					// A count of 1 takes the new value unchanged, which also reseeds the running
					// average.
					if (averCount > 1)
					{
						NewValue = Averaging.DoAverage(NewValue, OldValue, averCount, Averaging.AverageType.Scalar);
					}
				}
				return NewValue;
			}

			/// <summary>
			/// 09/14/2010: Updated for CR247: ADemod Avg dwell support
			/// </summary>
			public bool AverageState
			{
				get { return _averageState; }
				set { _averageState = value; }
			}
			public IIntParameter AverageCounter
			{
				get { return _averageCounter; }
				set { _averageCounter = value; }
			}  
			public CarrierPowerDisplay CarrierPowerUnit
			{
				get { return m_carrierPowerUnit; }
				// On an actual unit change, the stored carrier power is converted between dBm and
				// the other unit, so earlier averaged values keep their meaning. The unit is
				// assigned after the conversion so a repeated value causes no conversion.
				set
				{
					if (m_carrierPowerUnit != value)
					{
						if (value == CarrierPowerDisplay.dBm)
						{
                            m_CarrierPower = ConvertNonlinearAmplitude.WattToDbm(m_CarrierPower);
						}
						else
						{
                            m_CarrierPower = ConvertNonlinearAmplitude.DbmToWatt(m_CarrierPower);
						}
					}
					m_carrierPowerUnit = value;
				}
			}
			public double CarrierPower
			{
				get { return m_CarrierPower; }
				set 
				{
					// Incoming carrier power is taken as dBm and converted first when another unit
					// is shown. Averaging then runs in the display unit, so the stored value
					// always matches CarrierPowerUnit.
					if (m_carrierPowerUnit != CarrierPowerDisplay.dBm)
					{
                        value = ConvertNonlinearAmplitude.DbmToWatt(value);
					}

					m_CarrierPower = Set(value, m_CarrierPower, _averageState,_averageCounter);
				}
			}
			public double CarrierFreqError
			{
				get { return m_CarrierFreqError; }
				set { m_CarrierFreqError = Set(value, m_CarrierFreqError, _averageState, _averageCounter);  }
			}
			public bool ModulationRateState
			{
				get { return m_ModulationRateState; }
				set 
				{
					// Only a true-to-false transition blanks the modulation frequency readings of
					// every channel to NaN. Switching on leaves them NaN until new values are set.
					if(m_ModulationRateState && !value)
					{
						m_ModulationRate = Double.NaN;
						m_MPXModFreq = Double.NaN;
						m_monoModFreq = Double.NaN;
						m_stereoModFreq = Double.NaN;
						m_leftModFreq = Double.NaN;
						m_rightModFreq = Double.NaN;
						m_pilotModFreq = Double.NaN;
					}
					m_ModulationRateState = value;
				}
			}
			public double ModulationRate
			{
				get { return m_ModulationRate; }
				set { m_ModulationRate = Set(value, m_ModulationRate, _averageState, _averageCounter); }
			}
			public bool DistortionState
			{
				get { return m_DistortionState; }
				set
				{
					// Only a true-to-false transition blanks every distortion, SINAD, SNR and THD
					// reading across the MPX, mono, left and right channels. Switching on leaves
					// them NaN until new values arrive.
					if(m_DistortionState && !value)
					{
                        m_DistortionOverTotalPower = Double.NaN;
                        m_SINAD = Double.NaN;
                        m_SNR = Double.NaN;
                        m_THD = Double.NaN;
                        m_MPXDistortion = Double.NaN;
                        m_monoDistortion = Double.NaN;
                        m_leftDistortion = Double.NaN;
                        m_rightDistortion = Double.NaN;
                        m_MPXSINAD = Double.NaN;
                        m_monoSINAD = Double.NaN;
                        m_leftSINAD = Double.NaN;
                        m_rightSINAD = Double.NaN;
                        m_MPXTHD = Double.NaN;
                        m_monoTHD = Double.NaN;
                        m_leftTHD = Double.NaN;
                        m_rightTHD = Double.NaN;
					}
					m_DistortionState = value;
				}
			}
			public double SINAD
			{
				get { return m_SINAD; }
				set { m_SINAD = Set(value, m_SINAD, _averageState, _averageCounter); }
			}
			public double SNR
			{
				get { return m_SNR; }
				set { m_SNR = Set(value, m_SNR, _averageState, _averageCounter); }
			}
			public DistortionDisplay DistortionUnit
			{
				get { return m_distortionUnit; }
				set
				{
					// On an actual unit change, every stored distortion and THD value is converted
					// in place, for example 1 percent becomes -40 dB. SINAD and SNR are not
					// touched by a unit change.
					if (m_distortionUnit != value)
					{
						if (value == DistortionDisplay.dB)
						{
							m_DistortionOverTotalPower = ConvertToDB(m_DistortionOverTotalPower);
							m_THD = ConvertToDB(m_THD);

							m_MPXDistortion = ConvertToDB(m_MPXDistortion);
							m_monoDistortion = ConvertToDB(m_monoDistortion);
							m_leftDistortion = ConvertToDB(m_leftDistortion);
							m_rightDistortion = ConvertToDB(m_rightDistortion);

							m_leftTHD = ConvertToDB(m_leftTHD);
							m_MPXTHD = ConvertToDB(m_MPXTHD);
							m_monoTHD = ConvertToDB(m_monoTHD);
							m_rightTHD = ConvertToDB(m_rightTHD);

						}
						else
						{
							m_DistortionOverTotalPower = ConvertToPct(m_DistortionOverTotalPower);
							m_THD = ConvertToPct(m_THD);

							m_MPXDistortion = ConvertToPct(m_MPXDistortion);
							m_monoDistortion = ConvertToPct(m_monoDistortion);
							m_leftDistortion = ConvertToPct(m_leftDistortion);
							m_rightDistortion = ConvertToPct(m_rightDistortion);

							m_leftTHD = ConvertToPct(m_leftTHD);
							m_MPXTHD = ConvertToPct(m_MPXTHD);
							m_monoTHD = ConvertToPct(m_monoTHD);
							m_rightTHD = ConvertToPct(m_rightTHD);
						}
					}
					m_distortionUnit = value;
				}
			}
			public double DistortionOverTotalPower
			{
				get { return m_DistortionOverTotalPower; }
				set
				{
					// Incoming distortion is taken as a percentage and converted to dB first when
					// dB is shown, so 10 percent is stored as -20 dB. Averaging then runs in the
					// display unit.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_DistortionOverTotalPower = Set(value, m_DistortionOverTotalPower, _averageState,_averageCounter);
				}
			}

			public double THD
			{
				get { return m_THD; }
				set
				{
					// Same unit handling as DistortionOverTotalPower: a percentage is converted to
					// dB before averaging when dB is shown.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_THD = Set(value, m_THD, _averageState,_averageCounter);
				}
			}
			public DetectorMetricState DetectorState
			{
				get { return m_DetectorState; }
				set { m_DetectorState = value; }
			}
			public double PosPeak
			{
				get 
				{
					// For PM with degree units, radians are scaled by 180/pi on read, so 1.5708
					// rad reads as about 90. The stored value is unchanged either way.
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_PosPeak * 180 / Math.PI;
						}
						else
						{
							return m_PosPeak;
						}
					}
                    else
                    {
						return m_PosPeak;
					}
				}
				set {m_PosPeak = Set(value, m_PosPeak, _averageState,_averageCounter);}
			}
			public double MidPeak
			{
				// Half the peak-to-peak excursion, built from the converting getters so it follows
				// the PM degree setting. With PosPeak 3 and NegPeak -1 it gives (3 - (-1)) / 2 =
				// 2.
				get {return (PosPeak - NegPeak) / 2;}
			}
			public double NegPeak
			{
				get
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_NegPeak * 180 / Math.PI;
						}
						else
						{
							return m_NegPeak;
						}
					}
                    else
                    {
						return m_NegPeak;
					}
				}
				set {m_NegPeak = Set(value, m_NegPeak, _averageState,_averageCounter);}
			}
			public double RMS
			{
				get 
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_RMS * 180 / Math.PI;
						}
						else
						{
							return m_RMS;
						}
					}
                    else
                    {
						return m_RMS; 
					}
				}
				set {m_RMS = Set(value, m_RMS, _averageState,_averageCounter);}
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double RMSRatio
			{
				get 
				{ 
					// Ratio in dB of the current RMS to the reference RMS. It is NaN when either
					// value is 0 or NaN, otherwise 20*log10(RMS/RMSRef), so RMS 2 and reference 1
					// give about 6.02 dB. Both getters apply the same degree scaling, so the ratio
					// does not depend on the PM unit. The result is recomputed and cached on every
					// read.
					if (m_RMSRef == 0 || m_RMS == 0 || Double.IsNaN(m_RMSRef) || Double.IsNaN(m_RMS))
						m_RMSRatio = Double.NaN;
					else							// Update for RBW ratio values.
						m_RMSRatio = 20 * Math.Log10(RMS / RMSRef);
					return m_RMSRatio; 
				}
			}
			public double RMSRef
			{
				get 
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_RMSRef * 180 / Math.PI;
						}
						else
						{
							return m_RMSRef;
						}
					}
                    else
                    {
						return m_RMSRef; 
					}
				}
				// The reference is stored without averaging or unit conversion; a reference of 0
				// makes RMSRatio NaN.
				set { m_RMSRef = value; }
			}

			public double PosPeakMaxhold
			{
				get
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_PosPeakMaxhold * 180 / Math.PI;
						}
						else
						{
							return m_PosPeakMaxhold;
						}
					}
                    else
                    {
						return m_PosPeakMaxhold;
					}
				}
				// Maxhold values are stored directly, with no averaging. For PM the degree
				// conversion happens only in the getter.
				set {m_PosPeakMaxhold = value;}
			}
			public double MidPeakMaxhold
			{
				// Half of positive minus negative maxhold; it is NaN whenever either side is NaN,
				// as it is after averaging is switched off.
				get {return (PosPeakMaxhold - NegPeakMaxhold) / 2;}
			}
			public double NegPeakMaxhold
			{
				get 
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_NegPeakMaxhold * 180 / Math.PI;
						}
						else
						{
							return m_NegPeakMaxhold;
						}
					}
                    else
                    {
						return m_NegPeakMaxhold;
					}
				}
				set {m_NegPeakMaxhold = value;}
			}

			public double RMSMaxhold
			{
				get 
				{
					if (IsPM)
                    {
                        //E5053-FRA-3481
						if (IsYAxisUnitInDeg)
						{
							//Converting to Degrees metric value
							return m_RMSMaxhold * 180 / Math.PI;
						}
						else
						{
							return m_RMSMaxhold;
						}
					}
                    else
                    {
						return m_RMSMaxhold;
					}
				}
				set {m_RMSMaxhold = value;}
			}
			public double LeftToRightInDB
			{
				get { return m_LeftToRightInDB; }
				set { m_LeftToRightInDB = Set(value, m_LeftToRightInDB, _averageState, _averageCounter); }
			}
			public double MonoToStereoInDB
			{
				get { return m_MonoToStereoInDB; }
				set { m_MonoToStereoInDB = Set(value, m_MonoToStereoInDB,_averageState, _averageCounter);}
			}

			/// <summary>
			/// "Broadcast FM EVM" measurement support
			/// Reference FM representative deviation for RMS ratio calculation in FM and Stereo MPX metrics
			/// Emphasis filter group delay has to be considered for RDS signal.
			///	Emphasis	Low pass filter corner frequency (Hz)	50 microsecond filter peak pre-emphasis (Hz)	Filter group delay "d" at RDS IF frequency (microsecond)
			///		US									500									15000								0.145
			///		Europe								1000									2125								0.631
			///		Europe								1000									3183								0.528
			/// (d @ 60 kHz = 39.1333333333337; d @ 57 kHz = 17.15350201788359)
			///	With 50 KHz FM deviation, there would be ~2.0079 Hz deviation due to the filter group delay.
			/// ref TS-218 - Deviation Ratio Measurement Testing
			/// </summary>
			public double RefDeviation
			{
				// Written from the outer RefDeviation parameter, at Initialize and on every
				// change, for FM stereo; it is the divisor of all _dBFS getters.
				get { return _refDeviation; }
				set { _refDeviation = value; }
			}

			public double RDSDevPosPk_dBFS
			{
				get
				{
					// dB relative to the reference deviation: 20*log10(value/RefDeviation), so
					// 5000 against a reference of 50000 gives -20 dB. Zero or NaN returns NaN
					// instead of negative infinity.
					if ((RDSDevPosPk == 0) || (Double.IsNaN(RDSDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevPosPk / RefDeviation);
				}
			}
			public double RDSDevNegPk_dBFS
			{
				get
				{
					// The negative peak is divided by the negated reference so a negative
					// deviation gives a positive ratio: -5000 over -50000 is 0.1, or -20 dB.
					if ((RDSDevNegPk == 0) || (Double.IsNaN(RDSDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevNegPk / (-RefDeviation));
				}
			}
			public double RDSDevMidPk_dBFS
			{
				get
				{
					// Uses the RDS mid peak, half the peak-to-peak, against the same reference.
					if ((RDSDevMidPk == 0) || (Double.IsNaN(RDSDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevMidPk / RefDeviation);
				}
			}
			public double RDSDevRMS_dBFS
			{
				get
				{
					if ((RDSDevRMS == 0) || (Double.IsNaN(RDSDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevRMS / RefDeviation);
				}
			}
			public double RDSDevRMSRef_dBFS
			{
				get
				{
					if ((RDSDevRMSRef == 0) || (Double.IsNaN(RDSDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevRMSRef / RefDeviation);
				}
			}
			public double RDSDevPosPkMaxhold_dBFS
			{
				get
				{
					// Maxhold forms read the public maxhold fields. A still-zero field counts as
					// no reading and returns NaN.
					if ((RDSDevPosPkMaxhold == 0) || (Double.IsNaN(RDSDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevPosPkMaxhold / RefDeviation);
				}
			}
			public double RDSDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((RDSDevNegPkMaxhold == 0) || (Double.IsNaN(RDSDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double RDSDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((RDSDevMidPkMaxhold == 0) || (Double.IsNaN(RDSDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevMidPkMaxhold / RefDeviation);
				}
			}
			public double RDSDevRMSMaxhold_dBFS
			{
				get
				{
					if ((RDSDevRMSMaxhold == 0) || (Double.IsNaN(RDSDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RDSDevRMSMaxhold / RefDeviation);
				}
			}
			#endregion

			#region Stereo FM demod metrics functions

			public double MPXDevPosPk
			{
				// MPX peaks and RMS go through scalar averaging; these getters do no degree
				// conversion.
				get { return m_MPXDevPosPk; }
				set { m_MPXDevPosPk = Set(value, m_MPXDevPosPk, _averageState,_averageCounter); }
			}
			public double MPXDevNegPk
			{
				get { return m_MPXDevNegPk; }
				set { m_MPXDevNegPk = Set(value, m_MPXDevNegPk, _averageState,_averageCounter); }
			}
			public double MPXDevMidPk
			{
				// Computed from the stored fields: with positive peak 60000 and negative peak
				// -40000 it gives 50000.
				get { return (m_MPXDevPosPk - m_MPXDevNegPk) / 2; }
			}
			public double MPXDevRMS
			{
				get { return m_MPXDevRMS; }
				set { m_MPXDevRMS = Set(value, m_MPXDevRMS, _averageState,_averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double MPXDevRMSRatio
			{
				get 
				{ 
					// Same rule as RMSRatio, read from the stored MPX fields: NaN if either value
					// is 0 or NaN, otherwise 20*log10(RMS/reference), cached on each read.
					if (m_MPXDevRMSRef == 0 || m_MPXDevRMS == 0 || Double.IsNaN(m_MPXDevRMSRef) || Double.IsNaN(m_MPXDevRMS))
						m_MPXDevRMSRatio = Double.NaN;
					else
						m_MPXDevRMSRatio = 20 * Math.Log10(m_MPXDevRMS / m_MPXDevRMSRef);
					return m_MPXDevRMSRatio; 
				}
			}
			public double MPXDevRMSRef
			{
				get { return m_MPXDevRMSRef; }
				set { m_MPXDevRMSRef = value; }
			}
			public double MPXDevMidPkMaxhold
			{
				get { return (MPXDevPosPkMaxhold - MPXDevNegPkMaxhold) / 2; }
			}

			public double MPXDevPosPk_dBFS
			{
				get
				{
					// 20*log10(MPX positive peak / RefDeviation); zero or NaN returns NaN.
					if ((MPXDevPosPk == 0) || (Double.IsNaN(MPXDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevPosPk / RefDeviation);
				}
			}
			public double MPXDevNegPk_dBFS
			{
				get
				{
					// Besides 0 and NaN, a value of exactly -999 also returns NaN; otherwise the
					// negative peak is divided by the negated reference so the ratio is positive.
					if ((MPXDevNegPk == -999) || (MPXDevNegPk == 0) || (Double.IsNaN(MPXDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevNegPk / (-RefDeviation));
				}
			}
			public double MPXDevMidPk_dBFS
			{
				get
				{
					if ((MPXDevMidPk == 0) || (Double.IsNaN(MPXDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevMidPk / RefDeviation);
				}
			}
			public double MPXDevRMS_dBFS
			{
				get
				{
					if ((MPXDevRMS == 0) || (Double.IsNaN(MPXDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevRMS / RefDeviation);
				}
			}
			public double MPXDevRMSRef_dBFS
			{
				get
				{
					if ((MPXDevRMSRef == 0) || (Double.IsNaN(MPXDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevRMSRef / RefDeviation);
				}
			}
			public double MPXDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((MPXDevPosPkMaxhold == 0) || (Double.IsNaN(MPXDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevPosPkMaxhold / RefDeviation);
				}
			}
			public double MPXDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((MPXDevNegPkMaxhold == -999) || (MPXDevNegPkMaxhold == 0) || (Double.IsNaN(MPXDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double MPXDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((MPXDevMidPkMaxhold == 0) || (Double.IsNaN(MPXDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevMidPkMaxhold / RefDeviation);
				}
			}
			public double MPXDevRMSMaxhold_dBFS
			{
				get
				{
					if ((MPXDevRMSMaxhold == 0) || (Double.IsNaN(MPXDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MPXDevRMSMaxhold / RefDeviation);
				}
			}

			public double MPXModFreq
			{
				get { return m_MPXModFreq; }
				set { m_MPXModFreq = Set(value, m_MPXModFreq, _averageState,_averageCounter); }
			}
			public double MPXSINAD
			{
				get { return m_MPXSINAD; }
				set { m_MPXSINAD = Set(value, m_MPXSINAD, _averageState,_averageCounter); }
			}

			/// <summary>
			/// 2/27/2014 - Request for Scale Distortion to include Stereo measurement
			/// </summary>
            public double MPXDistortion  
			{
				get { return m_MPXDistortion; }
				set
				{
					// Same unit handling as the main distortion: a percentage is converted to dB
					// before averaging when dB is shown.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_MPXDistortion = Set(value, m_MPXDistortion, _averageState, _averageCounter); 
				}
			}


			public double MPXTHD
			{
				get { return m_MPXTHD; }
				set
				{
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_MPXTHD = Set(value, m_MPXTHD, _averageState,_averageCounter);
				}
			}

			//////////////////////

			public double MonoDevPosPk
			{
				// Mono channel readings use the same averaging and NaN rules as the MPX group
				// above.
				get { return m_monoDevPosPk; }
				set { m_monoDevPosPk = Set(value, m_monoDevPosPk, _averageState,_averageCounter); }
			}
			public double MonoDevNegPk
			{
				get { return m_monoDevNegPk; }
				set { m_monoDevNegPk = Set(value, m_monoDevNegPk, _averageState,_averageCounter); }
			}
			public double MonoDevMidPk
			{
				get { return (m_monoDevPosPk - m_monoDevNegPk) / 2; }
			}
			public double MonoDevRMS
			{
				get { return m_monoDevRMS; }
				set { m_monoDevRMS = Set(value, m_monoDevRMS, _averageState,_averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double MonoDevRMSRatio
			{
				get 
				{ 
					// Mono RMS against its reference in dB, NaN when either value is 0 or NaN.
					if (m_monoDevRMSRef == 0 || m_monoDevRMS == 0 || Double.IsNaN(m_monoDevRMSRef) || Double.IsNaN(m_monoDevRMS))
						m_monoDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_monoDevRMSRatio = 20 * Math.Log10(m_monoDevRMS / m_monoDevRMSRef);
					return m_monoDevRMSRatio; 
				}
			}
			public double MonoDevRMSRef
			{
				get { return m_monoDevRMSRef; }
				set { m_monoDevRMSRef = value; }
			}
			public double MonoDevMidPkMaxhold
			{
				get { return (MonoDevPosPkMaxhold - MonoDevNegPkMaxhold) / 2; }
			}

			public double MonoDevPosPk_dBFS
			{
				get
				{
					if ((MonoDevPosPk == 0) || (Double.IsNaN(MonoDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevPosPk / RefDeviation);
				}
			}
			public double MonoDevNegPk_dBFS
			{
				get
				{
					// A negative peak of -999, 0 or NaN reports NaN; otherwise the ratio is taken
					// against the negated reference.
					if ((MonoDevNegPk == -999) || (MonoDevNegPk == 0) || (Double.IsNaN(MonoDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevNegPk / (-RefDeviation));
				}
			}
			public double MonoDevMidPk_dBFS
			{
				get
				{
					if ((MonoDevMidPk == 0) || (Double.IsNaN(MonoDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevMidPk / RefDeviation);
				}
			}
			public double MonoDevRMS_dBFS
			{
				get
				{
					if ((MonoDevRMS == 0) || (Double.IsNaN(MonoDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevRMS / RefDeviation);
				}
			}
			public double MonoDevRMSRef_dBFS
			{
				get
				{
					if ((MonoDevRMSRef == 0) || (Double.IsNaN(MonoDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevRMSRef / RefDeviation);
				}
			}
			public double MonoDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((MonoDevPosPkMaxhold == 0) || (Double.IsNaN(MonoDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevPosPkMaxhold / RefDeviation);
				}
			}
			public double MonoDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((MonoDevNegPkMaxhold == -999) || (MonoDevNegPkMaxhold == 0) || (Double.IsNaN(MonoDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double MonoDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((MonoDevMidPkMaxhold == 0) || (Double.IsNaN(MonoDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevMidPkMaxhold / RefDeviation);
				}
			}
			public double MonoDevRMSMaxhold_dBFS
			{
				get
				{
					if ((MonoDevRMSMaxhold == 0) || (Double.IsNaN(MonoDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(MonoDevRMSMaxhold / RefDeviation);
				}
			}

			public double MonoModFreq
			{
				get { return m_monoModFreq; }
				set { m_monoModFreq = Set(value, m_monoModFreq, _averageState,_averageCounter); }
			}
			public double MonoSINAD
			{
				get { return m_monoSINAD; }
				set { m_monoSINAD = Set(value, m_monoSINAD, _averageState,_averageCounter); }
			}
            public double MonoDistortion  
			{
				get { return m_monoDistortion; }
				set
				{
					// Mono distortion is converted to dB before averaging when dB is shown, and
					// converted in place by DistortionUnit.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_monoDistortion = Set(value, m_monoDistortion, _averageState,_averageCounter); 
				}
			}
			public double MonoTHD
			{
				get { return m_monoTHD; }
				set
				{
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_monoTHD = Set(value, m_monoTHD, _averageState,_averageCounter); 
				}
			}

			//////////////////////

			public double StereoDevPosPk
			{
				// Stereo channel readings follow the MPX pattern; this group also carries phase
				// and frequency error and has no distortion readings.
				get { return m_stereoDevPosPk; }
				set { m_stereoDevPosPk = Set(value, m_stereoDevPosPk, _averageState,_averageCounter); }
			}
			public double StereoDevNegPk
			{
				get { return m_stereoDevNegPk; }
				set { m_stereoDevNegPk = Set(value, m_stereoDevNegPk, _averageState,_averageCounter); }
			}
			public double StereoDevMidPk
			{
				get { return (m_stereoDevPosPk - m_stereoDevNegPk) / 2; }
			}
			public double StereoDevRMS
			{
				get { return m_stereoDevRMS; }
				set { m_stereoDevRMS = Set(value, m_stereoDevRMS, _averageState,_averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double StereoDevRMSRatio
			{
				get 
				{ 
					if (m_stereoDevRMSRef == 0 || m_stereoDevRMS == 0 || Double.IsNaN(m_stereoDevRMSRef) || Double.IsNaN(m_stereoDevRMS))
						m_stereoDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_stereoDevRMSRatio = 20 * Math.Log10(m_stereoDevRMS / m_stereoDevRMSRef);
					return m_stereoDevRMSRatio; 
				}
			}
			public double StereoDevRMSRef
			{
				get { return m_stereoDevRMSRef; }
				set { m_stereoDevRMSRef = value; }
			}
			public double StereoDevMidPkMaxhold
			{
				get { return (StereoDevPosPkMaxhold - StereoDevNegPkMaxhold) / 2; }
			}

			public double StereoDevPosPk_dBFS
			{
				get
				{
					if ((StereoDevPosPk == 0) || (Double.IsNaN(StereoDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevPosPk / RefDeviation);
				}
			}
			public double StereoDevNegPk_dBFS
			{
				get
				{
					// Same -999, 0 and NaN guard as the other negative peak dBFS getters.
					if ((StereoDevNegPk == -999) || (StereoDevNegPk == 0) || (Double.IsNaN(StereoDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevNegPk / (-RefDeviation));
				}
			}
			public double StereoDevMidPk_dBFS
			{
				get
				{
					if ((StereoDevMidPk == 0) || (Double.IsNaN(StereoDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevMidPk / RefDeviation);
				}
			}
			public double StereoDevRMS_dBFS
			{
				get
				{
					if ((StereoDevRMS == 0) || (Double.IsNaN(StereoDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevRMS / RefDeviation);
				}
			}
			public double StereoDevRMSRef_dBFS
			{
				get
				{
					if ((StereoDevRMSRef == 0) || (Double.IsNaN(StereoDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevRMSRef / RefDeviation);
				}
			}
			public double StereoDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((StereoDevPosPkMaxhold == 0) || (Double.IsNaN(StereoDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevPosPkMaxhold / RefDeviation);
				}
			}
			public double StereoDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((StereoDevNegPkMaxhold == -999) || (StereoDevNegPkMaxhold == 0) || (Double.IsNaN(StereoDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double StereoDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((StereoDevMidPkMaxhold == 0) || (Double.IsNaN(StereoDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevMidPkMaxhold / RefDeviation);
				}
			}
			public double StereoDevRMSMaxhold_dBFS
			{
				get
				{
					if ((StereoDevRMSMaxhold == 0) || (Double.IsNaN(StereoDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(StereoDevRMSMaxhold / RefDeviation);
				}
			}

			public double StereoModFreq
			{
				get { return m_stereoModFreq; }
				set { m_stereoModFreq = Set(value, m_stereoModFreq, _averageState,_averageCounter); }
			}
			/// <summary>
			/// Phase and frequency error are scalar-averaged like the deviation readings.
			/// </summary>
			public double StereoPhaseErr
			{
				get { return m_stereoPhaseErr; }
				set { m_stereoPhaseErr = Set(value, m_stereoPhaseErr, _averageState,_averageCounter); }
			}
			public double StereoFreqErr
			{
				get { return m_stereoFreqErr; }
				set { m_stereoFreqErr = Set(value, m_stereoFreqErr, _averageState,_averageCounter); }
			}
			//////////////////////

			public double LeftDevPosPk
			{
				// Left channel readings follow the MPX pattern, including the distortion and THD
				// unit handling.
				get { return m_leftDevPosPk; }
				set { m_leftDevPosPk = Set(value, m_leftDevPosPk, _averageState,_averageCounter); }
			}
			public double LeftDevNegPk
			{
				get { return m_leftDevNegPk; }
				set { m_leftDevNegPk = Set(value, m_leftDevNegPk, _averageState,_averageCounter); }
			}
			public double LeftDevMidPk
			{
				get { return (m_leftDevPosPk - m_leftDevNegPk) / 2; }
			}
			public double LeftDevRMS
			{
				get { return m_leftDevRMS; }
				set { m_leftDevRMS = Set(value, m_leftDevRMS, _averageState,_averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double LeftDevRMSRatio
			{
				get 
				{ 
					if (m_leftDevRMSRef == 0 || m_leftDevRMS == 0 || Double.IsNaN(m_leftDevRMSRef) || Double.IsNaN(m_leftDevRMS))
						m_leftDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_leftDevRMSRatio = 20 * Math.Log10(m_leftDevRMS / m_leftDevRMSRef);
					return m_leftDevRMSRatio; 
				}
			}
			public double LeftDevRMSRef
			{
				get { return m_leftDevRMSRef; }
				set { m_leftDevRMSRef = value; }
			}
			public double LeftDevMidPkMaxhold
			{
				get { return (LeftDevPosPkMaxhold - LeftDevNegPkMaxhold) / 2; }
			}

			public double LeftDevPosPk_dBFS
			{
				get
				{
					if ((LeftDevPosPk == 0) || (Double.IsNaN(LeftDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevPosPk / RefDeviation);
				}
			}
			public double LeftDevNegPk_dBFS
			{
				get
				{
					// Same -999, 0 and NaN guard; otherwise the ratio is taken against the negated
					// reference.
					if ((LeftDevNegPk == -999) || (LeftDevNegPk == 0) || (Double.IsNaN(LeftDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevNegPk / (-RefDeviation));
				}
			}
			public double LeftDevMidPk_dBFS
			{
				get
				{
					if ((LeftDevMidPk == 0) || (Double.IsNaN(LeftDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevMidPk / RefDeviation);
				}
			}
			public double LeftDevRMS_dBFS
			{
				get
				{
					if ((LeftDevRMS == 0) || (Double.IsNaN(LeftDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevRMS / RefDeviation);
				}
			}
			public double LeftDevRMSRef_dBFS
			{
				get
				{
					if ((LeftDevRMSRef == 0) || (Double.IsNaN(LeftDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevRMSRef / RefDeviation);
				}
			}
			public double LeftDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((LeftDevPosPkMaxhold == 0) || (Double.IsNaN(LeftDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevPosPkMaxhold / RefDeviation);
				}
			}
			public double LeftDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((LeftDevNegPkMaxhold == -999) || (LeftDevNegPkMaxhold == 0) || (Double.IsNaN(LeftDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double LeftDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((LeftDevMidPkMaxhold == 0) || (Double.IsNaN(LeftDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevMidPkMaxhold / RefDeviation);
				}
			}
			public double LeftDevRMSMaxhold_dBFS
			{
				get
				{
					if ((LeftDevRMSMaxhold == 0) || (Double.IsNaN(LeftDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(LeftDevRMSMaxhold / RefDeviation);
				}
			}

			public double LeftModFreq
			{
				get { return m_leftModFreq; }
				set { m_leftModFreq = Set(value, m_leftModFreq, _averageState,_averageCounter); }
			}
			public double LeftSINAD
			{
				get { return m_leftSINAD; }
				set { m_leftSINAD = Set(value, m_leftSINAD, _averageState,_averageCounter); }
			}
            public double LeftDistortion  
			{
				get { return m_leftDistortion; }
				set
				{
					// Converted to dB before averaging when dB is shown, and converted in place by
					// DistortionUnit.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_leftDistortion = Set(value, m_leftDistortion, _averageState,_averageCounter); 
				}
			}
			public double LeftTHD
			{
				get { return m_leftTHD; }
				set
				{
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_leftTHD = Set(value, m_leftTHD, _averageState,_averageCounter); 
				}
			}
	
			//////////////////////

			public double RightDevPosPk
			{
				// Right channel readings mirror the left channel group.
				get { return m_rightDevPosPk; }
				set { m_rightDevPosPk = Set(value, m_rightDevPosPk, _averageState,_averageCounter); }
			}
			public double RightDevNegPk
			{
				get { return m_rightDevNegPk; }
				set { m_rightDevNegPk = Set(value, m_rightDevNegPk, _averageState,_averageCounter); }
			}
			public double RightDevMidPk
			{
				get { return (m_rightDevPosPk - m_rightDevNegPk) / 2; }
			}
			public double RightDevRMS
			{
				get { return m_rightDevRMS; }
				set { m_rightDevRMS = Set(value, m_rightDevRMS, _averageState,_averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double RightDevRMSRatio
			{
				get 
				{ 
					if (m_rightDevRMSRef == 0 || m_rightDevRMS == 0 || Double.IsNaN(m_rightDevRMSRef) || Double.IsNaN(m_rightDevRMS))
						m_rightDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_rightDevRMSRatio = 20 * Math.Log10(m_rightDevRMS / m_rightDevRMSRef);
					return m_rightDevRMSRatio; 
				}
			}
			public double RightDevRMSRef
			{
				get { return m_rightDevRMSRef; }
				set { m_rightDevRMSRef = value; }
			}
			public double RightDevMidPkMaxhold
			{
				get { return (RightDevPosPkMaxhold - RightDevNegPkMaxhold) / 2; }
			}

			public double RightDevPosPk_dBFS
			{
				get
				{
					if ((RightDevPosPk == 0) || (Double.IsNaN(RightDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevPosPk / RefDeviation);
				}
			}
			public double RightDevNegPk_dBFS
			{
				get
				{
					// Same -999, 0 and NaN guard as the other negative peak dBFS getters.
					if ((RightDevNegPk == -999) || (RightDevNegPk == 0) || (Double.IsNaN(RightDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevNegPk / (-RefDeviation));
				}
			}
			public double RightDevMidPk_dBFS
			{
				get
				{
					if ((RightDevMidPk == 0) || (Double.IsNaN(RightDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevMidPk / RefDeviation);
				}
			}
			public double RightDevRMS_dBFS
			{
				get
				{
					if ((RightDevRMS == 0) || (Double.IsNaN(RightDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevRMS / RefDeviation);
				}
			}
			public double RightDevRMSRef_dBFS
			{
				get
				{
					if ((RightDevRMSRef == 0) || (Double.IsNaN(RightDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevRMSRef / RefDeviation);
				}
			}
			public double RightDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((RightDevPosPkMaxhold == 0) || (Double.IsNaN(RightDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevPosPkMaxhold / RefDeviation);
				}
			}
			public double RightDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((RightDevNegPkMaxhold == -999) || (RightDevNegPkMaxhold == 0) || (Double.IsNaN(RightDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double RightDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((RightDevMidPkMaxhold == 0) || (Double.IsNaN(RightDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevMidPkMaxhold / RefDeviation);
				}
			}
			public double RightDevRMSMaxhold_dBFS
			{
				get
				{
					if ((RightDevRMSMaxhold == 0) || (Double.IsNaN(RightDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(RightDevRMSMaxhold / RefDeviation);
				}
			}

			public double RightModFreq
			{
				get { return m_rightModFreq; }
				set { m_rightModFreq = Set(value, m_rightModFreq, _averageState,_averageCounter); }
			}
			public double RightSINAD
			{
				get { return m_rightSINAD; }
				set { m_rightSINAD = Set(value, m_rightSINAD, _averageState,_averageCounter); }
			}
            public double RightDistortion  
			{
				get { return m_rightDistortion; }
				set
				{
					// Converted to dB before averaging when dB is shown, and converted in place by
					// DistortionUnit.
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_rightDistortion = Set(value, m_rightDistortion, _averageState,_averageCounter); 
				}
			}
			public double RightTHD
			{
				get { return m_rightTHD; }
				set
				{
					if (m_distortionUnit == DistortionDisplay.dB)
					{
						value = ConvertToDB(value);
					}

					m_rightTHD = Set(value, m_rightTHD, _averageState,_averageCounter); 
				}
			}
			//////////////////////

			public bool PilotDetected
			{
				// Pilot detection flag, stored as given without averaging.
				get { return m_pilotDetected; }
				set { m_pilotDetected = value; }
			}
			public double PilotDevPosPk
			{
				get { return m_pilotDevPosPk; }
				set { m_pilotDevPosPk = Set(value, m_pilotDevPosPk, _averageState, _averageCounter); }
			}
			public double PilotDevNegPk
			{
				get { return m_pilotDevNegPk; }
				set { m_pilotDevNegPk = Set(value, m_pilotDevNegPk, _averageState, _averageCounter); }
			}
			public double PilotDevMidPk
			{
				get { return (m_pilotDevPosPk - m_pilotDevNegPk) / 2; }
			}
			public double PilotDevRMS
			{
				get { return m_pilotDevRMS; }
				set { m_pilotDevRMS = Set(value, m_pilotDevRMS, _averageState, _averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double PilotDevRMSRatio
			{
				get
				{
					// Pilot RMS against its reference in dB, NaN when either value is 0 or NaN.
					if (m_pilotDevRMSRef == 0 || m_pilotDevRMS == 0 || Double.IsNaN(m_pilotDevRMSRef) || Double.IsNaN(m_pilotDevRMS))
						m_pilotDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_pilotDevRMSRatio = 20 * Math.Log10(m_pilotDevRMS / m_pilotDevRMSRef);
					return m_pilotDevRMSRatio;
				}
			}
			public double PilotDevRMSRef
			{
				get { return m_pilotDevRMSRef; }
				set { m_pilotDevRMSRef = value; }
			}
			public double PilotDevMidPkMaxhold
			{
				get { return (PilotDevPosPkMaxhold - PilotDevNegPkMaxhold) / 2; }
			}

			public double PilotDevPosPk_dBFS
			{
				get
				{
					if ((PilotDevPosPk == 0) || (Double.IsNaN(PilotDevPosPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevPosPk / RefDeviation);
				}
			}
			public double PilotDevNegPk_dBFS
			{
				get
				{
					// Same -999, 0 and NaN guard as the other negative peak dBFS getters.
					if ((PilotDevNegPk == -999) || (PilotDevNegPk == 0) || (Double.IsNaN(PilotDevNegPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevNegPk / (-RefDeviation));
				}
			}
			public double PilotDevMidPk_dBFS
			{
				get
				{
					if ((PilotDevMidPk == 0) || (Double.IsNaN(PilotDevMidPk)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevMidPk / RefDeviation);
				}
			}
			public double PilotDevRMS_dBFS
			{
				get
				{
					if ((PilotDevRMS == 0) || (Double.IsNaN(PilotDevRMS)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevRMS / RefDeviation);
				}
			}
			public double PilotDevRMSRef_dBFS
			{
				get
				{
					if ((PilotDevRMSRef == 0) || (Double.IsNaN(PilotDevRMSRef)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevRMSRef / RefDeviation);
				}
			}
			public double PilotDevPosPkMaxhold_dBFS
			{
				get
				{
					if ((PilotDevPosPkMaxhold == 0) || (Double.IsNaN(PilotDevPosPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevPosPkMaxhold / RefDeviation);
				}
			}
			public double PilotDevNegPkMaxhold_dBFS
			{
				get
				{
					if ((PilotDevNegPkMaxhold == -999) || (PilotDevNegPkMaxhold == 0) || (Double.IsNaN(PilotDevNegPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevNegPkMaxhold / (-RefDeviation));
				}
			}
			public double PilotDevMidPkMaxhold_dBFS
			{
				get
				{
					if ((PilotDevMidPkMaxhold == 0) || (Double.IsNaN(PilotDevMidPkMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevMidPkMaxhold / RefDeviation);
				}
			}
			public double PilotDevRMSMaxhold_dBFS
			{
				get
				{
					if ((PilotDevRMSMaxhold == 0) || (Double.IsNaN(PilotDevRMSMaxhold)))
					{
						return Double.NaN;
					}
					return 20d * Math.Log10(PilotDevRMSMaxhold / RefDeviation);
				}
			}

			public double PilotModFreq
			{
				get { return m_pilotModFreq; }
				set { m_pilotModFreq = Set(value, m_pilotModFreq, _averageState, _averageCounter); }
			}

			//////////////////////

			public bool RDSDetected
			{
				// RDS detection flag, stored as given.
				get { return m_RDSDetected; }
				set { m_RDSDetected = value; }
			}
			public double RDSDevPosPk
			{
				get { return m_RDSDevPosPk; }
				set { m_RDSDevPosPk = Set(value, m_RDSDevPosPk, _averageState, _averageCounter); }
			}
			public double RDSDevNegPk
			{
				get { return m_RDSDevNegPk; }
				set { m_RDSDevNegPk = Set(value, m_RDSDevNegPk, _averageState, _averageCounter); }
			}
			public double RDSDevMidPk
			{
				get { return (m_RDSDevPosPk - m_RDSDevNegPk) / 2; }
			}
			public double RDSDevRMS
			{
				get { return m_RDSDevRMS; }
				set { m_RDSDevRMS = Set(value, m_RDSDevRMS, _averageState, _averageCounter); }
			}

			/// <summary>
			/// Update for RBW ratio values.
			/// </summary>
			public double RDSDevRMSRatio
			{
				get 
				{
					// RDS RMS against its reference in dB, NaN when either value is 0 or NaN.
					if (m_RDSDevRMSRef == 0 || m_RDSDevRMS == 0 || Double.IsNaN(m_RDSDevRMSRef) || Double.IsNaN(m_RDSDevRMS))
						m_RDSDevRMSRatio = Double.NaN;
					else			// Update for RBW ratio values.
						m_RDSDevRMSRatio = 20 * Math.Log10(m_RDSDevRMS / m_RDSDevRMSRef);
					return m_RDSDevRMSRatio; 
				}
			}
			public double RDSDevRMSRef
			{
				get { return m_RDSDevRMSRef; }
				set { m_RDSDevRMSRef = value; }
			}
			public double RDSDevMidPkMaxhold
			{
				get { return (RDSDevPosPkMaxhold - RDSDevNegPkMaxhold) / 2; }
			}

			/// <summary>
			/// RDS frequency and phase error are scalar-averaged.
			/// </summary>
			public double RDSFreqError
			{
				get { return m_RDSFreqError; }
				set { m_RDSFreqError = Set(value, m_RDSFreqError, _averageState, _averageCounter); }
			}

			public double RDSPhaseError
			{
				get { return m_RDSPhaseError; }
				set { m_RDSPhaseError = Set(value, m_RDSPhaseError, _averageState, _averageCounter); }
			}

			/// <summary>
			/// Message length and bits are stored as given; the bit string starts as null.
			/// </summary>
			public int RDSMsgVLen
			{
				get { return m_RDSMsgVLen; }
				set { m_RDSMsgVLen = value; }
			}
			public string RDSMsgBits
			{
				get { return m_RDSMsgBits; }
				set { m_RDSMsgBits = value; }
			}
			/// <summary>
			/// Block counts and block error rate are stored without averaging, so each write
			/// replaces the previous value.
			/// </summary>
			public double RDSErrBlockCount
			{
				get { return m_RDSErrBlockCount; }
				set { m_RDSErrBlockCount = value; }
			}
			public double RDSTotalBlockCount
			{
				get { return m_RDSTotalBlockCount; }
				set { m_RDSTotalBlockCount = value; }
			}
			public double RDSBLER
			{
				get { return m_RDSBLER; }
				set { m_RDSBLER = value; }
			}
			/// <summary>
			/// Decoded RDS group text passes through unchanged and keeps "---" until assigned.
			/// </summary>
			public string RDS_GroupType0_TA
			{
				get { return m_RDS_GroupType0_TA; }
				set { m_RDS_GroupType0_TA = value; }
			}
			public string RDS_GroupType0_MS
			{
				get { return m_RDS_GroupType0_MS; }
				set { m_RDS_GroupType0_MS = value; }
			}
			public string RDS_GroupType0_PS
			{
				get { return m_RDS_GroupType0_PS; }
				set { m_RDS_GroupType0_PS = value; }
			}
			public string RDS_GroupType0_AFS
			{
				get { return m_RDS_GroupType0_AFS; }
				set { m_RDS_GroupType0_AFS = value; }
			}
			public string RDS_GroupType0_AF
			{
				get { return m_RDS_GroupType0_AF; }
				set { m_RDS_GroupType0_AF = value; }
			}
			public string RDS_GroupType0_PTY
			{
				get { return m_RDS_GroupType0_PTY; }
				set { m_RDS_GroupType0_PTY = value; }
			}
			public string RDS_GroupType0_Compress
			{
				get { return m_RDS_GroupType0_Compress; }
				set { m_RDS_GroupType0_Compress = value; }
			}
			public string RDS_GroupType0_Artificial
			{
				get { return m_RDS_GroupType0_Artificial; }
				set { m_RDS_GroupType0_Artificial = value; }
			}
			public string RDS_GroupType0_Stereo
			{
				get { return m_RDS_GroupType0_Stereo; }
				set { m_RDS_GroupType0_Stereo = value; }
			}
			public string RDS_GroupType1_LA
			{
				get { return m_RDS_GroupType1_LA; }
				set { m_RDS_GroupType1_LA = value; }
			}
			public string RDS_GroupType1_ECC
			{
				get { return m_RDS_GroupType1_ECC; }
				set { m_RDS_GroupType1_ECC = value; }
			}
			public string RDS_GroupType1_PINC
			{
				get { return m_RDS_GroupType1_PINC; }
				set { m_RDS_GroupType1_PINC = value; }
			}
			public string RDS_GroupType1_Langurage
			{
				get { return m_RDS_GroupType1_Langurage; }
				set { m_RDS_GroupType1_Langurage = value; }
			}
			public string RDS_GroupType2_Text
			{
				get { return m_RDS_GroupType2_Text; }
				set { m_RDS_GroupType2_Text = value; }
			}
			public string RDS_GroupType4_MJD
			{
				get { return m_RDS_GroupType4_MJD; }
				set { m_RDS_GroupType4_MJD = value; }
			}
			public string RDS_GroupType4_UTCH
			{
				get { return m_RDS_GroupType4_UTCH; }
				set { m_RDS_GroupType4_UTCH = value; }
			}
			public string RDS_GroupType4_UTCM
			{
				get { return m_RDS_GroupType4_UTCM; }
				set { m_RDS_GroupType4_UTCM = value; }
			}
			public string RDS_GroupType4_LTO
			{
				get { return m_RDS_GroupType4_LTO; }
				set { m_RDS_GroupType4_LTO = value; }
			}
			#endregion
		}

		/// <summary>
		/// Working traces behind the averaging setters. Their capacity comes from PrepareResources
		/// and their length from Initialize.
		/// </summary>
		private ArraySegmentEx<double> _refDemodTraceY = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _demodTraceY = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _rfSpectrumY = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _afSpectrumY = new ArraySegmentEx<double>();

		/// <summary>
		/// Unwrapped phase traces are exposed read-only and set to length 0 by Initialize; nothing
		/// shown here fills them.
		/// </summary>
		private ArraySegmentEx<double> _refUnwrapPhase = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _measUnwrapPhase = new ArraySegmentEx<double>();

		/// <summary>
		/// IQ Raw Data trace copy. Updated at the end of each sweep.
		/// Marker results will be fetched from this trace.
		/// This will ensure no modification to the live trace data.
		/// </summary>
		private ArraySegmentEx<float> _iqRawDataTrace_Copy = new ArraySegmentEx<float>();

		/// <summary>
		/// Demod Raw Data trace copy. Updated at the end of each sweep.
		/// Marker results will be fetched from this trace.
		/// This will ensure no modification to the live trace data.
		/// </summary>
		private ArraySegmentEx<float> _demodRawDataTrace_Copy = new ArraySegmentEx<float>();	
		
		/// <summary>
		/// RF Envelope trace copy. Updated at the end of each sweep.
		/// Marker results will be fetched from this trace.
		/// This will ensure no modification to the live trace data.
		/// </summary>
		private ArraySegmentEx<float> _rfEnvelopeTrace_Copy = new ArraySegmentEx<float>();	

		
		/// <summary>
		/// X axes rebuilt by the frequency, AF and sweep time handlers; a marker index maps to the
		/// same index in these arrays.
		/// </summary>
		public ArraySegmentEx<double> RFSpectrumX = new ArraySegmentEx<double>();
		public ArraySegmentEx<double> AFSpectrumX = new ArraySegmentEx<double>();
		public ArraySegmentEx<double> DemodTraceX = new ArraySegmentEx<double>();
		
		/// <summary>
		/// Max, min and average hold traces written by the DemodTraceY setter while averaging is
		/// on.
		/// </summary>
		public ArraySegmentEx<double> DemodMaxTraceY = new ArraySegmentEx<double>();
		public ArraySegmentEx<double> DemodMinTraceY = new ArraySegmentEx<double>();
		public ArraySegmentEx<double> DemodAvgTraceY = new ArraySegmentEx<double>();
		
		/// <summary>
		/// Sized by Initialize to twice the point count; PrepareResources reserves twice the demod
		/// waveform maximum for it.
		/// </summary>
		public ArraySegmentEx<double> XYTrace = new ArraySegmentEx<double>();
		/// <summary>
		/// Single Metrics instance whose units, states and averaging settings the handlers keep
		/// current.
		/// </summary>
		public MetricsType Metrics = new MetricsType();

		/// <summary>
		/// Float counterparts of the double traces, sized alongside them by Initialize and
		/// PrepareResources; the shown code does not fill them.
		/// </summary>
		public ArraySegmentEx<float> DemodTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RefDemodTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RFSpectrumY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> AFSpectrumY_Float = new ArraySegmentEx<float>();

		public ArraySegmentEx<float> DemodMaxTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> DemodMinTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> DemodAvgTraceY_Float = new ArraySegmentEx<float>();

		/// <summary>
		/// AF spectrum in dBc/Hz
		/// </summary>
		private ArraySegmentEx<double> m_AFSpectrumYInDbcPerHz = new ArraySegmentEx<double>();

		/// <summary>
		/// AF spectrum in dBc/Hz
		/// </summary>
		public ArraySegmentEx<float> AFSpectrumYInDbcPerHz_Float = new ArraySegmentEx<float>();

		/// <summary>
		/// Demod trace in Degrees
		/// </summary>
		private ArraySegmentEx<double> m_DemodTraceYInDeg = new ArraySegmentEx<double>();

		/// <summary>
		/// AF spectrum in Degrees
		/// </summary>
		private ArraySegmentEx<double> m_AFSpectrumYInDeg = new ArraySegmentEx<double>();

		/// <summary>
		/// Demod max hold trace in Degrees
		/// </summary>
		public ArraySegmentEx<double> DemodMaxTraceYInDeg = new ArraySegmentEx<double>();

		/// <summary>
		/// Demod min hold trace in Degrees
		/// </summary>
		public ArraySegmentEx<double> DemodMinTraceYInDeg = new ArraySegmentEx<double>();

		/// <summary>
		/// Demod average hold trace in Degrees
		/// </summary>
		public ArraySegmentEx<double> DemodAvgTraceYInDeg = new ArraySegmentEx<double>();

		/// <summary>
		/// Float forms of the PM degree traces, sized only for PM.
		/// </summary>
		public ArraySegmentEx<float> DemodTraceYInDeg_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> AFSpectrumYInDeg_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> DemodMaxTraceYInDeg_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> DemodMinTraceYInDeg_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> DemodAvgTraceYInDeg_Float = new ArraySegmentEx<float>();

		/// <summary>
		/// FM Stereo - MONO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> MonoDemodMaxTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - MONO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> MonoDemodMinTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - MONO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> MonoDemodAvgTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - STEREO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> StereoDemodMaxTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - STEREO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> StereoDemodMinTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - STEREO measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> StereoDemodAvgTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - LEFT measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> LDemodMaxTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - LEFT measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> LDemodMinTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - LEFT measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> LDemodAvgTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - RIGHT measurement Y traces
		/// </summary>
		public ArraySegmentEx<double> RDemodMaxTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - RIGHT demod Y traces
		/// </summary>
		public ArraySegmentEx<double> RDemodMinTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// FM Stereo - RIGHT demod Y traces
		/// </summary>
		public ArraySegmentEx<double> RDemodAvgTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// Mono demod trace Y
		/// X axes: Demod trace : DemodTraceX[], spectrum: RFSpectrumX[]
		/// </summary>
		private ArraySegmentEx<double> _monoDemodTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// Stereo demod trace Y
		/// X axes: Demod trace : DemodTraceX[], spectrum: RFSpectrumX[]
		/// </summary>
		private ArraySegmentEx<double> _stereoDemodTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// Left demod trace Y
		/// X axes: Demod trace : DemodTraceX[], spectrum: RFSpectrumX[]
		/// </summary>
		private ArraySegmentEx<double> _leftDemodTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// Right demod trace Y
		/// X axes: Demod trace : DemodTraceX[], spectrum: RFSpectrumX[]
		/// </summary>
		private ArraySegmentEx<double> _rightDemodTraceY = new ArraySegmentEx<double>();

		/// <summary>
		/// Mono spectrum trace Y
		/// </summary>
		private ArraySegmentEx<double> _monoSpectrumY = new ArraySegmentEx<double>();

		/// <summary>
		/// Stereo spectrum trace Y
		/// </summary>
		private ArraySegmentEx<double> _stereoSpectrumY = new ArraySegmentEx<double>();

		/// <summary>
		/// Left spectrum trace Y
		/// </summary>
		private ArraySegmentEx<double> _leftSpectrumY = new ArraySegmentEx<double>();

		/// <summary>
		/// Right spectrum trace Y
		/// </summary>
		private ArraySegmentEx<double> _rightSpectrumY = new ArraySegmentEx<double>();

		#region FM Stereo metrics float data traces

		/// <summary>
		/// Float forms of the stereo channel traces, sized and reserved only for FM stereo.
		/// </summary>
		public ArraySegmentEx<float> MonoDemodMaxTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> MonoDemodMinTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> MonoDemodAvgTraceY_Float = new ArraySegmentEx<float>();

		public ArraySegmentEx<float> StereoDemodMaxTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> StereoDemodMinTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> StereoDemodAvgTraceY_Float = new ArraySegmentEx<float>();

		public ArraySegmentEx<float> LDemodMaxTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> LDemodMinTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> LDemodAvgTraceY_Float = new ArraySegmentEx<float>();
		
		public ArraySegmentEx<float> RDemodMaxTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RDemodMinTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RDemodAvgTraceY_Float = new ArraySegmentEx<float>();

		/// <summary>
		/// Float live demod traces for each stereo channel.
		/// </summary>
		public ArraySegmentEx<float> MonoDemodTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> StereoDemodTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> LDemodTraceY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RDemodTraceY_Float = new ArraySegmentEx<float>();

		/// <summary>
		/// Float spectrum traces for each stereo channel.
		/// </summary>
		public ArraySegmentEx<float> MonoSpectrumY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> StereoSpectrumY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> LSpectrumY_Float = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> RSpectrumY_Float = new ArraySegmentEx<float>();
	
		#endregion
		
		private void Set(double[] value, double[] trace, AverageType averType, int K)
		{
			// Averages value into trace over indices 0 to _points - 1 with count K, using
			// AverageCore's log-power or power routine as chosen by the caller.
			switch (averType)
			{
				case AverageType.Log:
					AverageCore.LogPwrAvg(value, 0, _points - 1, trace, 0, K, 0.0);
					break;
				case AverageType.Power:
					AverageCore.PwrAvg(value, 0, _points - 1, trace, 0, K, 0.0);
					break;
				default:
					trace = value;
					break;
			}
		}

		private void Set(ArraySegmentEx<double> value, ArraySegmentEx<double> trace, AverageType averType, int K)
		{
			 // Unwraps both segments to their inner arrays so AverageCore works on the same
			 // storage the segments expose.
			 Set(value.InnerArray(), trace.InnerArray(), averType, K);
		}

		public ADemodResults(ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
		{
			// Stores the managers only; no arrays are reserved until PrepareResources runs.
			_arrayManagerDouble = arrayManagerDouble;
			_arrayManagerFloat = arrayManagerFloat;
		}

        /// <summary>
		/// 09/14/2010: Updated for CR247: ADemod Avg dwell support 
		/// </summary>
		public void Initialize(IDataDictionary dict, int points, DemodType demodType)
		{
			// The point count and demod type are stored first because every Resize below and each
			// handler called during Initialize reads them.
			_points = points;
			_demodType = demodType;
			// Traces common to all demod types are sized to the point count, so the setters and
			// X-axis builders can index 0 to points - 1.
			_rfSpectrumY.Resize(_points);				
			RFSpectrumX.Resize(_points);					
			_afSpectrumY.Resize(_points);				
			AFSpectrumX.Resize(_points);					
			DemodTraceX.Resize(_points);					

			DemodMaxTraceY.Resize(_points);			
			DemodMinTraceY.Resize(_points);			
			DemodAvgTraceY.Resize(_points);			

			_demodTraceY.Resize(_points);				
			// Reference and unwrapped phase traces are set to length 0 and filled elsewhere;
			// FetchYFromTrace reports NaN for DemodRef until then.
			_refDemodTraceY.Resize(0);					
			_refUnwrapPhase.Resize(0);					
			_measUnwrapPhase.Resize(0);					

			// Float display traces are sized to match their double sources.
			RFSpectrumY_Float.Resize(_points);			
			AFSpectrumY_Float.Resize(_points);			

			DemodMaxTraceY_Float.Resize(_points);		
			DemodMinTraceY_Float.Resize(_points);			
			DemodAvgTraceY_Float.Resize(_points);		
			DemodTraceY_Float.Resize(_points);			
			RefDemodTraceY_Float.Resize(0);				

			// Only AM gets the dBc/Hz spectrum arrays.
			if (_demodType == DemodType.AM)
			{
				m_AFSpectrumYInDbcPerHz.Resize(_points);
				AFSpectrumYInDbcPerHz_Float.Resize(_points);	
			}

			// Only PM gets the degree traces, matching the degree branch in FetchYFromTrace.
			if (_demodType == DemodType.PM)
			{
				m_DemodTraceYInDeg.Resize(_points);
				m_AFSpectrumYInDeg.Resize(_points);			
				DemodMaxTraceYInDeg.Resize(_points);	
				DemodMinTraceYInDeg.Resize(_points);	
				DemodAvgTraceYInDeg.Resize(_points);	
				DemodMaxTraceYInDeg_Float.Resize(_points);
				DemodMinTraceYInDeg_Float.Resize(_points);
				DemodAvgTraceYInDeg_Float.Resize(_points);
				DemodTraceYInDeg_Float.Resize(_points);
				AFSpectrumYInDeg_Float.Resize(_points);
			}

			// Only FM stereo gets the per-channel spectrum, demod and hold traces with their float
			// forms.
			if (_demodType == DemodType.FM_STEREO)
			{
				_monoSpectrumY.Resize(_points);
				_stereoSpectrumY.Resize(_points);
				_leftSpectrumY.Resize(_points);
				_rightSpectrumY.Resize(_points);

				MonoDemodMaxTraceY.Resize(_points);
				MonoDemodMinTraceY.Resize(_points);
				MonoDemodAvgTraceY.Resize(_points);
				_monoDemodTraceY.Resize(_points);
	
				StereoDemodMaxTraceY.Resize(_points);
				StereoDemodMinTraceY.Resize(_points);
				StereoDemodAvgTraceY.Resize(_points);
				_stereoDemodTraceY.Resize(_points);
	
				LDemodMaxTraceY.Resize(_points);
				LDemodMinTraceY.Resize(_points);
				LDemodAvgTraceY.Resize(_points);
				_leftDemodTraceY.Resize(_points);

				RDemodMaxTraceY.Resize(_points);
				RDemodMinTraceY.Resize(_points);
				RDemodAvgTraceY.Resize(_points);
				_rightDemodTraceY.Resize(_points);


				MonoSpectrumY_Float.Resize(_points);
				StereoSpectrumY_Float.Resize(_points);
				LSpectrumY_Float.Resize(_points);
				RSpectrumY_Float.Resize(_points);
	
				MonoDemodMaxTraceY_Float.Resize(_points);
				MonoDemodMinTraceY_Float.Resize(_points);
				MonoDemodAvgTraceY_Float.Resize(_points);
				MonoDemodTraceY_Float.Resize(_points);
	
				StereoDemodMaxTraceY_Float.Resize(_points);
				StereoDemodMinTraceY_Float.Resize(_points);
				StereoDemodAvgTraceY_Float.Resize(_points);
				StereoDemodTraceY_Float.Resize(_points);

				LDemodMaxTraceY_Float.Resize(_points);
				LDemodMinTraceY_Float.Resize(_points);
				LDemodAvgTraceY_Float.Resize(_points);
				LDemodTraceY_Float.Resize(_points);

				RDemodMaxTraceY_Float.Resize(_points);
				RDemodMinTraceY_Float.Resize(_points);
				RDemodAvgTraceY_Float.Resize(_points);
				RDemodTraceY_Float.Resize(_points);
			}

			// Chooses the maxhold seed bounds and the PM flag for Metrics. Types not listed keep
			// both bounds at 0.
			switch(_demodType)
			{
				case (DemodType.AM):
					_defaultMinTraceValue = AMMinDemodValue;
					_defaultMaxTraceValue = AMMaxDemodValue;
					Metrics.IsPM = false;
					break;
				case (DemodType.FM):
					//ADemod Defect - ADemod Validation - 2/26/2013
					_defaultMinTraceValue = FMMinDemodValue;
					_defaultMaxTraceValue = FMMaxDemodValue;
					Metrics.IsPM = false;
					break;
				case (DemodType.FM_STEREO):
					_defaultMinTraceValue = FMMinDemodValue;
					_defaultMaxTraceValue = FMMaxDemodValue;
					
					//"Broadcast FM EVM" measurement support
					//E5053-FRA-2392: typo: Not taking "deviation" param from Dictionary.
					_refDeviation = dict.SafeGet<IFrequencyParameter>("RefDeviation");
					// FM stereo binds the reference deviation and copies its current value into
					// Metrics at once, because the handler only fires on later changes.
					_refDeviation.ValueChanged += new EventHandler(OnRefDeviationChanged);
					Metrics.RefDeviation = _refDeviation.Value;

					// A View change only raises ResultsComplete; no data is recomputed here.
					_view = dict.SafeGet<IEnumParameter>("View");
					_view.ValueChanged += new EventHandler(OnViewChanged);
					Metrics.IsPM = false;
					break;
				case (DemodType.PM):
					//ADemod Defect - ADemod Validation - 2/26/2013
					_defaultMinTraceValue = PMMinDemodValue;
					_defaultMaxTraceValue = PMMaxDemodValue;
					Metrics.IsPM = true;
					break;
				default:
					break;
			}
			
			// At this point _averageState still holds its earlier value (false on a new instance),
			// because OnAverStateChanged runs further down.
			ResetMaxholdMetrics();

			// XY trace holds twice the point count.
			XYTrace.Resize(_points * 2);

			// Handlers are subscribed only when the parameter exists, but OnFrequencyChanged,
			// called right after, reads both span and center frequency without a null check, so
			// both must be present.
			_span = dict["Span"] as IFrequencyParameter;
			if (_span != null)
			{
				_span.ValueChanged += new EventHandler(OnFrequencyChanged);
			}

			_cf = dict["Center Frequency"] as IFrequencyParameter;
			if (_cf != null)
			{
				_cf.ValueChanged += new EventHandler(OnFrequencyChanged);
			}

			// Builds the RF X axis at once instead of waiting for a change event.
			OnFrequencyChanged(this, EventArgs.Empty);

			// Sweep time feeds the demod time axis; OnSweepTimeChanged below reads it without a
			// null check.
			_sweepTime = dict["Sweep Time"] as ITimeParameter;
			if (_sweepTime != null)
			{
				_sweepTime.ValueChanged += new EventHandler(OnSweepTimeChanged);
			}

			if (_demodType == DemodType.AM || _demodType == DemodType.FM ||  _demodType == DemodType.PM)
			{
				// For AM, FM and PM, offset time and point count both rebuild the demod time axis
				// through the same handler as sweep time.
				_demodWaveformOffsetTime = dict["DemodWaveformOffsetTime"] as ITimeParameter;
				if (_demodWaveformOffsetTime != null)
				{
					_demodWaveformOffsetTime.ValueChanged += new EventHandler(OnSweepTimeChanged);
				}

				_demodWaveformPoints = dict["DemodWaveformPoints"] as IIntParameter;
				if (_demodWaveformPoints != null)
				{
					_demodWaveformPoints.ValueChanged += new EventHandler(OnSweepTimeChanged);
				}
			}

			// Builds the demod time axis now. For AM, FM and PM it reads the offset and point
			// parameters without a null check.
			OnSweepTimeChanged(this, EventArgs.Empty);

			/// <summary>
			/// FR1 #32_17_1 Support
			/// </summary>
			if (_demodType == DemodType.FM)
			{
				/// <summary>
				/// ADemod E5053-FRA-0005 DT402
				/// </summary>
				_sampleIntvl_PreDemod = dict.SafeGet<ITimeParameter>("PreDemodActualSampleInterval");
				// FM only; for AM and PM these stay null, and StartSpan then returns NaN for
				// RfEnvelope and DemodRaw markers.
				_sampleIntvl_PostDemod = dict.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");

				/// <summary>
				/// ADemod E5053-FRA-0005 DT402:
				/// IQ Rec start time = Demod trace offset time + IQ packet start time
				/// </summary>
				_actualStartTime = dict.SafeGet<ITimeParameter>("ActualStartTime");
			}

			if (_demodType == DemodType.PM)
			{
				/// <summary>
				/// PM demod measurement: y-axis unit - Created for WLAN - March 2013
				/// </summary>
				_yAxisUnitPM = dict.SafeGet<IEnumParameter>("YAxisUnit");

				/// <summary>
				/// PM demod measurement: Demod waveform trace unit - Created for WLAN - March 2013
				/// </summary>
				_demodWfmUnitPm = dict.SafeGet<IEnumParameter>("DemodWaveformUnitPM");
				
				/// <summary>
				/// PM demod measurement: AF spectrum trace unit - Created for WLAN - March 2013
				/// </summary>
				_afSpectrumUnitPm = dict.SafeGet<IEnumParameter>("AfSpectrumUnitPM");

				// Subscribes and then applies the current Y axis unit, which writes both trace
				// unit parameters. OnYAxisUnitPMChanged reads both without a null check.
				if (_yAxisUnitPM != null)
				{
					/// <summary>
					/// YAxisUnitPM value change handler - Created for WLAN - May 2013
					/// </summary>
					_yAxisUnitPM.ValueChanged += new EventHandler(OnYAxisUnitPMChanged);	//Created for WLAN - May 2013
					OnYAxisUnitPMChanged(this, EventArgs.Empty);				//Created for WLAN - May 2013
				}

				// The waveform unit handler is subscribed after the call above, so it is called
				// directly here to set the degree flag in Metrics from the value just written.
				if (_demodWfmUnitPm != null)
				{
					/// <summary>
					/// Demod Wfm Y Axis Unit PM value change handler - Created for WLAN - May 2013
					/// </summary>
					_demodWfmUnitPm.ValueChanged += new EventHandler(OnDemodWfmTrcUnitPMChanged);	//Created for WLAN - May 2013
					OnDemodWfmTrcUnitPMChanged(this, EventArgs.Empty);				//Created for WLAN - May 2013
				}

				/// <summary>
				/// PM demod measurement: No change handler for afSpectrumUnitPm as of now - 17 May 2013
				/// </summary>
			}

			// AF start and stop results are used without a null check, so both entries must exist.
			// OnAFFreqChanged then builds the AF axis at once.
			_afStartFreq = dict["AFStartFreq"] as IFrequencyParameter;
			_afStartFreq.ValueChanged += new EventHandler(OnAFFreqChanged);

			_afStopFreq = dict["AFStopFreq"] as IFrequencyParameter;
			_afStopFreq.ValueChanged += new EventHandler(OnAFFreqChanged);
			OnAFFreqChanged(this, EventArgs.Empty);

			// Calling the handler copies the current dirty value; false raises ResultsComplete,
			// and true reseeds maxhold only when averaging is on.
			_dirtyParm = dict["DirtyMarker"] as IBooleanParameter;
			_dirtyParm.ValueChanged += new EventHandler(OnDirtyChanged);
			OnDirtyChanged(this, EventArgs.Empty);

			// The counter object is shared with Metrics so scalar averaging reads the live count.
			_averageCounter = dict["Average Counter"] as IIntParameter;

			this.Metrics.AverageCounter = _averageCounter;


			// The direct call syncs the cached average state and the Metrics copy with the
			// parameter.
			_averageStateParm = dict["Average State"] as IBooleanParameter;
			_averageStateParm.ValueChanged += new EventHandler(OnAverStateChanged);
			OnAverStateChanged(this,null);

			Metrics.AverageState = _averageStateParm.Value;
			
			// Assigning the unit to Metrics converts its stored distortion values only when the
			// unit differs from dB, the starting value.
			_distortionUnitParm = dict["Distortion"] as IEnumParameter;
			_distortionUnitParm.ValueChanged += new EventHandler(OnDistortionUnitChanged);
			Metrics.DistortionUnit = (DistortionDisplay) _distortionUnitParm.Value;

			// A false initial state blanks only if Metrics was on before; on a new instance
			// nothing changes.
			_modRateStateParm = dict["ModRateMetricState"] as IBooleanParameter;
			_modRateStateParm.ValueChanged += new EventHandler(OnModRateStateChanged);
			Metrics.ModulationRateState = _modRateStateParm.Value;

			_distStateParm = dict["DistortionMetricState"] as IBooleanParameter;
			_distStateParm.ValueChanged += new EventHandler(OnDistStateChanged);
			Metrics.DistortionState = _distStateParm.Value;

			// Both AfterValueChanged and DataTouched route to the same handler, so the detector
			// state is copied for either event.
			_detectorStateParm = dict["DetectorMetricState"] as IEnumParameter;
			_detectorStateParm.AfterValueChanged += new EventHandler(OnDetectorStateChanged);
			_detectorStateParm.DataTouched += new EventHandler(OnDetectorStateChanged);
			Metrics.DetectorState = (DetectorMetricState) _detectorStateParm.Value;

			if (_demodType == DemodType.AM || _demodType == DemodType.FM || _demodType == DemodType.PM)
			{
				// Carrier power unit is bound only for AM, FM and PM, and ReleaseResources
				// unsubscribes it under the same condition.
				_carrierPowerUnitParm = dict.SafeGet<IEnumParameter>("CarrierPowerUnit");
				_carrierPowerUnitParm.ValueChanged += new EventHandler(OnCarrierPowerUnitChanged);
				Metrics.CarrierPowerUnit = (CarrierPowerDisplay)_carrierPowerUnitParm.Value;
			}
		}

		public void ReleaseResources()
		{
			// Removes the handlers Initialize added, under the same demod-type conditions.
			_span.ValueChanged -= OnFrequencyChanged;
			_cf.ValueChanged -= OnFrequencyChanged;
			_sweepTime.ValueChanged -= OnSweepTimeChanged;
			_afStartFreq.ValueChanged -= OnAFFreqChanged;
			_afStopFreq.ValueChanged -= OnAFFreqChanged;
			_dirtyParm.ValueChanged -= OnDirtyChanged;
			_averageStateParm.ValueChanged -= OnAverStateChanged;
			_distortionUnitParm.ValueChanged -= OnDistortionUnitChanged;
			_modRateStateParm.ValueChanged -= OnModRateStateChanged;
			_distStateParm.ValueChanged -= OnDistStateChanged;
			_detectorStateParm.AfterValueChanged -= OnDetectorStateChanged;
			_detectorStateParm.DataTouched -= OnDetectorStateChanged;

			// Carrier power and demod waveform handlers exist only for AM, FM and PM. The waveform
			// ones are removed only if the parameters were found.
			if (_demodType == DemodType.AM || _demodType == DemodType.FM || _demodType == DemodType.PM)
			{
				_carrierPowerUnitParm.ValueChanged -= OnCarrierPowerUnitChanged;

				if (_demodWaveformOffsetTime != null)
				{
					_demodWaveformOffsetTime.ValueChanged -= OnSweepTimeChanged;
				}

				if (_demodWaveformPoints != null)
				{
					_demodWaveformPoints.ValueChanged -= OnSweepTimeChanged;
				}
			}

			if (_demodType == DemodType.PM)
			{
				if (_yAxisUnitPM != null)
				{
					_yAxisUnitPM.ValueChanged -= OnYAxisUnitPMChanged;
				}
				
				if (_demodWfmUnitPm != null)
				{
					_demodWfmUnitPm.ValueChanged -= OnDemodWfmTrcUnitPMChanged;
				}
			}
			// Stereo-only handlers on RefDeviation and View.
			if (_demodType.Equals(DemodType.FM_STEREO))
			{
				_refDeviation.ValueChanged -= OnRefDeviationChanged;
				_view.ValueChanged -= OnViewChanged;
			}
		}

		public void PrepareResources(int points, DemodType demodType)
		{
			// Capacity for demod waveform traces is fixed at 100001 points regardless of the point
			// count passed in, so DemodTraceX can later be resized to the waveform point count
			// without reallocation.
			int maxDemodWfmSize = 100001;

			// Each segment gets capacity from its manager and is then emptied, so nothing reads
			// stale data before Initialize sets its length.
			_arrayManagerDouble.AllocSegment(_rfSpectrumY, points);
			_rfSpectrumY.Resize(0);

			_arrayManagerDouble.AllocSegment(RFSpectrumX, points);
			RFSpectrumX.Resize(0);

			_arrayManagerDouble.AllocSegment(_afSpectrumY, points);
			_afSpectrumY.Resize(0);
		
			_arrayManagerDouble.AllocSegment(AFSpectrumX, points);
			AFSpectrumX.Resize(0);

			// Demod time-axis and hold traces reserve the fixed waveform maximum, not the point
			// count.
			_arrayManagerDouble.AllocSegment(DemodTraceX, maxDemodWfmSize);
			DemodTraceX.Resize(0);

			_arrayManagerDouble.AllocSegment(DemodMaxTraceY, maxDemodWfmSize);
			DemodMaxTraceY.Resize(0);
			
			_arrayManagerDouble.AllocSegment(DemodMinTraceY, maxDemodWfmSize);
			DemodMinTraceY.Resize(0);

			_arrayManagerDouble.AllocSegment(DemodAvgTraceY, maxDemodWfmSize);
			DemodAvgTraceY.Resize(0);

			_arrayManagerDouble.AllocSegment(_demodTraceY, maxDemodWfmSize);
			_demodTraceY.Resize(0);

			_arrayManagerDouble.AllocSegment(_refDemodTraceY, maxDemodWfmSize);
			_refDemodTraceY.Resize(0);

			_arrayManagerDouble.AllocSegment(_refUnwrapPhase, maxDemodWfmSize);
			_refUnwrapPhase.Resize(0);
			
			_arrayManagerDouble.AllocSegment(_measUnwrapPhase, maxDemodWfmSize);
			_measUnwrapPhase.Resize(0);
			
			// XY trace reserves twice the waveform maximum, matching the doubling in Initialize.
			_arrayManagerDouble.AllocSegment(XYTrace, maxDemodWfmSize * 2);
			XYTrace.Resize(0);

			// Float display traces use the same capacities as their double sources.
			_arrayManagerFloat.AllocSegment(RFSpectrumY_Float, points);
			RFSpectrumY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(AFSpectrumY_Float, points);
			AFSpectrumY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(DemodMaxTraceY_Float, maxDemodWfmSize);
			DemodMaxTraceY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(DemodMinTraceY_Float, maxDemodWfmSize);
			DemodMinTraceY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(DemodAvgTraceY_Float, maxDemodWfmSize);
			DemodAvgTraceY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(DemodTraceY_Float, maxDemodWfmSize);
			DemodTraceY_Float.Resize(0);

			_arrayManagerFloat.AllocSegment(RefDemodTraceY_Float, maxDemodWfmSize);
			RefDemodTraceY_Float.Resize(0);

			// Stereo channel traces reserve only the point count, which matches Initialize sizing
			// them to points.
			if (demodType == DemodType.FM_STEREO)
			{
                _arrayManagerDouble.AllocSegment(_monoSpectrumY, points);
				_monoSpectrumY.Resize(0);
									
				_arrayManagerDouble.AllocSegment(_stereoSpectrumY, points);
				_stereoSpectrumY.Resize(0);
									
				_arrayManagerDouble.AllocSegment(_leftSpectrumY, points);
				_leftSpectrumY.Resize(0);
									
				_arrayManagerDouble.AllocSegment(_rightSpectrumY, points);
				_rightSpectrumY.Resize(0);


				_arrayManagerDouble.AllocSegment(MonoDemodMaxTraceY, points);
				MonoDemodMaxTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(MonoDemodMinTraceY, points);
				MonoDemodMinTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(MonoDemodAvgTraceY, points);
				MonoDemodAvgTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(_monoDemodTraceY, points);
				_monoDemodTraceY.Resize(0);

				
				_arrayManagerDouble.AllocSegment(StereoDemodMaxTraceY, points);
				StereoDemodMaxTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(StereoDemodMinTraceY, points);
				StereoDemodMinTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(StereoDemodAvgTraceY, points);
				StereoDemodAvgTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(_stereoDemodTraceY, points);
				_stereoDemodTraceY.Resize(0);

			
				_arrayManagerDouble.AllocSegment(LDemodMaxTraceY, points);
				LDemodMaxTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(LDemodMinTraceY, points);
				LDemodMinTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(LDemodAvgTraceY, points);
				LDemodAvgTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(_leftDemodTraceY, points);
				_leftDemodTraceY.Resize(0);


				_arrayManagerDouble.AllocSegment(RDemodMaxTraceY, points);
				RDemodMaxTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(RDemodMinTraceY, points);
				RDemodMinTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(RDemodAvgTraceY, points);
				RDemodAvgTraceY.Resize(0);

				_arrayManagerDouble.AllocSegment(_rightDemodTraceY, points);
				_rightDemodTraceY.Resize(0);


				_arrayManagerFloat.AllocSegment(MonoSpectrumY_Float, points);
				MonoSpectrumY_Float.Resize(0);
									
				_arrayManagerFloat.AllocSegment(StereoSpectrumY_Float, points);
				StereoSpectrumY_Float.Resize(0);
									
				_arrayManagerFloat.AllocSegment(LSpectrumY_Float, points);
				LSpectrumY_Float.Resize(0);
									
				_arrayManagerFloat.AllocSegment(RSpectrumY_Float, points);
				RSpectrumY_Float.Resize(0);

			
				_arrayManagerFloat.AllocSegment(MonoDemodMaxTraceY_Float, points);
				MonoDemodMaxTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(MonoDemodMinTraceY_Float, points);
				MonoDemodMinTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(MonoDemodAvgTraceY_Float, points);
				MonoDemodAvgTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(MonoDemodTraceY_Float, points);
				MonoDemodTraceY_Float.Resize(0);

				
				_arrayManagerFloat.AllocSegment(StereoDemodMaxTraceY_Float, points);
				StereoDemodMaxTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(StereoDemodMinTraceY_Float, points);
				StereoDemodMinTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(StereoDemodAvgTraceY_Float, points);
				StereoDemodAvgTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(StereoDemodTraceY_Float, points);
				StereoDemodTraceY_Float.Resize(0);

			
				_arrayManagerFloat.AllocSegment(LDemodMaxTraceY_Float, points);
				LDemodMaxTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(LDemodMinTraceY_Float, points);
				LDemodMinTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(LDemodAvgTraceY_Float, points);
				LDemodAvgTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(LDemodTraceY_Float, points);
				LDemodTraceY_Float.Resize(0);

			
				_arrayManagerFloat.AllocSegment(RDemodMaxTraceY_Float, points);
				RDemodMaxTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(RDemodMinTraceY_Float, points);
				RDemodMinTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(RDemodAvgTraceY_Float, points);
				RDemodAvgTraceY_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(RDemodTraceY_Float, points);
				RDemodTraceY_Float.Resize(0);
			}


			if (demodType == DemodType.FM)
			{
				/// <summary>
				/// E5053-FRA-0005: Added for DT402
     			/// </summary>
				_arrayManagerFloat.AllocSegment(_rfEnvelopeTrace_Copy, IoUtils.MaxIQPoints);
				// The RF envelope copy is reserved only for FM, with the IQ point maximum as
				// capacity.
				_rfEnvelopeTrace_Copy.Resize(0);
			}

			if (demodType == DemodType.FM || demodType == DemodType.AM || demodType == DemodType.PM)
			{
				// Raw IQ copy reserves twice the IQ point maximum, and the demod raw copy one
				// times it, for AM, FM and PM.
				_arrayManagerFloat.AllocSegment(_iqRawDataTrace_Copy, IoUtils.MaxIQPoints * 2);
				_iqRawDataTrace_Copy.Resize(0);

				_arrayManagerFloat.AllocSegment(_demodRawDataTrace_Copy, IoUtils.MaxIQPoints);
				_demodRawDataTrace_Copy.Resize(0);
			}

			if (demodType == DemodType.AM)
			{
				// AM-only dBc/Hz spectrum storage.
				_arrayManagerDouble.AllocSegment(m_AFSpectrumYInDbcPerHz, points);
				m_AFSpectrumYInDbcPerHz.Resize(0);

				_arrayManagerFloat.AllocSegment(AFSpectrumYInDbcPerHz_Float, points);
				AFSpectrumYInDbcPerHz_Float.Resize(0);
			}

			if (demodType == DemodType.PM)
			{
				/// <summary>
				/// Revised for PM Graphs (11-May 2012)
				/// </summary>
				_arrayManagerDouble.AllocSegment(m_AFSpectrumYInDeg, points);
				// PM degree traces: the AF spectrum uses the point count, and the demod traces use
				// the waveform maximum.
				m_AFSpectrumYInDeg.Resize(0);

				//Revised for FR1: ADemod Defect <7180> - Demod waveform has gaps: max number of demod wfm points should be 100,001  
				_arrayManagerDouble.AllocSegment(DemodMaxTraceYInDeg, maxDemodWfmSize);
				DemodMaxTraceYInDeg.Resize(0);

				_arrayManagerDouble.AllocSegment(DemodMinTraceYInDeg, maxDemodWfmSize);
				DemodMinTraceYInDeg.Resize(0);

				_arrayManagerDouble.AllocSegment(DemodAvgTraceYInDeg, maxDemodWfmSize);
				DemodAvgTraceYInDeg.Resize(0);

				_arrayManagerDouble.AllocSegment(m_DemodTraceYInDeg, maxDemodWfmSize);
				m_DemodTraceYInDeg.Resize(0);

				_arrayManagerFloat.AllocSegment(AFSpectrumYInDeg_Float, points);
				AFSpectrumYInDeg_Float.Resize(0);

				//Revised for FR1: ADemod Defect <7180> - Demod waveform has gaps: max number of demod wfm points should be 100,001  
				_arrayManagerFloat.AllocSegment(DemodMaxTraceYInDeg_Float, maxDemodWfmSize);
				DemodMaxTraceYInDeg_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(DemodMinTraceYInDeg_Float, maxDemodWfmSize);
				DemodMinTraceYInDeg_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(DemodAvgTraceYInDeg_Float, maxDemodWfmSize);
				DemodAvgTraceYInDeg_Float.Resize(0);

				_arrayManagerFloat.AllocSegment(DemodTraceYInDeg_Float, maxDemodWfmSize);
				DemodTraceYInDeg_Float.Resize(0);
			}
		}

		/// <summary>
		/// Revised for PM measurement functionality (must consider averaging as well)
		/// </summary>
		public void ResetMaxholdMetrics()
		{
			// Reseeding happens only with averaging on. With averaging off the maxhold values
			// remain NaN, as set when averaging was switched off.
			if (_averageState)
			{
				// Peak and RMS maxhold start at the demod-type minimum (for PM, -10000), and
				// negative peak maxhold at the maximum, so the first hold comparison replaces the
				// seed.
				Metrics.PosPeakMaxhold = Metrics.RMSMaxhold = _defaultMinTraceValue;
				Metrics.NegPeakMaxhold = _defaultMaxTraceValue;
				// Ratio maxhold has no numeric seed and is set to NaN.
				Metrics.RMSRatioMaxHold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.MPXDevPosPkMaxhold = Metrics.MPXDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.MPXDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.MPXDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.MonoDevPosPkMaxhold = Metrics.MonoDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.MonoDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.MonoDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.StereoDevPosPkMaxhold = Metrics.StereoDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.StereoDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.StereoDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.LeftDevPosPkMaxhold = Metrics.LeftDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.LeftDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.LeftDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.RightDevPosPkMaxhold = Metrics.RightDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.RightDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.RightDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.PilotDevPosPkMaxhold = Metrics.PilotDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.PilotDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.PilotDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.

				Metrics.RDSDevPosPkMaxhold = Metrics.RDSDevRMSMaxhold = _defaultMinTraceValue;
				Metrics.RDSDevNegPkMaxhold = _defaultMaxTraceValue;
				Metrics.RDSDevRMSRatioMaxhold = Double.NaN;		// Update for RBW ratio maxhold values.
			}
		}

		private void OnYAxisUnitPMChanged(object sender, EventArgs e)
		{
			/// <summary>
			/// PM demod measurement: Demod waveform trace unit & AF spectrum trace unit same as Y axis unit - 17 May 2013
			/// </summary>
			_demodWfmUnitPm.Value = (enumYAxisUnitPM) _yAxisUnitPM.Value == enumYAxisUnitPM.Degree ? DemodWfmUnitPM.Degree : DemodWfmUnitPM.Radian;
			// Both trace units follow the Y axis unit: Degree maps to Degree, and any other value
			// maps to Radian, so this handler never selects the DbRad AF unit.
			_afSpectrumUnitPm.Value = (enumYAxisUnitPM) _yAxisUnitPM.Value == enumYAxisUnitPM.Degree ? AfSpectrumUnitPM.Degree : AfSpectrumUnitPM.Radian;
		}

		/// <summary>
		/// Sets the Metrics degree flag from the waveform unit, which switches the PM angle getters
		/// between radians and degrees.
		/// </summary>
		private void OnDemodWfmTrcUnitPMChanged(object sender, EventArgs e)
		{
            //E5053-FRA-3481
			Metrics.IsYAxisUnitInDeg = ((DemodWfmUnitPM) _demodWfmUnitPm.Value) == DemodWfmUnitPM.Degree ? true : false;
		}

		/// <summary>
		/// ADemod E5053-FRA-0005 DT416
		/// </summary>
		public void OnSweepTimeChanged(object sender, EventArgs e)
		{
			// For AM, FM and PM the axis has the demod waveform point count: step = sweep time /
			// (points - 1) and x[i] = offset + step*i. With a 1 ms sweep and 1001 points the step
			// is 1 microsecond and the last x is offset + 1 ms.
			if (_demodType == DemodType.AM || _demodType == DemodType.FM || _demodType == DemodType.PM)
			{
				double value = _sweepTime.Value / (_demodWaveformPoints.Value - 1d);
				int points = _demodWaveformPoints.Value;

				// DemodTraceX is resized only when the waveform point count differs, within the
				// capacity reserved by PrepareResources.
				if (DemodTraceX.Length != points)
				{
					DemodTraceX.Resize(points);
				}

				for (int i = 0; i < points; i++)
				{
					DemodTraceX[i] = _demodWaveformOffsetTime.Value + (double)(value * i);
				}
			}

			// Stereo uses the measurement point count and starts at 0 with no offset, which
			// matches the stereo StartSpan default start.
			if (_demodType == DemodType.FM_STEREO)
			{
				double sweepTimePerPoint = _sweepTime.Value / (_points - 1d);

				for (int i = 0; i < _points; i++)
				{
					DemodTraceX[i] = sweepTimePerPoint * i;
				}
			}
		}

		public void OnFrequencyChanged(object sender, EventArgs e)
		{
			// Builds an axis centered on the carrier. With center 100 MHz, span 1 MHz and 1001
			// points the step is 1 kHz, running from 99.5 MHz to 100.5 MHz.
			double value = _span.Value / (_points - 1d);
			double start = _cf.Value - (_span.Value / 2);
			for(int i=0;i<_points;i++)
			{
				RFSpectrumX[i] = start + (double)(value * i);
			}
		}

		public void OnAFFreqChanged(object sender, EventArgs e)
		{
			// Linear axis from AF start to AF stop: with 20 Hz to 20020 Hz and 1001 points the
			// step is 20 Hz.
			double startFreq = _afStartFreq.Value;
			double value = (_afStopFreq.Value - startFreq) / (_points - 1d);
			for(int i=0;i<_points;i++)
			{
				AFSpectrumX[i] = startFreq + (double)(value * i);
			}
		}

		public void OnDirtyChanged(object sender, EventArgs e)
		{
			// Goes through the Dirty setter so its reset or notify side effect runs.
			Dirty = _dirtyParm.Value;
		}

		/// <summary>
		/// 09/14/2010: Updated for CR247: ADemod Avg dwell support
		/// </summary>
		public void OnAverStateChanged(object sender, EventArgs e)
		{
			// Only an on-to-off transition blanks every maxhold reading to NaN. The comparison
			// uses the cached state before it is overwritten below.
			if (_averageState && ! _averageStateParm.Value)
			{
				Metrics.PosPeakMaxhold = Double.NaN;
				Metrics.NegPeakMaxhold = Double.NaN;
				Metrics.RMSMaxhold = Double.NaN;
				Metrics.RMSRatioMaxHold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.MPXDevPosPkMaxhold = Double.NaN;
				Metrics.MPXDevNegPkMaxhold = Double.NaN;
				Metrics.MPXDevRMSMaxhold = Double.NaN;
				Metrics.MPXDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.MonoDevPosPkMaxhold = Double.NaN;
				Metrics.MonoDevNegPkMaxhold = Double.NaN;
				Metrics.MonoDevRMSMaxhold = Double.NaN;
				Metrics.MonoDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.StereoDevPosPkMaxhold = Double.NaN;
				Metrics.StereoDevNegPkMaxhold = Double.NaN;
				Metrics.StereoDevRMSMaxhold= Double.NaN;
				Metrics.StereoDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.LeftDevPosPkMaxhold = Double.NaN;
				Metrics.LeftDevNegPkMaxhold = Double.NaN;
				Metrics.LeftDevRMSMaxhold = Double.NaN;
				Metrics.LeftDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.RightDevPosPkMaxhold = Double.NaN;
				Metrics.RightDevNegPkMaxhold = Double.NaN;
				Metrics.RightDevRMSMaxhold = Double.NaN;
				Metrics.RightDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.PilotDevPosPkMaxhold = Double.NaN;
				Metrics.PilotDevNegPkMaxhold = Double.NaN;
				Metrics.PilotDevRMSMaxhold = Double.NaN;
				Metrics.PilotDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.

				Metrics.RDSDevPosPkMaxhold = Double.NaN;
				Metrics.RDSDevNegPkMaxhold = Double.NaN;
				Metrics.RDSDevRMSMaxhold = Double.NaN;
				Metrics.RDSDevRMSRatioMaxhold = Double.NaN;	// Update for RBW ratio maxhold values.
			}
			// The cached state and the Metrics copy are updated after the transition check.
			_averageState = _averageStateParm.Value;
			Metrics.AverageState = _averageStateParm.Value;
		}

		public void OnDistortionUnitChanged(object sender, EventArgs e)
		{
			// Assigning the unit converts the stored distortion values, then ResultsComplete lets
			// subscribers read them in the new unit.
			Metrics.DistortionUnit = (DistortionDisplay) _distortionUnitParm.Value;
			//PM support
			if (ResultsComplete != null)
			{
				ResultsComplete(this, EventArgs.Empty);
			}
		}

		public void OnModRateStateChanged(object sender, EventArgs e)
		{
			// Switching off blanks the modulation frequency readings; see ModulationRateState.
			Metrics.ModulationRateState = _modRateStateParm.Value;
		}

		public void OnDistStateChanged(object sender, EventArgs e)
		{
			Metrics.DistortionState =_distStateParm.Value;
		}

		public void OnDetectorStateChanged(object sender, EventArgs e)
		{
			Metrics.DetectorState = (DetectorMetricState)_detectorStateParm.Value;
		}

		/// <summary>
		/// "Broadcast FM EVM" measurement support
		/// </summary>
		public void OnRefDeviationChanged(object sender, EventArgs e)
		{
			Metrics.RefDeviation = _refDeviation.Value;
		}

		public void OnViewChanged(object sender, EventArgs e)
		{
			// View changes only raise ResultsComplete.
			if (ResultsComplete != null)
			{
				ResultsComplete(this, EventArgs.Empty);
			}
		}

		public void OnCarrierPowerUnitChanged(object sender, EventArgs e)
		{
			// Assigning the unit converts the stored carrier power before subscribers are
			// notified.
			Metrics.CarrierPowerUnit = (CarrierPowerDisplay)_carrierPowerUnitParm.Value;
			//PM support
			if (ResultsComplete != null)
			{
				ResultsComplete(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 09/14/2010: Updated for CR247: ADemod Avg dwell support
		/// </summary>
		public bool AverageState
		{
			get { return _averageState; }
		}
		
		public DistortionDisplay DistortionUnit
		{
			get { return Metrics.DistortionUnit; }
		}

		public CarrierPowerDisplay CarrierPowerUnit
		{
			get { return Metrics.CarrierPowerUnit; }
		}

		/// <summary>
		/// Demod-type bounds used to seed maxhold readings, exposed to callers.
		/// </summary>
		public double MaxTraceValue
		{
			get { return _defaultMaxTraceValue; }
		}

		public double MinTraceValue
		{
			get { return _defaultMinTraceValue; }
		}

		public bool Dirty
		{
			get {return _dirty;}
			set 
			{
				// Setting true reseeds maxhold, only when averaging is on; setting false raises
				// ResultsComplete if anyone subscribed.
				_dirty = value;
				if(value)
				{
					ResetMaxholdMetrics();
				}
				else if(!value && ResultsComplete != null)
				{
						ResultsComplete(this,EventArgs.Empty);
				}
			}
		}

		public ArraySegmentEx<double> RFSpectrumY
		{
			get {return _rfSpectrumY;}
			set
			{
				// Copies the first _points samples when averaging is off or the count is 1;
				// otherwise the spectrum is power-averaged into the stored trace.
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_rfSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//Power averaging
					Set(value, _rfSpectrumY, AverageType.Power, averCount);
				}
			}
		}

		public ArraySegmentEx<double> AFSpectrumY
		{
			get {return _afSpectrumY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_afSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//Log averaging
					Set(value, _afSpectrumY, AverageType.Log, averCount);
				}
			}
		}

		public ArraySegmentEx<double> DemodTraceY
		{
			get {return _demodTraceY;}
			set
			{
				// With averaging off only the live trace is copied and the hold traces keep their
				// last values.
				int averCount = _averageCounter.Value;
				if(! _averageState)
				{
					for(int i=0;i<_points;i++)
					{
						_demodTraceY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					// A count of 1 seeds the live, max, min and average traces with the same
					// samples.
					if (averCount == 1)
					{
						for(int i=0;i<_points;i++)
						{
							_demodTraceY[i] = value[i];
							DemodMaxTraceY[i] = value[i];
							DemodMinTraceY[i] = value[i];
							DemodAvgTraceY[i] = value[i];
						}
					}
					else
					{
						//Avg Demod trace - This is scalar average and not Power/Log average so defaulting to Log average.
						Set(value, DemodAvgTraceY, AverageType.Log, averCount);

						// After averaging, each point keeps the larger and smaller of the new
						// sample and the stored hold value: stored max 2 and min -1 with new
						// sample 3 give max 3 and min -1. Exactly _points samples are handled,
						// whatever length DemodTraceX has.
						for(int i=0;i<_points;i++)
						{
							_demodTraceY[i] = value[i];
							DemodMaxTraceY[i] = Math.Max(value[i], DemodMaxTraceY[i]);
							DemodMinTraceY[i] = Math.Min(value[i], DemodMinTraceY[i]);
						}
					}
				}
			}
		}

		public ArraySegmentEx<double> RefDemodTraceY
		{
			get 
			{
				// Read-only; Initialize sets it to length 0, so markers read NaN until it is
				// filled elsewhere.
				return _refDemodTraceY;
			}
		}

		public ArraySegmentEx<double> RefUnwrapPhaseTrace
		{
			get
			{
				return (_refUnwrapPhase);
			}
		}
		public ArraySegmentEx<double> MeasUnwrapPhaseTrace
		{
			get
			{
				return (_measUnwrapPhase);
			}
		}

		/// <summary>
		/// E5053-FRA-0005: Added for DT400
		/// </summary>
		public ArraySegmentEx<float> RfEnvelopeTrace_Copy
		{
			// Copies of the raw traces used for marker readings. FetchYFromTrace bounds-checks
			// against their current length.
			get { return (_rfEnvelopeTrace_Copy); }
		}
		
		public ArraySegmentEx<float> IqRawDataTrace_Copy
		{
			get { return _iqRawDataTrace_Copy; }
		}

		public ArraySegmentEx<float> DemodRawDataTrace_Copy
		{
			get { return _demodRawDataTrace_Copy; }
		}

		/// <summary>
		/// AF spectrum in dBc/Hz
		/// </summary>
		public ArraySegmentEx<double> AFSpectrumYInDbcPerHz
		{
			get {return m_AFSpectrumYInDbcPerHz;}
		}

		/// <summary>
		/// AF spectrum in Degrees
		/// </summary>
		public ArraySegmentEx<double> AFSpectrumYInDeg
		{
			get {return m_AFSpectrumYInDeg;}
		}

		/// <summary>
		/// Demod trace in Degrees
		/// </summary>
		public ArraySegmentEx<double> DemodTraceYInDeg
		{
			get {return m_DemodTraceYInDeg;}
		}

/// <summary>
		/// FM STEREO MPX metrics programmers interface
		/// MPX - raw trace
		/// </summary>
		public ArraySegmentEx<double> MonoSpectrumY
		{
			// Stereo spectra use log averaging, while RFSpectrumY uses power averaging.
			get {return _monoSpectrumY;}
			set
			{
				// A count of 1 or averaging off copies the samples; otherwise log averaging into
				// the stored trace.
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_monoSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//MONO Spectrum Trace Avg
					Set(value, _monoSpectrumY, AverageType.Log, averCount);
				}
			}
		}

		/// <summary>
		/// FM STEREO - STEREO measurement traces - raw trace
		/// </summary>
		public ArraySegmentEx<double> StereoSpectrumY
		{
			get {return _stereoSpectrumY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_stereoSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//STEREO Spectrum Trace Avg
					Set(value, _stereoSpectrumY, AverageType.Log, averCount);
				}
			}
		}
		public ArraySegmentEx<double> LSpectrumY
		{
			get {return _leftSpectrumY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_leftSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//LEFT Spectrum Trace Avg
					Set(value, _leftSpectrumY, AverageType.Log, averCount);
				}
			}
		}
		public ArraySegmentEx<double> RSpectrumY
		{
			get {return _rightSpectrumY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(!_averageState || averCount == 1)
				{
					for(int i=0;i<_points;i++)
					{
						_rightSpectrumY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					//RIGHT Spectrum Trace Avg
					Set(value, _rightSpectrumY, AverageType.Log, averCount);
				}
			}
		}

		/// <summary>
		/// FM STEREO MPX metrics programmers interface
		/// MONO - filtered trace
		/// </summary>
		public ArraySegmentEx<double> MonoDemodTraceY
		{
			// Each stereo channel demod trace follows the DemodTraceY rules: plain copy with
			// averaging off, seeding of all hold traces at count 1, and then average plus
			// per-point max and min.
			get {return _monoDemodTraceY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(! _averageState)
				{
					for(int i=0;i<_points;i++)
					{
						_monoDemodTraceY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					if (averCount == 1)
					{
						for(int i=0;i<_points;i++)
						{
							_monoDemodTraceY[i] = value[i];
							MonoDemodMaxTraceY[i] = value[i];
							MonoDemodMinTraceY[i] = value[i];
							MonoDemodAvgTraceY[i] = value[i];
						}
					}
					else
					{
						//MONO Avg Demod trace
						//Scalar averaging. defaulting to Log averaging
						Set(value, MonoDemodAvgTraceY, AverageType.Log, averCount);

						for(int i=0;i<_points;i++)
						{
							_monoDemodTraceY[i] = value[i];
							MonoDemodMaxTraceY[i] = Math.Max(value[i], MonoDemodMaxTraceY[i]);
							MonoDemodMinTraceY[i] = Math.Min(value[i], MonoDemodMinTraceY[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// FM STEREO - STEREO measurement Y traces - filtered trace
		/// </summary>
		public ArraySegmentEx<double> StereoDemodTraceY
		{
			get {return _stereoDemodTraceY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(! _averageState)
				{
					for(int i=0;i<_points;i++)
					{
						_stereoDemodTraceY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					if (averCount == 1)
					{
						for(int i=0;i<_points;i++)
						{
							_stereoDemodTraceY[i] = value[i];
							StereoDemodMaxTraceY[i] = value[i];
							StereoDemodMinTraceY[i] = value[i];
							StereoDemodAvgTraceY[i] = value[i];
						}
					}
					else
					{
						//STEREO Avg Demod trace
						//Scalar averaging. defaulting to Log averaging
						Set(value, StereoDemodAvgTraceY, AverageType.Log, averCount);

						for(int i=0;i<_points;i++)
						{
							_stereoDemodTraceY[i] = value[i];
							StereoDemodMaxTraceY[i] = Math.Max(value[i], StereoDemodMaxTraceY[i]);
							StereoDemodMinTraceY[i] = Math.Min(value[i], StereoDemodMinTraceY[i]);
						}
					}
				}
			}
		}
		public ArraySegmentEx<double> LDemodTraceY
		{
			get {return _leftDemodTraceY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(! _averageState)
				{
					for(int i=0;i<_points;i++)
					{
						_leftDemodTraceY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					if (averCount == 1)
					{
						for(int i=0;i<_points;i++)
						{
							_leftDemodTraceY[i] = value[i];
							LDemodMaxTraceY[i] = value[i];
							LDemodMinTraceY[i] = value[i];
							LDemodAvgTraceY[i] = value[i];
						}
					}
					else
					{
						//LEFT Avg Demod trace
						//Scalar averaging. defaulting to Log averaging
						Set(value, LDemodAvgTraceY, AverageType.Log, averCount);

						for(int i=0;i<_points;i++)
						{
							_leftDemodTraceY[i] = value[i];
							LDemodMaxTraceY[i] = Math.Max(value[i], LDemodMaxTraceY[i]);
							LDemodMinTraceY[i] = Math.Min(value[i], LDemodMinTraceY[i]);
						}
					}
				}
			}
		}
		public ArraySegmentEx<double> RDemodTraceY
		{
			get {return _rightDemodTraceY;}
			set
			{
				int averCount = _averageCounter.Value;
				if(! _averageState)
				{
					for(int i=0;i<_points;i++)
					{
						_rightDemodTraceY[i] = value[i];
					}
				}
				else if (_averageState)
				{
					if (averCount == 1)
					{
						for(int i=0;i<_points;i++)
						{
							_rightDemodTraceY[i] = value[i];
							RDemodMaxTraceY[i] = value[i];
							RDemodMinTraceY[i] = value[i];
							RDemodAvgTraceY[i] = value[i];
						}
					}
					else
					{
						//RIGHT Avg Demod trace
						//Scalar averaging. defaulting to Log averaging
						Set(value, RDemodAvgTraceY, AverageType.Log, averCount);

						for(int i=0;i<_points;i++)
						{
							_rightDemodTraceY[i] = value[i];
							RDemodMaxTraceY[i] = Math.Max(value[i], RDemodMaxTraceY[i]);
							RDemodMinTraceY[i] = Math.Min(value[i], RDemodMinTraceY[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// The bound parameter, not the Metrics copy; null unless the type is FM stereo.
		/// </summary>
		public IFrequencyParameter RefDeviation
		{
			get {	return _refDeviation;	}
		}
		public IFrequencyParameter Span
		{
			get { return _span; }
		}
		/// <summary>
		/// 09/14/2010: Updated for CR247: ADemod Avg dwell support
		/// </summary>
		public double SpectrumPoint(IEnumParameter trace, double x)
		{
			// Casts the enum value to the marker trace set for the demod type and forwards to the
			// matching overload.
			if (_demodType == DemodType.FM_STEREO)
			{
				return SpectrumPoint((MarkerTrace_Stereo)trace.Value, x);
			}
			else
			{
				return SpectrumPoint((MarkerTrace)trace.Value, x);
			}
		}
		public double SpectrumPoint(MarkerTrace trace, double x)
		{
			// Converts an X value into a fractional point index. NaN from StartSpan means the
			// needed parameters are unbound.
			double start, span;
			this.StartSpan(trace, out start, out span);
			if (Double.IsNaN(start))
			{
				return Double.NaN;
			}

			/// <summary>
			/// ADemod E5053-FRA-0005
			/// Relation between time-domain x-axis and point index calculated using sample rate and not trace length
			/// </summary>
			if (trace == MarkerTrace.RfEnvelope)
			{
				// Raw traces are indexed by sample interval rather than trace length: start 0,
				// interval 1 microsecond and x = 25 microseconds give index 25.
				return (x - start) * (1.0 / ((double)_sampleIntvl_PostDemod.Value));
			}

			/// <summary>
			/// ADemod E5053-FRA-0005
			/// Relation between time-domain x-axis and point index calculated using sample rate and not trace length
			/// </summary>
			if (trace == MarkerTrace.DemodRaw)
			{
				return (x - start) * (1.0 / ((double)_sampleIntvl_PostDemod.Value));
			}

			/// <summary>
			/// Revised for PM Graphs (11-May 2012)
			/// </summary>
			if (trace == MarkerTrace.Demod || trace == MarkerTrace.DemodAvg
				|| trace == MarkerTrace.DemodMax || trace == MarkerTrace.DemodMin || trace == MarkerTrace.DemodRef)
			{
				// Demod traces map the sweep span onto waveform points: offset 0, span 1 ms, 1001
				// points and x = 0.5 ms give index 500.
				return ((x - start) * (_demodWaveformPoints.Value - 1)) / span;
			}

			// Spectra map their span onto the measurement points.
			return (x - start) * (_points - 1) / span;
		}

		public double SpectrumPoint(MarkerTrace_Stereo trace, double x)
		{
			double start, span;
			this.StartSpan(trace, out start, out span);
			if (Double.IsNaN(start))
			{
				return Double.NaN;
			}

			// Every stereo trace maps its span onto the measurement points.
			return (x - start) * (_points - 1) / span;
		}

		/// <summary>
		/// 09/14/2010: Updated for CR247: ADemod Avg dwell support
		/// </summary>
		public double SpectrumX(IEnumParameter trace, double point)
		{
			// Same dispatch as SpectrumPoint, in the inverse direction.
			if (_demodType == DemodType.FM_STEREO)
			{
				return SpectrumX((MarkerTrace_Stereo)trace.Value, point);
			}
			else
			{
				return SpectrumX((MarkerTrace)trace.Value, point);
			}
		}
		public double SpectrumX(MarkerTrace trace, double point)
		{
			// Inverse of SpectrumPoint: turns a point index back into an X value with the same
			// start, span and step rules.
			double start, span;
			this.StartSpan(trace, out start, out span);
			if (Double.IsNaN(start))
			{
				return Double.NaN;
			}
			
			/// <summary>
			/// ADemod E5053-FRA-0005
			/// Relation between time-domain x-axis and point index calculated using sample rate and not trace length
			/// </summary>
			if (trace == MarkerTrace.RfEnvelope)
			{
				// Raw traces step by the sample interval: index 25 with a 1 microsecond interval
				// is start + 25 microseconds.
				return start + (point * ((double) _sampleIntvl_PostDemod.Value));
			}

			/// <summary>
			/// ADemod E5053-FRA-0005
			/// Relation between time-domain x-axis and point index calculated using sample rate and not trace length
			/// </summary>
			if (trace == MarkerTrace.DemodRaw)
			{
				return start + (point * ((double) _sampleIntvl_PostDemod.Value));
			}

			/// <summary>
			/// Revised for PM Graphs (11-May 2012)
			/// </summary>
			if (trace == MarkerTrace.Demod || trace == MarkerTrace.DemodAvg
				|| trace == MarkerTrace.DemodMax || trace == MarkerTrace.DemodMin || trace == MarkerTrace.DemodRef)
			{
				// Demod traces: index 500 over 1001 points and a 1 ms span gives start + 0.5 ms.
				return start + (point * span) / ((double)(_demodWaveformPoints.Value - 1));
			}

			return start + (point * span) / (((double)(_points - 1)));
		}

		public double SpectrumX(MarkerTrace_Stereo trace, double point)
		{
			double start, span;
			this.StartSpan(trace, out start, out span);
			if (Double.IsNaN(start))
			{
				return Double.NaN;
			}
			// Stereo traces all use the measurement point count.
			return start + point * span / (((double)(_points - 1)));
		}

		/// <summary>
		/// ADemod Defect - ADemod Validation - 2/26/2013
		/// ADemod E5053-FRA-0005: Var name updates
		/// </summary>
		private void StartSpan(MarkerTrace trace, out double start, out double span)
		{
			// Both outputs start as NaN, and each case returns early, leaving them NaN, when a
			// parameter it reads is unbound.
			start = span = double.NaN;
			switch(trace)
			{
				case(MarkerTrace.RfSpectrum):
					if(_cf == null ||  _span == null)
					{
						return;
					}
					// The RF spectrum starts at center minus half span.
					start = _cf.Value - _span.Value / 2;
					span = _span.Value;
					break;
				case(MarkerTrace.AfSpectrum):
					if(_afStartFreq == null || _afStopFreq == null)
					{
						return;
					}
					start = _afStartFreq.Value;
					// AF span is stop minus start.
					span = _afStopFreq.Value - _afStartFreq.Value;
					break;
				case (MarkerTrace.RfEnvelope):
					if (_sampleIntvl_PostDemod == null)
					{
						return;
					}
					// Raw traces start at the actual start time with the sweep time as span; only
					// the interval is null-checked, because all three are bound together for FM.
					start = _actualStartTime.Value;
					span = _sweepTime.Value;
					break;
				case (MarkerTrace.DemodRaw):
					if (_sampleIntvl_PostDemod == null)
					{
						return;
					}
					start = _actualStartTime.Value;
					span = _sweepTime.Value;
					break;
				default:
					if(_sweepTime == null)
					{
						return;
					}
					// Other traces, including the demod traces, start at the waveform offset time
					// with the sweep time as span.
					start = _demodWaveformOffsetTime.Value;
					span = _sweepTime.Value;
					break;
			}
		}

		private void StartSpan(MarkerTrace_Stereo trace, out double start, out double span)
		{
			// Same NaN-on-missing convention as the non-stereo StartSpan.
			start = span = double.NaN;
			switch(trace)
			{
				case(MarkerTrace_Stereo.RfSpectrum):
					if(_cf == null ||  _span == null)
					{
						return;
					}
					start = _cf.Value - _span.Value / 2;
					span = _span.Value;
					break;
				case(MarkerTrace_Stereo.MPXSpectrum):
				case(MarkerTrace_Stereo.MonoSpectrum):
				case(MarkerTrace_Stereo.StereoSpectrum):
				case(MarkerTrace_Stereo.LeftSpectrum):
				case(MarkerTrace_Stereo.RightSpectrum):
					if(_afStartFreq == null || _afStopFreq == null)
					{
						return;
					}
					// All five stereo spectra share the AF frequency range.
					start = _afStartFreq.Value;
					span = _afStopFreq.Value - _afStartFreq.Value;
					break;
				default:
					if(_sweepTime == null)
					{
						return;
					}
					// Stereo demod traces start at 0, matching the stereo axis built in
					// OnSweepTimeChanged.
					start = 0;
					span = _sweepTime.Value;
					break;
			}
		}

		/// <summary>
		/// Routine to fetch Y readings for the markers
		/// from all traces of the AM/FM/PM measurements.
		/// ADemod E5053-FRA-0005
		/// </summary>
		public double FetchYFromTrace(MarkerTrace trace, int position)
		{
			// The first chain bounds-checks the array each trace reads and returns NaN for an
			// index outside it. The final else covers Demod, DemodAvg, DemodMin and DemodMax by
			// checking DemodTraceY's length.
			if (trace == MarkerTrace.RfEnvelope)
			{
				if ((RfEnvelopeTrace_Copy == null) || (position < 0) || (position > (RfEnvelopeTrace_Copy.Length - 1)))
				{
					return double.NaN;
				}
			}
			else if (trace == MarkerTrace.DemodRaw)
			{
				if ((DemodRawDataTrace_Copy == null) || (position < 0) || (position > (DemodRawDataTrace_Copy.Length - 1)))
				{
					return double.NaN;
				}
			}
			else if (trace == MarkerTrace.RfSpectrum)
			{
				if ((RFSpectrumY == null) || (position < 0) || (position > (RFSpectrumY.Length - 1)))
				{
					return double.NaN;
				}
			}
			
			else if (trace == MarkerTrace.AfSpectrum)
			{
				if ((AFSpectrumY == null) || (position < 0) || (position > (AFSpectrumY.Length - 1)))
				{
					return double.NaN;
				}
			}
			else if (trace == MarkerTrace.DemodRef)
			{
				if ((RefDemodTraceY == null) || (position < 0) || (position > (RefDemodTraceY.Length - 1)))
				{
					return double.NaN;
				}
			}
			else
			{
				if ((DemodTraceY == null) || (position < 0) || (position > (DemodTraceY.Length - 1)))
				{
					return double.NaN;
				}
			}

			// The switch then reads the value. For PM, the unit parameter picks between the radian
			// traces and the degree copies.
			switch(trace)
			{
				case MarkerTrace.RfSpectrum:
					return RFSpectrumY[position];
				case MarkerTrace.Demod:
					/// <summary>
					/// Revised for PM measurement
					/// </summary>
					if (_demodType == DemodType.PM)
					{
						// In radian units the stored radian trace is read; otherwise the degree
						// trace is read.
						if (((DemodWfmUnitPM) _demodWfmUnitPm.Value) == DemodWfmUnitPM.Radian)
						{
							return DemodTraceY[position];
						}
						else
						{
							return DemodTraceYInDeg[position];
						}
					}
					else
					{
						return DemodTraceY[position];
					}
				case MarkerTrace.DemodAvg:
					/// <summary>
					/// Revised for PM measurement
					/// </summary>
					if (_demodType == DemodType.PM)
					{
						if (((DemodWfmUnitPM) _demodWfmUnitPm.Value) == DemodWfmUnitPM.Radian)
						{
							return DemodAvgTraceY[position];
						}
						else
						{
							return DemodAvgTraceYInDeg[position];
						}
					}
					else
					{
						return DemodAvgTraceY[position];
					}
				case MarkerTrace.DemodMin:
					/// <summary>
					/// Revised for PM measurement
					/// </summary>
					if (_demodType == DemodType.PM)
					{
						if (((DemodWfmUnitPM) _demodWfmUnitPm.Value) == DemodWfmUnitPM.Radian)
						{
							return DemodMinTraceY[position];
						}
						else
						{
							return DemodMinTraceYInDeg[position];
						}
					}
					else
					{
						return DemodMinTraceY[position];
					}
				case MarkerTrace.DemodMax:
					/// <summary>
					/// Revised for PM measurement
					/// </summary>
					if (_demodType == DemodType.PM)
					{
						if (((DemodWfmUnitPM) _demodWfmUnitPm.Value) == DemodWfmUnitPM.Radian)
						{
							return DemodMaxTraceY[position];
						}
						else
						{
							return DemodMaxTraceYInDeg[position];
						}
					}
					else
					{
						return DemodMaxTraceY[position];
					}
				case MarkerTrace.AfSpectrum:
					/// <summary>
					/// Revised for PM measurement
					/// </summary>
					if (_demodType == DemodType.PM)
					{
						// For the PM AF spectrum, both Radian and DbRad read the stored spectrum,
						// and any other unit reads the degree copy.
						if (((AfSpectrumUnitPM) _afSpectrumUnitPm.Value) == AfSpectrumUnitPM.Radian
							|| ((AfSpectrumUnitPM) _afSpectrumUnitPm.Value) == AfSpectrumUnitPM.DbRad)
						{
							return AFSpectrumY[position];
						}
						else
						{
							return AFSpectrumYInDeg[position];
						}
					}
					else
					{
						return AFSpectrumY[position];
					}
				// Raw envelope and demod readings come from the copies made per sweep, not from
				// live data.
				case MarkerTrace.RfEnvelope:
					/// <summary>
					/// E5053-FRA-0005: Added for DT431
					/// </summary>
					return RfEnvelopeTrace_Copy[position];
				case MarkerTrace.DemodRaw:
					/// <summary>
					/// E5053-FRA-0005: Added for DT431
					/// </summary>
					return DemodRawDataTrace_Copy[position];
				case MarkerTrace.DemodRef:
					/// <summary>
					/// E5053-FRA-0005: Added for DT417
					/// </summary>
					return RefDemodTraceY[position];
				default:
					return Double.NaN;
			}
		}

		public double FetchYFromTrace(MarkerTrace_Stereo trace, int position)
		{
			// Every stereo trace is bounds-checked against RFSpectrumY's length, so every trace
			// read below needs at least that many samples.
			if ( (RFSpectrumY == null)    || 
				 (position == -1) )
				return double.NaN;

			if ( (position < 0) || 
				 (position > (RFSpectrumY.Length - 1)) )
				return double.NaN;

			// Maps each stereo marker trace to its array; the MPX traces reuse the main demod,
			// hold and AF spectrum arrays.
			switch(trace)
			{
				case MarkerTrace_Stereo.RfSpectrum:
					return (RFSpectrumY[position]);
				case MarkerTrace_Stereo.MPXDemod:
					return DemodTraceY[position];
				case MarkerTrace_Stereo.MPXDemodAvg:
					return DemodAvgTraceY[position];
				case MarkerTrace_Stereo.MPXDemodMin:
					return DemodMinTraceY[position];
				case MarkerTrace_Stereo.MPXDemodMax:
					return DemodMaxTraceY[position];
				case MarkerTrace_Stereo.MPXSpectrum:
					return AFSpectrumY[position];
				case MarkerTrace_Stereo.MonoDemod:
					return MonoDemodTraceY[position];
				case MarkerTrace_Stereo.MonoDemodAvg:
					return MonoDemodAvgTraceY[position];
				case MarkerTrace_Stereo.MonoDemodMin:
					return MonoDemodMinTraceY[position];
				case MarkerTrace_Stereo.MonoDemodMax:
					return MonoDemodMaxTraceY[position];
				case MarkerTrace_Stereo.MonoSpectrum:
					return MonoSpectrumY[position];
				case MarkerTrace_Stereo.StereoDemod:
					return StereoDemodTraceY[position];
				case MarkerTrace_Stereo.StereoDemodAvg:
					return StereoDemodAvgTraceY[position];
				case MarkerTrace_Stereo.StereoDemodMin:
					return StereoDemodMinTraceY[position];
				case MarkerTrace_Stereo.StereoDemodMax:
					return StereoDemodMaxTraceY[position];
				case MarkerTrace_Stereo.StereoSpectrum:
					return StereoSpectrumY[position];
				case MarkerTrace_Stereo.LeftDemod:
					return LDemodTraceY[position];
				case MarkerTrace_Stereo.LeftDemodAvg:
					return LDemodAvgTraceY[position];
				case MarkerTrace_Stereo.LeftDemodMin:
					return LDemodMinTraceY[position];
				case MarkerTrace_Stereo.LeftDemodMax:
					return LDemodMaxTraceY[position];
				case MarkerTrace_Stereo.LeftSpectrum:
					return LSpectrumY[position];
				case MarkerTrace_Stereo.RightDemod:
					return RDemodTraceY[position];
				case MarkerTrace_Stereo.RightDemodAvg:
					return RDemodAvgTraceY[position];
				case MarkerTrace_Stereo.RightDemodMin:
					return RDemodMinTraceY[position];
				case MarkerTrace_Stereo.RightDemodMax:
					return RDemodMaxTraceY[position];
				case MarkerTrace_Stereo.RightSpectrum:
					return RSpectrumY[position];
				default:
					return (Double.NaN);
			}
		}
	}
}
