// Stand-in for the host platform's services: SSA (BriroDor).
namespace BriroDor
{
    public enum SSA
    {
        Preset,
    }
}
