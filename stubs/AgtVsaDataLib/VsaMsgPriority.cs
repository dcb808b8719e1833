// Stand-in for the host platform's VSA engine: VsaMsgPriority (AgtVsaDataLib), the priority of a measurement message; a higher value ranks first.
namespace AgtVsaDataLib
{
    public enum VsaMsgPriority
    {
    }
}
