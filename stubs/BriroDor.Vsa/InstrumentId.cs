// Stand-in for the host platform's VSA engine: InstrumentId (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class InstrumentId
    {
    }
}
