// Stand-in for the host platform's services: SequenceAnalyzerType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum SequenceAnalyzerType
    {
        BTS,
        ListSequencer,
        MS,
    }
}
