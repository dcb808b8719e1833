// Stand-in for the host platform's measurement engines and signal processing: ScpiNodeCollection (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ScpiNodeCollection : System.Collections.Generic.List<Keysight.Ccl.Api.UI.Scpi.ScpiNode>
    {
        public ScpiNodeCollection() { }
    }
}
