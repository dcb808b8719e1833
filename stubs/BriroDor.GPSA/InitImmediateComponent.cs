// Stand-in for the host platform's services: InitImmediateComponent (BriroDor.GPSA), the parts an INIT:IMMediate applies to,
// numbered as the EMI receiver's INIT handling takes them (1 the meters, 2 the scan). The measurements name only Current, the
// measurement's own run: for the frequency scan, its scan.
namespace BriroDor.GPSA
{
    public enum InitImmediateComponent
    {
        Meters = 1,
        Scan = 2,
        Current = Scan,
    }
}
