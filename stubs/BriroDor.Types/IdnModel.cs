// Stand-in for the host platform's data model: IdnModel (BriroDor.Types).
namespace BriroDor.Types
{
    public enum IdnModel
    {
        N9038A,
        Agilent,
    }
}
