// Stand-in for the host platform's data model: InputCoupling (BriroDor.Types).
namespace BriroDor.Types
{
    public enum InputCoupling
    {
        DC,
        AC,
        Dc,
        Ac,
    }
}
