/*
 * Restarts the measurement when one of a long list of setting nodes changes. Unlike the parameter
 * nodes, it derives from DependencyInfo and owns no parameter. Its only effects are to set the
 * DirtyMarker boolean to true and to call AbortAndRestart on the measurement given to the
 * constructor. FirstChange runs the same steps as Adjust after the base call.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    internal class RestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Adding a type to this list makes that setting one of this node's superiors, and so one
        /// whose change leads to a restart.
        /// </summary>
        static Type[] superiors = new Type[] 
        {
            typeof(RefOscDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(PreAdcFilterBwDepInfo),
            typeof(PreAdcFilterOnOffDepInfo),   
            typeof(IfGainAutoManDepInfo),
            typeof(IfGainStateDepInfo),
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(TxFrequencyDepInfo),
            typeof(StartFrequencyDepInfo),
            typeof(StopFrequencyDepInfo),
            typeof(AcquisitionTimeDepInfo),
            typeof(InfoBwDepInfo),
            typeof(SweepPointsDepInfo),
            typeof(SweepPointsAutoDepInfo),
            typeof(TriggerRestartDepInfo),
            typeof(AverageModeDepInfo),
            typeof(ACLRChannel1DepInfo),
            typeof(ACLRChannel2DepInfo),
            typeof(ACLRChannel3DepInfo),
            typeof(ChannelNumberDepInfo),
            typeof(PreSelectDepInfo),
            typeof(RbwFilterShapeDepInfo),
            typeof(DetectorRestartDepInfo),
            typeof(DetectorAutoRestartDepInfo),
            typeof(TraceTypeDepInfo),
            typeof(SweepTimeRestartDepInfo),
            typeof(GateStateDepInfo),
            typeof(GateViewDepInfo),
            typeof(GateViewSweepTimeDepInfo),
            typeof(GateDelayDepInfo),
            typeof(GateLengthDepInfo),
            typeof(GateSourceDepInfo),
            typeof(GateControlDepInfo),
            typeof(GatePolarityDepInfo),
            typeof(GateLevelDepInfo),
            typeof(GateHoldoffDepInfo),
            typeof(GateHoldoffAutoDepInfo),
            typeof(GateDelayCompensationDepInfo),
            typeof(PeriodicTimerSyncHoldoffDepInfo),
            typeof(PeriodicTimerSyncHoldoffStateDepInfo),
            typeof(MeasMethodDepInfo),
            typeof(VbwRestartDepInfo),
            typeof(RbwRestartDepInfo),
            typeof(SweepTimeDepInfo),
            typeof(SweepNumDepInfo),
            typeof(External1TriggerZeroSpanDelayCompDepInfo),
            typeof(External2TriggerZeroSpanDelayCompDepInfo),
            typeof(RFBurstTriggerZeroSpanDelayCompDepInfo)
            };
        /// <summary>
        /// m_theMeas is the measurement that Adjust restarts; m_data is searched for DirtyMarker on
        /// every Adjust.
        /// </summary>
        private IMeasurement m_theMeas;
        private IDataDictionary m_data;

        public RestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Calling Adjust here gives the first change the same marking and restart as later
            // adjustments.
            Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();
            // DirtyMarker is fetched by key on each call rather than cached, and it is set to true
            // before AbortAndRestart is called.
            IBooleanParameter dirtyMarkerParam = m_data["DirtyMarker"] as IBooleanParameter;
            dirtyMarkerParam.Value = true;
            m_theMeas.AbortAndRestart();
        }    
    }
}
