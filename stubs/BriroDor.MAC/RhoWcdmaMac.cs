// Stand-in for the host platform's measurement engines and signal processing: RhoWcdmaMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RhoWcdmaMac
    {
        public enum DemodFlowModeType
        {
        }
    }
}
