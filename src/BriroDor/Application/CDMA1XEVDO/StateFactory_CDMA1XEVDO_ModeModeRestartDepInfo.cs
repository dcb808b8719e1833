/*
 * Restarts the measurement after a change to the radio device, interval/offset or physical layer
 * subtype node, by calling AbortAndRestart on the measurement stored at construction.
 */
namespace BriroDor.Application.CDMA1XEVDO
{
	public class StateFactory_CDMA1XEVDO_ModeModeRestartDepInfo : global::Common.DR.DependencyInfo
	{
		private IMeasurement m_theMeas;

		public StateFactory_CDMA1XEVDO_ModeModeRestartDepInfo(IMeasurement theMeas) :
			base(m_superiors)
		{
			m_theMeas = theMeas;
		}

		public override void Adjust()
		{
			m_theMeas.AbortAndRestart();
		}

		private static System.Type[] m_superiors = new System.Type[] 
		{ 
			typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo), 
			typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo), 
			typeof(CDMA1XEVDO_Mode_PhysicalLayerSubTypeDepInfo)
		};
	}
}
