// Stand-in for the host platform's data model: AudioRange (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AudioRange
    {
        Low,
        M25,
        PN024,
        P0254,
        P022,
        P4224,
        _Pos14_to_Neg13dBV,
        _Pos2_to_Neg25dBV,
        _Pos12_to_Neg15dBV,
        _Pos22_to_Neg5dBV,
        _Pos32_to_Pos5dBV,
    }
}
