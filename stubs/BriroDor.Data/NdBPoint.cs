// Stand-in for the host platform's data model: NdBPoint (BriroDor.Data).
namespace BriroDor.Data
{
    public class NdBPoint
    {
    }
}
