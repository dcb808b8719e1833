// Stand-in for the host platform's data model: MultiportAdapterInputPort (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MultiportAdapterInputPort
    {
        A1,
        RFInput,
        P1,
        FLEXCAP_MPADAPTER_INPUTPORT_NONE,
    }
}
