/*
 * Supplies the preselector centering frequency for a list sweep from a value stored through
 * SetCenterFrequency, which starts at zero. The given data dictionary goes into the inherited
 * _state, and the restart override does nothing.
 */
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.InstConfInterfaces;
using BriroDor.Measurements;


namespace BriroDor.GPSA
{
	public class ListPreselectorCenter : CommonPreselectorCenter
	{
		private double m_centerFrequency;

		public ListPreselectorCenter(ListSweepMeasurement meas,
			IDataDictionary data)
			:base(meas)
		{
			_state = data;
		}

		protected override double GetPreselectorCenteringFrequency()
		{
			return m_centerFrequency;
		}

		public void SetCenterFrequency(double centerFrequency)
		{
			m_centerFrequency = centerFrequency;
		}

		protected override void AbortAndRestart()
		{
		}
	
	}
}
