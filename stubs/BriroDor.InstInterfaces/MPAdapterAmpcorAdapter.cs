// Stand-in for the host platform's data model: MPAdapterAmpcorAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MPAdapterAmpcorAdapter
    {
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.IMPAdapterAmpcorHandler handler, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.IMPAdapterAmpcorHandler handler, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, string p2) { }
        public MPAdapterAmpcorAdapter(global::BriroDor.GPSA.GpsaEngine engine, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, object p2, object p3) { }
        public void OnSetup() { }
    }
}
