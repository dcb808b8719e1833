// Stand-in for the host platform's data model: PowerClass (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowerClass
    {
        One,
        Two,
        Three,
        Four,
        Five,
    }
}
