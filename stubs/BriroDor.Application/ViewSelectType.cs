// Stand-in for the host platform's services: ViewSelectType (BriroDor.Application).
namespace BriroDor.Application
{
    public enum ViewSelectType
    {
        Polar,
    }
}
