// Stand-in for the host platform's services: MeasSiteAPI (Keysight.SA).
namespace Keysight.SA
{
    public class MeasSiteAPI
    {
        public static class Utilities
        {
        }
    }
}
