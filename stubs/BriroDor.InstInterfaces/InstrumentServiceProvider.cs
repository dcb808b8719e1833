// Stand-in for the host platform's data model: InstrumentServiceProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class InstrumentServiceProvider
    {
    }
}
