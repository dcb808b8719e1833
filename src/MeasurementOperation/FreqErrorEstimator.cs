using System;
using System.Diagnostics;

using Agilent.Physics;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Utils;
using Agilent.SAPhysics.SweptBuckets;
using LOMode = Agilent.Physics.LOMode;
namespace BriroDor.Measurements.MeasurementOperation
{
    
	/// <summary>
	/// This class encapsualtes the Frequency Offset Estimation from Physics Team. 
	/// Each measurement could use this with their specific setup.
	/// </summary>
	public class FreqErrorEstimator
	{
		/// <summary>
		/// This is a wrapper data structure for Frequency Error results
		/// </summary>
		public class FrequencyErrorResults
		{
			private double _estFreqOffset;				// estimated frequency offset in Hz
			private double _centFreq;						// center frequency used in estimate
			private bool   _success;						// whether the estimate was sucessful

			/// <summary>
			/// The estimated frequency offset.
			/// </summary>
 			public double EstFreqOffset
			{
				get { return _estFreqOffset; }
				set { _estFreqOffset = value; }
			}

			/// <summary>
			/// The test center frequency given for estimation
			/// </summary>
			public double CentFreq
			{
				get { return _centFreq; }
				set { _centFreq = value; }
			}

			/// <summary>
			/// Indicates whether the estimation was successful
			/// </summary>
			public bool Success
			{
				get { return _success; }
				set { _success = value; }
			}

			/// <summary>
			/// Constructs the result with defaults that are flagged as failure.
			/// </summary>
			public FrequencyErrorResults()
			{
				// NaN marks the values as not estimated, so they cannot be mistaken for a real
				// zero offset.
				_estFreqOffset = double.NaN;
				_centFreq      = double.NaN;
				_success       = false;
			}

			public override string ToString()
			{
				return string.Format("Center: {0} Hz, Est Freq Offset {1} Hz", _centFreq, _estFreqOffset);
			}
		}

        #region Properties
        /// <summary>
		/// Center Frequency at which Measurement Estimation will take place
		/// </summary>
        public double CentFreq
        {
            get { return _centFreq; }
            set { _centFreq = value; }
        }

        /// <summary>
        /// IBW at which Measurement Estimation will take place
        /// </summary>
        public double InfoBw
        {
            get { return _infoBw; }
            set { _infoBw = value; }
        }

		/// <summary>
		/// If Type/Auto
		/// </summary>
		public BriroDor.MAC.MiscEnums.IFAutomationType IfTypeAuto
		{
			get { return _ifTypeAuto; }
			set { _ifTypeAuto = value; }
		}

		/// <summary>
		/// AcquistionTime that will be used for each acquisition
		/// </summary>
        public double AcquisitionTime
        {
			get { return _iqAcqTime; }
			set { _iqAcqTime = value; }
        }

		/// <summary>
		/// SPUD Optimization Mode
		/// </summary>
        public SignalPathOptimizationMode SignalPathOptMode
        {
			get { return _signalPathOptMode; }
			set { _signalPathOptMode = value; }
        }

		/// <summary>
		/// Peak Power in dBm
		/// </summary>
		public double PeakPower
		{
			get { return m_peakPower; }
			set { m_peakPower = value; }
		}

		/// <summary>
		/// PeakToMeanMode; Measured or Standard
		/// </summary>
		public PeakToMeanType PeakToMeanMode
		{
			get { return m_peakToMeanMod; }
			set { m_peakToMeanMod = value; }
		}

		/// <summary>
		/// The RF input power range used for the acquisition.
		/// </summary>
		public BriroDor.MAC.IRFInputPowerRange RFInputPowerRange
		{
			get { return _rfInputPowerRange; }
			set { _rfInputPowerRange = value; }
		}


		/// <summary>
		/// RangingMode -- Auto or Fixed
		/// </summary>
		public PowerRangingMode PowerRangingMode
		{
			get { return m_PowerRangingMode; }
			set { m_PowerRangingMode = value; }
		}
		#endregion

		#region Class Members

        /// <summary>
        /// Warning is the default level; the Info and Verbose traces below appear only when this
        /// switch is raised.
        /// </summary>
        private static System.Diagnostics.TraceSwitch m_debug = new BriroDor.Utils.DiagTraceSwitch("FreqOffsetEstimator", "Control verbosity of FreqOffsetEstimator debug output", "Warning");

