// Stand-in for the host platform's VSA engine: DataPoints (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class DataPoints
    {
    }
}
