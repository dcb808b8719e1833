// Stand-in for the host platform's data model: IDataDictionaryStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IDataDictionaryStrings
    {
    }
}
