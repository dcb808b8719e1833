// Stand-in for the host platform's services: DataExportSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class DataExportSerializerBase
    {
    }
}
