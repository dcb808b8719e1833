// Stand-in for the host platform's services: HookFactory (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class HookFactory
    {
        public enum Trigger
        {
            External1TriggerAcqPerTrigger,
            External1TriggerTotalTime,
            External2TriggerAcqPerTrigger,
            External2TriggerTotalTime,
            FmtTqtAvailable,
            LevelTqtAvailable,
            LineTriggerAcqPerTrigger,
            LineTriggerTotalTime,
            PeriodicTimerTriggerAcqPerTrigger,
            PeriodicTimerTriggerTotalTime,
            RFBurstTriggerAcqPerTrigger,
            RFBurstTriggerTotalTime,
            Stream1TriggerDelay,
            Stream1TriggerDelayState,
            Stream1TriggerLevel,
            Stream1TriggerSlope,
            Stream2TriggerDelay,
            Stream2TriggerDelayState,
            Stream2TriggerLevel,
            Stream2TriggerSlope,
            TriggerSource,
        }
    }
}
