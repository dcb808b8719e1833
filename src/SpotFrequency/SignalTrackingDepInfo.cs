/*
 * Turns signal tracking off when the measurement type, which adjusts first as a superior, is DANL.
 */
using DataObjDepInfo = Common.DR.DataObjDepInfo;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpotFrequency
{
    public class SignalTrackingDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_signalTracking;
        private IEnumParameter m_measType;
        
        public SignalTrackingDepInfo(IBooleanParameter tracking, IEnumParameter measType) 
            : base(tracking,typeof(MeasTypeDepInfo))
        {
            m_signalTracking = tracking;
            m_measType = measType;
        }
        

        public override void Adjust()
        {
            // Without an instigator from the resolver nothing changes, and a non-DANL type never
            // sets tracking back to true.
            if (_dependencyResolver.Instigator == null) return;

            if(m_measType.Value.Equals(MeasType.DANL))
            {
               m_signalTracking.Value = false; 
            }             
        }

    }

}
