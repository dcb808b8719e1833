// Stand-in for the host platform's VSA engine: BitFields (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    [System.Flags]
    public enum BitFields
    {
        ScaleParameters = 1,
        DemodQualityTrace = 2,
    }
}
