// Stand-in for the host platform's services: AmpcorAdapter (BriroDor.Application.Controls).
namespace BriroDor.Application.Controls
{
    public class AmpcorAdapter
    {
        public void OnSetup() { }
        public AmpcorAdapter(global::BriroDor.GPSA.IAmpcorHandler ampcorHandler, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
        public AmpcorAdapter(global::BriroDor.GPSA.IAmpcorHandler ampcorHandler, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, string spanName) { }
        public AmpcorAdapter(global::BriroDor.GPSA.GpsaEngine engine, global::BriroDor.InstInterfaces.IDataDictionary state, object app, object stateLock) { }
        public AmpcorAdapter() { }
    }
}