		private IDataDictionary           _data							= null;						// reference to the SA data dictionary
		private IMacSyncEngine            _acqEngine				= null;						// syncEngine to perform acq
		private IQAcqHandler              _innerIQAcqHandler		= null;						// We try to extract IQSyncAcqEngine which is wrapped in _acqEngine
		private double                    _centFreq;				// center frequency for measurement estimate
		private double                    _infoBw;				// info bandwidth for measurement estimate
		private IFAutomationType          _ifTypeAuto;	// setting for IF type/auto
		private double                    _iqAcqTime;				// time in seconds to acquire the data, that's all we need
		private Agilent.Physics.SignalPathOptimizationMode _signalPathOptMode;
		private System.Collections.Hashtable	_platformDatabase = null;
		private double							m_peakPower;				// User can enter Peak Power for Estimation Test
		private BriroDor.MAC.IRFInputPowerRange _rfInputPowerRange = null;
		private Keysight.SA.Data.IRelativeAmplitudeParameter	m_peakToMeanRatio	= null;//in dB
		private Keysight.SA.Data.IRelativeAmplitudeParameter	m_mixerLevelOffset	= null;//in pstate in dB
		private PowerRangingMode				  m_PowerRangingMode;
		private PeakToMeanType					  m_peakToMeanMod; 
		private bool							_isAmpCorSupported =	false;	// defaut to false so that early bailout doesn't cause problem

		#endregion

		#region General Setup

		/// <summary>
		/// Constructor with data.  Constructed this way, it will do the acquistion data set up based first on data and then pass it on the actual engine.
		/// </summary>
		/// <param name="data">IDataDictionary.</param>
		public FreqErrorEstimator(IDataDictionary data)
		{
			_data             = data;

			BindData();

			InitializeData();
		}

		/// <summary>
		/// Default Constructor, which requires an acquistion engine being supplied to it
		/// so that we can get data right away for estimation
		/// </summary>
		/// <param name="theAcqEngine">IMacSyncEngine.</param>
		/// <param name="data">IDataDictionary.</param>
		public FreqErrorEstimator(IMacSyncEngine theAcqEngine, IDataDictionary data)
		{
			_acqEngine        = theAcqEngine;
			
			// now the engine we obtained may be wrapped, we try to get its inner IQAcqHandler and hold on to its DataFloatEx2
			// we use the inner IQAcqHandler interface with DataFloatEx2 field, which is the IQ-individual-float-arrays.
			_innerIQAcqHandler = theAcqEngine.WrappedEngine as IQAcqHandler;
			// Only the inner IQ handler exposes DataFloatEx2, which is where the samples are read
			// from. In a release build this check is inactive, and a non-IQ engine leaves the
			// field null.
			AssertUtil.DebugAssert("Only IQ acqhandler is supported", _innerIQAcqHandler != null);

			_data             = data;

			BindData();

			InitializeData();
		}

		/// <summary>
		/// Bind any states that are not already bound.
		/// </summary>
		protected virtual void BindData()
		{
			// This is an explicit cast, so a value of another type throws InvalidCastException
			// here.
			_platformDatabase       = (System.Collections.Hashtable)_data["PlatformDatabase"];
			m_peakToMeanRatio = _data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			m_mixerLevelOffset = _data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Mixer Level Offset");
		}

		/// <summary>
		/// Initialize any data to its default value.
		/// </summary>
		protected virtual void InitializeData()
		{
			_rfInputPowerRange = null;
			// Peak-to-mean is always measured for the estimate, and this setting is the default
			// restored on construction.
			m_peakToMeanMod	   = PeakToMeanType.Measured; // Always compute Peak To Mean for estimation test.
			m_PowerRangingMode = PowerRangingMode.Fixed;	  // Ranging has been setup in testScript
			_isAmpCorSupported = false;
		}

		/// <summary>
		/// Initialize Estimator with following parameters
		/// centerFrequency in Hz
		/// infoBw in Hz
		/// acqTime in seconds
		/// </summary>
		public virtual void GeneralSetup(MeasMode mode, double centerFrequency, double infoBw, double acqTime)
		{
			// This is recomputed on every setup, because the answer depends on the mode and on the
			// instrument family.
			_isAmpCorSupported = IsAmpCorrSupported(mode);
			
			CentFreq = centerFrequency;
			InfoBw = infoBw;
			AcquisitionTime = acqTime;
		}
		#endregion

		#region Setup and Acquire Data

