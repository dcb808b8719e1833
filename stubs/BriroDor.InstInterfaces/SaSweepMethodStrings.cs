// Stand-in for the host platform's data model: SaSweepMethodStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SaSweepMethodStrings
    {
    }
}
