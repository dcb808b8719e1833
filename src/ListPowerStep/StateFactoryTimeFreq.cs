/*
 * Builds the List Power Step time and frequency parameters and binds two of them to SCPI commands.
 * The constructor stores the data dictionary and the center-frequency flag, then calls
 * CreateDataObjects. CreateDataObjects reads frequency limits from the platform database and
 * reuses center-frequency, step and capture-time objects from the dictionary when they exist. It
 * finishes by calling Initialize to set up the SCPI bindings. Several parameters copy their limits
 * from the capture time, so the capture time must be configured before them.
 */
using System.Collections;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	[System.ComponentModel.DesignerCategory("")]
	public class StateFactoryTimeFreq : StateFactoryBase
	{
		public static readonly string FACTORY_NAME = "StateFactoryTimeFreq";

		IFrequencyParameter m_CenterFrequency;
		IFrequencyParameter m_CFStep;
		IBooleanParameter   m_CFStepState;
		ITimeParameter m_CaptureTime;
		ITimeParameter m_UsedCaptureTime;
		ITimeParameter m_StartTime;
		ITimeParameter m_StopTime;
		ITimeParameter m_DeltaTime;
		ITimeParameter m_SampleInterval;
		IDoubleParameter m_SampleRate;
		/// <summary>
		/// When false, no center-frequency parameter is fetched or created, m_CenterFrequency stays
		/// null, and SetupScpiCommand skips its binding.
		/// </summary>
		bool m_constructCf = true;
		IDataDictionary data;


		/// <summary>
		/// Same as passing true, so the center frequency is built.
		/// </summary>
		public StateFactoryTimeFreq(IDataDictionary dict)
			: this(dict, true)
		{ }

		public StateFactoryTimeFreq(IDataDictionary dict, bool constructCf)
			: base(FACTORY_NAME)
		{
			// Both fields must be set before CreateDataObjects, which reads data and
			// m_constructCf.
			data = dict;
			m_constructCf = constructCf;

			CreateDataObjects();
		}


		private void CreateDataObjects()
		{
			// The "PlatformDatabase" hashtable must hold FreqMin and FreqMax as boxed doubles; the
			// unboxing casts throw InvalidCastException for any other stored type, such as a boxed
			// int.
			Hashtable databaseHash = data.SafeGet<Hashtable>("PlatformDatabase");
			double minFreq = (double)databaseHash["FreqMin"];
			double maxFreq = (double)databaseHash["FreqMax"];

			if (m_constructCf)
			{
				// An existing dictionary entry is reused, but every property below is still
				// overwritten, so its current value is reset to the 1e9 default.
				m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
				if (m_CenterFrequency == null)
					// Create center frequency data object - used to initialize Center Frequency SCPI commands
					m_CenterFrequency = new FrequencyParameter();

				m_CenterFrequency.Key = "Center Frequency";
				m_CenterFrequency.Accuracy = new ComplexAccuracy(11, 0);
				m_CenterFrequency.FormatString = "{0:A11}Hz";
				m_CenterFrequency.DisplayName = SoftpanelResources.CenterFreq;
				m_CenterFrequency.FormattedValue = "10.000000000 GHz";
				m_CenterFrequency.MaxValue = maxFreq;
				m_CenterFrequency.MinValue = minFreq;
				m_CenterFrequency.DefaultValue = 1e9;
				m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
				m_CenterFrequency.SaveRecallType = SaveRecallSetting.State;
			}

			// As with the center frequency, a reused step object has its value reset to the 5e6
			// default.
			m_CFStep = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency Step");
			if (m_CFStep == null)
				// Create center frequency step data object
				m_CFStep = new FrequencyParameter();

			m_CFStep.Accuracy = new ComplexAccuracy(11, 0);
			m_CFStep.Key = "Center Frequency Step";
			m_CFStep.FormatString = "{0:A11}Hz";
			m_CFStep.FormattedValue = "10.000 MHz";
			m_CFStep.DisplayName = SoftpanelResources.CFStep;
			m_CFStep.StepProvider = new ThreePPDStepProvider();
			// The RPG step is a constant 5e6, equal to the default step value.
			m_CFStep.RpgProvider = new ConstantStepProvider(5e6);
			m_CFStep.MaxValue = 1e10;
			// The lower bound is tiny but positive, so the step range starts above zero.
			m_CFStep.MinValue = 1e-15;
			m_CFStep.DefaultValue = 5e6;
			m_CFStep.Value = m_CFStep.DefaultValue;
			m_CFStep.SaveRecallType = SaveRecallSetting.State;


			// Always a fresh object, unlike the step value, and it starts as false.
			m_CFStepState = new BooleanParameter();
			m_CFStepState.Key = "Center Frequency Step State";
			m_CFStepState.DefaultValue = false;
			m_CFStepState.Value = m_CFStepState.DefaultValue;
			m_CFStepState.SaveRecallType = SaveRecallSetting.State;


			m_SampleInterval = new TimeParameter();
			m_SampleInterval.Key = "LPS_SampleInterval";
			m_SampleInterval.FormatString = "{0:A5}s";
			m_SampleInterval.DisplayName = "@";
			m_SampleInterval.FormattedValue = "0.0 s";
			m_SampleInterval.MaxValue = 10000000000;
			m_SampleInterval.MinValue = 0;
			m_SampleInterval.DefaultValue = 0;
			m_SampleInterval.Value = 0;
			m_SampleInterval.SaveRecallType = SaveRecallSetting.State;

			// A plain double with no unit formatting, limited to 0 through 2.5e7.
			m_SampleRate = new DoubleParameter();
			m_SampleRate.Key = "LPS_SampleRate";
			m_SampleRate.MaxValue = 2.5e7;
			m_SampleRate.MinValue = 0;
			m_SampleRate.DefaultValue = 0;
			m_SampleRate.Value = 0;
			m_SampleRate.SaveRecallType = SaveRecallSetting.State;


			// The braced block below runs whether or not "IQCommon_CaptureTime" was found, so a
			// shared object is re-keyed to "LPS_CaptureTime" and has its limits, value and
			// visibility reset.
			m_CaptureTime = data.SafeGetIfExists<ITimeParameter>("IQCommon_CaptureTime");
			if (m_CaptureTime == null)
				m_CaptureTime = new TimeParameter(); 
			{
				m_CaptureTime.Key = "LPS_CaptureTime";
				m_CaptureTime.FormatString = "{0:A5}s";
				m_CaptureTime.DisplayName = "Meas Time";
				m_CaptureTime.FormattedValue = "0.0 s";
				m_CaptureTime.MaxValue = 100;
				m_CaptureTime.MinValue = 1E-6;
				m_CaptureTime.StepProvider = new SixPPDStepProvider();
				m_CaptureTime.DefaultValue = 0.01;
				m_CaptureTime.Value = m_CaptureTime.DefaultValue;
				m_CaptureTime.SaveRecallType = SaveRecallSetting.State;
				m_CaptureTime.CustomerVisible = false;
			}
			// Copies its limits, default and current value from m_CaptureTime, so it must come
			// after the block above; it starts at 0.01 s within 1e-6 to 100 s.
			m_UsedCaptureTime = new TimeParameter();
			{
				m_UsedCaptureTime.Key = "LPS_Used_CaptureTime";
				m_UsedCaptureTime.FormatString = "{0:A5}s";
				m_UsedCaptureTime.DisplayName = "Meas Time";
				m_UsedCaptureTime.FormattedValue = "0.0 s";
				m_UsedCaptureTime.MaxValue = m_CaptureTime.MaxValue;
				m_UsedCaptureTime.MinValue = m_CaptureTime.MinValue;
				m_UsedCaptureTime.DefaultValue = m_CaptureTime.DefaultValue;
				m_UsedCaptureTime.Value = m_CaptureTime.Value;
				m_UsedCaptureTime.SaveRecallType = SaveRecallSetting.State;
			}


			// Start Time
			m_StartTime = new TimeParameter();
			m_StartTime.Key = "LPS_StartTime";
			m_StartTime.FormatString = "{0:A5}s";
			m_StartTime.DisplayName = "Start Time";
			m_StartTime.FormattedValue = "0.0 s";
			m_StartTime.MaxValue = 1000;
			// The range runs from -1 to 1000 s, so the start may lie before time zero.
			m_StartTime.MinValue = -1;
			m_StartTime.DefaultValue = 0;
			m_StartTime.Value = 0;
			m_StartTime.SaveRecallType = SaveRecallSetting.State;


			// Takes its range and starting value from the capture time, so by default start and
			// stop span 0 to 0.01 s.
			m_StopTime = new TimeParameter();
			m_StopTime.Key = "LPS_StopTime";
			m_StopTime.FormatString = "{0:A5}s";
			m_StopTime.DisplayName = "Stop Time";
			m_StopTime.FormattedValue = "0.0 s";
			m_StopTime.MaxValue = m_CaptureTime.MaxValue;
			m_StopTime.MinValue = m_CaptureTime.MinValue;
			m_StopTime.DefaultValue = m_CaptureTime.DefaultValue;
			m_StopTime.Value = m_CaptureTime.Value;
			m_StopTime.SaveRecallType = SaveRecallSetting.State;


			// Only a lower bound of 0 is set here.
			m_DeltaTime = new TimeParameter();
			m_DeltaTime.Key = "LPS_DeltaTime";
			m_DeltaTime.FormatString = "{0:A5}s";
			m_DeltaTime.FormattedValue = "1.0000";
			m_DeltaTime.MinValue = 0;
			m_DeltaTime.DefaultValue = 0;
			m_DeltaTime.Value = 0;
			m_DeltaTime.SaveRecallType = SaveRecallSetting.State;

			// Runs last so the SCPI bindings receive fully configured parameters.
			Initialize();
		}

		private void Initialize()
		{
			// In SetupScpiCommand this node yields "[:SENSe]:LPSTep:SWEep:TIME" for the capture
			// time.
			string topNode = "[:SENSe]:LPSTep";
			SetupScpiCommand(topNode);
		}

		protected void SetupScpiCommand(string node)
		{
			// The guard is needed because m_CenterFrequency is null when m_constructCf is false;
			// the center frequency uses a fixed path that is not built from node.
			if (m_constructCf) 
				SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer", true, true);
			SetScpiCommand(m_CaptureTime, node + ":SWEep:TIME", true, true);
		}
	}
}
