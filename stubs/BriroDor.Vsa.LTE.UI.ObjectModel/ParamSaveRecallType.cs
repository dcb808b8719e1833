// Stand-in for the host platform's VSA engine: ParamSaveRecallType (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public enum ParamSaveRecallType
    {
        Saved,
        Recallable,
    }
}
