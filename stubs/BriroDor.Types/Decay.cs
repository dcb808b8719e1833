// Stand-in for the host platform's data model: Decay (BriroDor.Types).
namespace BriroDor.Types
{
    public class Decay<T1, T2>
    {
    }
}
