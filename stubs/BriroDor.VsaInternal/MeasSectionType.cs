// Stand-in for the host platform's VSA engine: MeasSectionType (BriroDor.VsaInternal).
namespace BriroDor.VsaInternal
{
    public enum MeasSectionType
    {
    }
}
