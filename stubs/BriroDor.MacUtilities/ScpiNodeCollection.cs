// Stand-in for the host platform's measurement engines and signal processing: ScpiNodeCollection (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ScpiNodeCollection
    {
        public void Add(Keysight.Ccl.Api.UI.Scpi.ScpiNode p0) { }
        public ScpiNodeCollection() { }
    }
}
