// Stand-in for the host platform's data model: _parentApp (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class _parentApp
    {
        public static event global::System.EventHandler StateRecalled;
        public static void SavePowerOnPersistents() { }
        public static object ApplicationInfo { get; set; }
        public static global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
    }
}
