// Stand-in for the host platform's VSA engine: ScpiStatusCode (BriroDor.Vsa.Measurement).
namespace BriroDor.Vsa.Measurement
{
    public class ScpiStatusCode
    {
    }
}
