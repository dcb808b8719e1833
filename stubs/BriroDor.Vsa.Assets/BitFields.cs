// Stand-in for the host platform's VSA engine: BitFields (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum BitFields
    {
        ScaleParameters,
        DemodQualityTrace,
    }
}
