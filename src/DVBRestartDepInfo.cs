/*
 * Lists the radio bandwidth and DVB center frequency nodes as superiors; Adjust aborts and
 * restarts the measurement passed to the constructor, without looking at what changed.
 */
using BriroDor.Application;
using Common.DR;
using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DVBRestart.
	/// </summary>
	public class DVBRestartDepInfo : DependencyInfo
	{
		private static Type[] m_superiors = {
                       typeof( RadioBWDepInfo ),
                       typeof( DVBCenterFreqDepInfo )
                   };
		
		private IMeasurement m_theMeas;
		public DVBRestartDepInfo( IMeasurement theMeas ) : base( m_superiors )
		{
			m_theMeas = theMeas;
		}

		public override void Adjust()
		{
			m_theMeas.AbortAndRestart();
		}

	}

}
