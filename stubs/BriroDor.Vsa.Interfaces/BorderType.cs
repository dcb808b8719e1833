// Stand-in for the host platform's VSA engine: BorderType (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public enum BorderType
    {
        None,
    }
}
