// Stand-in for the host platform's services: TriggerDepFactory (WlanCommon).
namespace WlanCommon
{
    public class TriggerDepFactory
    {
        public static void AddDeps(global::Common.DR.DependencyResolver resolver, global::Keysight.SA.Data.DataDictionary dict, bool useVideoTrig, bool addTriggerDelayResolution, bool addTriggerDelayLimits, bool addTriggerDelayAbortAndRestart) { }
    }
}
