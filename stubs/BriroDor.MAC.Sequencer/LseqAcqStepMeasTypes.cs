// Stand-in for the host platform's measurement engines and signal processing: LseqAcqStepMeasTypes (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public enum LseqAcqStepMeasTypes
    {
        Ibsp,
        Ibem,
        Obw,
        Acp,
        ModAccuracy,
        SwitchMimoEvm,
        Sem,
        AdvBERLoopback,
        Cdp,
        QpskModAccuracy,
        Pvt,
        PhaseDiscon,
        EdgeEvm,
        GmskPfer,
        Orfs,
        BasicPsd,
        BasicEvm,
        IqData,
        PAvT,
        Pfer,
        Pow,
        None,
    }
}
