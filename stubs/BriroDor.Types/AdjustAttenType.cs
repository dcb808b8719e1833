// Stand-in for the host platform's data model: AdjustAttenType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AdjustAttenType
    {
        ElectricalAttenOnly,
        ElecAtten,
    }
}
