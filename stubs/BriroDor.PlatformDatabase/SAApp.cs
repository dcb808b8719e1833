// Stand-in for the host platform's services: SAApp (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class SAApp
    {
        public enum FPGAService { Frequency }
    }
}
