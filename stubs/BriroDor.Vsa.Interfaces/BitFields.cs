// Stand-in for the host platform's VSA engine: BitFields (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class BitFields
    {
    }
}
