// Stand-in for the host platform's services: IMPAdapterAmpcorHandler (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public delegate void IMPAdapterAmpcorHandler();
}