		/// <summary>
		/// Operate() calls acquires data that is suitable for frequency error estimation and then
		/// process the data.  Return a wrapper for properly parsed results.
		/// 
		/// The caller is responsible for initializing FreqOffsetEstimator with its own GeneralSetup()
		/// 
		/// At this moment, it's a laborious to get estiamted offset freqeucny that causes "double trouble" for upconverter users
		/// Although it's preferable or inevitable to use basic measurement to get RFInputPowerRange, we have to do it again here.
		/// </summary>
		public virtual FrequencyErrorResults Operate()
		{
			// NOTE: we could be acquiring a lot more info from the RFInputPowerRange later, but for now we'll just do the minimal.
			var rfInputRange = new RFInputPowerRange() { NumAcquistions = 1 };
			rfInputRange.CenterFrequency[0] = this.CentFreq;
			rfInputRange.PeakPower[0] = this.PeakPower;
			// m_peakToMeanRatio and m_mixerLevelOffset come from BindData; if the dictionary had
			// no such entries, these reads fail here.
			rfInputRange.PeakToAveragePowerRatio[0] = this.m_peakToMeanRatio.Value;
			rfInputRange.MixerLevelOffset[0] = this.m_mixerLevelOffset.Value;
			// Ranging is always Fixed for this capture, whatever the PowerRangingMode property
			// holds.
			rfInputRange.RangingMode[0] = PowerRangingMode.Fixed;
			// ExtGainDb is stored as a gain, while the power range takes an attenuation, so the
			// sign is flipped: 10 dB of external gain becomes -10 dB of attenuation.
			rfInputRange.ExternalAtten[0] = -1.0 * _data.SafeGetValue<double>("ExtGainDb");
			_rfInputPowerRange = rfInputRange;

			// perform the iq capture and estimate with physics
			// if the time-capture was done, then we've got data to estimate with.
			FrequencyErrorResults result = AcquireAndEstimate();

			// if the capture and estimation failed, clean up our mess and give the results
			if(!result.Success)
			{
                // A failure is reported to the instrument as a settings conflict, and the failed
                // result is still returned to the caller.
                IMessageService ServiceMsg = InstrumentServiceProvider.GetService<IMessageService>();
                ServiceMsg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Estimation Frequency Offset Failure");
			}

			return result;
		}

		/// <summary>
		/// Releases unneeded AcqEngine resources.
		/// </summary>
		public virtual void ReleaseResources()
		{
			// Release the contents of the acq engine engine Variables that might hold a lock on memory
			if (_acqEngine.Variables.Contains("Data"))
				_acqEngine.Variables["Data"].Value       = null; // Prep to release memory if possible.

			// Clearing these values drops the engine's references so the sample buffers can be
			// freed. This requires that an engine was supplied.
			if (_acqEngine.Variables.Contains("DataFloat"))
				_acqEngine.Variables["DataFloat"].Value  = null; // Prep to release memory if possible.
		}

		/// <summary>
		/// AcquireAndEstimate() populates the PhysicsDataLin with data, processes it for frequency error,
		/// returning a wrapper for the results.
		/// </summary>
		private FrequencyErrorResults AcquireAndEstimate()
		{
			// Defaults to NaN values with Success false, so a failed capture returns a result that
			// is clearly unusable.
			FrequencyErrorResults freqErrs = new FrequencyErrorResults();  // create default results for analysis() to return

			bool capturedOk = false;
			
			// capture the raw iq data
			capturedOk = CaptureIqRawData();

			// if the time-capture was done, then we've got data to estimate with.
			if(capturedOk)
			{
				// The estimation filter is 25% wider than the information bandwidth, e.g. 1 MHz
				// IBW gives 1.25 MHz, so a carrier that is off nominal still falls inside the
				// filter.
				double estimFilterBw = this.InfoBw * 1.25;
				
				// DataFloat member of the Data Acquisition Engine holds the data we need.
				freqErrs.EstFreqOffset = PAvTEngine.EstimateFrequencyOffset(_innerIQAcqHandler.DataFloatEx2, estimFilterBw);
			}

			if(m_debug.TraceInfo)
			{
				Trace.WriteLine(
					string.Format("AcquireAndEstimate() capture {0}, returning:", capturedOk ? "OK" : "failed")
					+ Environment.NewLine + "\t" + freqErrs,
					m_debug.DisplayName);
			}

			// Success reflects only the capture; the physics estimate itself is not checked, so a
			// successful result can still carry whatever value the routine returned.
			freqErrs.Success = capturedOk;
			return freqErrs;
		}
		#endregion

		#region Data Acquisition

		/// <summary>
		/// CaptureIqRawData() sets up and executes the acq engine to populate the Data and Data displays.
		/// 
		/// Returns true if the acquisition and analysis were successfully completed
		/// </summary>
        private bool CaptureIqRawData()
        {
			// sanity, require an acq engine
			if (_acqEngine == null)
			{
				// Built with the data-only constructor, the estimator has no engine and every
				// Operate call ends up here and fails.
				AssertUtil.DebugAssert("FreqErrorEstimator.CaptureIqRawData()", false, "No acquisition engine supplied, cannot capture data");
				return false;
			}

			// take an acquisition
			SetupParameterIQAcquisition();
			bool result = _acqEngine.Execute();
			if (!result)
				return false;

			// require minimum data output
			if (_innerIQAcqHandler.DataFloatEx2 == null || _innerIQAcqHandler.DataFloatEx2.Length <= 0)
				return false;

			return true;
        }

