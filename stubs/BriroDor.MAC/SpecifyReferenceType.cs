// Stand-in for the host platform's measurement engines and signal processing: SpecifyReferenceType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum SpecifyReferenceType
    {
        OwnCarriers,
        OwnBlock,
        ManualWithPower,
    }
}
