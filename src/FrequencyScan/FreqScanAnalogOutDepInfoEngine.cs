using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// This class supports the dependency on the <see cref="AnalogOutDemodTypeDepInfo"/>, <see cref="ScanStoppedDepInfo"/>,
	/// <see cref="RemeasStoppedDepInfo"/>, and <see cref="FMStoppedDepInfo"/> dependency info classes.
	/// </summary>
	public class FreqScanAnalogOutDepInfoEngine : AnalogOutDepInfo.ActionEngine
	{
		private IEnumParameter m_demodType;
		private IBooleanParameter m_isScanStopped;
		private IBooleanParameter m_isFMStopped;
		private IBooleanParameter m_isRemeasStopped;
		private IEnumParameter m_analogOut;
		private IBooleanParameter m_analogOutAuto;
		private ISAResourceManager m_resources;
		private ISAResourceManagerFactory factory;

		/// <summary>
		/// Constructor
		/// </summary>
		public FreqScanAnalogOutDepInfoEngine(IDataDictionary data)
            : base(data)
		{
			m_demodType = data["DemodType"] as IEnumParameter;
			m_isScanStopped = data[NameStrings.IsScanStopped] as IBooleanParameter;
			m_isFMStopped = data[NameStrings.IsFMStopped] as IBooleanParameter;
			m_isRemeasStopped = data[NameStrings.IsRemeasStopped] as IBooleanParameter;

			m_analogOut = data["Analog Out"] as IEnumParameter;
			m_analogOutAuto = data["Analog Out Auto"] as IBooleanParameter;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

		}

		/// <summary>
		/// Adjust method
		/// </summary>
		public override void Adjust()
		{
            // Read before the enable and running checks because both branches below depend on the
            // demodulation type; quasi-peak always forces the auto default to Off.
            DemodType demodType = (DemodType)m_demodType.Value;
			// Re-enable at the start of every pass so a lock set by an earlier running measurement
			// does not persist once all three stop flags are true again.
			if(! m_analogOut.Enabled)
			{
				m_analogOut.Enabled = true;
				m_analogOutAuto.Enabled = true;
			}

            // Any one of scan, FM analyze or remeasure running counts as running; auto mode picks
            // AM/PM only when all three are stopped and the demod is not quasi-peak.
            if (demodType == DemodType.QuasiPeak || !m_isScanStopped.Value || !m_isFMStopped.Value || !m_isRemeasStopped.Value)
			{
				AutoModeDefault = AnalogOutMode.Off;
			}
			else
			{
				AutoModeDefault = AnalogOutMode.AmPm;
			}

			// AutoModeDefault must be set before the base Adjust runs, since the base applies the
			// auto coupling using it.
			base.Adjust();

			//if the EMI measurement is running
			//user can't touch AnalogOutCoupledParam or resulting associated params
			//so disable (gray out) the GUI for both of these keys
			if(!m_isScanStopped.Value || !m_isFMStopped.Value || !m_isRemeasStopped.Value)
			{
				// Disabling after base.Adjust lets the coupled value settle first, then locks both
				// keys with the running message while any of the three measurements runs.
				m_analogOut.Enabled = false;
				m_analogOutAuto.Enabled = false;
				m_analogOut.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
                m_analogOutAuto.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			}
		}

		/// <summary>
		/// Gets the value of the demod type parameter
		/// </summary>
		public IEnumParameter DemodTypeParam
		{
			get
			{
				return m_demodType;
			}
		}

		/// <summary>
		/// implements additional superiors needed for proper dependency resolution.  Don' need to list base class superiors
		/// (<see cref="AnalogOutDepInfo"/> does not implement any additional superiors.
		/// </summary>
		public static readonly Type[] AdditionalSuperiors = new Type[]
            {
            typeof(AnalogOutDemodTypeDepInfo),
            typeof(ScanStoppedDepInfo),
            typeof(RemeasStoppedDepInfo),
            typeof(FMStoppedDepInfo)
		};

    }//end FreqScanAnalogOutDepInfoEngine class
}
