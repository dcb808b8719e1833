// Stand-in for the host platform's measurement engines and signal processing: SpuriousReportType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum SpuriousReportType
    {
        Standard,
    }
}
