// Stand-in for the host platform's services: TraceTypes (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum TraceTypes
    {
    }
}
