/*
 * Detects the radio standard of a signal: it configures the acquisition engine from the data
 * dictionary, takes one IQ capture, passes the samples to the Bebop handler and returns what that
 * handler reports. The constructor gets the Bebop server and the physics request factory from
 * InstrumentServiceProvider, creates and initializes the handler and an IQPairs request, and
 * caches the platform database. Operate first runs the virtual SetupParameterIQAcquisition, whose
 * default writes the platform database and center frequency and then calls the IF bandwidth,
 * acquisition and attenuation helpers in that order. CentFreq and IfBw are read during Operate and
 * stay 0.0 unless set before it.
 */
using Keysight.SA.Data;
using BriroDor.DataManipulation;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.SpectralFlatness;
using Agilent.SAPhysics.IQPairs;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using System.Collections;
using System.Diagnostics;
using Agilent.SAPhysics.SweptBuckets;
using MiscEnums = BriroDor.MAC.MiscEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.WlanEvm
{
	public class RadioStdAutoDetectionBase
	{
		//Debug switches
		protected static DiagTraceSwitch m_debug = new DiagTraceSwitch( "RadioStdAutoDetection", "Control debug output from AutoRange instances" );
		//MAC engines and supporting objects
		protected IDataDictionary m_data;
		protected IMacSyncEngine m_acqEngine;
		/// <summary>
		/// Handler that receives the captured samples and produces the detection outputs; it is
		/// created in the constructor and then initialized and set up again on every Operate.
		/// </summary>
		protected WlanAutoDetectionBebopHandler m_bebop;
		private IBebopServer BebopServer;

		/// <summary>
		/// Cast to the handler's StdModeEnum and written as the standard mode input before
		/// detection; the detected mode is read back from the same variable after Execute.
		/// </summary>
		private const int DetectionStdMode = 8;

		/// <summary>
		/// Immutable snapshot of one detection run, filled only through the constructor; a
		/// default-constructed value holds zero, false and the enum's zero value.
		/// </summary>
		public struct RadioStdAutoDetectionResults
		{
			private int m_FFTLength;
			private double m_SubcarrierSpacing;
			private StdModeEnum m_StdMode;
			private bool m_Is11axMode;
			private double m_FofdmSyncError;
			private bool m_BebopGoPassFail;

			public int FFTLength
			{
				get
				{
					return m_FFTLength;
				}
			}
			public double SubcarrierSpacing
			{
				get
				{
					return m_SubcarrierSpacing;
				}
			}
			public StdModeEnum StdMode
			{
				get
				{
					return m_StdMode;
				}
			}
			public bool Is11axMode
			{
				get
				{
					return m_Is11axMode;
				}
			}
			public double FofdmSyncError
			{
				get
				{
					return m_FofdmSyncError;
				}
			}
			public bool BebopGoPassFail
			{
				get
				{
					return m_BebopGoPassFail;
				}
			}

			public RadioStdAutoDetectionResults( int fftLength, double subcarrierSpacing, StdModeEnum stdMode, bool is11axMode, double fofdmSyncError, bool bebopGoPassFail )
			{
				m_FFTLength = fftLength;
				m_SubcarrierSpacing = subcarrierSpacing;
				m_StdMode = stdMode;
				m_Is11axMode = is11axMode;
				m_FofdmSyncError = fofdmSyncError;
				m_BebopGoPassFail = bebopGoPassFail;
			}
		}
		private double m_centFreq;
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
		/// Platform database cached from the data dictionary by BindData and written to the
		/// acquisition engine on each setup.
		/// </summary>
		private Hashtable m_platformDatabase;
		public Hashtable PlatformDataBase
		{
			get
			{
				return m_platformDatabase;
			}
		}

		private double m_ifbw;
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
		/// IQPairs physics request created once in the constructor; GetActualSampleRate
		/// reconfigures it on every call and previews its settings to learn the sample interval on
		/// the narrow path.
		/// </summary>
		private IQPairsRequest m_req;

		public RadioStdAutoDetectionBase( IMacSyncEngine theAcqEngine, IDataDictionary data )
		{
			m_acqEngine = theAcqEngine;

			// BebopServer must be fetched before CreateConcreteBebopHandler runs, because that
			// method passes it to the handler.
			BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			// instantiate and initialize any MAC engines
			if( m_bebop == null )
				m_bebop = CreateConcreteBebopHandler();
			m_bebop.Initialize( null );
			m_bebop.Enabled = true;

			// create any physics requests and results curves, if applicable
			IPhysicsRequestFactories _physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			Agilent.Physics.PhysicsRequestFactory _theSAFactory = ( Agilent.Physics.PhysicsRequestFactory )_physicsRequestFactories.SAPhysicsRequestFactory;
			// The factory is cast to its concrete type so the request can be built by name; either
			// cast throws InvalidCastException if another type comes back.
			m_req = ( IQPairsRequest )( _theSAFactory.ConstructRequest( "IQPairs" ) );

			//call to local bind variables function 
			m_data = data;
			// m_data must be assigned before this call, because BindData reads the platform
			// database from it.
			BindData(); //cache platform database
			InitializeData();
		}

		private WlanAutoDetectionBebopHandler CreateConcreteBebopHandler()
		{
			return new WlanAutoDetectionBebopHandler( BebopServer );
		}

		/// <summary>
		/// Retrieves information from the Platform Data Dictionary entry
		/// </summary>
		private void BindData()
		{
			m_platformDatabase = ( Hashtable )m_data[NameStrings.PlatformDatabase];//cache platform database
		}

		/// <summary>
		/// pre-populate any important Mac Engine inputs
		/// </summary>
		private void InitializeData()
		{
		}

		/// <summary>
		/// all things having MAC engines are done here
		/// </summary>
		/// <date>7/24/2014</date>	
		public RadioStdAutoDetectionResults Operate()
		{
			//set up UUT, DSAs
			SetupParameterIQAcquisition();

			//Now grab IQ data
			bool ret = m_acqEngine.Execute();
			// This is the point count the engine reports after the capture. The buffer holds two
			// floats per point, so 1000 points give a 2000-float buffer.
			int acqPoints = ( int )m_acqEngine.Variables[IoStrings.ActualAcquisitionPoints].Value;
			float[] rSPDataIQBuffer = new float[2 * acqPoints];

			// Array.Copy throws if the engine's float array holds fewer than 2 * acqPoints values.
			// The copy gives the handler its own array instead of the engine's.
			Array.Copy( ( float[] )m_acqEngine.Variables[IoStrings.DataFloat].Value, rSPDataIQBuffer, 2 * acqPoints );

			//pass data into bebop
			m_bebop.Initialize( null );
			m_bebop.Setup();

			m_bebop.Variables[MetricsStrings.InputData].Value = rSPDataIQBuffer;
			// Equals acqPoints, computed again from the buffer length.
			m_bebop.Variables[MetricsStrings.AcquisitionPoints].Value = rSPDataIQBuffer.Length / 2;
			m_bebop.Variables[MetricsStrings.fofdmRadioAutoDet].Value = true;
			m_bebop.Variables[MetricsStrings.fofdmDoBurstSearch].Value = true; // will do burst search
			
			//sample frequency will be derived from acq engine sample interval value 
			double rSP_SampleInterval = ( double )m_acqEngine.Variables[IoStrings.SampleInterval].Value;
			// Sample frequency is the inverse of the engine's sample interval; for example, 1e-8 s
			// gives 1e8 Hz.
			m_bebop.Variables[MetricsStrings.fofdmSmpFreq].Value = 1.0 / rSP_SampleInterval;

			m_bebop.Variables[MetricsStrings.ofdm11acStdMode].Value = ( WlanModAccuracyBebopHandler.StdModeEnum )DetectionStdMode;
			
			// this is a little confusing becasue detection doesn't support reverse mirror, 
			// so we don't need to read the actual spectrum type value. 
			SpectrumType mirror_freq = ( SpectrumType )DDUtil.ExtractEnumVal( m_data, NameStrings.MirrorFreq );
			// NORMAL maps to true and every other spectrum type maps to false.
			m_bebop.Variables[MetricsStrings.fofdmMirrorFreq].Value = ( mirror_freq == SpectrumType.NORMAL ) ? true : false;

			//run bebop engine
			m_bebop.Execute();
			// Outputs are read only after Execute, and each cast throws if the handler stored a
			// different type. bebopGoPassFail is looked up by a literal name instead of a
			// MetricsStrings constant.
			int FFT_LEN = ( int )m_bebop.Variables[MetricsStrings.fofdmDetFftLen].Value;
			double subcar_spacing = ( double )m_bebop.Variables[MetricsStrings.fofdmDetSubcarSpacing].Value;
			StdModeEnum std_mode = ( StdModeEnum )m_bebop.Variables[MetricsStrings.ofdm11acStdMode].Value;
			bool is_11ax_mode = ( bool )m_bebop.Variables[MetricsStrings.ofdm11axDetected11AXMode].Value;
			double fofdm_sync_error = ( double )m_bebop.Variables[MetricsStrings.fofdmSyncCorr].Value;
			bool bebopGoPassFail = ( bool )m_bebop.Variables["bebopGoPassFail"].Value;

			return new RadioStdAutoDetectionResults( FFT_LEN, subcar_spacing, std_mode, is_11ax_mode, fofdm_sync_error, bebopGoPassFail );
		}

		/// <summary>
		/// Sets up parameter and run frequency
		/// </summary>
		/// <date>7/24/2014</date>		
		protected virtual void SetupParameterIQAcquisition()
		{
			m_acqEngine.Variables[IoStrings.PlatformDatabase].Value = m_platformDatabase;

			m_acqEngine.Variables[IoStrings.CenterFrequency].Value = m_centFreq;
			// The power-ranging override calls these same three helpers in this same order.
			SetupIFBwParameters();
			SetAcqHandlerParameters();
			SetupAttenParameters();
		}

		/// <summary>
		/// Sets the IF gain. Without an IF gain level parameter, the boolean "IFGain" picks either
		/// the platform's maximum IF gain or 0 dB. With one, Auto uses the IF gain value parameter,
		/// High uses 10 dB and any other state uses 0 dB.
		/// </summary>
		protected void SetupIFBwParameters()
		{
			IEnumParameter ifGain = null;
			ifGain = m_data.SafeGetIfExists<IEnumParameter>( NameStrings.IfGainLevel );

			if( ifGain == null )
			{
				if( DDUtil.ExtractBoolVal( m_data, "IFGain" ) )
				{
					double ifGainVal = m_platformDatabase.SafeGet<double>( PlatformStrings.MaxIfGainInDb );

					m_acqEngine.Variables["IFGain"].Value = ifGainVal;
				}
				else
				{
					m_acqEngine.Variables["IFGain"].Value = 0.0;
				}
			}
			else
			{
				IfGainState ifGainLevel = ( IfGainState )m_data.SafeGetIfExists<IEnumParameter>( NameStrings.IfGainLevel ).Value;

				if( ifGainLevel == IfGainState.Auto )
				{
					m_acqEngine.Variables["IFGain"].Value = m_data.SafeGet<IRelativeAmplitudeParameter>( NameStrings.IfGainValue ).Value;
				}
				else if( ifGainLevel == IfGainState.High )
				{
					m_acqEngine.Variables["IFGain"].Value = 10.0;
				}
				else
				{
					m_acqEngine.Variables["IFGain"].Value = 0.0;
				}
			}

			bool _is40M = Is40MHzPathOrWBPathAvailable( m_data );

			// Both branches use IF bandwidth automation with m_ifbw. Only the 40 MHz or wideband
			// path allows an arbitrary sample rate and sets the raised-cosine channel filter.
			if( _is40M )
			{
				m_acqEngine.Variables[IoStrings.IFTypeAuto].Value = MiscEnums.IFAutomationType.IFBW;
				m_acqEngine.Variables[IoStrings.IFBW].Value = m_ifbw;
				m_acqEngine.Variables[IoStrings.ArbitrarySampleRate].Value = true;

				// If the RBW Filter is set to OFF, it is actually a channel filter with the shape raised cos with roll off factor = 1
				m_acqEngine.Variables[IoStrings.ChannelFilterShape].Value = PhysicsEnums.ChannelFilterShapeEnum.RaisedCosine1;
			}
			else
			{
				m_acqEngine.Variables[IoStrings.IFTypeAuto].Value = MiscEnums.IFAutomationType.IFBW;
				m_acqEngine.Variables[IoStrings.IFBW].Value = m_ifbw;
				m_acqEngine.Variables[IoStrings.ArbitrarySampleRate].Value = false;
			}
		}

		/// <summary>
		/// see if trigger settings need to be changed
		/// </summary>
		protected void SetAcqHandlerParameters()
		{
			m_acqEngine.Variables[IoStrings.PreFilterEnable].Value = PhysicsEnums.PreFilterEnable.PreFilterOff;
			// Acquisition time comes from the search length parameter when the dictionary has one,
			// and otherwise from the spectral flatness time search length entry.
			ITimeParameter searchLength = m_data.SafeGetIfExists<ITimeParameter>( NameStrings.SearchLength );

			if( searchLength == null )
			{
				m_acqEngine.Variables[IoStrings.AcquisitionTime].Value = DDUtil.ExtractDoubleVal( m_data, BriroDor.Measurements.SpectralFlatness.NameStrings.TimeSearchLength );
			}
			else
			{
				m_acqEngine.Variables[IoStrings.AcquisitionTime].Value = DDUtil.ExtractDoubleVal( m_data, NameStrings.SearchLength );
			}

			double actualSampleRate = GetActualSampleRate();
			double acqTime = ( double )m_acqEngine.Variables[IoStrings.AcquisitionTime].Value;
			// Point count is time multiplied by rate; for example, 10 ms at 50 MHz gives 500,000
			// points.
			double numPointsInAcq = acqTime * actualSampleRate;

			// the second check is based on testing with a check against max IQ points of 
			// 16m with stop at 8999m -> 8998.548 reported for span
			if( numPointsInAcq > IoUtils.MaxIQPoints )
			{
				// Because the rate is the one computed above, the shortened time yields exactly
				// MaxIQPoints − 2 points, two below the limit.
				double newAcqTime = ( double )( IoUtils.MaxIQPoints - 2.0 ) / actualSampleRate;
				m_acqEngine.Variables[IoStrings.AcquisitionTime].Value = newAcqTime;
			}
			// Preselector adjustment
			m_acqEngine.Variables[IoStrings.PreSelectorOffset].Value = DDUtil.ExtractDoubleVal( m_data, "Preselector Adjust" );

			// The preselector, low band switch bypass and mechanical attenuator bypass states are
			// each derived from the data dictionary by MicrowavePathStateUtility.
			bool usePreSelectorValue = MicrowavePathStateUtility.SetupUsePreselector( m_data );
			m_acqEngine.Variables[IoStrings.UsePreSelector].Value = usePreSelectorValue;

			bool lowBandSwitchBypassValue = MicrowavePathStateUtility.SetupLowBandSwitchBypass( m_data );
			m_acqEngine.Variables[IoStrings.LowBandSwitchBypass].Value = lowBandSwitchBypassValue;

			// Mechanical bypass
			bool mechAttenBypassValue = MicrowavePathStateUtility.SetupMechAttenBypass( m_data );
			m_acqEngine.Variables[IoStrings.MechAttenBypass].Value = mechAttenBypassValue;


			// Detection always uses an immediate trigger; this method reads no trigger setting
			// from the data dictionary.
			m_acqEngine.Variables[IoStrings.TriggerSource].Value = global::BriroDor.Types.TriggerSource.Immediate;
		}

		/// <summary>
		/// Predicts the sample rate the capture will use, for the point limit check. On the 40 MHz
		/// or wideband path it is 1.25 × IF bandwidth, so 40 MHz gives 50 MHz.
		/// </summary>
		private double GetActualSampleRate()
		{
			double actualSampRate;

			bool _is40M = Is40MHzPathOrWBPathAvailable( m_data );

			if( _is40M )
			{
				actualSampRate = m_ifbw * 1.25;
			}
			else
			{
				// On the narrow path, the shared IQPairs request is set to the same IF bandwidth
				// with a Gaussian filter and a manual decimation of 1. PreviewSettings then
				// reports the resulting sample interval.
				m_req.IFBW = m_ifbw;
				m_req.FilterShape = MAC.PhysicsEnums.RBWType.Gaussian;
				m_req.VideoDecimation = 1;
				m_req.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Manual;

				CompleteEventArgs _resultArgs = m_req.PreviewSettings();

				actualSampRate = 1.0 / _resultArgs.SampleInterval;
			}

			return actualSampRate;
		}

		/// <summary>
		/// Sets up the attenuation parameters. 
		/// </summary>
		/// <date>7/24/2014</date>		
		protected void SetupAttenParameters()
		{
			m_acqEngine.Variables[IoStrings.ElecAttenuation].Value = DDUtil.ExtractDoubleVal( m_data, "Electrical Atten" );
			m_acqEngine.Variables[IoStrings.ElecAttBypass].Value = DDUtil.ExtractBoolVal( m_data, "Electrical Atten Bypass" );
			m_acqEngine.Variables[IoStrings.MechAttenuation].Value = DDUtil.ExtractDoubleVal( m_data, "Mechanical Atten" );

			// Preamp off maps to Off. When the preamp is on, the Low band maps to Low and any
			// other band maps to Auto.
			bool preampEnableValue = m_data.SafeGet<IBooleanParameter>( "Internal Preamp" ).Value;
			if( preampEnableValue )
			{
				PreampBand preampBandValue = ( PreampBand )( m_data.SafeGet<IEnumParameter>( "Internal Preamp Band" ) ).Value;
				if( preampBandValue == PreampBand.Low )
				{
					m_acqEngine.Variables[IoStrings.PreAmpMode].Value = PhysicsEnums.PreAmpMode.Low;
				}
				else
				{
					m_acqEngine.Variables[IoStrings.PreAmpMode].Value = PhysicsEnums.PreAmpMode.Auto;
				}
			}
			else
			{
				m_acqEngine.Variables[IoStrings.PreAmpMode].Value = PhysicsEnums.PreAmpMode.Off;
			}

			double externalGain = InputOutputUtility.GetExtGainValue( m_data, false );
			// External gain is written as negative external attenuation; for example, 10 dB of
			// gain becomes −10 dB.
			m_acqEngine.Variables[IoStrings.ExternalAtten].Value = -externalGain;
		}

		private bool Is40MPathAvailable( IDataDictionary data )
		{
			Hashtable platformData = data.SafeGet<Hashtable>( NameStrings.PlatformDatabase );
			// Hashtable returns null for a missing key, and unboxing null to bool throws, so the
			// platform database must contain this entry.
			return ( bool )platformData[PlatformStrings.DIFB40MAvailable];
		}

		private bool IsWBPathAvailable( IDataDictionary data )
		{
			Hashtable platformData = data.SafeGet<Hashtable>( NameStrings.PlatformDatabase );
			return ( bool )platformData[PlatformStrings.WBDIFAvailable];
		}

		private bool Is40MHzPathOrWBPathAvailable( IDataDictionary data )
		{
			// The || short-circuits, so the wideband entry is read only when the 40 MHz entry is
			// false.
			return Is40MPathAvailable( data ) || IsWBPathAvailable( data );
		}
	}
}
