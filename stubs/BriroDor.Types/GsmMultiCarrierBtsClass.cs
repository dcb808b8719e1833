// Stand-in for the host platform's data model: GsmMultiCarrierBtsClass (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmMultiCarrierBtsClass
    {
        Class1,
        Class2,
        Class3,
        Bts0,
    }
}
