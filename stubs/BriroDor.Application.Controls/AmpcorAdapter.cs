// Stand-in for the host platform's services: AmpcorAdapter (BriroDor.Application.Controls).
namespace BriroDor.Application.Controls
{
    public class AmpcorAdapter
    {
        public void OnSetup() { }
        public AmpcorAdapter(global::BriroDor.GPSA.IAmpcorHandler a0, global::BriroDor.InstInterfaces.IDataDictionary a1) { }
        public AmpcorAdapter(global::BriroDor.GPSA.IAmpcorHandler a0, global::BriroDor.InstInterfaces.IDataDictionary a1, string a2) { }
        public AmpcorAdapter(global::BriroDor.GPSA.GpsaEngine a0, global::BriroDor.InstInterfaces.IDataDictionary a1, object a2, object a3) { }
        public AmpcorAdapter() { }
    }
}
