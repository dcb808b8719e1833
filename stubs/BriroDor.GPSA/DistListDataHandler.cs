// Stand-in for the host platform's services: DistListDataHandler (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public delegate void DistListDataHandler();
}
