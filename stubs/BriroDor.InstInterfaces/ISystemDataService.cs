// Stand-in for the host platform's data model: ISystemDataService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISystemDataService
    {
        object this[string p0] { get; set; }
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
    }
}
