/*
 * Builds the demodulation settings for a frequency-scan measurement: demod type, per-modulation
 * channel bandwidths, filter shape, demod time, de-emphasis and a demod state flag. The
 * constructor fetches the message catalog, creates every parameter with its range and default,
 * then binds the SCPI commands. Demod type and de-emphasis are the only ones bound, with the
 * measurement node spliced into their paths. DisableDemodParameters forces the settings off and
 * locks them. ChannelBWStepProvider moves a bandwidth through the platform's flattop RBW table
 * seven entries per step.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.FrequencyScan
{
	[System.ComponentModel.DesignerCategory("")]
	public class ADemodParamFactory : StateFactoryBase
	{
		// Parameters
		private IEnumParameter				m_demodType;
		private IFrequencyParameter			m_amChannelBW;		
		private IFrequencyParameter			m_fmChannelBW;
		private IFrequencyParameter			m_pmChannelBW;
		private IEnumParameter				m_rbwShape;
		private ITimeParameter				m_demodTime;
		private IEnumParameter				m_deemphasis;
		private IBooleanParameter			m_demodState;
        /// <summary>
        /// Node name spliced into the SCPI paths built in ConnectScpi.
        /// </summary>
        private string                      m_measNode;

        private FreqScanMeasurement          m_fscanMeas;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// Constructor
        /// </summary>
		public ADemodParamFactory(  FreqScanMeasurement    fscanMeas,
                                    IDataDictionary        parent,
									string				   measNode) : base("ADemodParamFactory")
		{
			m_fscanMeas = fscanMeas;
			m_measNode = measNode;

			// The catalog must be loaded before CreateParameters runs, because that method reads
			// disabled-state messages from it.
			factory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");
			
			// Create parameters
			CreateParameters(parent);

			// Connect Scpi
			ConnectScpi();
		}

		/// <summary>
		/// Construct the parameter objects
		/// </summary>
		/// <param name="state"></param>
		private void CreateParameters(IDataDictionary state)
		{
			// Demod type
			m_demodType = new EnumParameter<DemodType>(true, null);
			m_demodType.Key = "DemodType";
			m_demodType.DefaultValue = DemodType.Off;
			m_demodType.Value = DemodType.Off;
			// Message reported when the user edits this parameter while it is disabled.
			m_demodType.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");

            // AM Channel BW
            m_amChannelBW = new FrequencyParameter();
            m_amChannelBW.Key = "AMChannelBW";
            m_amChannelBW.DisplayName = "AM Channel BW";
            // The AM, FM and PM bandwidths share the 390 Hz to 8 MHz range and table-driven
            // stepping, and differ only in their defaults.
            m_amChannelBW.MinValue = 390.0;
            m_amChannelBW.MaxValue = 8000000.0;
            m_amChannelBW.Value = m_amChannelBW.DefaultValue = 30000.0;
            // Each bandwidth gets its own provider instance, but all of them read the same
            // platform database entry.
            m_amChannelBW.StepProvider = new ChannelBWStepProvider(state);
            m_amChannelBW.RpgTicksPerRevolution = 24;

            // FM Channel BW
            m_fmChannelBW = new FrequencyParameter();
            m_fmChannelBW.Key = "FMChannelBW";
            m_fmChannelBW.DisplayName = "FM Channel BW";
            m_fmChannelBW.MinValue = 390.0;
            m_fmChannelBW.MaxValue = 8000000.0;
            m_fmChannelBW.Value = m_fmChannelBW.DefaultValue = 150000.0;
            m_fmChannelBW.StepProvider = new ChannelBWStepProvider(state);
            m_fmChannelBW.RpgTicksPerRevolution = 24;

            // PM Channel BW
            m_pmChannelBW = new FrequencyParameter();
            m_pmChannelBW.Key = "PMChannelBW";
            m_pmChannelBW.DisplayName = "ΦM Channel BW";
            m_pmChannelBW.MinValue = 390.0;
            m_pmChannelBW.MaxValue = 8000000.0;
            m_pmChannelBW.Value = m_pmChannelBW.DefaultValue = 100000.0;
            m_pmChannelBW.StepProvider = new ChannelBWStepProvider(state);
            m_pmChannelBW.RpgTicksPerRevolution = 24;

            // Rbw shape
            m_rbwShape = new EnumParameter<RBWType>(true, null);
            m_rbwShape.Key = "ADRbwShape";
            m_rbwShape.DefaultValue = RBWType.Flattop2;
            m_rbwShape.Value = RBWType.Flattop2;

            // Demod time
            m_demodTime = new TimeParameter();
            m_demodTime.Key = "DemodTime";
            m_demodTime.DisplayName = "Demod Time";
            // Range 2 ms to 100 s, shown with three fixed digits. The knob uses 48 ticks per
            // revolution against 24 for the bandwidths, so it gives finer knob control.
            m_demodTime.Value = m_demodTime.DefaultValue = 0.5;
            m_demodTime.MaxValue = 100;
            m_demodTime.MinValue = 0.002;
            m_demodTime.FormatString = "{0:A3}s";
            m_demodTime.Accuracy = AccuracyFactory.Fixed(3);
            m_demodTime.StepProvider = new DemodTimeStepProvider(state);
            m_demodTime.RpgTicksPerRevolution = 48;
            
            // Deemphasis
            m_deemphasis = new EnumParameter<Deemphasis>(true, null);
            m_deemphasis.Key = "Deemphasis";
            m_deemphasis.DefaultValue = Deemphasis.Off;
            m_deemphasis.Value = Deemphasis.Off;
            m_deemphasis.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");

            // Demod State
            m_demodState = new BooleanParameter();
			m_demodState.Key = "BWCDemodState";
			m_demodState.DefaultValue = false;
            m_demodState.Value = false;
        }

		/// <summary>
		/// Connect relevant parameters to SCPI commands
		/// </summary>
		private void ConnectScpi()
		{
			// ConnectScpi runs after CreateParameters, because these calls need the parameter
			// objects to exist.
			SetScpiCommand(m_demodType, "[:SENSe]:" + m_measNode + ":DEMod");

			SetScpiCommand(m_deemphasis, "[:SENSe]:" + m_measNode + ":DEMod:FM:DEEMphasis");
		}

        /// <summary>
        /// Turns off all affected parameters under Demod softkey
        /// </summary>
        public void DisableDemodParameters()
        {
            // The values are forced to Off and false before locking, so a disabled demod cannot
            // stay active. The bandwidth, shape and time values are left as they are.
            m_demodType.Value = DemodType.Off;
            m_demodType.Enabled = false;
            m_demodState.Value = false;
            m_demodState.Enabled = false;
            m_amChannelBW.Enabled = false;
            m_fmChannelBW.Enabled = false;
            m_pmChannelBW.Enabled = false;
            m_rbwShape.Enabled = false;
            m_demodTime.Enabled = false;
            m_deemphasis.Enabled = false;
        }
    } // ADemodParamFactory

	/// <summary>
	/// Class to implemnet channel BW step, steps in seven times the flattop2 rbw steps
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ChannelBWStepProvider : INumericSequenceProvider
	{
		/// <summary>
		/// Platform database hashtable taken from the state dictionary. The RBW table is looked up
		/// in it on every step rather than cached.
		/// </summary>
		private Hashtable		m_gpsadb;

		public ChannelBWStepProvider(IDataDictionary state)
		{
			m_gpsadb = state.SafeGet<Hashtable>("PlatformDatabase");
		}

		public double GetNextValue(double currentValue, int stepCount)
		{
			// The index search expects this table to be ascending and to hold at least one entry
			// at or above currentValue.
			double [] RBWFTSeq = (double[])m_gpsadb["RbwFlattopTable"];
			int i = 0;
			// Stops at the first entry not below currentValue. A value between two entries
			// therefore maps to the higher one.
			while(currentValue > RBWFTSeq[i])
			{
				i++;
			}
			// Seven table entries per step. If 30000 sits at index i, one step up returns the
			// entry at i+7 and two steps down return the one at i-14.
			int position = i + stepCount*7;
			// The result is clamped to the table ends, so large step counts stop at the first or
			// last entry.
			position = System.Math.Max(position, 0);
			position = System.Math.Min(position, RBWFTSeq.Length-1);
			currentValue = RBWFTSeq[position];
			return currentValue;
		}
	}

} // BriroDor.Measurements.FrequencyScan
