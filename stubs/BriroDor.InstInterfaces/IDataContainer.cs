// Stand-in for the host platform's data model: IDataContainer (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IDataContainer
    {
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
    }
}
