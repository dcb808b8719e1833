// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoReverselink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoReverselink
    {
        public enum RLMeasType
        {
        }
    }
}
