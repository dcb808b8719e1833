// Stand-in for the host platform's services: SAScpiStatusNumber (BriroDor.Application).
namespace BriroDor.Application
{
    public enum SAScpiStatusNumber
    {
        EEXTLOADDR,
        ENOSENS,
        ESELF,
    }
}
