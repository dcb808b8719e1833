/*
 * When the radio bandwidth enum changes, resets both the integration and signal bandwidth
 * parameters to a matching default and value.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
	public class DTMBChpRadioBWDepInfo : DataObjDepInfo
	{
		private readonly IEnumParameter m_radioBW;
		private readonly IFrequencyParameter m_integBW;
		private readonly IFrequencyParameter m_signalBW;

		public DTMBChpRadioBWDepInfo( IFrequencyParameter integBW, IFrequencyParameter signalBW, IEnumParameter radioBW )
			: base( radioBW )
		{
			m_radioBW = radioBW;
			m_integBW = integBW;
			m_signalBW = signalBW;
		}

		public override void FirstChange()
		{
			enumRadioBW radioBW = ( enumRadioBW )m_radioBW.Value;

			switch ( radioBW )
			{
				case enumRadioBW.BW_6:
					m_integBW.DefaultValue = 6e6;
					m_signalBW.DefaultValue = 6e6;
					break;
				// Any member other than BW_6 falls back to 8 MHz.
				default:
					m_integBW.DefaultValue = 8e6;
					m_signalBW.DefaultValue = 8e6;
					break;
			}
			// Assigning the new default as the value overwrites any user setting on every change.
			m_integBW.Value = m_integBW.DefaultValue;
			m_signalBW.Value = m_signalBW.DefaultValue;
		}
	}
}
