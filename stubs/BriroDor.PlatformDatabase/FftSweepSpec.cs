// Stand-in for the host platform's services: FftSweepSpec (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FftSweepSpec
    {
    }
}
