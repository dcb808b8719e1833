/*
 * Turns a change in any listed setup resolver into a restart of the measurement. RestartDepInfo
 * keeps the measurement and data dictionary given at construction. Both FirstChange and Adjust end
 * by setting "DirtyMarker" to true and then calling AbortAndRestart, in that order; the marker is
 * the one parameter it writes.
 */
using System;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   // The dependency resolver just abort and retsart the measurement. It doesn't touch any
   // dependent parameter. Also, it doesn't update any data display.
   internal class RestartDepInfo : DependencyInfo
   {
      /// <summary>
      /// Grouped roughly as input path, preamp, bandwidth, frequency and sweep, gating, triggering,
      /// detector and trace, and Bluetooth mode resolvers.
      /// </summary>
      static Type[] superiors = new Type[]
         { typeof(RefOscDepInfo), 
           typeof(ExtFreqRefDepInfo), 
           typeof(InputCouplingDepInfo), 
           typeof(SignalInputDepInfo), 
           typeof(ExtGainPreampDepInfo), 
           typeof(InternalPreampOnOffDepInfo),
           typeof(InternalPreampBandDepInfo),
           typeof(InfoBWDepInfo),
           typeof(PreAdcFilterBwDepInfo),
           typeof(PreAdcFilterOnOffDepInfo),       //SCPI allow user override filter on/off. Thus dep resolver needed.
           typeof(IfGainAutoManDepInfo),
           typeof(IfGainStateDepInfo),
           typeof(BTCenterFrequencyDepInfo),
           typeof(AcquisitionTimeDepInfo),
           typeof(InfoBwDepInfo),
           typeof(SpanDepInfo),
           typeof(SweepPointsDepInfo),
           typeof(SweepPointsAutoDepInfo),
           typeof(TriggerRestartDepInfo),
           typeof(AverageNumberDepInfo), 
           typeof(BTChannelNumberDepInfo),
           typeof(TxFrequencyDepInfo),
           typeof(PreSelectDepInfo),           
           typeof(RbwFilterShapeDepInfo), 
           typeof(DetectorAutoDepInfo),
           typeof(DetectorSOAppsDepInfo),
           typeof(TraceTypeSOAppsDepInfo),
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
           typeof(BTGeographyDepInfo), 
           typeof(BTLMHDepInfo),
           typeof(LEPhyDepInfo),
           typeof(SweepNumDepInfo),
           typeof(External1TriggerZeroSpanDelayCompDepInfo),
           typeof(External2TriggerZeroSpanDelayCompDepInfo),
           typeof(RFBurstTriggerZeroSpanDelayCompDepInfo)
                              
         };
               
      private IMeasurement m_theMeas;
      private IDataDictionary m_data;
      public RestartDepInfo(IMeasurement meas, IDataDictionary dd)
         : base(superiors) 
      {
         m_theMeas = meas;
         m_data = dd;
      }

      /// <summary>
      /// The first change also restarts the measurement, since it goes through the same Adjust.
      /// </summary>
      public override void FirstChange()
      {
         base.FirstChange();
         Adjust();
      }

      public override void Adjust()
      {
         base.Adjust();
         // "DirtyMarker" must hold an IBooleanParameter. The as cast yields null otherwise, and
         // the next line would throw before any restart.
         IBooleanParameter dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
         dirtyMarker.Value = true;

         // The marker is already true when the restart is requested.
         m_theMeas.AbortAndRestart();
      }
   }
}
