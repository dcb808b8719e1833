// Stand-in for the host platform's VSA engine: OuterOffsetType (BriroDor.Vsa.LTE.UI.ObjectModel.ModeSetup).
namespace BriroDor.Vsa.LTE.UI.ObjectModel.ModeSetup
{
    public enum OuterOffsetType
    {
        Ucarr,
        Lcarr,
    }
}
