// Stand-in for the host platform's data model: TestLimitExceptionBand (BriroDor.Data).
namespace BriroDor.Data
{
    public enum TestLimitExceptionBand
    {
        InTxBand,
        Upto2MHzFromTheBandEdge,
        FarFrom2MHzFromTheBandEdge,
    }
}
