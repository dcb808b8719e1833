// Stand-in for the host platform's measurement engines and signal processing: LseqAcqStepMeasTypes (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public enum LseqAcqStepMeasTypes
    {
        None,
        Pow,
        Pfer,
        PAvT,
        IqData,
        BasicEvm,
        BasicPsd,
        Pvt,
        Orfs,
        GmskPfer,
        EdgeEvm,
        AdvBERLoopback,
        Acp,
        Sem,
        Obw,
        ModAccuracy,
        QpskModAccuracy,
        Cdp,
        PhaseDiscon,
        SwitchMimoEvm,
        Ibem,
        Ibsp,
    }
}
