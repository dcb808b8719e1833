// Stand-in for the host platform's data model: AmpcorGroupAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AmpcorGroupAdapter
    {
        public AmpcorGroupAdapter(global::BriroDor.MAC.IAmpcorGroupHandler[] p0, global::BriroDor.InstInterfaces.IDataDictionary p1, string p2, global::BriroDor.Application.EventConnectionManager p3) { }
        public AmpcorGroupAdapter(global::BriroDor.GPSA.GpsaEngine p0, global::BriroDor.InstInterfaces.IDataDictionary p1, object p2, object p3, global::BriroDor.Application.EventConnectionManager p4) { }
        public void OnSetup() { }
    }
}
