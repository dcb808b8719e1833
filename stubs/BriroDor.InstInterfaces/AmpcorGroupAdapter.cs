// Stand-in for the host platform's data model: AmpcorGroupAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AmpcorGroupAdapter
    {
        public AmpcorGroupAdapter(global::BriroDor.MAC.IAmpcorGroupHandler[] handlers, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, string p2, global::BriroDor.Application.EventConnectionManager eventConnectionManager) { }
        public AmpcorGroupAdapter(global::BriroDor.GPSA.GpsaEngine engine, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, object p2, object p3, global::BriroDor.Application.EventConnectionManager eventConnectionManager) { }
        public void OnSetup() { }
    }
}
