/*
 * Ties a measurement restart to the DTMB radio bandwidth, center frequency and device type nodes,
 * which are its superiors; Adjust aborts and restarts the measurement given to the constructor.
 */
using BriroDor.Application;
using Common.DR;
using System;

namespace BriroDor.Measurements
{
    public class DTMBRestartDepInfo : DependencyInfo
    {
        private static Type[] m_superiors = { 
                         typeof( DTMBRadioBWDepInfo ), 
                         typeof( DTMBCenterFreqDepInfo ), 
                         typeof( DTMBDeviceTypeDepInfo ) 
                     };
       private IMeasurement m_theMeas;
       public DTMBRestartDepInfo(IMeasurement theMeas) : base(m_superiors)
       {
           m_theMeas = theMeas;
       }
       public override void Adjust()
       {
           m_theMeas.AbortAndRestart();
       }
    }
}
