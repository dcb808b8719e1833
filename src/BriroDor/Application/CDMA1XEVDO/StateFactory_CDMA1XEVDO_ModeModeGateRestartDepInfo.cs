/*
 * Restarts the measurement after any gate node changes: its superiors are the gate delay, state,
 * source and length nodes, and Adjust calls AbortAndRestart on the measurement stored at
 * construction.
 */
namespace BriroDor.Application.CDMA1XEVDO
{
	public class StateFactory_CDMA1XEVDO_ModeModeGateRestartDepInfo : global::Common.DR.DependencyInfo
	{
		private IMeasurement m_theMeas;

		public StateFactory_CDMA1XEVDO_ModeModeGateRestartDepInfo(IMeasurement theMeas) :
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
			  typeof(CDMA1XEVDOGateDelayDepInfo),
			  typeof(CDMA1XEVDOGateStateDepInfo),
			  typeof(CDMA1XEVDOGateSourceDepInfo),
			  typeof(CDMA1XEVDOGateLengthDepInfo)
		};
	}
}
