// Stand-in for the host platform's data model: InputImpedance (BriroDor.Types).
namespace BriroDor.Types
{
    public enum InputImpedance
    {
        Z50Ohm,
        Ri50,
    }
}
