// Stand-in for the host platform's data model: TxDiversityMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TxDiversityMode
    {
        none,
    }
}
