// Stand-in for the host platform's services: TriggerDepFactory (WlanCommon).
namespace WlanCommon
{
    public class TriggerDepFactory
    {
        public static void AddDeps(global::Common.DR.DependencyResolver a0, global::Keysight.SA.Data.DataDictionary a1, bool a2, bool a3, bool a4, bool a5) { }
    }
}
