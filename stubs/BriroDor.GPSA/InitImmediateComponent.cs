// Stand-in for the host platform's services: InitImmediateComponent (BriroDor.GPSA), the parts an INIT:IMMediate applies to. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum InitImmediateComponent
    {
        Current,
    }
}
