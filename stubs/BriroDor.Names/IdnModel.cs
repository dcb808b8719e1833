// Stand-in for the host platform's services: IdnModel (BriroDor.Names).
namespace BriroDor.Names
{
    public enum IdnModel
    {
        N9038A,
        Agilent,
    }
}
