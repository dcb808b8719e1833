// Stand-in for the host platform's data model: PreampBand (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PreampBand
    {
    }
}
