// Stand-in for the host platform's services: HookFactory (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class HookFactory
    {
        public static class Trigger
        {
            public const string External1TriggerAcqPerTrigger = "External1TriggerAcqPerTrigger";
            public const string External1TriggerTotalTime = "External1TriggerTotalTime";
            public const string External2TriggerAcqPerTrigger = "External2TriggerAcqPerTrigger";
            public const string External2TriggerTotalTime = "External2TriggerTotalTime";
            public const string FmtTqtAvailable = "FmtTqtAvailable";
            public const string LevelTqtAvailable = "LevelTqtAvailable";
            public const string LineTriggerAcqPerTrigger = "LineTriggerAcqPerTrigger";
            public const string LineTriggerTotalTime = "LineTriggerTotalTime";
            public const string PeriodicTimerTriggerAcqPerTrigger = "PeriodicTimerTriggerAcqPerTrigger";
            public const string PeriodicTimerTriggerTotalTime = "PeriodicTimerTriggerTotalTime";
            public const string RFBurstTriggerAcqPerTrigger = "RFBurstTriggerAcqPerTrigger";
            public const string RFBurstTriggerTotalTime = "RFBurstTriggerTotalTime";
            public const string Stream1TriggerDelay = "Stream1TriggerDelay";
            public const string Stream1TriggerDelayState = "Stream1TriggerDelayState";
            public const string Stream1TriggerLevel = "Stream1TriggerLevel";
            public const string Stream1TriggerSlope = "Stream1TriggerSlope";
            public const string Stream2TriggerDelay = "Stream2TriggerDelay";
            public const string Stream2TriggerDelayState = "Stream2TriggerDelayState";
            public const string Stream2TriggerLevel = "Stream2TriggerLevel";
            public const string Stream2TriggerSlope = "Stream2TriggerSlope";
            public const string TriggerSource = "TriggerSource";
        }
    }
}
