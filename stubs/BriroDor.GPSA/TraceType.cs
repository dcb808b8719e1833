// Stand-in for the host platform's swept analyzer engine: TraceType (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum TraceType
    {
    }
}
