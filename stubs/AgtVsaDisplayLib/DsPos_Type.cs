// Stand-in for the host platform's VSA engine: DsPos_Type (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public enum DsPos_Type
    {
        DataCenter,
        DisplayCenter,
        Start,
        Center,
    }
}
