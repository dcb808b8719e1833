// Stand-in for the host platform's data model: MPAdapterAmpcorAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MPAdapterAmpcorAdapter
    {
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.IMPAdapterAmpcorHandler p0, global::BriroDor.InstInterfaces.IDataDictionary p1) { }
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.IMPAdapterAmpcorHandler p0, global::BriroDor.InstInterfaces.IDataDictionary p1, string p2) { }
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.GpsaEngine p0, global::BriroDor.InstInterfaces.IDataDictionary p1, object p2, object p3) { }
        public void OnSetup() { }
    }
}
