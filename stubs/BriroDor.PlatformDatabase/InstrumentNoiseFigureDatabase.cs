// Stand-in for the host platform's services: InstrumentNoiseFigureDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class InstrumentNoiseFigureDatabase
    {
    }
}
