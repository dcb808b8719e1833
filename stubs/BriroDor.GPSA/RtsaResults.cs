// Stand-in for the host platform's services: RtsaResults (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class RtsaResults
    {
    }
}
