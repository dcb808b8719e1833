// Stand-in for the host platform's services: StateSharingManager (BriroDor.Application), which keeps the
// data dictionaries of an application's measurements whose shared settings it follows.
namespace BriroDor.Application
{
    public class StateSharingManager
    {
        readonly global::System.Collections.Generic.List<global::BriroDor.InstInterfaces.IDataDictionary> _wired = new global::System.Collections.Generic.List<global::BriroDor.InstInterfaces.IDataDictionary>();
        public void ConfigEventWiring(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary)
        {
            if (dataDictionary != null && !_wired.Contains(dataDictionary)) _wired.Add(dataDictionary);
        }
    }
}
