// Stand-in for the host platform's services: CenterFrequencyRestrictDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class CenterFrequencyRestrictDepInfo
    {
        public CenterFrequencyRestrictDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0, global::System.Type[] a1) { }
        public CenterFrequencyRestrictDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0, global::Keysight.SA.Data.IFrequencyParameter a1, global::System.Type[] a2) { }
        public CenterFrequencyRestrictDepInfo() { }
    }
}
