// Stand-in for the host platform's VSA engine: AdcDitherStateDepInfoBase (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public class AdcDitherStateDepInfoBase
    {
    }
}
