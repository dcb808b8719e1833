// Stand-in for the host platform's services: InstrumentMmrDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class InstrumentMmrDatabase
    {
    }
}
