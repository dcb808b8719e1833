// Stand-in for the host platform's services: VsaParserOutputData (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public class VsaParserOutputData
    {
        public static short VPODatTpCodedWord { get; set; }
    }
}
