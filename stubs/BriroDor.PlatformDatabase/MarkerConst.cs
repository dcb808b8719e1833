// Stand-in for the host platform's services: MarkerConst (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class MarkerConst
    {
        public static int ActiveMarkerCount { get; set; } = 12;
    }
}