		/// <summary>
		/// Sets up the acquisition parameters as needed for estimation using physics
		/// </summary>
		private void SetupParameterIQAcquisition()
		{
			// Output our settings
			if(m_debug.TraceVerbose)
			{
				System.Text.StringBuilder debugSettings = new System.Text.StringBuilder();
				debugSettings.AppendLine("Setting up AcqEngine with:");
				debugSettings.AppendFormat("\tCenterFrequency: {0} Hz", _centFreq.ToString("#,##0.0"));
				debugSettings.AppendLine();
				debugSettings.AppendFormat("\tAcquisitionTime: {0} ms", (1000.0*_iqAcqTime).ToString("0.0##"));
				debugSettings.AppendLine();
				debugSettings.AppendFormat("\t           IFBW: {0} Hz", _infoBw.ToString("#,##0.0"));
				debugSettings.AppendLine();
				// Shown in microseconds, this is the same 1/IFBW that is sent as SampleTime.
				debugSettings.AppendFormat("\t     SampleTime: {0} us", (1e6/_infoBw).ToString("#,##0.0#####"));
				Trace.WriteLine(debugSettings.ToString(), m_debug.DisplayName);
			}

			// set up the acquistion 
			_acqEngine.Variables["PlatformDatabase"].Value         = _platformDatabase;			// the hash table with Physics info
			_acqEngine.Variables["RFInputPowerRange"].Value        = _rfInputPowerRange;
			_acqEngine.Variables["UsePreSelector"].Value           = MicrowavePathStateUtility.SetupUsePreselector(_data);
			_acqEngine.Variables["LowBandSwitchBypass"].Value      = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_data);
			// Zero points leaves the point count to be derived from the acquisition time and
			// sample time.
			_acqEngine.Variables["AcquisitionPoints"].Value        = 0;						// automatically set by Physics

			// set up additional parameterization for the analysis
			_acqEngine.Variables["AcquisitionTime"].Value          = _iqAcqTime;				// target for time capture
			_acqEngine.Variables["CenterFrequency"].Value          = _centFreq;
			_acqEngine.Variables["DataFormat"].Value               = DataFormat.RealImag;	// Need Precision
			_acqEngine.Variables["IFBW"].Value                     = _infoBw;				// frequency calc IFBW hint
			_acqEngine.Variables["IFTypeAuto"].Value               = _ifTypeAuto;
			_acqEngine.Variables["LOMode"].Value                   = LOMode.NARROW;
			_acqEngine.Variables["PreFilterBW"].Value              = _infoBw;
			_acqEngine.Variables["PreFilterEnable"].Value          = PreFilterEnable.DISABLED;
			// Sample time is the reciprocal of the info bandwidth, e.g. 1 MHz gives 1 us per
			// sample. A zero bandwidth gives infinity here, because this is floating-point
			// division.
			_acqEngine.Variables["SampleTime"].Value               = 1.0/_infoBw;
			_acqEngine.Variables["VideoDecimation"].Value          = 1;						// no need to decimate at all (requested by physics team)
			_acqEngine.Variables["ArbitrarySampleRate"].Value	  = IoUtils.IsArbitrarySampleRateSupported;
			_acqEngine.Variables["SignalPathOptimizationMode"].Value = _signalPathOptMode;
			
			// This reads the range built in Operate, so SetupParameterIQAcquisition must only run
			// after Operate has set _rfInputPowerRange; otherwise this dereferences null.
			_acqEngine.Variables["ExternalAtten"].Value            = _rfInputPowerRange.ExternalAtten[0];
		}

		/// <summary>
		/// Return true if AmpCor is supported for the specified mode
		/// </summary>
		private bool IsAmpCorrSupported(MeasMode mode)
		{
			switch(mode)
			{
				// A zero mode value is accepted the same way as the named modes listed below.
				case 0:
				case MeasMode.BASIC:
				case MeasMode.TDSCDMA:
				case MeasMode.DigitalVideo:
				case MeasMode.DTMB:
				case MeasMode.ISDBT:
				case MeasMode.CMMB:
				case MeasMode.WCDMA:
					return true;
				
				case MeasMode.WLAN:
				case MeasMode.BLUETOOTH:
					// WLAN and Bluetooth support AmpCor only on instrument families with the
					// upconverter attribute.
					if(Keysight.SA.InstConfInterfaces.ProductNames.ProductFamilyHasAttribute(LicenseUtil.InstrumentProductFamily, Keysight.SA.InstConfInterfaces.XFamilyMarket.UpconvertSA))
						return true;
					break;
			}
			return false;
		}


		#endregion
	}
}
