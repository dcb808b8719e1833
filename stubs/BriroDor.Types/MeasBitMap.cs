// Stand-in for the host platform's data model: MeasBitMap (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MeasBitMap
    {
        BasicTransmitPower,
        BasicPhaseError,
        BasicDiscretePAvT,
        BasicIqData,
        Pvt,
        Orfs,
        GmskPfer,
        EdgeEvm,
        Acp,
        Sem,
        Obw,
        QpskEvm,
        ModAcc,
        Cdp,
        PhaseDiscon,
        LoopbackBer,
        BTIbem,
        BTIbsp,
        MimoEvm,
        BasicEvm,
        BasicPSD,
    }
}
