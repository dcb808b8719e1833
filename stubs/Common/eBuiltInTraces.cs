// Stand-in for the host platform's services: eBuiltInTraces (Common).
namespace Common
{
    public enum eBuiltInTraces
    {
        RFEnvelopeSlot0,
    }
}
