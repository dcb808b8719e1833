// Stand-in for the host platform's VSA engine: IPhaseNoiseOptimization (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public interface IPhaseNoiseOptimization
    {
    }
}
