// Stand-in for the host platform's VSA engine: IPhaseNoiseOptimization (BriroDor.Vsa.LTE.UI.ObjectModel),
// the phase noise optimization choices.
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public enum IPhaseNoiseOptimization
    {
        PurePn,
        PurePnWidebw,
    }
}
