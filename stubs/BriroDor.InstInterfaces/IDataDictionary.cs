// Stand-in for the host platform's data model: IDataDictionary (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IDataDictionary
    {
    }
}
