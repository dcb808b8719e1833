// Stand-in for the host platform's physics and hardware layer: IAcpResultsHolder (BriroDor.InstrumentConfigurationInterfaces).
namespace BriroDor.InstrumentConfigurationInterfaces
{
    public interface IAcpResultsHolder
    {
    }
}
