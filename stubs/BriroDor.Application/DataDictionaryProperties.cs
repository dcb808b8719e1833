// Stand-in for the host platform's services: DataDictionaryProperties (BriroDor.Application).
namespace BriroDor.Application
{
    public class DataDictionaryProperties
    {
    }
}
