// Stand-in for the host platform's measurement engines and signal processing: SASweepAcqHandler (BriroDor.MAC),
// the swept acquisition engine that a scan engine is initialized with.
namespace BriroDor.MAC
{
    public class SASweepAcqHandler : BriroDor.MAC.MacEngineBase
    {
        public SASweepAcqHandler(string hostName, int points, object dataFormat, bool p3) { }
    }
}
