// Stand-in for the host platform's measurement engines and signal processing: GmskEdgePvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GmskEdgePvT
    {
        public enum EventErrorEnum
        {
        }
    }
}
