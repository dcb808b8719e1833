// Stand-in for the host platform's data model: AuxIFOutMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AuxIFOutMode
    {
        Off,
    }
}
