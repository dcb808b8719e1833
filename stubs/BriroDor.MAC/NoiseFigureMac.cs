// Stand-in for the host platform's measurement engines and signal processing: NoiseFigureMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class NoiseFigureMac
    {
        public enum NFManualMode
        {
        }
    }
}
