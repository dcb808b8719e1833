// Stand-in for the host platform's data model: DataInstrumentInterfaces (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class DataInstrumentInterfaces
    {
    }
}
