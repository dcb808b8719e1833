/*
 * Derives the center frequency step from the radio bandwidth while the step state is on. Its
 * superiors are the radio bandwidth and step state nodes; Adjust reads the bandwidth enum and
 * writes the matching step in hertz, and FirstChange turns the step state off.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using System;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DVB_THCFStep.
	/// </summary>
	public class DVBTHCFStepDepInfo : DataObjDepInfo
	{
		private IEnumParameter m_RadioBW;
        private IFrequencyParameter m_CFStep;
        private IBooleanParameter m_CFStepState;
		private static Type[] m_superiors = { typeof( RadioBWDepInfo ), 
										      typeof( CFStepStateDepInfo )
										  };

		public DVBTHCFStepDepInfo( BriroDor.InstInterfaces.IDataDictionary data ) :
			base( data.SafeGet<IFrequencyParameter>( "Center Frequency Step" ), data, m_superiors )
		{
			m_RadioBW = data.SafeGet<IEnumParameter>("Radio BW");
			m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
			m_CFStepState = data.SafeGet<IBooleanParameter>("Center Frequency Step State");

		}

		/// <summary>
		/// Clearing the step state here makes every later Adjust skip its switch, so the step set
		/// at this point is not overwritten.
		/// </summary>
		public override void FirstChange()
        {
            base.FirstChange();
			m_CFStepState.Value = false;
        }


		public override void Adjust()
		{
			if ( m_CFStepState.Value )
			{
				StateFactoryDigitalVideoModeSetup.enumRadioBW bw = (StateFactoryDigitalVideoModeSetup.enumRadioBW)m_RadioBW.Value;

				// Each bandwidth maps to its width in hertz, for example BW_1_7 gives 1,700,000
				// Hz; an unlisted value leaves the step unchanged.
				switch( bw )
				{
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
						m_CFStep.Value = 5000000; break;
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
						m_CFStep.Value = 6000000; break;
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
						m_CFStep.Value = 7000000; break;
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
						m_CFStep.Value = 8000000; break;
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
						m_CFStep.Value = 10000000; break;
					case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
						m_CFStep.Value = 1700000; break;
					default:
						break;
				}
			}
		}

	}
}
