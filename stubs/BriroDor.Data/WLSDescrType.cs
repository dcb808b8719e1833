// Stand-in for the host platform's data model: WLSDescrType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum WLSDescrType
    {
        OCTO,
    }
}
