// Stand-in for the host platform's VSA engine: DataVectorType (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public enum DataVectorType
    {
        Complex,
    }
}
